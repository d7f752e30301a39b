/*
 * Relays ZavrshioLevo and ZavrshioDesno calls to the parent object as Levo and Desno messages.
 */
using UnityEngine;

public class Covek : MonoBehaviour
{
	public void ZavrshioLevo()
	{
		Debug.Log("Dete levo");
		transform.parent.SendMessage("Levo");
	}

	public void ZavrshioDesno()
	{
		Debug.Log("Dete desno");
		transform.parent.SendMessage("Desno");
	}
}
