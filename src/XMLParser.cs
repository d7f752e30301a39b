/*
 * Localizes a fixed array of TextMesh labels. Awake loads the language from PlayerPrefs, records
 * each label's original scale, then calls PromeniJezik. PromeniJezik sets Thai or normal fonts and
 * loads three XML resources: Lokalizacija/<jezik>Interfejs, Lokalizacija/<jezik> and
 * Mini2Lokalizacija/<jezik>Mini2. It copies child-node texts by index into fixed slots, then
 * applies Arabic shaping, an 85% scale for Russian and Greek, or restores the original scale.
 * Finally it messages the Komunikacija object if one exists. The static jezik is also read by the
 * tutorial and screenshot scripts.
 */
using UnityEngine;
using System.Xml;
using ArabicSupport;

public class XMLParser : MonoBehaviour {

	TextAsset aset;
	TextAsset aset2;
	TextAsset aset3;
	public string[] Jezici = {"English", "Français", "Español", "Pусский", "Deutsch", "Português", "العربية", "中国的", "Srpski", "Hrvatski", "Malesia", "Türk", "Italiano", "Indonesia", "Việt", "ελληνικά"};
	/// <summary>
	/// Holds resource-name stems such as "Engleski", "Tajlandski", "Arapski", "Ruski" and "Grcki",
	/// which the language checks and file names depend on.
	/// </summary>
	public static string jezik = "Engleski";
	public TextMesh NaslovJezika;
	public TextMesh NaslovJezika2;

	public Font Normalan;
	public Font thaiFont;

	public Material NormalanMat;
	public Material ThaiMat;

	public TextMesh[] Tekstovi;
	/// <summary>
	/// Original x scale of each label, captured once in Awake so that rescaling always starts from
	/// it and never compounds. For example, 0.1 becomes 0.085 for Russian and returns to 0.1 for
	/// another language.
	/// </summary>
	float[] Velicine;
	/// <summary>
	/// Fixed scale that both language headings return to or are reduced from.
	/// </summary>
	float velicinaNaslov = 0.081618f;

	public static string TextZaKamKord = "aaa";
	void Awake()
	{
		if(PlayerPrefs.HasKey("jezik"))
		{
			jezik = PlayerPrefs.GetString("jezik"); 
		}
		else
		{
			PlayerPrefs.SetString("jezik","Engleski");
			jezik = "Engleski";
		}
		// Must be filled before PromeniJezik, because the scale methods read it; the x value is
		// used for both x and y.
		Velicine =  new float[Tekstovi.Length];

		for(int i = 0 ; i < Tekstovi.Length ; i++)
		{
			Velicine[i] = Tekstovi[i].transform.localScale.x;
		}
		PromeniJezik();
	}
	void Start () 
	{
		
	}

	public void PromeniJezik()
	{
		// PlayerPrefs wins over any value written directly to jezik, so callers must save the
		// language before calling this.
		jezik = PlayerPrefs.GetString("jezik","Engleski");
		
		for(int i = 0 ; i < Tekstovi.Length ; i++)
		{
			if(jezik == "Tajlandski")
			{
				Tekstovi[i].font = thaiFont;
				Tekstovi[i].GetComponent<Renderer>().material = ThaiMat;
			}
			else
			{
				Tekstovi[i].font = Normalan;
				Tekstovi[i].GetComponent<Renderer>().material = NormalanMat;
			}
		}
		
		if(jezik == "Tajlandski")
		{
			NaslovJezika.font = thaiFont;
			NaslovJezika.GetComponent<Renderer>().material = ThaiMat;
			NaslovJezika2.font = thaiFont;
			NaslovJezika2.GetComponent<Renderer>().material = ThaiMat;
		}
		else
		{
			NaslovJezika.font = Normalan;
			NaslovJezika.GetComponent<Renderer>().material = NormalanMat;
			NaslovJezika2.font = Normalan;
			NaslovJezika2.GetComponent<Renderer>().material = NormalanMat;
		}
			
		string pom = jezik+"Interfejs";
		aset = (TextAsset)Resources.Load("Lokalizacija/"+pom);
		
		XmlDocument dokumenat = new XmlDocument();
		dokumenat.LoadXml(aset.ToString());
		int KolikoElem = dokumenat.FirstChild.ChildNodes.Count;
		XmlNode Prvi = dokumenat.FirstChild;
		
		// Nodes 0 to 31 map one-to-one onto slots 0 to 31, and the lines below overwrite some of
		// them. Tekstovi needs at least 66 entries. The interface XML needs 101 children, the
		// language XML 128, and the Mini2 XML 6.
		for(int i = 0 ; i < 32 ; i++)
		{
			Tekstovi[i].text = Prvi.ChildNodes[i].InnerText;
		}
		// Some slots copy other slots, so order matters. For example, slot 3 copies slot 38, which
		// must already be set above it.
		Tekstovi[20].text = Tekstovi[4].text;
		Tekstovi[21].text = Prvi.ChildNodes[23].InnerText;
		Tekstovi[22].text = Prvi.ChildNodes[23].InnerText;
		Tekstovi[32].text = Prvi.ChildNodes[18].InnerText;
		Tekstovi[36].text = Prvi.ChildNodes[22].InnerText;
		Tekstovi[33].text = Tekstovi[1].text;
		Tekstovi[34].text = Tekstovi[2].text;
		Tekstovi[35].text = Tekstovi[4].text;
		Tekstovi[37].text = Tekstovi[0].text;
		Tekstovi[38].text = Prvi.ChildNodes[33].InnerText;
		Tekstovi[39].text = Prvi.ChildNodes[38].InnerText;
		Tekstovi[40].text = Prvi.ChildNodes[44].InnerText;
		Tekstovi[41].text = Prvi.ChildNodes[40].InnerText;
		Tekstovi[42].text = Prvi.ChildNodes[43].InnerText;
		Tekstovi[17].text = Prvi.ChildNodes[45].InnerText;
		Tekstovi[43].text = Tekstovi[14].text;
		Tekstovi[44].text = Prvi.ChildNodes[63].InnerText;
		Tekstovi[45].text = Prvi.ChildNodes[64].InnerText;
		Tekstovi[46].text = Prvi.ChildNodes[65].InnerText;
		Tekstovi[3].text = Tekstovi[38].text;
		Tekstovi[6].text = Prvi.ChildNodes[48].InnerText;
		Tekstovi[7].text = Prvi.ChildNodes[49].InnerText;
		Tekstovi[8].text = Prvi.ChildNodes[50].InnerText;
		Tekstovi[9].text = Prvi.ChildNodes[51].InnerText;
		Tekstovi[10].text = Prvi.ChildNodes[10].InnerText;
		// Static text read elsewhere, taken from node 47.
		TextZaKamKord = Prvi.ChildNodes[47].InnerText;
		Tekstovi[47].text = Prvi.ChildNodes[71].InnerText;
		Tekstovi[48].text = Prvi.ChildNodes[99].InnerText;
		Tekstovi[49].text = Prvi.ChildNodes[100].InnerText;



		string pom2 = jezik;
		aset2 = (TextAsset)Resources.Load("Lokalizacija/"+pom2);
		
		XmlDocument dokumenat2 = new XmlDocument();
		dokumenat2.LoadXml(aset2.ToString());
		int KolikoElem2 = dokumenat2.FirstChild.ChildNodes.Count;
		XmlNode Prvi2 = dokumenat2.FirstChild;
		Tekstovi[59].text = Prvi2.ChildNodes[125].InnerText;
		Debug.Log(Tekstovi[59].text);
		Tekstovi[60].text = Prvi2.ChildNodes[122].InnerText;
		Tekstovi[61].text = Prvi2.ChildNodes[123].InnerText;
		Tekstovi[62].text = Prvi2.ChildNodes[126].InnerText;
		Tekstovi[63].text = Prvi2.ChildNodes[127].InnerText;
		Tekstovi[64].text = Prvi2.ChildNodes[116].InnerText;
		Tekstovi[65].text = Prvi2.ChildNodes[124].InnerText;

		string pom3 = jezik+"Mini2";
		aset3 = (TextAsset)Resources.Load("Mini2Lokalizacija/"+pom3);
		
		XmlDocument dokumenat3 = new XmlDocument();
		dokumenat3.LoadXml(aset3.ToString());
		int KolikoElem3 = dokumenat3.FirstChild.ChildNodes.Count;
		XmlNode Prvi3 = dokumenat3.FirstChild;

		// Slots 50 to 58 mix texts from the language file (Prvi2) and the Mini2 file (Prvi3).
		Tekstovi[50].text = Prvi2.ChildNodes[48].InnerText;
		Tekstovi[51].text = Prvi3.ChildNodes[5].InnerText;
		Tekstovi[52].text = Prvi3.ChildNodes[4].InnerText;
		Tekstovi[53].text = Prvi2.ChildNodes[41].InnerText;
		Tekstovi[54].text = Prvi3.ChildNodes[0].InnerText;
		Tekstovi[55].text = Prvi2.ChildNodes[47].InnerText;
		Tekstovi[56].text = Prvi3.ChildNodes[3].InnerText;
		Tekstovi[57].text = Prvi3.ChildNodes[1].InnerText;
		Tekstovi[58].text = Prvi3.ChildNodes[2].InnerText;

		if(jezik == "Arapski")
		{
			SrediArapski();
		}
		else if(jezik == "Ruski" || jezik == "Grcki")
		{
			SrediRuski();
		}
		else
		{
			VratiVelicinu();
		}

		// Runs only when a Komunikacija object exists in the scene.
		if(GameObject.Find("Komunikacija") != null)
		{
			GameObject.Find("Komunikacija").SendMessage("LokalizujNotifikacije");
		}
	}

	public void VratiVelicinu()
	{
		for(int i = 0 ; i < Tekstovi.Length ; i++)
		{
			Tekstovi[i].transform.localScale = new Vector3(Velicine[i],Velicine[i],1);
		}
		NaslovJezika.transform.localScale = new Vector3(velicinaNaslov,velicinaNaslov,1);
		NaslovJezika2.transform.localScale = new Vector3(velicinaNaslov,velicinaNaslov,1);
	}

	/// <summary>
	/// Reduces labels to 85% of their original scale. The heading goes from 0.081618 to about
	/// 0.0694.
	/// </summary>
	public void SrediRuski()
	{
		for(int i = 0 ; i < Tekstovi.Length ; i++)
		{
			Tekstovi[i].transform.localScale = new Vector3(Velicine[i]*0.85f,Velicine[i]*0.85f,1);
		}
		NaslovJezika.transform.localScale = new Vector3(velicinaNaslov*0.85f,velicinaNaslov*0.85f,1);
		NaslovJezika2.transform.localScale = new Vector3(velicinaNaslov*0.85f,velicinaNaslov*0.85f,1);
	}

	public void SrediArapski()
	{
		for(int i = 0 ; i < Tekstovi.Length ; i++)
		{
			// Each label is shaped exactly once; slot 32 then copies the already shaped slot 31,
			// replacing the node 18 text.
			Tekstovi[i].text = ArabicFixer.Fix(Tekstovi[i].text);
		}
		Tekstovi[32].text = Tekstovi[31].text;
	}

}
