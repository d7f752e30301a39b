/*
 * Turns taps into Levo or Desno animator triggers and raises a camera target height by 3 units for
 * each counted jump. Update eases the camera toward that height. Start resets
 * SrediRedove.PrethodniBroj and sends PrviPut to every row holder. From then on, some jumps send
 * PomeriSeGore to one holder at a time, cycling through the first three holders.
 */
using UnityEngine;

public class JumpSkyHop : MonoBehaviour
{
	public Animator IgracAnim;
	private float PozKameraY;
	public static int pozicija=100;
	public Transform KameraTransform; 

	public GameObject[] RedoviHolder;

	private int BrojSkoka;
	private int KojiRed;

	// Use this for initialization
	void Start ()
	{
		SrediRedove.PrethodniBroj=1;
		foreach(GameObject red in RedoviHolder)
		{
			red.SendMessage("PrviPut");
		}
	}
	
	// Update is called once per frame
	void Update () 
	{

		if(Input.GetMouseButtonDown(0))
		{
			if(Input.mousePosition.x<Screen.width/2)
			{
				Debug.Log("Levo");
				Levo();
			}else
			{
				Debug.Log("Desno");
				Desno();
			}
		}
		KameraTransform.position=Vector3.MoveTowards(KameraTransform.position,new Vector3(KameraTransform.position.x,PozKameraY,KameraTransform.position.z),0.2f);
	}

	void Levo()
	{
			IgracAnim.SetTrigger("Levo");
			PomeriKameru();
	}

	void Desno()
	{
			IgracAnim.SetTrigger("Desno");

			// Desno moves the camera only while the static pozicija still holds its initial 100.
			if(pozicija==100)
			{
				PomeriKameru();
			}
	}

	void PomeriKameru()
	{
		PozKameraY=PozKameraY+3f;
		Debug.Log(PozKameraY);
		BrojSkoka++;

		// Example: jumps 5, 9 and 13 pass this test, so after the first four jumps a row holder is
		// lifted every fourth jump.
		if((BrojSkoka-1)%4==0 && BrojSkoka>3)
		{
			RedoviHolder[KojiRed].SendMessage("PomeriSeGore");
			KojiRed++;
			if(KojiRed==3)
			{
				KojiRed=0;
			}
		}
	}
}
