/*
 * Shows either the purchased or the not-purchased panel. OnEnable picks one from the static
 * KontrolaSve.Otkljucano flag each time the object is enabled, and Kupljeno forces the purchased
 * panel.
 */
using UnityEngine;

public class SettSve : MonoBehaviour {
	public GameObject NijeKupljenEkran, KupljenEkran;

	void OnEnable()
	{
		if(KontrolaSve.Otkljucano==true)
		{
			KupljenEkran.SetActive(true);
			NijeKupljenEkran.SetActive(false);
		}
		else
		{
			NijeKupljenEkran.SetActive(true);
			KupljenEkran.SetActive(false);
		}
	}

	public void Kupljeno()
	{
		KupljenEkran.SetActive(true);
		NijeKupljenEkran.SetActive(false);
	}
}
