/*
 * Tracks which buttons in one column are free: buttonsAvailable holds the indexes of unpressed
 * buttons, and each button's colour follows that state. Clear marks all buttons free with the
 * disabled colour. Press and Release move an index out of and back into the set, and repeating
 * either call with the same index changes nothing.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class ClassicGameButtonsColumn 
{
	public ClassicGameButton[] buttons;
	public HashSet<int> buttonsAvailable = new HashSet<int>();


	public void Select()
	{
		foreach (ClassicGameButton button in buttons) 
		{
			button.gameButton.SetEnabledColor ();
		}
	}


	/// <summary>
	/// Gives the disabled colour back only to free buttons, so pressed ones keep the enabled
	/// colour.
	/// </summary>
	public void Unselect()
	{
		int index = 0;

		foreach (ClassicGameButton button in buttons) 
		{
			if (buttonsAvailable.Contains (index)) 
			{
				button.gameButton.SetDisabledColor ();
			}

			index++;
		}
	}


	public void Press(int index)
	{
		if (buttonsAvailable.Contains (index)) 
		{
			buttonsAvailable.Remove (index);
			buttons [index].gameButton.SetEnabledColor ();
		}
	}


	public void Release(int index)
	{
		if (!buttonsAvailable.Contains (index)) 
		{
			buttonsAvailable.Add (index);
			buttons [index].gameButton.SetDisabledColor ();
		}
	}


	public void Clear()
	{
		buttonsAvailable.Clear ();
		int index = 0;

		foreach (ClassicGameButton button in buttons) 
		{
			button.gameButton.SetDisabledColor ();
			buttonsAvailable.Add (index);
			index++;
		}
	}

}
