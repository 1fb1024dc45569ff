/*
 * Edits the players' names. Start fills each input field from the saved options. Save cleans each
 * field, puts back a default name when one of the first three fields is left empty, and writes all
 * the names back to Options.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Threading;
using System.Globalization;

public class PlayersNamesAdapter : MonoBehaviour
{
    public InputField[] inputFields;
    private Options options;

    private void Start()
    {
        options = Options.GetInstance();

        int i = 0;
        foreach (InputField inp in inputFields)
        {
            // players_names needs at least as many entries as there are input fields.
            inp.text = options.players_names[i++];
        }
    }

    public void Save()
    {
        int i = 0;
        foreach (InputField inp in inputFields)
        {
            // The field is tamed for capitals first and then trimmed, so a name of only spaces
            // becomes empty and gets a default.
            inp.text = NameFilter(inp.text, 4).Trim();
            if (inp.text.Length == 0)
            {
                // A fourth or later field that is left empty stays empty.
                switch (i)
                {
                    case 0:
                        inp.text = Options.PLAYER1_NAME_DEFAULT;
                        break;
                    case 1:
                        inp.text = Options.PLAYER2_NAME_DEFAULT;
                        break;
                    case 2:
                        inp.text = Options.PLAYER3_NAME_DEFAULT;
                        break;
                }
            }
            options.players_names[i++] = inp.text;
        }
        options.SavePlayersNames();
    }

    /// <summary>
    /// Counts the uppercase letters. If there are more than maxUpperChars, the whole name is
    /// lower-cased and then title-cased with the current culture. "JOHNNY" has 6 capitals, so it
    /// becomes "Johnny", while "JOHN" with 4 is kept as it is.
    /// </summary>
    public string NameFilter(string name, int maxUpperChars = 4)
    {
        int i = 0;
        foreach (var c in name)
        {
            if (Char.IsUpper(c))
            {
                i += 1;
            }
        }

        if (i > maxUpperChars)
        {
            TextInfo ti = Thread.CurrentThread.CurrentCulture.TextInfo;
            return ti.ToTitleCase(ti.ToLower(name));
        }

        return name;
    }
}
