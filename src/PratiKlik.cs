/*
 * Makes the eyes follow a press that begins on empty space. While held, the swapped-in Oko1 and
 * Oko2 look each frame at Pomocni, which sits 2 units in front of the camera under the pointer. On
 * release the straight eye objects come back.
 */
using UnityEngine;

public class PratiKlik : MonoBehaviour {
	public Transform Glava;
	public Transform Oko1;
	public Transform Oko2;
	public Transform Oko1Pravo;
	public Transform Oko2Pravo;
	bool Prati;
	public Transform Pomocni;
string rez;
	void Start () {
	
	}
	
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{		
			
			rez = RaycastFunct (Input.mousePosition);
			
			// Only a press that hits no collider within 30 units starts tracking; presses on
			// objects are only logged.
			if(rez == string.Empty)
			{
				Prati = true;
				Oko1Pravo.gameObject.SetActive(false);
				Oko2Pravo.gameObject.SetActive(false);
				Oko1.gameObject.SetActive(true);
				Oko2.gameObject.SetActive(true);

				
			}
			else
			{
				Debug.Log(rez);
			}
			
		}



		if(Input.GetMouseButton(0) && Prati)
		{
			Debug.Log ("prati");
			Pomocni.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,2.0f));
			Oko1.LookAt(Pomocni);
			Oko2.LookAt(Pomocni);
		}
		// Every release restores the straight eyes, whether or not tracking started.
		if (Input.GetMouseButtonUp (0)) {
			Prati = false;
			Oko1Pravo.gameObject.SetActive(true);
			Oko2Pravo.gameObject.SetActive(true);
			Oko1.gameObject.SetActive(false);
			Oko2.gameObject.SetActive(false);
		}
	}	
	
	
	string RaycastFunct(Vector3 tach){
		
		
		RaycastHit hit ;
		Ray pretvorioM=Camera.main.ScreenPointToRay(tach + Vector3.forward*4.71f);
		
		if(Physics.Raycast (pretvorioM,out hit, 30)) {
			
			
			return hit.transform.name;
			
		} else {
			return string.Empty;
		}
		
		
		
	}
}
