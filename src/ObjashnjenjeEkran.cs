using UnityEngine;

public class ObjashnjenjeEkran : MonoBehaviour {

	string rez;

	public Camera HUD;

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
		}


		//touch
		if(Input.GetMouseButtonDown(0)){
			rez= RaycastFunct(Input.mousePosition);
			if(rez != string.Empty){
				AnimateButton(GameObject.Find(rez),1);
			}
		}else if(Input.GetMouseButtonUp(0) && rez != string.Empty){
			AnimateButton(GameObject.Find(rez),2);
			string rez2=RaycastFunct(Input.mousePosition);
			
			if(rez == rez2 && rez2=="OKDugme"){
				//idemo na to dugme
				GameObject.Find("ZvuciSve").SendMessage("PustiZvuk",25);
				Debug.Log ("kliknuo ok");
			
				//idi na start
				GameObject.Find("KontrolaSve").SendMessage("UkljuciEkran","0");
				
			}
		}
		
	
	
	
	}


	void AnimateButton(GameObject btn,int Onoff){
		if(Onoff==1){
		}else{
		}
	}


	string RaycastFunct(Vector3 tach){
		RaycastHit Obj;
		Ray ray = HUD.ScreenPointToRay(tach + Vector3.forward * 4.71f);	
		if(Physics.Raycast(ray, out Obj, 30f)){
			return Obj.transform.name;
		}
		return string.Empty;
		
	}
}
