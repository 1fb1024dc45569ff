/*
 * Computes shared statics for the panels: the horizontal pivots of the two menu circles and the
 * hashed id of the "Type" animator parameter. Init must run before any panel reads them.
 */
using UnityEngine;

public class CustomScreenManagerInit : MonoBehaviour, IScreenManagerInit {
	private const int menuCirclesPositionX = 360;
	private const string AnimationTypeName = "Type";

	public const float tapOnSpeedPivotY = 0.1875f;
	public const float classicGamePivotY = 0.8125f;

	public Canvas canvas;

	public static float tapOnSpeedPivotX;
	public static float classicGamePivotX;
	public static int animationTypeParameterId;

	public void Init() {
		// 360 canvas units times scaleFactor gives pixels; dividing by width gives a pivot
		// fraction. Example: scale 1, width 1440 gives 0.5 - 0.25 = 0.25.
		tapOnSpeedPivotX = 0.5f - menuCirclesPositionX * canvas.scaleFactor / Screen.width;
		// Mirror of the other pivot: 0.75 in that example.
		classicGamePivotX = 1f - tapOnSpeedPivotX;

		animationTypeParameterId = Animator.StringToHash (AnimationTypeName);
	}
}
