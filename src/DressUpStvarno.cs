/*
 * Runs a dress-up screen where the player browses hats, glasses and outfit textures, picks one per
 * part, and sees whether the shown item is picked, free or locked. Browsing changes the static
 * current indices. Picking copies them into private chosen indices, and VratiNaOdabrane restores
 * the shown items from those. Update turns a press and release on the same HUD collider into one
 * action, and routes the arrows through the part chosen by Selektuj. Enabling the screen restores
 * items from PlayerPrefs, and disabling it writes the current indices back.
 */
using UnityEngine;

public class DressUpStvarno : MonoBehaviour {
	
	public GameObject[] Efekti;
	public GameObject DressUpDugme;
	public GameObject xDugme;
	public LineRenderer[]Linije;
	public GameObject[] DugmiciSelect;
	public GameObject StandardniEkran;
	public GameObject[] BeliDugmici;
	public GameObject[] PlaviDugmici;
	public Transform[] Tacke;
	public GameObject[] Kape;
	public GameObject[] Naocare;
	public Material Odelo;
	/// <summary>
	/// Outfit texture index, from 0 to 13. It is static like the hat and glasses indices below, so
	/// it keeps its value across this component's disable and enable.
	/// </summary>
	public static int BrojTrenutnoOdelo;
	private int BrojIzabranoOdelo;

	/// <summary>
	/// -1 means no hat is shown, because the show/hide loops then activate none.
	/// </summary>
	public static int BrojTrenutneKape=-1;
	public static int BrojTrenutneNaocare=-1;
	private int BrojIzabraneKape=-1;
	private int BrojIzabraneNaocare=-1;
	/// <summary>
	/// Part chosen by Selektuj: 0 is hats, 1 is glasses, 2 is the outfit. Any other value makes the
	/// arrow, pick and check methods do nothing.
	/// </summary>
	private int TrenutnoSelektovan;
	/// <summary>
	/// Counts enables of this instance. Its parity picks which log line OnEnable writes.
	/// </summary>
	private int PomReklame=0;

	/// <summary>
	/// Name of the collider hit on mouse press. It is kept until release so that the click fires
	/// only when the release hits the same object.
	/// </summary>
	private string rez=string.Empty;

	public Camera HudCamera;
	
	/// <summary>
	/// Shows exactly the chosen hat and glasses (none when -1), loads the chosen outfit texture,
	/// and resets the browsed static indices to the chosen ones.
	/// </summary>
	public void VratiNaOdabrane(){
			for(int i=0;i<Kape.Length;i++){
				if(i==BrojIzabraneKape){
					Kape[i].SetActive(true);
				}else{
					Kape[i].SetActive(false);
				}
			}
			for(int i=0;i<Naocare.Length;i++){
				if(i==BrojIzabraneNaocare){
					Naocare[i].SetActive(true);
				}else{
					Naocare[i].SetActive(false);
				}
			}
		Odelo.mainTexture = Resources.Load<Texture>("Odela/Textura"+BrojIzabranoOdelo);
		BrojTrenutneKape=	BrojIzabraneKape;
		BrojTrenutneNaocare=BrojIzabraneNaocare;
		BrojTrenutnoOdelo=BrojIzabranoOdelo;
	}

	private void PodesiNaPocetku(){
		// Missing keys fall back to no hat, no glasses and outfit 0. The visible items and the
		// static indices both take the saved values, so OnDisable saves them back unchanged.
		int MojaKapa=PlayerPrefs.GetInt("BrojTrenutneKape", -1);
		int MojeNaocare=PlayerPrefs.GetInt("BrojTrenutneNaocare", -1);
		int MojeOdelo=PlayerPrefs.GetInt("BrojTrenutnoOdelo", 0);
		BrojTrenutneKape=MojaKapa;
		BrojTrenutneNaocare=MojeNaocare;
		BrojTrenutnoOdelo=MojeOdelo;
		
		for(int i=0;i<Kape.Length;i++){
			if(i==MojaKapa){
				Kape[i].SetActive(true);
			}else{
				Kape[i].SetActive(false);
			}
		}
		for(int i=0;i<Naocare.Length;i++){
			if(i==MojeNaocare){
				Naocare[i].SetActive(true);
			}else{
				Naocare[i].SetActive(false);
			}
		}
		Odelo.mainTexture = Resources.Load<Texture>("Odela/Textura"+MojeOdelo);


	}
	/// <summary>
	/// Saves the browsed static indices, not the private chosen ones, under the same keys that
	/// PodesiNaPocetku reads.
	/// </summary>
	private void SacuvajNaKraju(){
		PlayerPrefs.SetInt("BrojTrenutneKape",BrojTrenutneKape);
		PlayerPrefs.SetInt("BrojTrenutneNaocare",BrojTrenutneNaocare);
		PlayerPrefs.SetInt("BrojTrenutnoOdelo",BrojTrenutnoOdelo);

	}

	/// <summary>
	/// On each activation this reloads the saved items, alternates the log line, resets both
	/// buttons to unit scale and refreshes the pick button.
	/// </summary>
	void OnEnable()
	{
		PodesiNaPocetku ();
		if(PomReklame%2==0){
			Debug.Log("ReklameSaVideo");
		}
		else{
			Debug.Log("ObicneReklame");
		}
		PomReklame++;
		DressUpDugme.transform.localScale=new Vector3(1f,1f,1f);
		xDugme.transform.localScale=new Vector3(1f,1f,1f);

		ProveriDeo ();

	}
	void OnDisable()
	{
		SacuvajNaKraju();
	}
	/// <summary>
	/// Shows only DugmiciSelect[koji] of the first three and resets all three to unit scale.
	/// ProveriDeo passes 0 when the shown item is the chosen one, 1 when it is free and 2 when it
	/// is locked.
	/// </summary>
	public void  PromeniDugme(int koji){
		for(int i=0;i<3;i++){
			DugmiciSelect[i].transform.localScale=new Vector3(1f,1f,1f);
			if(i==koji){
				DugmiciSelect[i].SetActive(true);
			}else{
				DugmiciSelect[i].SetActive(false);
			}
		}
	}


	#region Plus
	/// <summary>
	/// Steps forward, with a wrap through "none". With 3 hats, 2 goes to 3, which becomes -1, so
	/// all hats hide; -1 then goes to 0.
	/// </summary>
	public void PromeniKape(){
		GameObject.Find ("ZvuciSve").SendMessage ("PustiZvuk", 22);
		Efekti[0].SetActive(true);
		BrojTrenutneKape++;
		if(BrojTrenutneKape>=Kape.Length){
			BrojTrenutneKape=-1;
			Kape[Kape.Length-1].SetActive(false);
		}
		for(int i=0;i<Kape.Length;i++){
			if(i==BrojTrenutneKape){
				Kape[i].SetActive(true);
			}else{
				Kape[i].SetActive(false);
			}
		}
	}
	/// <summary>
	/// Backward step. From -1 the index reaches -2 and wraps to the last hat, which is 2 with 3
	/// hats. From 0 it reaches -1 and shows none.
	/// </summary>
	public void PromeniKapeUnazad(){
		BrojTrenutneKape--;
		Debug.Log (BrojTrenutneKape);
		if(BrojTrenutneKape==-2){
			BrojTrenutneKape=Kape.Length-1;
			Kape[0].SetActive(false);
			Debug.Log (BrojTrenutneKape);
		}
		
		for(int i=0;i<Kape.Length;i++){
			if(i==BrojTrenutneKape){
				Kape[i].SetActive(true);
			}else{
				Kape[i].SetActive(false);
			}
		}
	}
	/// <summary>
	/// Uses the same forward cycle as hats, with the second effect object and the glasses array.
	/// </summary>
	public void PromeniNaocare(){
		GameObject.Find ("ZvuciSve").SendMessage ("PustiZvuk", 22);
		Efekti[1].SetActive(true);
		BrojTrenutneNaocare++;
		if(BrojTrenutneNaocare>=Naocare.Length){
			BrojTrenutneNaocare=-1;
			Naocare[Naocare.Length-1].SetActive(false);
		}
		for(int i=0;i<Naocare.Length;i++){
			if(i==BrojTrenutneNaocare){
				Naocare[i].SetActive(true);
			}else{
				Naocare[i].SetActive(false);
			}
		}
	}
	public void PromeniNaocareUnazad(){
		BrojTrenutneNaocare--;

		if(BrojTrenutneNaocare==-2){
			BrojTrenutneNaocare=Naocare.Length-1;
			Naocare[0].SetActive(false);
		}
		
		for(int i=0;i<Naocare.Length;i++){
			if(i==BrojTrenutneNaocare){
				Naocare[i].SetActive(true);
			}else{
				Naocare[i].SetActive(false);
			}
		}
	}
	/// <summary>
	/// Outfits cycle from 0 to 13 with no "none" step, and 13 goes back to 0. Each step loads
	/// Odela/Textura plus the index into the shared material.
	/// </summary>
	public void PromeniOdelo(){
		GameObject.Find ("ZvuciSve").SendMessage ("PustiZvuk", 22);
		Efekti[2].SetActive(true);
		BrojTrenutnoOdelo++;
		if(BrojTrenutnoOdelo>13){
			BrojTrenutnoOdelo=0;
		}
		Odelo.mainTexture = Resources.Load<Texture>("Odela/Textura"+BrojTrenutnoOdelo);
		
	}
	#endregion

	#region Minus
	/// <summary>
	/// Backward step: 0 wraps to 13.
	/// </summary>
	public void PromeniOdeloUnazad(){
		BrojTrenutnoOdelo--;
		if(BrojTrenutnoOdelo<0){
			BrojTrenutnoOdelo=13;
		}
		Odelo.mainTexture = Resources.Load<Texture>("Odela/Textura"+BrojTrenutnoOdelo);
		
	}
	#endregion



	#region Levo Desno
	public void Selektuj(int deo){
		TrenutnoSelektovan=deo;
		for(int i=0;i<4;i++){
			if(i==deo){
				BeliDugmici[i].SetActive(false);
				PlaviDugmici[i].SetActive(true);
			}else{
				BeliDugmici[i].SetActive(true);
				PlaviDugmici[i].SetActive(false);

			}
		}
	}
	public void PromeniLevo(){

		if(TrenutnoSelektovan==0){
			PromeniKapeUnazad();
		}else if(TrenutnoSelektovan==1){
			PromeniNaocareUnazad();
				}else if(TrenutnoSelektovan==2){
			PromeniOdeloUnazad();
				}
	}

	public void PromeniDesno(){
		if(TrenutnoSelektovan==0){
			PromeniKape();
		}else if(TrenutnoSelektovan==1){
			PromeniNaocare();
		}else if(TrenutnoSelektovan==2){
			PromeniOdelo();
		}
		
	}
	/// <summary>
	/// Stores the browsed index of the selected part as chosen. PlayerPrefs is written only by
	/// OnDisable.
	/// </summary>
	public void IzaberiDeo(){
		if(TrenutnoSelektovan==0){
			BrojIzabraneKape=BrojTrenutneKape;
		}else if(TrenutnoSelektovan==1){
			BrojIzabraneNaocare=BrojTrenutneNaocare;
		}else if(TrenutnoSelektovan==2){
			BrojIzabranoOdelo=BrojTrenutnoOdelo;
		}
	}

	/// <summary>
	/// Indices below 2 (none, 0 and 1) count as free. Higher ones are locked unless
	/// KontrolaSve.Otkljucano is true.
	/// </summary>
	public void ProveriDeo(){
		if(TrenutnoSelektovan==0){
			if(BrojTrenutneKape==BrojIzabraneKape){
				Debug.Log("Selektovan");
				PromeniDugme(0);
			}else{
				if(BrojTrenutneKape<2||KontrolaSve.Otkljucano){
					Debug.Log("Dostupan");
					PromeniDugme(1);
				}else{
					Debug.Log("Zakljucan");
					PromeniDugme(2);
				}
			}
		}else if(TrenutnoSelektovan==1){
			if(BrojTrenutneNaocare==BrojIzabraneNaocare){
				Debug.Log("Selektovan");
				PromeniDugme(0);
			}else{
				if(BrojTrenutneNaocare<2||KontrolaSve.Otkljucano){
					Debug.Log("Dostupan");
					PromeniDugme(1);
				}else{
					Debug.Log("Zakljucan");
					PromeniDugme(2);
				}
			}
		}else if(TrenutnoSelektovan==2){
			if(BrojTrenutnoOdelo==BrojIzabranoOdelo){
				Debug.Log("Selektovan");
				PromeniDugme(0);
			}else{
				if(BrojTrenutnoOdelo<2||KontrolaSve.Otkljucano){
					Debug.Log("Dostupan");
					PromeniDugme(1);
				}else{
					Debug.Log("Zakljucan");
					PromeniDugme(2);
				}
			}
		}
	}
	#endregion
	
	// Use this for initialization
	void Start () {
		


	}
	
	// Update is called once per frame
	void Update () {

		// Pins the start of the first three lines to the matching Tacke points every frame, so the
		// lines follow those points.
		for(int i=0;i<3;i++){
			Linije[i].SetPosition(0,Tacke[i].position);
			}

		// Escape shows StandardniEkran and deactivates this object, which triggers OnDisable and
		// its save.
		if(Input.GetKeyUp(KeyCode.Escape)){
			StandardniEkran.SetActive(true);
			gameObject.SetActive(false);
		}
		
		if(Input.GetMouseButtonDown(0)){
			
			rez=RaycastFunct(Input.mousePosition);
			
			if(rez!=string.Empty){
				AnimateButton(GameObject.Find(rez), 1);
			}
			
		}else if(Input.GetMouseButtonUp(0)){
			
			// The action runs only if the release ray hits the same object name as the press, so
			// dragging off a button cancels it.
			if(rez!=string.Empty){
				AnimateButton(GameObject.Find(rez), 2);
				string rez2=RaycastFunct(Input.mousePosition);
				if(rez==rez2){
					Debug.Log(rez);
					// A part button selects its part on the first press and steps it forward on
					// later ones, then refreshes the pick button. The arrows act on the selected part.
					if(rez2=="xDressDugme"){
						
						StandardniEkran.SetActive(true);
						gameObject.SetActive(false);
											}else if(rez2=="KapeDugme"){
												
						if(TrenutnoSelektovan==0){
							PromeniKape();
						}else{
							Selektuj(0);
						}
						ProveriDeo();
					}else if(rez2=="NaocareDugme"){
						if(TrenutnoSelektovan==1){
							PromeniNaocare();
						}else{
							Selektuj(1);
						}
						ProveriDeo();
					}else if(rez2=="SkinDugme"){
						if(TrenutnoSelektovan==2){
							PromeniOdelo();
						}else{
							Selektuj(2);
						}
						ProveriDeo();
					}else if(rez2=="PozadineDugme"){
						
					}else if(rez2=="StrelicaLevoDugme"){
						PromeniLevo();
						ProveriDeo();
							Debug.Log("brojka je: "+BrojTrenutneKape);
					
					}else if(rez2=="StrelicaDesnoDugme"){
						PromeniDesno();
						ProveriDeo();
							Debug.Log("brojka je: "+BrojTrenutneKape);
					
					}else if(rez2=="SelektovanoDugme"){
						
					}else if(rez2=="OtkljucanoDugme"){
						IzaberiDeo();
						ProveriDeo();
					}else if(rez2=="ZakljucanoDugme"){
						// For a locked item, this asks KontrolaSve by message to show screen "4".
						GameObject.Find("KontrolaSve").SendMessage("UkljuciEkran","4");
					}
					
				}
			}
			
		}
	}
	/// <summary>
	/// Only the press plays the click animation, at double speed, and only on objects whose name
	/// contains Dugme. The release branch does nothing.
	/// </summary>
	private void AnimateButton(GameObject btn, int Onoff){
		if(Onoff==1){
			if(btn.name.Contains("Dugme")){
				btn.GetComponent<Animation>()["dugmeAnimacijaKlik"].speed=2f;
				btn.GetComponent<Animation>().Play("dugmeAnimacijaKlik");
			}
		}else{
			if(btn.name.Contains("Dugme")){
			}
		}
	}
	
	
	/// <summary>
	/// Returns the name of the first collider within 30 units along the HUD camera ray through the
	/// screen point, or an empty string on a miss.
	/// </summary>
	private string RaycastFunct(Vector3 tach) {
		
		RaycastHit hit;
		
		Ray ray = HudCamera.ScreenPointToRay(tach+Vector3.forward*4.71f);

		if (Physics.Raycast(ray, out hit, 30)) {
			return hit.transform.name;
		}
		return string.Empty;
	}
}
