// Stand-in for Easy Save 2 (a store asset, not served by any registry): each key is a plain text
// file under Application.persistentDataPath, its values separated by commas.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class ES2
{
	static string PathOf(string key)
	{
		return Path.Combine(Application.persistentDataPath, key + ".txt");
	}

	public static bool Exists(string key)
	{
		return File.Exists(PathOf(key));
	}

	public static void Save<T>(T[] data, string key)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(PathOf(key), string.Join(",", data));
	}

	public static T[] LoadArray<T>(string key)
	{
		return File.ReadAllText(PathOf(key)).Split(',', StringSplitOptions.RemoveEmptyEntries)
			.Select(v => (T)Convert.ChangeType(v.Trim(), typeof(T))).ToArray();
	}
}
