/*
 * Sets the screen orientation to LandscapeLeft when the object awakes.
 */
using UnityEngine;

public class LoadPortrait : MonoBehaviour 
{

	void Awake()
	{
		Screen.orientation=ScreenOrientation.LandscapeLeft;
	}
}
