/*
 * Loads translated UI texts for one language from text files under the application's
 * Resources\lang\<code> folder. Each file name is a category, and each "name=text" line becomes
 * the key "category.name". Setting Language rebuilds the whole table. GetLocalizedString looks up
 * keys such as "general.audio", and a missing key returns a visible "Not Localized" marker instead
 * of throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DevExpress.XtraEditors;
using System.IO;

namespace StreamCatcher.Localization
{
	public class LanguageFileReader
	{
		private LanguageType mLanguage;
		private Dictionary<string, string> mLocalizedStrings;

		/// <summary>
		/// Wir initialisieren den LanguageReader mit einem bestimmten Sprachcode...
		/// </summary>
		public LanguageFileReader(LanguageType languageType)
		{
			Language = languageType;
		}

		/// <summary>
		/// Folder code for the current language; any value not listed falls back to "de".
		/// </summary>
		public string LanguageString
		{
			get 
			{
				switch (mLanguage)
				{

					case LanguageType.DE: return "de";
					case LanguageType.EN: return "en";
                    case LanguageType.ES: return "es";
                    case LanguageType.FR: return "fr";
					default: return "de"; //Deutsch
				}
			}
		}

		public LanguageType Language
		{
			get { return mLanguage; }
			// Discards the previous table before loading, so a missing language folder leaves it
			// empty. A file that fails is reported in a message box, and loading continues with
			// the next file.
			set
			{
				mLanguage = value;
				mLocalizedStrings = new Dictionary<string, string>();

				string langPath = System.Windows.Forms.Application.StartupPath + "\\Resources\\lang\\" + LanguageString;
				if (Directory.Exists(langPath))
				{

					string[] files = Directory.GetFiles(langPath, "*.txt");

					foreach (string file in files)
					{
						try
						{
							string category = Path.GetFileNameWithoutExtension(file);
							StreamReader reader = new StreamReader(file, Encoding.Default);
							try
							{
								while (!reader.EndOfStream)
								{
									string line = reader.ReadLine();
									// Lines starting with '#' are comments. idx > 0 also skips
									// lines with no '=' or an empty name.
									if (!line.StartsWith("#"))
									{
										int idx = line.IndexOf('=');
										if (idx > 0)
										{
											string key = category + "." + line.Substring(0, idx);

											// A literal backslash-n in the file becomes a real
											// line break.
											string text = line.Substring(idx + 1).Replace("\\n", "\n");

											// When a key repeats, the first definition read is
											// kept.
											if (!mLocalizedStrings.ContainsKey(key))
												mLocalizedStrings.Add(key, text);
										}
									}
								}
							}
							finally
							{
								if (reader != null)
									reader.Dispose();
							}
						}
						catch (Exception ex)
						{

							XtraMessageBox.Show(ex.Message);
						}
					}
				}

			}
		}

        public bool CategoryAvailable(string catID)
        {
            string langPath = System.Windows.Forms.Application.StartupPath + "\\Resources\\lang\\" + LanguageString + "\\" + catID + ".txt";
            return File.Exists(langPath);
        }

        public string GetLocalizedString(string id)
        {
            if (mLocalizedStrings.ContainsKey(id))
                return mLocalizedStrings[id];
            else
                return "Not Localized: " + LanguageString +" " + id;
        }
    }
  
}
