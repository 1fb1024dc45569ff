/*
 * Sets the game's target frame rate to 60 as soon as this object wakes.
 */
using UnityEngine;

public class Config : MonoBehaviour 
{
	void Awake()
	{
		Application.targetFrameRate = 60;
	}
}
