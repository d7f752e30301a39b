/*
 * Resets world gravity at start, then each late frame moves this camera vertically toward the
 * character's height by at most 0.3 units.
 */
using UnityEngine;

public class FollowJuper : MonoBehaviour {
	public Transform Karakter;
	private Transform Cam;
	// Use this for initialization
	void Start () {
		Physics.gravity = new Vector3 (0, -9.81f, 0);

		Cam = transform;
	}


	void LateUpdate()
	{
		Cam.transform.position = Vector3.MoveTowards (Cam.transform.position, new Vector3 (Cam.transform.position.x, Karakter.position.y, Cam.transform.position.z), 0.3f);
	}
}
