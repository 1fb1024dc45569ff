/*
 * Game-over panel hooks that choose the open and close animation variant through the shared "Type"
 * animator integer, and send the back button to the main menu. On its first open the panel moves
 * its pivot to the classic-game pivot from CustomScreenManagerInit, so Init must have run before
 * then.
 */
using UnityEngine;

public class ClassicGameOverScreenManagerPanel : MonoBehaviour, IScreenManagerPanel {
	/// <summary>
	/// Static, so the pivot is set once for all instances; a second instance would never set its
	/// own rt.
	/// </summary>
	private static bool inited = false;
	
	private RectTransform rt;

	public Animator classicGamePlayAnim;
	public Animator mainMenuAnim;

	public void OnOpen(Animator prev, Animator me) {
		if (!inited) {
			rt = this.gameObject.GetComponent<RectTransform>();
			rt.pivot = new Vector2(CustomScreenManagerInit.classicGamePivotX, CustomScreenManagerInit.classicGamePivotY);
			inited = true;
		}
		
		if (prev == classicGamePlayAnim) {
			// Type 1 selects the variant for arriving from gameplay; any other source leaves the
			// parameter as it was.
			me.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 1);
		}
	}
	
	public bool OnClose(Animator sender, Animator target) {
		if (target == classicGamePlayAnim) {
			sender.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 1);
		}
		else {
			sender.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 0);
		}
		
		return true;
	}

	public bool OnBackClick(ScreenManager manager, Animator previous) {
		// Opens the main menu itself and then returns false.
		manager.OpenPanel (mainMenuAnim);
		return false;
	}
}
