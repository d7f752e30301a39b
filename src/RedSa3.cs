/*
 * Ukljuci shows Pravi and hides Lazni at slot koji, and does the reverse for the other slots. Both
 * arrays need at least three entries.
 */
using UnityEngine;

public class RedSa3 : MonoBehaviour
{
	public int Trenutni;

	public GameObject[] Pravi;
	public GameObject[] Lazni;

	private bool podeshen;

	public void Ukljuci (int koji)
	{
		for(int i=0;i<3;i++)
		{
			if(i==koji)
			{
				Pravi[i].SetActive(true);
				Lazni[i].SetActive(false);
			}else
			{
				Pravi[i].SetActive(false);
				Lazni[i].SetActive(true);
			}
		}
	}
}
