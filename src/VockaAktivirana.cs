/*
 * Each activation plays one of five clips, VockaNaDole0 to VockaNaDole4.
 */
using UnityEngine;

public class VockaAktivirana : MonoBehaviour {
	 void OnEnable () {
            GetComponent<Animation>().Play("VockaNaDole" + Random.Range(0, 5));
	}
}
