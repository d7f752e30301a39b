/*
 * Runs a listen-and-reply cycle for an animated character. On enable, it resets the static snima
 * flag and asks MikrofonSkripta to check for sound. ProverioSlushanje then either starts recording
 * with animation state 22 or runs PustiSmaranje. Pushtam starts CekajGovor, which sets Prica for
 * the given seconds so Update turns the audio spectrum into the PricanjeFloat mouth value, then
 * resets the value and disables the object. Disabling sets the animation state to 0 and notifies
 * Udaranje; any application pause disables the object.
 */
using UnityEngine;
using System.Collections;


public class SlushanjeISmaranje: MonoBehaviour {

	public GameObject SpavanjeZ, Udaranje;
	public Animator SvinjaAnimator;

	bool PocniSnimanje, Slushaj, Prica;
	float VremePoceo, VremeSnimanja;
	int count;
	float diff;
	float[] samples = new float[1024];
	public MicControlC MikrofonSkripta;
	public static bool snima=false;
	float pom, drugipom, rms, db, reff = 0.1f;
	int pomSmaranje=0;
	float[] curValues = new float[8];

	[Range(0f, 10f)]
	public float OtvaranjeUsta = 10f;

	void OnApplicationPause(bool pauseStatus)
	{
		gameObject.SetActive (false);
	}

	void  Update (){

		if(Prica)
		{
			count = 0;
			diff = 0;

			AudioListener.GetSpectrumData(this.samples, 0, FFTWindow.BlackmanHarris);

			for(int i = 0; i < 8; i++)
			{

				float average = 0;
				// Band i spans 2^(i+1) bins, i.e. 2, 4, 8 … 256, so the eight bands read the first
				// 510 of the 1024 samples.
				int sampleCount = (int)Mathf.Pow(2, i) * 2;
				
				for(int j = 0; j < sampleCount; j++)
				{
					// Each bin is weighted by its 1-based position, and the sum is divided by
					// count, the bins read so far across all bands; e.g. band 1 ends at count 6
					// and divides by 6, not 4.
					average += samples[count] * (count + 1);
					count++;
				}
				
				average /= count;
				
				diff = Mathf.Clamp(average * 10 - curValues[i], 0, 4);
				curValues[i] = average * 10;
			}

			
			// Only the three lowest bands feed the mouth, scaled by OtvaranjeUsta.
			pom = 0;
			for(int j =0; j<3;j++)
			{
				pom+=curValues[j];
			}
			pom = pom*OtvaranjeUsta;
			// Rises move 5% of the gap per frame while falls land at 95% of the new value; e.g.
			// 0.2 toward 0.6 gives 0.22, and 0.6 toward 0.2 also gives 0.22.
			if(drugipom<pom)
			{
				drugipom = Mathf.Lerp(drugipom, pom, 0.05f);
			}
			else
			{
				drugipom = Mathf.Lerp(pom, drugipom, 0.05f);
			}
			// Keeps the animator parameter between 0 and 0.8.
			drugipom = Mathf.Clamp(drugipom,0f , 0.8f);
			SvinjaAnimator.SetFloat ("PricanjeFloat", drugipom);
		}

	}



	public void PrekiniSlushanje()
	{
		gameObject.SetActive (false);
	}

	void Start () {
	
	}

	public void Pushtam(float time)
	{
		Debug.Log ("Snimio je " + time + " sekundi");
		StartCoroutine (CekajGovor (time));
	}

	IEnumerator CekajGovor(float time)
	{
		Prica = true;
		// State 23 holds during playback; PricanjeFloat is zeroed at the end so the last mouth
		// value does not stay.
		SvinjaAnimator.SetInteger ("PraseAnimacija", 23);
		yield return new WaitForSeconds (time);
		Prica = false;

		Debug.Log ("zavrshava");
		
		SvinjaAnimator.SetFloat ("PricanjeFloat", 0f);
		gameObject.SetActive (false);
	}

	public void ProverioSlushanje(bool cuo)
	{
		if (cuo == true) {
			MikrofonSkripta.Snimaj ();
			snima=true;
			
			SvinjaAnimator.SetInteger ("PraseAnimacija", 22);
			
		} else {
			StartCoroutine ("PustiSmaranje");
		}
	}

	IEnumerator SlushaAnim()
	{
		yield return new WaitForSeconds (0.3f);
		SvinjaAnimator.SetInteger ("PraseAnimacija", 24);
	}


	void OnEnable()
	{
		Debug.Log ("enable");
		snima = false;
		MikrofonSkripta.ProveriSlushanje();
	}

	void OnDisable()
	{
		SvinjaAnimator.SetInteger ("PraseAnimacija", 0);
		Udaranje.SendMessage ("UgashenoSnimanje", SendMessageOptions.DontRequireReceiver);
	}

	IEnumerator PustiSmaranje()
	{
		// The counter persists across activations, so only every third call, e.g. calls 3, 6 and
		// 9, plays sound 11 and state 21 for 1.1 s before returning to state 0.
		pomSmaranje ++;
		Debug.Log ("smara se bre");
		if (pomSmaranje % 3 == 0) {
			GameObject.Find ("ZvuciSve").SendMessage ("PustiZvuk", 11);
			SvinjaAnimator.SetInteger ("PraseAnimacija", 21);
			yield return new WaitForSeconds (1.1f);
		}
		SvinjaAnimator.SetInteger ("PraseAnimacija", 0);
		gameObject.SetActive (false);
		SpavanjeZ.SetActive (false);
	}
}
