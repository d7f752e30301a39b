/*
 * Levo and Desno each raise the object by 3 units and shift it 1.66 units sideways, to the left or
 * to the right respectively.
 */
using UnityEngine;

public class Igrac : MonoBehaviour
{

	public void Desno()
	{
		Debug.Log("Cale desno");
		transform.position=new Vector3(transform.position.x+1.66f,transform.position.y+3.0f,transform.position.z);
	}

	public void Levo()
	{
		Debug.Log("Cale levo");
		transform.position=new Vector3(transform.position.x-1.66f,transform.position.y+3.0f,transform.position.z);
	}
}
