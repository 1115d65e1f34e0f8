// Stand-in for I2 Localization's LocalizationManager: reads the game's language file (I2Languages.csv,
// a column a language after Key, Type and Desc, as I2 exports it) and answers terms in the current
// language.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace I2.Loc
{
	public static class LocalizationManager
	{
		const int FirstLanguageColumn = 3;
		static List<string> languages;
		static Dictionary<string, string[]> terms;
		static string current;

		static LocalizationManager()
		{
			Host.afterReset += () => current = null;
		}

		/// <summary>
		/// The file's first language until it is set.
		/// </summary>
		public static string CurrentLanguage
		{
			get
			{
				load();
				return current ?? languages[0];
			}
			set { current = value; }
		}

		public static bool HasLanguage(string language, bool allowDiscardingRegion = true, bool initialize = true)
		{
			load();
			return languages.Contains(language);
		}

		/// <summary>
		/// The term itself where the file has no text for it in the current language.
		/// </summary>
		public static string GetTermTranslation(string term, bool fixForRTL = true)
		{
			string language = CurrentLanguage;
			int column = FirstLanguageColumn + languages.IndexOf(language);
			string[] cells;
			if (terms.TryGetValue(term, out cells) && column < cells.Length && cells[column] != "")
				return cells[column];
			return term;
		}

		static void load()
		{
			if (terms != null)
				return;
			string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "I2Languages.csv"));
			languages = new List<string>(lines[0].Split(',')[FirstLanguageColumn..]);
			terms = new Dictionary<string, string[]>();
			for (int i = 1; i < lines.Length; i++)
			{
				string[] cells = lines[i].Split(',');
				terms[cells[0]] = cells;
			}
		}
	}
}
