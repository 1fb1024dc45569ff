/*
 * Lazily builds one shared set of four button colours, plus faded copies of them that are used for
 * disabled buttons.
 */
using UnityEngine;

public class GameColors {

    private static GameColors instance;

	public readonly Color[] buttonColors = new Color[]{
        new Color(0f, 0.596f, 0.2745f),
        new Color(1f, 0.9294f, 0f),
        new Color(0f, 0.55294f, 0.8235f),
        new Color(0.8902f, 0.11765f, 0.14118f)
	};
    

	public Color[] buttonColorsDisabled = new Color[4];

    GameColors() {
        for(int i = 0; i < 4; i++) {
            buttonColorsDisabled[i] = buttonColors[i];
            // Color is a struct, so the assignment above copied it, and setting alpha to 0.1 here
            // leaves the entry in buttonColors opaque.
            buttonColorsDisabled[i].a = 0.1f;
        }
    }

    public static GameColors GetInstance() {
        if(instance == null)
        {
            instance = new GameColors();
        }
        return instance;
    }
}
