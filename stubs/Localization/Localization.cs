// Stand-in for the Localization package (Language, LanguageCode) and the SmartLocalization namespace: only what the game's scripts use.
using System;
using System.Collections.Generic;
using System.IO;

public enum LanguageCode
{
	EN,
	DE,
	FR,
	ES,
	IT,
	RU,
	JA,
	ZH
}

/// <summary>
/// English texts read once from Resources/Languages/English.txt beside the running assembly: one
/// KEY=text pair a line (split at the first '='), blank lines and lines starting with '#' skipped,
/// "\n" in a text made a newline. An unknown key, or a missing file, gives the key back.
/// </summary>
public static class Language
{
	static Dictionary<string, string> texts;

	public static string FilePath
	{
		get { return Path.Combine(AppContext.BaseDirectory, "Resources", "Languages", "English.txt"); }
	}

	public static LanguageCode CurrentLanguage()
	{
		return LanguageCode.EN;
	}

	public static string Get(string key)
	{
		if(texts == null)
			texts = Load(FilePath);
		string text;
		if(key != null && texts.TryGetValue(key, out text))
			return text;
		return key;
	}

	static Dictionary<string, string> Load(string path)
	{
		var result = new Dictionary<string, string>();
		if(!File.Exists(path))
			return result;
		foreach(string raw in File.ReadAllLines(path))
		{
			string line = raw.TrimEnd('\r');
			if(line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
				continue;
			int eq = line.IndexOf('=');
			if(eq <= 0)
				continue;
			result[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Replace("\\n", "\n");
		}
		return result;
	}
}

namespace SmartLocalization
{
	/// <summary>Only the namespace is imported by the scripts; this keeps it existing.</summary>
	internal static class Placeholder
	{
	}
}
