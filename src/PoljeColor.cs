/*
 * Holds two color indices for a field and shows only the Deca child that matches the active index.
 * PostaviBoje splits a two-digit string into the two indices and activates the first. ToggleColor
 * switches to the other index and then sends Proveri to the object found as KontrolaColorBre.
 */
using UnityEngine;

public class PoljeColor : MonoBehaviour {

	public GameObject KontrolaBre;
	public GameObject[] Deca;
	
	private int Boja1;
	private int Boja2=1;
	
	private bool PrvaBojaBre=true;
	// Use this for initialization
	void Start () 
	{
		KontrolaBre=GameObject.Find("KontrolaColorBre");
	}
	
	public int VratiBoju()
	{
		if(PrvaBojaBre)
		{
			return Boja1;
		}else
		{
			return Boja2;
		}
	}
	
	public void PostaviBoje(string pom)
	{
		// Example: "23" gives a=2 and b=3, stored as 1 and 2 because the digits are one-based.
		int a=int.Parse(pom)/10;
		int b=int.Parse(pom)%10;
		Boja1=a-1;
		Boja2=b-1;
		PrvaBojaBre=true;
		Ukljuci(Boja1);
	}
	
	public void ToggleColor()
	{
		if(PrvaBojaBre)
		{
			PrvaBojaBre=false;
			Ukljuci(Boja2);
			PozoviKontrolu();
		}else
		{
			Debug.Log("Toogle2 "+Boja1+"    "+Boja2);
			PrvaBojaBre=true;
			Ukljuci(Boja1);
			PozoviKontrolu();
		}
	}
	
	
	
	/// <summary>
	/// Any index outside Deca's range hides every child.
	/// </summary>
	public void Ukljuci(int koji)
	{
		for(int i=0;i<Deca.Length;i++)
		{
			if(i==koji)
			{
				Deca[i].SetActive(true);
			}else
			{
				Deca[i].SetActive(false);
			}
		}
	}
	
	public void PozoviKontrolu()
	{
		Debug.Log("Pozvao sam idiote");
		KontrolaBre.SendMessage("Proveri","aaa");
	}
}
