/*
 * Tells the parent DeteNevidljivo once this renderer leaves every camera's view.
 */
using UnityEngine;

public class Nevidljiv : MonoBehaviour {
	
    void OnBecameInvisible()
    {
        transform.parent.SendMessage("DeteNevidljivo");
    }

}
