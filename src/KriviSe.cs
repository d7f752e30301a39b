/*
 * Tilts the object by its parent's vertical speed: six degrees per unit, clamped to ±60.
 */
using UnityEngine;

public class KriviSe : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
        var promenaUgla = Mathf.Clamp(this.transform.parent.GetComponent<Rigidbody>().velocity.y * 6, -60, 60);
        this.transform.rotation = Quaternion.Euler(0, 0, promenaUgla);
	}
}
