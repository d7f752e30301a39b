using UnityEngine;

public class kameraPomeraj : MonoBehaviour {

	public Transform igrac;
	
	private Transform pom;

	// Use this for initialization
	void Start ()
	{
		pom=transform;
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		pom.position=Vector3.Lerp(transform.position,new Vector3(igrac.position.x+1.5f,transform.position.y,transform.position.z),0.2f);
	}
}
