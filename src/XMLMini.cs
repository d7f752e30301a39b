/*
 * Localizes five text meshes from the resource Lokalizacija/<XMLParser.jezik>Interfejs, reading
 * fixed child nodes of the document's first node by index. When the language is Tajlandski,
 * thaiFont and ThaiMat are used. When it is Arapski, the texts go through ArabicFixer.Fix after
 * loading.
 */
using UnityEngine;
using System.Xml;
using ArabicSupport;

public class XMLMini : MonoBehaviour {

	public Font Normalan;
	public Font thaiFont;

	public Material NormalanMat;
	public Material ThaiMat;

	public TextMesh[] Tekstovi;

	TextAsset aset;
	// Use this for initialization
	void Awake () 
	{
		PromeniJezik();
	}

	public void PromeniJezik()
	{
		for(int i=0;i<Tekstovi.Length;i++)
		{
			if(XMLParser.jezik=="Tajlandski")
			{
				Tekstovi[i].font=thaiFont;
				Tekstovi[i].GetComponent<Renderer>().material=ThaiMat;
			}else
			{
				Tekstovi[i].font=Normalan;
				Tekstovi[i].GetComponent<Renderer>().material=NormalanMat;
			}
		}

		string pom=XMLParser.jezik+"Interfejs";
		aset=(TextAsset)Resources.Load("Lokalizacija/"+pom);

		XmlDocument doc = new XmlDocument();
		// With no resolver set, external references in the XML are not fetched.
		doc.XmlResolver = null;
		doc.LoadXml(aset.ToString());
		
		int CeoIgr=doc.FirstChild.ChildNodes.Count;
		XmlNode root = doc.FirstChild;

		// Node indices are fixed positions among the first node's children, so every language file
		// must keep the same order.
		Tekstovi[0].text=root.ChildNodes[39].InnerText;
		Tekstovi[1].text=root.ChildNodes[35].InnerText;
		Tekstovi[2].text=root.ChildNodes[36].InnerText;
		Tekstovi[3].text=root.ChildNodes[37].InnerText;
		Tekstovi[4].text=root.ChildNodes[53].InnerText;

		if(XMLParser.jezik=="Arapski")
		{
			SrediArapski();
		}
	}	

	public void SrediArapski()
	{
		// Covers only the first five entries, matching the five assigned above.
		for(int i=0;i<5;i++)
		{
			Tekstovi[i].text=ArabicFixer.Fix(Tekstovi[i].text);
		}
	}
}
