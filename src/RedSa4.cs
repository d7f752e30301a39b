using UnityEngine;

/// <summary>
/// Four-slot version of RedSa3: only slot koji shows Pravi. An index outside 0 to 3 shows every
/// Lazni object.
/// </summary>
public class RedSa4 : MonoBehaviour 
{
	public GameObject[] Pravi;
	public GameObject[] Lazni;

	private bool podeshen;

	public void Ukljuci (int koji)
	{
		for(int i=0;i<4;i++)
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
