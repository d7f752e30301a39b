/*
 * Unless food is held, this slot moves left 0.004 units per frame toward x -1000. Past x -1 it
 * jumps 6.85 units right and shows its first child again at a fixed local position.
 */
using UnityEngine;

public class SlotScript : MonoBehaviour {
	Vector3 Dest;
	// Use this for initialization
	void Start () {
		Dest = new Vector3(-1000.0f,0,0);
	}
	
	// Update is called once per frame
	void Update () {
		if(!KontrolaSvinje.PodigoHranu)
		{
			transform.position = Vector3.MoveTowards(transform.position,Dest,0.004f);
		if(transform.position.x < -1)
		{
			transform.Translate(6.85f,0,0);
				Transform Forma = transform.GetChild(0);
				Forma.localPosition = new Vector3(0,0.489f,-0.5f);
				Forma.gameObject.SetActive(true);
		}
		}
	}

}
