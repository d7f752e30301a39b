/*
 * Sets up a block of four rows whose open indices alternate between a four-slot range and a
 * three-slot range, each chosen next to the previous row's index. The static PrethodniBroj carries
 * the last index forward. Each block therefore continues from the last block set up, whether
 * PrviPut set it or PomeriSeGore lifted it by 36 units.
 */
using UnityEngine;

public class SrediRedove : MonoBehaviour 
{

	public GameObject[] Deca;
	public static int PrethodniBroj=1;

	void Start()
	{
		

	}

	public void PrviPut()
	{
		Sredi(PrethodniBroj);
	}

	public void PomeriSeGore()
	{
		transform.position=new Vector3(transform.position.x,transform.position.y+36,transform.position.z);
		Sredi(PrethodniBroj);
	}

	public void Sredi(int Prethodni)
	{
		int PrethodniPom=Sa3Na4(Prethodni);
		int PrethodniPom2=Sa4na3(PrethodniPom);
		int PrethodniPom3=Sa3Na4(PrethodniPom2);
		int PrethodniPom4=Sa4na3(PrethodniPom3);

		Deca[0].SendMessage("Ukljuci",PrethodniPom);
		Deca[1].SendMessage("Ukljuci",PrethodniPom2);
		Deca[2].SendMessage("Ukljuci",PrethodniPom3);
		Deca[3].SendMessage("Ukljuci",PrethodniPom4);

		PrethodniBroj=PrethodniPom4;
	}

	/// <summary>
	/// Example: index 1 of three slots becomes 1 or 2 of four, keeping the open slot adjacent.
	/// </summary>
	public int Sa3Na4(int Sa3)
	{
		if(Sa3==0)
		{
			if(Random.Range(0,100)<50)
			return 0;
			else
			return 1;
		}else if(Sa3==1)
		{
			if(Random.Range(0,100)<50)
			return 1;
			else
			return 2;
		}else
		{
			if(Random.Range(0,100)<50)
			return 2;
			else 
			return 3;
		}
	}

	/// <summary>
	/// Edge slots 0 and 3 map to 0 and 2 without randomness.
	/// </summary>
	public int Sa4na3(int Sa4)
	{
		if(Sa4==0)
		{
			return 0;
		}else if(Sa4==1)
		{
			if(Random.Range(0,100)<50)
			return 0;
			else
			return 1;
		}else if(Sa4==2)
		{
			if(Random.Range(0,100)<50)
			return 1;
			else
			return 2;
		}else
		{
			return 2;
		}
	}
}
