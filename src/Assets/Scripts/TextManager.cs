using System.Collections.Generic;
using System.Text;
using System.IO;
using UnityEngine;

/// <summary>
/// Singleton class responsible for managing text output.
/// </summary>
public class TextManager
{
    #region Constants

    /// <summary>
    /// Constant representing German.
    /// </summary>
    public const int LANGUAGE_DE = 0;
    /// <summary>
    /// Constant representing English.
    /// </summary>
    public const int LANGUAGE_EN = 1;

    #endregion

    #region Members

    private int language = LANGUAGE_DE;
    private Dictionary<string, string> texts = null;
    private static TextManager instance;

    #endregion

    #region Accessors

    /// <summary>
    /// Gets the singleton instance of the text manager.
    /// </summary>
    /// <value>
    /// The singleton instance.
    /// </value>
    public static TextManager Instance
    {
        get
        {
            if (instance == null)
            {
                // The constructor stores itself in instance, so the result of new is not kept
                // here.
                new TextManager();
            }

            return instance;
        }
    }

    /// <summary>
    /// Gets the current language.
    /// </summary>
    /// <value>
    /// The language.
    /// </value>
    public int Language
    {
        get { return language; }
    }

    /// <summary>
    /// Gets a value indicating whether the texts are loaded.
    /// </summary>
    /// <value>
    ///   <c>true</c> if text tables are loaded; otherwise, <c>false</c>.
    /// </value>
    public bool TextsLoaded
    {
        get
        {
            if (texts == null)
            {
                return false;
            }
            return (texts.Count > 0);
        }
    }

    #endregion

    #region Constructor

    /// <summary>
    /// Prevents a default instance of the <see cref="TextManager"/> class from being created.
    /// </summary>
    private TextManager()
    {
        UnityEngine.Debug.Log("TextManager.ctor");
        // A second construction only logs an error. instance keeps pointing at the first object.
        if (TextManager.instance != null)
        {
            UnityEngine.Debug.LogError("Cannot have two instances of TextManager singleton.");
            return;
        }

        language = LANGUAGE_DE;

        instance = this;
    }

    #endregion

    /// <summary>
    /// Gets the text associated with the specified key.
    /// </summary>
    /// <param name="key">The key.</param>
    /// <returns>Output text associated with key.</returns>
    public string GetText(string key)
    {
        // LoadTexts must succeed first, because texts stays null until then. Keys are stored
        // uppercase and this lookup does not convert, so callers must pass uppercase keys. A
        // missing key comes back as "<KEY>".
        if (texts.ContainsKey(key))
        {
            return texts[key];
        }

        return "<" + key + ">";
    }

    /// <summary>
    /// Load text from csv file.
    /// </summary>
    /// <param name="filename">csv file</param>
    /// <param name="language">LANGUAGE_DE (0) or LANGUAGE_EN (1)</param>
    public bool LoadTexts(string filename, int language)
    {
        // open file
        string file = filename;

        TextAsset ta = (TextAsset)Resources.Load(file, typeof(TextAsset));
        if (ta == null)
        {
            UnityEngine.Debug.Log("Error! Could not open file " + file);
            return false;
        }

        if (texts == null)
        {
            texts = new Dictionary<string, string>();
        }
        // Each load replaces the whole table, so entries from a previously loaded language do not
        // survive.
        texts.Clear();

        StringReader readFile = new StringReader(ta.text);

        // row counts data lines from 1, with the header excluded. It is therefore one less than
        // the file line number.
        int row = 1;
        // Column 0 holds the key and language n sits in column n+1. For example, LANGUAGE_EN (1)
        // reads column 2.
        int lang_in_file = language + 1; // column index in file
        bool firstRow = true;

        while (true)
        {
            // read line or break at end of file
            string line = readFile.ReadLine();
            if (line == null)
            {
                break;
            }		

            // skip first row (language headers)
            if (firstRow)
            {
                firstRow = false;
                continue;
            }
			
			// read line entries
			string[] entries = SplitLine(line, row);
			
            // extract key and string entry
            if (lang_in_file < entries.Length)
            {
                string key = entries[0].ToUpper();
				if (key != string.Empty) {
	                // For duplicate keys the first occurrence is kept.
	                if (texts.ContainsKey(key))
	                {
	                    UnityEngine.Debug.Log("Warning! Duplicate text ID: " + key + " (Line " + row + ")");
	                }
	                else
	                {
                        string txt = entries[lang_in_file];
                        // Both <br> and <BR> become newlines. Mixed case such as <Br> is left as
                        // is.
                        txt = txt.Contains(@"<br>") ? txt.Replace(@"<br>", "\n") : txt;
                        txt = txt.Contains(@"<BR>") ? txt.Replace(@"<BR>", "\n") : txt;
                        texts.Add(key, txt);
	                }
				}
            }

            ++row;
        }
        readFile.Close();

        UnityEngine.Debug.Log("Language " + language + " loaded (" + texts.Count + " strings).");
        return true;
    }
	
	/// <summary>
	/// Splits the string by comma.
	/// </summary>
	/// <param name="s">The string to be parsed.</param>
	/// <returns>An array of strings.</returns>
	private static string[] SplitLine(string s, int row) {
		List<string> list = new List<string>();
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < s.Length; ++i) {
			char c = s[i];
			if (c == '\"') {
				// read quotation
				while (true) {
					// jump to next quotation
					int index = s.IndexOf('\"', i+1);
					if (index == -1) {
						Debug.LogWarning("Invalid format in line "  + row + "!");
						break;
					}
					
					// append string up till the quotation
					sb.Append(s.Substring(i+1, index-i-1));
					i = index;
					
					// if double quotation, add a single quotation and continue
					if (((index+1) < s.Length) && (s[index+1] == '\"')) {
						sb.Append('\"');
						++i;
					}
					else {
						// close quotation
						break;
					}
				}
			}
			else if (c == ',') {
				// add entry and clear stringbuilder
				list.Add(sb.ToString());
				sb.Length = 0;
			}
			else {
				// add letter to stringbuilder
				sb.Append(c);
			}
		}
		
		// add last entry
		list.Add(sb.ToString());

		return list.ToArray();
	}
}
