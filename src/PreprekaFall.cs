/*
 * Reports hits to KontrolaPada; once its child is off-screen, moves 40 units down in local space
 * and takes a random x from -2 to 2.
 */
using UnityEngine;

public class PreprekaFall : MonoBehaviour {
    void OnTriggerEnter(Collider col)
    {
        GameObject.Find("KontrolaPada").SendMessage("PogodioOblak");
    }
    void DeteNevidljivo()
    {
        transform.Translate(0, -40, 0);
        transform.position = new Vector3(Random.Range(-2f, 2f), transform.position.y, transform.position.z);
    }

}
