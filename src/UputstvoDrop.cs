/*
 * Counts launches under FoodStart in PlayerPrefs and shows instructions until the first Escape or
 * click. That input starts a 3-2-1-0 countdown with each number held for 0.7333 s. When the
 * countdown ends, KontrolaGame is activated and this object disables itself.
 */
using UnityEngine;
using System.Collections;

public class UputstvoDrop : MonoBehaviour {

	public AudioSource SecZvuk;
	public AudioSource StartZvuk;

	public TextMesh Odbrojavanje;

	public GameObject KontrolaGame;
	private int FoodStart;

	public GameObject Dete;
	public GameObject ObjasnjenjeSve;

	/// <summary>
	/// Cleared on the first input so the countdown coroutine starts only once.
	/// </summary>
	private bool moze=true;

	void Start () 
	{
		if(PlayerPrefs.HasKey("FoodStart"))
		{
			FoodStart=PlayerPrefs.GetInt("FoodStart");
			FoodStart++;
			PlayerPrefs.SetInt("FoodStart",FoodStart);
		}else
		{
			FoodStart=1;
			PlayerPrefs.SetInt("FoodStart",1);
		}

	}
	
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape) && moze)
		{
			moze=false;
			StartCoroutine("CekajIPusti");
		}

		if(Input.GetMouseButtonUp(0) && moze)
		{
			moze=false;
			StartCoroutine("CekajIPusti");
		}

	}

	IEnumerator CekajIPusti()
	{
		SecZvuk.Play();
		// Instructions are hidden when the countdown begins, one frame after the input.
		ObjasnjenjeSve.SetActive(false);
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
		KontrolaGame.SetActive(true);
		gameObject.SetActive(false);
	}
}
