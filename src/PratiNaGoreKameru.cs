using UnityEngine;

public class PratiNaGoreKameru : MonoBehaviour {

	public Transform Kamera;
	private float pozicija = -20;
	
	// Update is called once per frame
	void Update () {
		if (pozicija < Kamera.position.y-20) {
			pozicija = Kamera.position.y-20;
			transform.position =new Vector3(0,pozicija,0);
		}
	}
}
