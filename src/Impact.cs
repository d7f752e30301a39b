/*
 * Reports game over to the Kontrola object on any trigger contact.
 */
using UnityEngine;

public class Impact : MonoBehaviour {
    void OnTriggerEnter(Collider col)
    {
        Debug.Log("kraj igre");
        GameObject.Find("Kontrola").SendMessage("KrajIgre");
    }
}
