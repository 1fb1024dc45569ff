/*
 * Forwards pointer input on a grid button to the assigned controller, passing itself so its row
 * and col identify it. Leaving the button counts as a release, so a finger sliding off does not
 * leave it held.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button), typeof(Image))]
public class ClassicGameButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler 
{
	public GameButton gameButton;
	public int row;
	public int col;
	public ClassicGameGameplay gameController;


	public void OnPointerDown(PointerEventData eventData)
	{
		if (gameController != null) 
		{
			gameController.ButtonPress (this);
		}
	}



	public void OnPointerUp(PointerEventData eventData)
	{
		if (gameController != null) 
		{
			gameController.ButtonRelease (this);
		}
	}


	public void OnPointerExit(PointerEventData eventData)
	{
		if (gameController != null) 
		{
			gameController.ButtonRelease (this);
		}
	}

}
