/*
 * Pairs a UI button with its image and the two colors it shows, and switches the image between the
 * active color and the inactive color.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameButton
{
    public Button button;
    public Color color;
    public Color disabledColor;
    public Image image;

    public void SetEnabledColor()
    {
        image.color = color;
    }

    public void SetDisabledColor()
    {
        image.color = disabledColor;
    }
}
