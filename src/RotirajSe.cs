using UnityEngine;

public class RotirajSe : MonoBehaviour
{
	
	// Update is called once per frame
	void Update ()
	{
		transform.Rotate(0f,0.5f,0f);
	}
}
