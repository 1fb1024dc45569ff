/*
 * Gameplay panel hooks that pause the game and open the pause panel when back is pressed or the
 * app goes to the background. Closing toward the pause panel sets animation type 1 and returns
 * false; any other target gets type 0 and returns true.
 */
using UnityEngine;

public class ClassicGamePlayScreenManagerPanel : MonoBehaviour, IScreenManagerPanel {
	private ClassicGameGameplay gameplay;

	public Animator classicGamePauseAnim;

	public ScreenManager manager;

	private void Awake() {
		// Stays null if the object has no ClassicGameGameplay, which is why the calls below check
		// it.
		gameplay = GetComponent<ClassicGameGameplay> ();
	}

	public void OnOpen(Animator prev, Animator me) {
	}

	public bool OnClose(Animator sender, Animator target) {
		if (target == classicGamePauseAnim) {
			sender.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 1);
			return false;
		} else {
			sender.SetInteger(CustomScreenManagerInit.animationTypeParameterId, 0);
			return true;
		}
	}

	public bool OnBackClick(ScreenManager manager, Animator previous) {
		if (gameplay != null) {
			gameplay.Pause ();
		}
		manager.OpenPanel (classicGamePauseAnim);

		return false;
	}

	/// <summary>
	/// Unity passes true when the app is paused; the panel opens through the serialized manager
	/// field, so that field must be assigned.
	/// </summary>
	private void OnApplicationPause( bool pauseStatus ) {
		if (pauseStatus) {
			if (gameplay != null) {
				gameplay.Pause ();
			}
			manager.OpenPanel (classicGamePauseAnim);
		}
	}
}
