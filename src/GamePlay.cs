/*
 * Drives a menu scene: it activates Manager on start, goes to scene 2 on Escape, and turns a tap
 * into a screen switch on the GLAVNI object.
 */
using UnityEngine;

public class GamePlay : MonoBehaviour {

	
	public GameObject Manager;
	
	// Use this for initialization
	void Start () {
		Manager.SetActive (true);
	}
	
	// Update is called once per frame
	string rez;
	void Update () {
		//AKo je back pozovi zavrsi igricu
		if(Input.GetKeyUp(KeyCode.Escape)){
			// The flag is static, so it outlives the scene load that follows.
			GlavniEkran.izIgrica=true;
			Application.LoadLevel(2);
		}
		
		if(Input.GetMouseButtonDown(0)){
			rez=RaycastFunct(Input.mousePosition);
			
		}
		
		if(Input.GetMouseButtonUp(0) && rez != string.Empty){
			string rez2=RaycastFunct(Input.mousePosition);
			
			// A tap counts only if press and release hit the same-named object, so dragging off a
			// button cancels it.
			if(rez == rez2){
				if(rez2 == "Stats"){
					GameObject.Find ("GLAVNI").SendMessage ("UkljuciEkran","0");
				}else
				if(rez2 == "More"){
				}else
					if(rez2 == "Themes"){
					GameObject.Find ("GLAVNI").SendMessage ("UkljuciEkran","2");
				}else
					if(rez2 == "Share"){

				}
			}
		}
	}
	
	string RaycastFunct(Vector3 tach){
		RaycastHit Obj;

		Ray ray = Camera.main.ScreenPointToRay(tach + Vector3.forward * 4.71f);	
		
		if(Physics.Raycast(ray, out Obj, 30f)){
			return Obj.transform.name;
		}
		return string.Empty;
		
	}
}
