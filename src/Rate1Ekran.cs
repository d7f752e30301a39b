/*
 * Handles the first screen of a rating prompt, with taps cast from HUDCamera. Back, DugmeSad and
 * DugmeNormal send PustiZvuk to ZvuciSve, tell KontrolaSve to show screen 0 and hide this object.
 * DugmeHappy sends PustiZvuk, activates EkranRate2 and hides this one.
 */
using UnityEngine;

public class Rate1Ekran : MonoBehaviour {
	
	string rez;

	public GameObject EkranRate2;

	public Camera HUDCamera;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	
		//tastatura
		if(Input.GetKeyUp(KeyCode.Escape)){
			//back je
			//gasi se
			//grafika se prikazuje
			GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
			GameObject.Find("KontrolaSve").SendMessage("UkljuciEkran","0");
			gameObject.SetActive(false);
		}
		
		
		//touch
		if(Input.GetMouseButtonDown(0)){
			// The pressed object's name is kept in rez until release.
			rez= RaycastFunct(Input.mousePosition);
			if(rez != string.Empty){
				AnimateButton(GameObject.Find(rez),1);
			}
		}else if(Input.GetMouseButtonUp(0) && rez != string.Empty){
			AnimateButton(GameObject.Find(rez),2);
			string rez2=RaycastFunct(Input.mousePosition);
			
			// A button fires only if the release hits the same-named object as the press, so
			// sliding off cancels it.
			if(rez == rez2){
			if(rez2=="DugmeSad"){
				//idemo na to dugme
				GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);

				//idi na start
				GameObject.Find("KontrolaSve").SendMessage("UkljuciEkran","0");
				gameObject.SetActive(false);

			}else if(rez2=="DugmeNormal"){
				GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
				
				//idi na start
				GameObject.Find("KontrolaSve").SendMessage("UkljuciEkran","0");
				gameObject.SetActive(false);


			}else if(rez2=="DugmeHappy"){

				GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
				EkranRate2.SetActive(true);
				gameObject.SetActive(false);


			}
			}
		}
		
		
		
		
	}
	
	
	void AnimateButton(GameObject btn,int Onoff){

	}
	
	
	string RaycastFunct(Vector3 tach){
		RaycastHit Obj;
		// Rays start from HUDCamera, so taps are matched against that camera's view.
		Ray ray = HUDCamera.ScreenPointToRay (tach + Vector3.forward * 4.71f);		
		if(Physics.Raycast(ray, out Obj, 30f)){
			return Obj.transform.name;
		}
		return string.Empty;
		
	}
}
