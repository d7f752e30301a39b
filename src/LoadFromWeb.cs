/*
 * Fetches one item from an RSS feed, splits its description on "||" into an image URL and a
 * package name, and asks the current Android activity to check that package. When ProverioIgricu
 * receives "nijeInstalirana", it shows either a newly downloaded image or the copy cached on disk
 * on a shared material, then shifts the menu holders down to make room for the promotion. A new
 * image is chosen when no date is saved or the saved pubDate differs, and the package is not the
 * excluded name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System;

public class LoadFromWeb : MonoBehaviour {

	public GameObject PromocijaGame;
	public Transform HolderOstale;
	public Transform HolderStrelice;
	private string opis;
	public Material Mat;
	private string StaroVreme;
	private string NovoVreme;
	/// <summary>
	/// Static so other scripts can read the promoted package once the feed has been parsed.
	/// </summary>
	public static string PromocijaPaket;
	/// <summary>
	/// Set by Korutina and read by ProverioIgricu, so it only means something after the feed has
	/// loaded.
	/// </summary>
	private bool NovaSlika;
	private string linkKaSlici;

	void Start () {
		StartCoroutine("Korutina");

	}

	public void ProverioIgricu(string poruka)
	{
		// Any other message leaves the promotion hidden.
		if (poruka == "nijeInstalirana") {

			if(NovaSlika)
			{
				StartCoroutine(UcitajSliku (linkKaSlici));
			}
			else
			{
				StartCoroutine(UcitajStaruSliku ());
			}
		}

	}

	IEnumerator UcitajSliku(string putanja)
	{
		Debug.Log ("Ucitava Novu Sliku");
		// LoadImageIntoTexture resizes this texture to the downloaded image.
		Texture2D teks = new Texture2D (4, 4, TextureFormat.DXT5, false);
		WWW slika = new WWW (putanja);

		yield return slika;

		if (slika.error != null) {
			Debug.Log ("There was an error posting the high score: " + slika.error);
		} else {

			slika.LoadImageIntoTexture(teks);
			Mat.mainTexture = teks;

			PodesiZaPromociju ();
			// The PNG cache and the saved pubDate are written only after a successful download, so
			// a failed fetch leaves the old date and is chosen again next launch.
			byte[] bytes = teks.EncodeToPNG();
			File.WriteAllBytes(Application.persistentDataPath + "/slika.png", bytes);
			PlayerPrefs.SetString("VremeUpdateSlike", NovoVreme);

		}
		// Disposed on both the error and success paths.
		slika.Dispose ();
		Debug.Log ("Zavrshio");
	}

	public void PodesiZaPromociju()
	{
		// Both holders move down 1.4 units on each call.
		HolderOstale.Translate (0, -1.4f, 0);
		HolderStrelice.Translate (0, -1.4f, 0);
		DressUpKontrola.GranicaGore = 7;
		PromocijaGame.SetActive (true);
	}

	IEnumerator UcitajStaruSliku()
	{
		Debug.Log ("Ucitava Staru Sliku");
		Texture2D teks = new Texture2D (4, 4, TextureFormat.DXT5, false);
		// Reads the PNG that UcitajSliku cached in the persistent data path.
		WWW slika = new WWW ("file:///" + Application.persistentDataPath + "/slika.png");

		yield return slika;
		if (slika.error != null) {
			Debug.Log ("There was an error posting the high score: " + slika.error);
		} else {

			slika.LoadImageIntoTexture(teks);
			Mat.mainTexture = teks;
			PodesiZaPromociju();
		}
		slika.Dispose ();
	}

	IEnumerator Korutina()
	{
		WWW ceo_xml = new WWW ("http://promo-feed.example/feeds/posts/default?alt=rss&max-results=1");
		yield return ceo_xml;
		if (ceo_xml.error != null) {
			Debug.Log ("There was an error: " + ceo_xml.error);
		} else {

			XmlDocument xml = new XmlDocument ();
			// With no resolver, external entities and DTDs referenced by the feed are not fetched.
			xml.XmlResolver = null;
			xml.LoadXml (ceo_xml.text.ToString());
			XmlNodeList xnList = xml.SelectNodes ("/rss/channel/item");
			// The fields keep the values of the last item, and the request asks for one.
			foreach (XmlNode xn in xnList) {
				NovoVreme = xn ["pubDate"].InnerText;
				string title = xn ["title"].InnerText;
				opis = xn ["description"].InnerText;
				
			}

			string[] sep =  new string[1];
			sep [0] = "||";
			// Expected shape is image URL, then "||", then package name, e.g. "url||pkg" gives
			// CeoDesc[0] = url and CeoDesc[1] = pkg.
			string[] CeoDesc  = opis.Split(sep, StringSplitOptions.None);

			for (int i = 0; i < CeoDesc.Length; i++) {
				Debug.Log(CeoDesc[i]);
			}

			linkKaSlici = CeoDesc [0];
			string pomWidth = Screen.width.ToString ();
			// Asks for an image sized to the screen, e.g. on a 1080-pixel-wide screen /s1600/
			// becomes /s1080/.
			linkKaSlici = linkKaSlici.Replace ("/s1600/", "/s" + pomWidth + "/");
			PromocijaPaket = CeoDesc [1];
			string paket = CeoDesc [1];
			// Za sliku
			if (PlayerPrefs.HasKey("VremeUpdateSlike")) {
				StaroVreme = PlayerPrefs.GetString ("VremeUpdateSlike");
				// An equal pubDate means the cached image is current.
				if (StaroVreme == NovoVreme) {
					Debug.Log("Nema update...ucitaj staru sliku");
					NovaSlika = false;
				} else {
					// This package name never triggers a new download.
					if(paket == "com.torleza.funtalkinggames")
					{
						Debug.Log ("Nemoj da radis update jer je ista kao ova igrica...ucitaj staru sliku");
						NovaSlika = false;
					}
					else
					{
						NovaSlika =true;
					}

				}
			}
			else
			{
				if(paket == "com.torleza.funtalkinggames")
				{
					Debug.Log ("Nemoj da radis update jer je ista kao ova igrica...ucitaj staru sliku");
					NovaSlika = false;
				}
				else
				{
					NovaSlika =true;
				}
			}

			// kraj Za sliku

			if (paket != "com.test.test") {
				using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
					using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")) {
						obj_Activity.Call ("ProveriIgricu", PromocijaPaket);

					}
				}
			} else {
				Debug.Log ("Nemoj da radis nistra jer je TEST");
			}
		}
		yield return null;
	}
}
