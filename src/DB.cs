using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The saved data: one "key=value" line each in a plain file in Application.persistentDataPath, read
/// at open and written at save.
/// </summary>
public class DB {
	static string path;
	static Dictionary<string, string> table = new Dictionary<string, string>();

	/// <summary>
	/// An empty name opens the shared file.
	/// </summary>
	public static void open(string name) {
		path = Path.Combine(Application.persistentDataPath, (string.IsNullOrEmpty(name) ? "share" : name) + ".txt");
		table.Clear();
		if(File.Exists(path)) {
			foreach(string line in File.ReadAllLines(path)) {
				int split = line.IndexOf('=');
				table[line.Substring(0, split)] = line.Substring(split + 1);
			}
		}
	}

	public static void save() {
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		List<string> lines = new List<string>();
		foreach(KeyValuePair<string, string> pair in table) {
			lines.Add(pair.Key + "=" + pair.Value);
		}
		File.WriteAllLines(path, lines);
	}

	public static string get(string key) {
		string value;
		return table.TryGetValue(key, out value) ? value : null;
	}

	public static void set(string key, string value) {
		table[key] = value;
	}
}
