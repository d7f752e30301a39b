/*
 * Sets five TextMesh labels from localized XML, first on Awake and then on each PromeniJezik call.
 * Font and material switch on whether XMLParser.jezik is Tajlandski. The text comes from fixed
 * child indices of the first node in Lokalizacija/{jezik}Interfejs, and the Arabic text is
 * reshaped afterwards.
 */
using System.Xml;
using UnityEngine;
using ArabicSupport;


public class XMLHop : MonoBehaviour {
	
	public Font Normalan;
	public Font thaiFont;
	
	public Material NormalanMat;
	public Material ThaiMat;
	
	public TextMesh[] Tekstovi;
	
	TextAsset aset;

//=========================================================================================

	void Awake()
	{
		PromeniJezik();
	}
	
//=========================================================================================
	
	public void PromeniJezik()
	{

		for(int i=0;i<Tekstovi.Length;i++)
		{
			if(XMLParser.jezik == "Tajlandski"){
				Tekstovi[i].font = thaiFont;
				Tekstovi[i].GetComponent<Renderer>().material = ThaiMat;
			}
			else{
				Tekstovi[i].font = Normalan;
				Tekstovi[i].GetComponent<Renderer>().material = NormalanMat;
			}
		}

		
		string ImeJezika = XMLParser.jezik+"Interfejs";
		// If no resource matches the language name, Load returns null and the ToString call below
		// fails.
		aset = (TextAsset)Resources.Load("Lokalizacija/"+ImeJezika);
		
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(aset.ToString());
		int BrojCvorova = doc.FirstChild.ChildNodes.Count;
		XmlNode RootCvor = doc.FirstChild;

		// Tekstovi must hold at least five labels, since indices 0 to 4 are written here and
		// reshaped in SrediArapski.
		Tekstovi[0].text = RootCvor.ChildNodes[39].InnerText;
		Tekstovi[1].text = RootCvor.ChildNodes[35].InnerText;
		Tekstovi[2].text = RootCvor.ChildNodes[36].InnerText;
		Tekstovi[3].text = RootCvor.ChildNodes[37].InnerText;
		Tekstovi[4].text = RootCvor.ChildNodes[55].InnerText;

		if(XMLParser.jezik=="Arapski")
			SrediArapski ();

	}
	
	
	public void SrediArapski ()
	{
		for(int i=0; i<5; i++)
		{
			Tekstovi[i].text = ArabicFixer.Fix(Tekstovi[i].text);
		}
	}
}
