/*
 * Prva loads the scene whose index matches the tapped object Quad1 to Quad5. A tap counts only
 * when press and release hit the same object. xDugme loads scene 2 whenever a mouse release lands
 * on an object named xDugme, with no matching press needed.
 */
using UnityEngine;

public class Prva : MonoBehaviour 
{		
	private string rez=string.Empty;

	void Start ()
	{

	}

	
	void Update ()
	{
		if (Input.GetMouseButtonDown(0))
		{
			// The pressed name is kept until release; a press on empty space leaves rez empty, and
			// the release is then ignored.
			rez = RaycastFunct(Input.mousePosition);
			if (rez != string.Empty)
			{
				AnimateButton(GameObject.Find(rez), 1);
			}
		}else if (Input.GetMouseButtonUp(0))
		{
			if(rez != string.Empty)
			{
				AnimateButton(GameObject.Find(rez), 2);
				string rez2 = RaycastFunct(Input.mousePosition);
				if (rez == rez2)
				{
					// Each QuadN name maps to scene index N; any other matching name does nothing.
					if(rez2=="Quad1")
					{
						Application.LoadLevel(1);
					}
					else if(rez2=="Quad2")
					{
						Application.LoadLevel(2);
					}
					else if(rez2=="Quad3")
					{
						Application.LoadLevel(3);
					}
					else if(rez2=="Quad4")
					{
						Application.LoadLevel(4);
					}
					else if(rez2=="Quad5")
					{
						Application.LoadLevel(5);
					}
				}
			}

		}
	}
	void AnimateButton(GameObject btn, int Onoff)
	{
		if (Onoff == 1)
		{
			if(btn.name.Contains("Dugme"))
			{
			}
		}else
		{
			if(btn.name.Contains("Dugme"))
			{
			}
		}
	}
	/// <summary>
	/// Casts a ray from the main camera through the tap, up to 30 units, and returns the hit
	/// object's name or an empty string.
	/// </summary>
	string RaycastFunct(Vector3 tach)
	{
		RaycastHit hit;
		Ray ray=Camera.main.ScreenPointToRay(tach+Vector3.forward*4.71f);
		if (Physics.Raycast(ray, out hit, 30f))
		{
			return hit.transform.name;
		}
		else
		{
			return string.Empty;
		}
	}
}
public class xDugme : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Checks only the release position; there is no press tracking here, unlike Prva.
		if(Input.GetMouseButtonUp(0) && RaycastFunct(Input.mousePosition)=="xDugme")
		{
			Application.LoadLevel(2);
		}
	}
	string RaycastFunct(Vector3 tach)
	{
		RaycastHit hit;
		Ray ray=Camera.main.ScreenPointToRay(tach+Vector3.forward*4.71f);
		if (Physics.Raycast(ray, out hit, 30f))
		{
			return hit.transform.name;
		}
		else
		{
			return string.Empty;
		}
	}

}
