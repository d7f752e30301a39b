    /*
     * Drives a scrolling menu of game buttons. A press records the hit object's name, the real
     * time and the start positions of the pointer and of HolderSlider. A held button drags the
     * slider within fixed bounds, and release counts as a tap only when it is quick and hits the
     * same object. Taps either load a scene by build index or hand a string to the Android
     * activity. Escape or the x button reactivates StandardniEkran and turns this screen off.
     */
    using UnityEngine;

public class DressUpKontrola : MonoBehaviour {


    public Transform GamesDugme;
    public GameObject StandardniEkran;
    public Camera HudCamera;

    float Vreme;
    public Transform HolderSlider;
    float PocetnaMis;
    float PocetnaSlider;
    bool PoceoScroll;

    /// <summary>
    /// This field is static, so it keeps its value across scene loads. Together with the saved
    /// pitaoLog key, the sign-in message to GooglePlay is sent only while neither has been set.
    /// </summary>
    public static bool PrviPut = true;

    string rez = string.Empty;
    /// <summary>
    /// These are the lower and upper limits for the slider's local y. GranicaGore is public and
    /// static, so every instance shares one value.
    /// </summary>
    float granicaDole=0.2f;
    public static float GranicaGore = 11.14f;


    void Start()
    {
        if (PrviPut && !PlayerPrefs.HasKey("pitaoLog"))
        {
            PlayerPrefs.SetString("pitaoLog", "aaa");
            PrviPut = false;
            GameObject.Find("GooglePlay").SendMessage("LogujSe");
          

        }
    }

    void OnEnable()
    {
        GamesDugme.localScale = new Vector3(1f, 1f, 1f);


    }

	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
		    StandardniEkran.SetActive(true);
            this.gameObject.SetActive(false);

		}
	/////////////////////
		if(Input.GetMouseButtonDown(0))
		{
               rez = RaycastFunct(Input.mousePosition);
               // This is real time, so Time.timeScale does not affect it. Release uses it to tell
               // a tap from a drag.
               Vreme = Time.realtimeSinceStartup;
              
                // Drag offsets are measured from these start values, not from the previous frame.
                PocetnaSlider = HolderSlider.localPosition.y;
                PocetnaMis = HudCamera.ScreenToWorldPoint(Input.mousePosition).y;
                PoceoScroll = true;
		}
		if(Input.GetMouseButton(0))
		{
            if (PoceoScroll)
            {
                // The target y is the starting slider y plus how far the pointer moved in world y.
                // For example, a slider at 2 with a press at 1 and the pointer now at 3 gives 2 -
                // (1 - 3) = 4, which is then clamped to 0.2..GranicaGore.
                float NovaSlideva = PocetnaSlider - (PocetnaMis - HudCamera.ScreenToWorldPoint(Input.mousePosition).y);
                // MoveTowards moves at most 0.4 units per frame, so a fast drag trails the pointer
                // for a few frames.
                HolderSlider.localPosition = Vector3.MoveTowards(HolderSlider.localPosition, new Vector3(HolderSlider.localPosition.x, Mathf.Clamp(NovaSlideva, granicaDole, GranicaGore), HolderSlider.localPosition.z), 0.4f);
               

            }
		}
		else if(Input.GetMouseButtonUp(0))
		{
            PoceoScroll = false;
            
            if (rez != string.Empty)
			{
				string rez2 =  RaycastFunct(Input.mousePosition);
				
                // A hold longer than 0.15 real seconds counts as a scroll and triggers nothing,
                // even over the same button.
                if (rez == rez2 && Time.realtimeSinceStartup - Vreme < 0.15f)
				{
					Debug.Log (rez);
					if(rez2 == "xDressDugme")
					{
                        StandardniEkran.SetActive(true);
                        this.gameObject.SetActive(false);
					
					}
					else if (rez2 == "0IksOks")
					{
						// Each game button sets GlavniEkran.izIgrica and then loads its scene by
						// build index.
						GlavniEkran.izIgrica = true;
						Application.LoadLevel(11);
					}
					else if (rez2 == "1Spikes")
					{
						GlavniEkran.izIgrica = true;
						Application.LoadLevel(9);
					}
					else if (rez2 == "2Tilt")
					{
						GlavniEkran.izIgrica = true;
						Application.LoadLevel(6);
					}
					else if (rez2 == "3FoodDrop")
					{
						GlavniEkran.izIgrica = true;
						Application.LoadLevel(4);
					}
					else if (rez2 == "4PigVS")
					{
						GlavniEkran.izIgrica = true;
						Application.LoadLevel(8);
					}
					else if (rez2 == "5Mastermind")
					{
						// Only this button also clears PocetniMastermind.IzMastermind before
						// loading.
						PocetniMastermind.IzMastermind = false;
						GlavniEkran.izIgrica = true;
						Application.LoadLevel(10);
					}
					else if (rez2 == "6Flappy")
					{
						GlavniEkran.izIgrica = true;
						Application.LoadLevel(3);
					}
					else if (rez2 == "7Gravity")
					{
						GlavniEkran.izIgrica = true;
						Application.LoadLevel(7);
					}
					else if (rez2 == "8Hop")
					{
						GlavniEkran.izIgrica = true;
						Application.LoadLevel(5);
					}

					else if (rez2 == "9MyTalkingDog")
					{
						// These buttons load no scene. They pass a string to the Android activity,
						// and Promocija passes LoadFromWeb.PromocijaPaket.
						OtvoriIgru("mydog");
					}
					else if (rez2 == "10MyTalkingPanda")
					{
						OtvoriIgru("mypanda");
					}
					else if (rez2 == "11MyLadyDog")
					{
						OtvoriIgru("myladydog");
					}
					else if (rez2 == "12TalkingElly")
					{
						OtvoriIgru("myelly");
					}
					else if (rez2 == "13TalkingPinocchio")
					{
						OtvoriIgru("pinocchio");
					}
					else if (rez2 == "14TalkingCat")
					{
						OtvoriIgru("cat");
					}
					else if (rez2 == "Promocija")
					{
						OtvoriIgru(LoadFromWeb.PromocijaPaket);
					}
				}

			}

		}
	}

	/// <summary>
	/// Gets currentActivity from com.unity3d.player.UnityPlayer and calls its Java method
	/// OtvoriIgru with the given string. The using blocks release both Java references.
	/// </summary>
	public void OtvoriIgru(string igra)
	{
	
		using(var tempClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(var activity = tempClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				activity.Call("OtvoriIgru", igra);
			}
		}
		
	}
	
	void AnimateButton(GameObject btn, int Onoff)
	{
	}
	


	
	string RaycastFunct(Vector3 tach)
	{
		RaycastHit hit;
		// Returns the transform name of the first collider within 30 units, or empty on a miss.
		// Buttons are therefore matched by object name.
		Ray ray = HudCamera.ScreenPointToRay(tach + Vector3.forward *4.71f);
		if(Physics.Raycast(ray, out hit, 30 )) 
		{
			return hit.transform.name;
		}
		
		else
		{
			return string.Empty;
		}
	}
	
}
