/*
 * Localizes nine TextMesh labels from the language saved under the jezik PlayerPrefs key.
 * PromeniJezik runs on Awake and can be called again after a language change. It picks the Thai or
 * the normal font and material, then parses the Resources XML file named after the language. It
 * copies fixed child nodes of the document's first node into the labels, then reshapes them when
 * the language is Arabic.
 */
using UnityEngine;
using System.Xml;
using ArabicSupport;

public class IksOksXML : MonoBehaviour {

	public Font Normalan,thaiFont;
	public Material NormalanMat,ThaiMat;


	TextAsset aset;
	
	public TextMesh[] Tekstovi;



	void Awake(){
		PromeniJezik ();
	}


	public void PromeniJezik(){
		for(int o=0;o<Tekstovi.Length;o++){
			if(PlayerPrefs.GetString("jezik") == "Tajlandski"){
				Tekstovi[o].font=thaiFont;
				Tekstovi[o].GetComponent<Renderer>().material=ThaiMat;
			}else{
				Tekstovi[o].font=Normalan;
				Tekstovi[o].GetComponent<Renderer>().material=NormalanMat;
			}
		}


		string level = PlayerPrefs.GetString ("jezik");
		aset = (TextAsset)Resources.Load("Lokalizacija/" + level);
		//GetWords
		XmlDocument document = new XmlDocument ();		
		// With no resolver, external references in the XML are not fetched.
		document.XmlResolver = null;
		document.LoadXml (aset.ToString ());		
		int cnt = document.FirstChild.ChildNodes.Count+2;

		string[] texts = new string[cnt];


		XmlNode main = document.FirstChild;
		// This needs a first node with at least 110 children and a Tekstovi array with at least
		// nine entries.
		texts[0]=main.ChildNodes [103].InnerText;
		texts[1]=main.ChildNodes [104].InnerText;
		texts[2]=main.ChildNodes [105].InnerText;
		texts[3]=main.ChildNodes [106].InnerText;
		texts[4]=main.ChildNodes [107].InnerText;
		texts[5]=main.ChildNodes [107].InnerText;
		texts[6]=main.ChildNodes [108].InnerText;
		texts[7]=main.ChildNodes [108].InnerText;
		texts[8]=main.ChildNodes [109].InnerText;
	
		Tekstovi[0].text = texts [0];
		Tekstovi [1].text = texts [1];
		Tekstovi [2].text = texts [2];
		Tekstovi [3].text = texts [3];
		Tekstovi [4].text = texts [4];
		Tekstovi [5].text = texts [5];
		Tekstovi [6].text = texts [6];
		Tekstovi [7].text = texts [7];
		Tekstovi [8].text = texts [8];

		if(PlayerPrefs.GetString ("jezik") == "Arapski"){
			SrediArapski ();
		}
	}

	public void SrediArapski(){
		for (int i=0; i<9; i++) {
			Tekstovi [i].text = ArabicFixer.Fix (Tekstovi [i].text);
		
		}
	}
}
