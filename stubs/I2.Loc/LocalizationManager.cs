// Small working replacement of I2 Localization's term lookup, written for this project from its callers.
// Reads Resources/I2Languages.csv (Key column, then one column per language) beside the program; first language.
using System;
using System.Collections.Generic;
using System.IO;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private static Dictionary<string, string> _terms;

        public static string GetTranslation(string term)
        {
            if (_terms == null)
            {
                _terms = new Dictionary<string, string>();
                string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.csv"));
                for (int i = 1; i < lines.Length; i++)
                {
                    string[] cells = lines[i].Split(',');
                    if (cells.Length > 1)
                    {
                        _terms[cells[0]] = cells[1];
                    }
                }
            }
            return _terms.TryGetValue(term, out string text) ? text : term;
        }
    }
}
