/*
 * Returns the text for a key from Localization.txt next to the program, loaded once on the first
 * call; an unknown key comes back unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;

public static class Localization
{
    private static Dictionary<string, string> texts;

    public static string getLocalizedString(string key)
    {
        if (texts == null)
        {
            texts = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Localization.txt")))
            {
                int i = line.IndexOf('=');
                // Lines without '=' or with an empty key are skipped, and a repeated key keeps its
                // last value.
                if (i > 0)
                    texts[line.Substring(0, i)] = line.Substring(i + 1);
            }
        }
        return texts.TryGetValue(key, out string text) ? text : key;
    }
}
