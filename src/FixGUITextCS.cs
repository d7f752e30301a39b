/*
 * Does the same as the TextMesh fixer, but for a GUIText: at start its text becomes ArabicFixer's
 * output for text and both flags.
 */
using UnityEngine;
using ArabicSupport;

public class FixGUITextCS : MonoBehaviour {
	public string text;
	public bool tashkeel = true;
	public bool hinduNumbers = true;
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<GUIText> ().text = ArabicFixer.Fix (text, tashkeel, hinduNumbers);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
