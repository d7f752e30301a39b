using UnityEngine;
using System.Collections;

/// <summary>
/// Counts launches under LijaneStart in PlayerPrefs. The first Escape or click hides Objashnjenje
/// and starts a countdown from 3 to 0, with each number held for 0.7333 s. After the countdown,
/// KontrolaSkokaGame is enabled and this object disables itself, which hands control to the jumping
/// round.
/// </summary>
public class UputstvoLijane : MonoBehaviour {

	public AudioSource SecZvuk;
	public AudioSource StartZvuk;
	
	public GameObject KontrolaSkokaGame;
	public TextMesh Odbrojavanje;
	
	private int LStart;

	public GameObject Dete;
	public GameObject Objashnjenje;
	
	/// <summary>
	/// Set false on the first accepted input so a second tap cannot start another countdown.
	/// </summary>
	private bool moze=true;

	// Use this for initialization
	void Start () 
	{
		// First run stores 1; each later start adds one to the stored value.
		if(PlayerPrefs.HasKey("LijaneStart"))
		{
			LStart=PlayerPrefs.GetInt("LijaneStart");
			LStart++;
			PlayerPrefs.SetInt("LijaneStart",LStart);
		}else
		{
			LStart=1;
			PlayerPrefs.SetInt("LijaneStart",1);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape) && moze)
		{
			moze=false;
			// Instructions are hidden in the same frame as the input, before the coroutine runs.
			Objashnjenje.SetActive(false);
			StartCoroutine("CekajIPusti");
		}
		
		if(Input.GetMouseButtonUp(0) && moze)
		{
			moze=false;
			Objashnjenje.SetActive(false);
			StartCoroutine("CekajIPusti");
		}	
		
	}
	
	IEnumerator CekajIPusti()
	{
		SecZvuk.Play();
		Odbrojavanje.text="3";
		Odbrojavanje.GetComponent<Animation>().Play("ScaleCount");
		yield return new WaitForSeconds(0.7333f);
		Odbrojavanje.text="2";
		Odbrojavanje.GetComponent<Animation>().Play("ScaleCount");
		yield return new WaitForSeconds(0.7333f);
		Odbrojavanje.text="1";
		Odbrojavanje.GetComponent<Animation>().Play("ScaleCount");
		yield return new WaitForSeconds(0.7333f);
		Odbrojavanje.text="0";
		Odbrojavanje.GetComponent<Animation>().Play("ScaleCount");
		yield return new WaitForSeconds(0.7333f);
		KontrolaSkokaGame.SetActive(true);
		gameObject.SetActive(false);
	}

}
