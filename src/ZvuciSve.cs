/*
 * Holds audio sources by index. PustiZvuk starts one unless it is already playing and stops every
 * other source except index 8; PustiLoop and ZaustaviLoop start or stop one without touching the
 * others.
 */
using UnityEngine;

public class ZvuciSve : MonoBehaviour {
	
	public AudioSource[] Zvuci;
	
	public void PustiZvuk(int zvuk)
	{
		
		if(!Zvuci[zvuk].isPlaying)
			Zvuci[zvuk].Play ();
		for(int i = 0; i<Zvuci.Length; i++)
		{
			if(i !=zvuk)
			{
				if(i!=8)
				{
					Zvuci[i].Stop ();				
				}
			}
			
		}
		
		
		
		
	}

	public void PustiLoop(int zvuk)
	{
		
		if(!Zvuci[zvuk].isPlaying)
			Zvuci[zvuk].Play ();
	}

	public void ZaustaviLoop(int zvuk)
	{
		Zvuci[zvuk].Stop ();
	}
	
}
