using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// Reads the top-level &lt;dict&gt; of a property list (the XML form of a .plist) into key/value strings.
/// </summary>
public static class PlistSimpleReader
{
	/// <summary>
	/// Each &lt;key&gt; of the first &lt;dict&gt; with the text of the element after it: &lt;true/&gt; and
	/// &lt;false/&gt; give "true" and "false", &lt;string&gt;, &lt;integer&gt;, &lt;real&gt; and the rest their text.
	/// A repeated key keeps its last value. Malformed XML throws XmlException.
	/// </summary>
	/// <param name="xmlText">The property list's XML.</param>
	public static Dictionary<string, string> LoadPlist(string xmlText)
	{
		Dictionary<string, string> plist = new Dictionary<string, string>();

		// The DOCTYPE of a plist names Apple's DTD by URL; it is skipped, never fetched.
		XmlReaderSettings settings = new XmlReaderSettings();
		settings.DtdProcessing = DtdProcessing.Ignore;
		settings.XmlResolver = null;

		XmlDocument document = new XmlDocument();
		using (XmlReader reader = XmlReader.Create(new StringReader(xmlText), settings))
		{
			document.Load(reader);
		}

		XmlNode dict = document.SelectSingleNode("//dict");
		if (dict == null)
		{
			return plist;
		}

		string key = null;
		foreach (XmlNode node in dict.ChildNodes)
		{
			if (node.NodeType != XmlNodeType.Element)
			{
				continue;
			}

			if (node.Name == "key")
			{
				key = node.InnerText;
				continue;
			}

			// A value with no key before it is skipped.
			if (key == null)
			{
				continue;
			}

			if (node.Name == "true" || node.Name == "false")
			{
				plist[key] = node.Name;
			}
			else
			{
				plist[key] = node.InnerText;
			}

			key = null;
		}

		return plist;
	}
}
