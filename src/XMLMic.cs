/*
 * On Start it gives TextMic the Thai or normal font and material based on XMLParser.jezik. It
 * loads Lokalizacija/{jezik} with no Interfejs suffix and takes the text of one fixed child node
 * of the first XML node, reshaped with ArabicFixer for Arapski.
 */
using System.Xml;
using UnityEngine;
using ArabicSupport;

public class XMLMic : MonoBehaviour 
{

	public Font Normalan;
	public Font thaiFont;
	
	public Material NormalanMat;
	public Material ThaiMat;
	
	public TextMesh TextMic;
	
	TextAsset aset;

	float velicinaText = 0.061f;

	void Start () 
	{
		
		if(XMLParser.jezik=="Tajlandski")
		{
			TextMic.font = thaiFont;
			TextMic.GetComponent<Renderer>().material = ThaiMat;
		}
		else
		{
			TextMic.font = Normalan;
			TextMic.GetComponent<Renderer>().material = NormalanMat;
		}
		string ImeJezika = XMLParser.jezik;
		// This uses a different resource from the Interfejs files read by the other label scripts.
		aset = (TextAsset)Resources.Load("Lokalizacija/"+ImeJezika);
		
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(aset.ToString());
		int BrojCvorova = doc.FirstChild.ChildNodes.Count;
		XmlNode RootCvor = doc.FirstChild;
		
		TextMic.text = RootCvor.ChildNodes[78].InnerText;
		
		if(XMLParser.jezik=="Arapski")
			SrediArapski ();
		
	}
	
	public void SrediArapski ()
	{
		TextMic.text = ArabicFixer.Fix(TextMic.text);
	}
}
