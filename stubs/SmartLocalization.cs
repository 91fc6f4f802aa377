// Replacement for the SmartLocalization package, which no registry serves: it reads the language
// files that ship with the game (Languages/<code>.txt, one "key=text" a line) beside the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace SmartLocalization {
	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

	public class LanguageManager {
		static LanguageManager instance;
		Dictionary<string, string> textes = new Dictionary<string, string>();

		public event ChangeLanguageEventHandler OnChangeLanguage;

		/// <summary>Loads the default language, English, on first use.</summary>
		public static LanguageManager Instance {
			get {
				if (instance == null) {
					instance = new LanguageManager();
					instance.Charger("en");
				}
				return instance;
			}
		}

		public static bool HasInstance { get { return instance != null; } }

		public string GetTextValue(string key) {
			string texte;
			textes.TryGetValue(key, out texte);
			return texte;
		}

		public void ChangeLanguage(string languageCode) {
			Charger(languageCode);
			if (OnChangeLanguage != null) OnChangeLanguage(this);
		}

		void Charger(string code) {
			textes.Clear();
			foreach (string ligne in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Languages", code + ".txt"))) {
				int egal = ligne.IndexOf('=');
				if (egal > 0) textes[ligne.Substring(0, egal)] = ligne.Substring(egal + 1);
			}
		}
	}
}
