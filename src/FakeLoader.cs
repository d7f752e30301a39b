/*
 * Fills a loading bar over about five seconds. On the first run it then marks the tutorial as seen
 * and loads scene 1. On later runs it loads scene 2 directly when Komunikacija.kupioInapp is set;
 * otherwise it asks communication which ad is available. AdsChecked then either shows a continue
 * button or requests an ad and loads scene 2. Presses count as clicks only when matched to a
 * release on the same HUD collider.
 */
using UnityEngine;
using System.Collections;

public class FakeLoader : MonoBehaviour {
	public Camera HudCamera;
	public GameObject buttonObject;
	public Komunikacija communication;
	public GameObject chickensObjects;
	public Transform loaderBar;
	string rez2dKamera=string.Empty;
	string pom=string.Empty;
	// Use this for initialization
	void Start () {
		StartCoroutine ("TestLoader");
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			rez2dKamera=RaycastFunct2DCamera(Input.mousePosition);
			ButtonAnim(rez2dKamera, 0);
		}else if(Input.GetMouseButtonUp(0)){
			string Up=RaycastFunct2DCamera(Input.mousePosition);
			// The click fires only when press and release hit the same object, but the release
			// animation runs either way.
			if(rez2dKamera==Up){
				ClickOn(Up);
			}
			ButtonAnim(rez2dKamera, 1);
		}
	}
	void ClickOn(string boxName)
		{
		// Uses Contains rather than equality, so any object name containing ContinueButton counts.
		if(boxName.Contains("ContinueButton")){
			Debug.Log ("ovde zovi reklame admob");
			if(!Komunikacija.kupioInapp){
				communication.Reklame("Pocetak");
			}
			Application.LoadLevel(2);
		}
	}
	public void CheckWhitchAdIsAvailable(){
		communication.CheckWhitchAdIsAvailable();
		
	}
	public void AdsChecked(string param){
		if(param=="AdMob"){
			buttonObject.SetActive(true);
			chickensObjects.SetActive(false);
		}else{
			Debug.Log ("ovde zovi reklame nije admob");
			if(!Komunikacija.kupioInapp){
				communication.Reklame("Pocetak");
			}
			Application.LoadLevel(2);
		}
	}
	/// <summary>
	/// 101 steps of 0.05 s fill the bar from 0 to 100 percent, followed by a 0.4 s pause.
	/// </summary>
	IEnumerator TestLoader(){	
		for(int i=0;i<101;i++){
			SetPercentage(i);
			yield return new WaitForSeconds(0.05f);
		}
		yield return new WaitForSeconds(0.4f);
		if(PlayerPrefs.HasKey("tutorijal")){
			if(Komunikacija.kupioInapp){
				Application.LoadLevel(2);
			}else{
				CheckWhitchAdIsAvailable();
			}
		}else{
			// Only the key's existence is checked later, so the stored value is never read.
			PlayerPrefs.SetString("tutorijal","aaaa");
			Application.LoadLevel(1);
		}

	}
	void SetPercentage(int i){
		// Width grows linearly: 0 at i=0, 6.5 at 50 and 13 at 100.
		float xScale=(i)*13/100.0f;

					loaderBar.localScale=new Vector3(xScale,1,1);
	}
	void ButtonAnim(string arg, int on){
		if(on==0){
			// pom keeps the pressed name, so the release branch acts on the object that was
			// pressed, not the one under the pointer.
			pom=arg;
			if(GameObject.Find(pom)!=null){
				GameObject objekat=GameObject.Find(pom);
				objekat.GetComponent<Animation>()["dugmeAnimacijaKlik"].speed=2f;
				objekat.GetComponent<Animation>().Play("dugmeAnimacijaKlik");
			}
		}else{
			
			
			// On release, this clears the Animator's buttonPressed flag if the pressed object has
			// an Animator.
			if(GameObject.Find(pom)!=null && GameObject.Find(pom).GetComponent<Animator>()!=null){
				GameObject.Find(pom).GetComponent<Animator>().SetBool("buttonPressed", false);
			}
		}
	}
	private string RaycastFunct2DCamera(Vector3 tach) {
		
		RaycastHit hit;
		Ray ray = HudCamera.ScreenPointToRay(tach+Vector3.forward*4.71f);
		
		if (Physics.Raycast(ray, out hit, 30)) {
			return hit.transform.name;
		}
		return string.Empty;
	}
}
