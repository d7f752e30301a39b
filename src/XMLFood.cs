/*
 * Localises five TextMesh labels. PromeniJezik picks a font and material from XMLParser.jezik,
 * loads the "Lokalizacija/<language>Interfejs" XML from Resources and copies fixed child nodes of
 * its first node into the labels. For one language it also reshapes the text with ArabicFixer.
 * Awake runs it once, and it can be called again after the language changes.
 */
using UnityEngine;
using System.Xml;
using ArabicSupport;

public class XMLFood : MonoBehaviour {
	public Font Normalan;
	public Font thaiFont;
	
	
	public Material NormalanMat;
	public Material ThaiMat;
	
	public TextMesh[] Tekstovi;
	private TextAsset aset;
	
	
	
	void Awake ()
	{
		
		PromeniJezik();
	}
	

	public void PromeniJezik()
	{
		for(int k = 0; k <  Tekstovi.Length; k++)
		{
			if(XMLParser.jezik == "Tajlandski")
			{
				Tekstovi[k].font = thaiFont;
				Tekstovi[k].GetComponent<Renderer>().material = ThaiMat;
			}else{
				Tekstovi[k].font = Normalan;
				Tekstovi[k].GetComponent<Renderer>().material = NormalanMat;
			}
		}
		
		string jezikPom = XMLParser.jezik + "Interfejs";
		aset = (TextAsset)Resources.Load("Lokalizacija/" + jezikPom);
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.LoadXml(aset.ToString());
		
		int k1 = xmldoc.FirstChild.ChildNodes.Count;
		
		// Texts are picked by child index, so the resource's node order must match; Tekstovi needs
		// at least five entries and that node at least 55 children.
		XmlNode Jezici = xmldoc.FirstChild;
		Tekstovi[0].text = Jezici.ChildNodes[39].InnerText;
		Tekstovi[1].text = Jezici.ChildNodes[35].InnerText;
		Tekstovi[2].text = Jezici.ChildNodes[36].InnerText;
		Tekstovi[3].text = Jezici.ChildNodes[37].InnerText;
		Tekstovi[4].text = Jezici.ChildNodes[54].InnerText;



		if(XMLParser.jezik == "Arapski"){
			
			SrediArapski();
		}
	}	
	
	public void SrediArapski()
	{
		
		// The bound of 5 matches the five labels filled above.
		for(int k = 0; k < 5; k++)
		{
			Tekstovi[k].text = ArabicFixer.Fix(Tekstovi[k].text);			
		}
	}
}
