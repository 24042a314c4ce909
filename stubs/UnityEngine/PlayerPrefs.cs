// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, the player's saved settings, kept in a file the host names.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Int, float and string values by key. With filePath set they are read from that file when it is set and written
	/// back on every change, so they survive a restart; with null they live in memory only.
	/// File format: one value per line, "i|f|s TAB key TAB value", with \\, \t, \n and \r escaped.
	/// </summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, KeyValuePair<char, string>> values = new Dictionary<string, KeyValuePair<char, string>>();
		private static string path;

		/// <summary>
		/// The file the values are kept in (null: memory only). Setting it replaces the values with the file's.
		/// </summary>
		public static string filePath
		{
			get { return path; }
			set
			{
				path = value;
				values.Clear();
				if (path != null && File.Exists(path))
				{
					foreach (string line in File.ReadAllLines(path))
					{
						string[] parts = line.Split('\t');
						if (parts.Length == 3 && parts[0].Length == 1)
						{
							values[Unescape(parts[1])] = new KeyValuePair<char, string>(parts[0][0], Unescape(parts[2]));
						}
					}
				}
			}
		}

		/// <summary>The int under key, or 0.</summary>
		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		/// <summary>The int under key, or defaultValue when there is none.</summary>
		public static int GetInt(string key, int defaultValue)
		{
			string text;
			return TryGet(key, 'i', out text) ? int.Parse(text, CultureInfo.InvariantCulture) : defaultValue;
		}

		/// <summary>The float under key, or 0.</summary>
		public static float GetFloat(string key)
		{
			return GetFloat(key, 0f);
		}

		/// <summary>The float under key, or defaultValue when there is none.</summary>
		public static float GetFloat(string key, float defaultValue)
		{
			string text;
			return TryGet(key, 'f', out text) ? float.Parse(text, CultureInfo.InvariantCulture) : defaultValue;
		}

		/// <summary>The string under key, or "".</summary>
		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		/// <summary>The string under key, or defaultValue when there is none.</summary>
		public static string GetString(string key, string defaultValue)
		{
			string text;
			return TryGet(key, 's', out text) ? text : defaultValue;
		}

		/// <summary>Stores an int under key.</summary>
		public static void SetInt(string key, int value)
		{
			Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
		}

		/// <summary>Stores a float under key.</summary>
		public static void SetFloat(string key, float value)
		{
			Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
		}

		/// <summary>Stores a string under key.</summary>
		public static void SetString(string key, string value)
		{
			Set(key, 's', value ?? "");
		}

		/// <summary>True when a value is stored under key.</summary>
		public static bool HasKey(string key)
		{
			return values.ContainsKey(key);
		}

		/// <summary>Removes the value under key.</summary>
		public static void DeleteKey(string key)
		{
			values.Remove(key);
			Save();
		}

		/// <summary>Removes every value.</summary>
		public static void DeleteAll()
		{
			values.Clear();
			Save();
		}

		/// <summary>Writes the values to filePath (done on every change anyway).</summary>
		public static void Save()
		{
			if (path == null)
			{
				return;
			}
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, KeyValuePair<char, string>> entry in values)
			{
				text.Append(entry.Value.Key).Append('\t').Append(Escape(entry.Key)).Append('\t').Append(Escape(entry.Value.Value)).Append('\n');
			}
			File.WriteAllText(path, text.ToString());
		}

		private static bool TryGet(string key, char kind, out string text)
		{
			KeyValuePair<char, string> entry;
			if (values.TryGetValue(key, out entry) && entry.Key == kind)
			{
				text = entry.Value;
				return true;
			}
			text = null;
			return false;
		}

		private static void Set(string key, char kind, string text)
		{
			values[key] = new KeyValuePair<char, string>(kind, text);
			Save();
		}

		private static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string Unescape(string s)
		{
			StringBuilder result = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					i++;
					result.Append(s[i] == 't' ? '\t' : s[i] == 'n' ? '\n' : s[i] == 'r' ? '\r' : s[i]);
				}
				else
				{
					result.Append(s[i]);
				}
			}
			return result.ToString();
		}
	}
}
