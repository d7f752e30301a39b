/*
 * Sits on the listening object beside SlushanjeISmaranje, with an AudioSource, and answers it by
 * SendMessage. ProveriSlushanje starts the microphone and listens for a voice for a short while
 * (ProverioSlushanje true or false); Snimaj records until the voice falls silent or the clip is
 * full, then plays the recording back at a raised pitch, the pet's voice, and sends Pushtam with
 * how long that playback lasts.
 */
using UnityEngine;
using System.Collections;

public class MicControlC : MonoBehaviour {

	public float PragGlasnoce = 0.05f;
	public float VremeSlushanja = 3f;
	public float PauzaTishine = 0.5f;
	public int NajduzeSnimanje = 10;
	public float VisinaGlasa = 1.6f;

	const int Frekvencija = 44100;
	const int Prozor = 1024;
	string uredjaj;
	AudioClip snimak;

	public void ProveriSlushanje()
	{
		uredjaj = Microphone.devices.Length > 0 ? Microphone.devices[0] : null;
		snimak = Microphone.Start(uredjaj, false, NajduzeSnimanje, Frekvencija);
		StartCoroutine("Slushaj");
	}

	IEnumerator Slushaj()
	{
		float kraj = Time.realtimeSinceStartup + VremeSlushanja;
		while(Time.realtimeSinceStartup < kraj)
		{
			if(Glasnoca() > PragGlasnoce)
			{
				SendMessage("ProverioSlushanje", true);
				yield break;
			}
			yield return null;
		}
		Microphone.End(uredjaj);
		SendMessage("ProverioSlushanje", false);
	}

	public void Snimaj()
	{
		StartCoroutine("Snimanje");
	}

	IEnumerator Snimanje()
	{
		float tishina = 0f;
		float prethodno = Time.realtimeSinceStartup;
		while(Microphone.IsRecording(uredjaj) && tishina < PauzaTishine)
		{
			yield return null;
			tishina = Glasnoca() > PragGlasnoce ? 0f : tishina + Time.realtimeSinceStartup - prethodno;
			prethodno = Time.realtimeSinceStartup;
		}
		int duzina = Microphone.IsRecording(uredjaj) ? Microphone.GetPosition(uredjaj) : snimak.samples;
		Microphone.End(uredjaj);

		float[] podaci = new float[duzina];
		snimak.GetData(podaci, 0);
		AudioClip glas = AudioClip.Create("Glas", duzina, 1, Frekvencija, false);
		glas.SetData(podaci, 0);
		AudioSource izvor = GetComponent<AudioSource>();
		izvor.clip = glas;
		izvor.pitch = VisinaGlasa;
		izvor.Play();
		SendMessage("Pushtam", glas.length / VisinaGlasa);
	}

	// Root mean square of the newest samples.
	float Glasnoca()
	{
		int pozicija = Microphone.GetPosition(uredjaj);
		if(pozicija < Prozor)
			return 0f;
		float[] podaci = new float[Prozor];
		snimak.GetData(podaci, pozicija - Prozor);
		float zbir = 0f;
		for(int i = 0; i < Prozor; i++)
			zbir += podaci[i] * podaci[i];
		return Mathf.Sqrt(zbir / Prozor);
	}

	void OnDisable()
	{
		Microphone.End(uredjaj);
	}
}
