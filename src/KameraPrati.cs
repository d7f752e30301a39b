/*
 * Forces landscape orientation on wake, then each late frame moves this camera horizontally toward
 * the character's x by at most 0.2 units.
 */
using UnityEngine;

public class KameraPrati : MonoBehaviour {
	public Transform Karakter;
	private Transform Cam;

	void Awake()
	{
		Screen.orientation = ScreenOrientation.LandscapeLeft;
	}

	void Start () {
		Cam = transform;
	}

	void LateUpdate()
	{
		Cam.transform.position = Vector3.MoveTowards (Cam.transform.position, new Vector3 (Karakter.position.x, Cam.transform.position.y, Cam.transform.position.z), 0.2f);
	}
}
