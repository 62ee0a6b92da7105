// Replacement for the outside script PreviewLabs.PlayerPrefs, with the members the game calls.
// Values are kept in memory, read on first use from a plain text file (a "key<TAB>value" line
// each) and written back to it by Flush.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace PreviewLabs
{
	public static class PlayerPrefs
	{
		private static string file = "PlayerPrefs.txt";
		private static Dictionary<string, string> values;

		// Setting the file starts afresh: it is read again on the next use.
		public static string path { get { return file; } set { file = value; values = null; } }

		private static Dictionary<string, string> Values()
		{
			if (values == null)
			{
				values = new Dictionary<string, string>();
				if (File.Exists(file))
				{
					foreach (string line in File.ReadAllLines(file))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				}
			}
			return values;
		}

		public static bool HasKey(string key) { return Values().ContainsKey(key); }

		public static long GetLong(string key) { return long.Parse(Values()[key], CultureInfo.InvariantCulture); }
		public static int GetInt(string key) { return int.Parse(Values()[key], CultureInfo.InvariantCulture); }
		public static float GetFloat(string key) { return float.Parse(Values()[key], CultureInfo.InvariantCulture); }
		public static bool GetBool(string key) { return Values()[key] == "True"; }

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return Values().TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetLong(string key, long value) { Values()[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetInt(string key, int value) { Values()[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Values()[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetBool(string key, bool value) { Values()[key] = value.ToString(); }
		public static void SetString(string key, string value) { Values()[key] = value; }

		public static void Flush()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values()) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(file, lines);
		}
	}
}
