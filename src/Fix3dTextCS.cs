/*
 * Replaces the attached TextMesh's text once, at start, with ArabicFixer's output for text,
 * passing the tashkeel and Hindu-digit flags.
 */
using UnityEngine;
using ArabicSupport;

public class Fix3dTextCS : MonoBehaviour {
	public string text;
	public bool tashkeel = true;
	public bool hinduNumbers = true;
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<TextMesh> ().text = ArabicFixer.Fix (text, tashkeel, hinduNumbers);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
