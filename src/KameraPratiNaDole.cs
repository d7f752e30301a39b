/*
 * Each frame sets this object's y to Target's y plus Pomeraj (-2 by default), keeping its own x
 * and z.
 */
using UnityEngine;

public class KameraPratiNaDole : MonoBehaviour
{

	public Transform Target;
	private Transform thisTransform;
	public float Pomeraj=-2f;

	void Start () 
	{
		thisTransform = this.transform;
	}

	void Update ()
	{
		thisTransform.position = new Vector3(thisTransform.position.x, Target.position.y+Pomeraj, thisTransform.position.z);
	}
}
