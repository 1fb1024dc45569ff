/*
 * Opens two fixed store-page links through Application.OpenURL, one parameterless method per
 * button so UI events can call them directly.
 */
using UnityEngine;

public class OtherGames : MonoBehaviour 
{
	const string GAME1_URL = "https://play.google.com/store/apps/details?id=com.torvira.trashtower";
	const string GAME2_URL = "https://play.google.com/store/apps/details?id=com.torvira.wordsconstructor";


	public void OpenGame1()
	{
		Application.OpenURL (GAME1_URL);
	}


	public void OpenGame2()
	{
		Application.OpenURL (GAME2_URL);
	}
}
