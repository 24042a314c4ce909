// Stand-in for the Unity engine (UnityEngine): Resources (prefabs the host registered, text files under Assets/Resources) and TextAsset.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Loads assets by path: a prefab registered with PlayerLoop.RegisterPrefab, else a text file
	/// &lt;projectRoot&gt;/Assets/Resources/&lt;path&gt;(.xml|.txt|.bytes|.plist|.json|no extension) as a TextAsset.
	/// </summary>
	public static class Resources
	{
		private static readonly string[] textExtensions = { ".xml", ".txt", ".bytes", ".plist", ".json", "" };
		private static string root;

		/// <summary>
		/// The folder holding Assets/ and Game.slnx: found by walking up from the program's folder, then from the
		/// current directory, unless set.
		/// </summary>
		public static string projectRoot
		{
			get
			{
				if (root == null)
				{
					root = FindRoot(AppContext.BaseDirectory) ?? FindRoot(Directory.GetCurrentDirectory()) ?? Directory.GetCurrentDirectory();
				}
				return root;
			}
			set { root = value; }
		}

		private static string FindRoot(string start)
		{
			for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
			{
				if (Directory.Exists(Path.Combine(dir.FullName, "Assets")) && File.Exists(Path.Combine(dir.FullName, "Game.slnx")))
				{
					return dir.FullName;
				}
			}
			return null;
		}

		/// <summary>
		/// The asset at path under Resources, or null.
		/// </summary>
		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		/// <summary>
		/// The asset at path under Resources if it is of that type, or null.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			GameObject prefab;
			if (PlayerLoop.prefabs.TryGetValue(path, out prefab) && prefab != null && systemTypeInstance.IsInstanceOfType(prefab))
			{
				return prefab;
			}
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				return null;
			}
			string basePath = Path.Combine(projectRoot, "Assets", "Resources", path);
			foreach (string extension in textExtensions)
			{
				if (File.Exists(basePath + extension))
				{
					return new TextAsset(Path.GetFileName(path), File.ReadAllBytes(basePath + extension));
				}
			}
			return null;
		}

		/// <summary>
		/// The text file at assetPath (relative to the project root, e.g. "Assets/Editor/x.xml") as a TextAsset when
		/// type allows it, or null.
		/// </summary>
		public static Object LoadAssetAtPath(string assetPath, Type type)
		{
			string file = Path.Combine(projectRoot, assetPath);
			if (!type.IsAssignableFrom(typeof(TextAsset)) || !File.Exists(file))
			{
				return null;
			}
			return new TextAsset(Path.GetFileNameWithoutExtension(assetPath), File.ReadAllBytes(file));
		}
	}

	/// <summary>
	/// A text or binary file loaded as an asset.
	/// </summary>
	public class TextAsset : Object
	{
		private readonly byte[] content;

		internal TextAsset(string name, byte[] content)
		{
			this.name = name;
			this.content = content;
		}

		/// <summary>The file's text (UTF-8).</summary>
		public string text
		{
			get { return new StreamReader(new MemoryStream(content), Encoding.UTF8, true).ReadToEnd(); }
		}

		/// <summary>The file's bytes.</summary>
		public byte[] bytes
		{
			get { return content; }
		}
	}
}
