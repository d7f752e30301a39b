/*
 * Connects Unity to the current Android activity and keeps purchase state. Most public methods
 * fetch currentActivity through UnityPlayer and call the Java method of the same name, often with
 * a placeholder string. Methods taking a string argument update flags or PlayerPrefs and forward
 * results to named scene objects with SendMessage. The object survives scene loads. On each resume
 * it reloads localized notification texts and schedules one, and after more than ten minutes away
 * it requests an ad. Scores go to GPlaySkripta under fixed leaderboard indexes.
 */
using UnityEngine;
using ArabicSupport;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class Komunikacija : MonoBehaviour {

	/// <summary>
	/// Static so other scripts can read them without a reference. ImaZvuk starts true and only
	/// NemaZvuk clears it.
	/// </summary>
	public static bool Chartboost;
    public static bool ImaZvuk = true;
	public static bool kupioInapp;
	string[] PorukeZaNotif;
   TextAsset aset;
   string play;
   string Igra1;
   string Igra2;
   
   /// <summary>
   /// Holds the time of the last pause, or object creation before the first pause.
   /// </summary>
   DateTime vremeIzlaskaIzAplikacije = DateTime.Now;
   public GameObject GlavniMeni;
   public GameObject SettGlavni;
   public GameObject BuyEkrani;
   public GPlaySkripta googleLeader;

    /// <summary>
    /// This pattern repeats below: the using blocks release both JNI references once the named Java
    /// method has been called.
    /// </summary>
    public void PozoviKupovinu()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("PozoviKupovinu", "sadsad"); 
            }
        }
    }

	/// <summary>
	/// Only the presence of the PlayerPrefs key matters; Start checks HasKey and ignores the stored
	/// value. The remove-ads message is sent only if "1Glavni" is in the scene.
	/// </summary>
	public void KupioInApp(string pom)
	{
		kupioInapp=true;
		PlayerPrefs.SetString("kupioInapp","aaa");
		if(GameObject.Find("1Glavni")!=null)
		{
			GameObject.Find("1Glavni").SendMessage("SkloniRemoveAds");
		}
	}
	/// <summary>
	/// Buyers get "nema" answered locally with no native call. Everyone else is checked by the
	/// activity.
	/// </summary>
	public void ProveriVideokovceg()
	{
		if(kupioInapp)
		{
			if(GameObject.Find("GameRoom")!=null)
			{
				GameObject.Find("GameRoom").SendMessage("ProverioVideo","nema");
			}
		}
		else
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					jo.Call("ProveriVideokovceg", "sadsad"); 
				}
			}
		}
	}

    public void CheckWhitchAdIsAvailable()
    {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("CheckWhitchAdIsAvailable", "sadsad"); 
            }
        }
    }
	/// <summary>
	/// Passes the result string unchanged to GameRoom's ProverioVideo.
	/// </summary>
	public void ProverioReklame(string pom)
	{
		if(GameObject.Find("GameRoom")!=null)
		{
			GameObject.Find("GameRoom").SendMessage("ProverioVideo",pom);
		}
	}

	public void PustioVideoReklame(string pom)
	{
		Debug.Log("Unity pustio video tj poceo");
	}
	public void ZavrsioVideoReklame(string pom)
	{
		Debug.Log("Unity ZavrsioVideoReklame ");
	}
	public void PustiVideoReklame()
	{
		Debug.Log("Unity pusta video");
		OnemoguciResume();
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("PustiVideoReklame", "sadsad"); 
			}
		}
	}
	/// <summary>
	/// Records that at least one full video was watched, then tells GameRoom.
	/// </summary>
	public void OdgledaoCeoVideo(string pom)
	{
		PlayerPrefs.SetString("odgledaoJedanVideo","aaaa");
		if(GameObject.Find("GameRoom")!=null)
		{
			GameObject.Find("GameRoom").SendMessage("Odgledao");
		}
	}
	public void SkipovaoVideo(string pom)
	{
	}
	public void ProveriDownload()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("ProveriDownload"); 
			}
		}
	}
    public void NemaZvuk(string pom)
    {
        ImaZvuk = false;
    }
	public void OnemoguciResume()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("OnemoguciResume", "aaa"); 
			}
		}
	}

    public void UcitajReklame()
    {
    }
    
	public void LogujDogadjaj()
	{
	}

	// Use this for initialization
	void Start () {
		
        // Restores the purchase from the persisted key. DontDestroyOnLoad keeps this object alive
        // so OnLevelWasLoaded keeps firing.
        if (PlayerPrefs.HasKey("kupioInapp"))
        {
            kupioInapp = true;
        }
		DontDestroyOnLoad(gameObject);
	}
    /// <summary>
    /// The first child of the document must be the root element with at least six children.
    /// Children 0–4 become the notification texts and child 5 goes to play. A leading XML
    /// declaration or a shorter file would make the node lookups fail.
    /// </summary>
    public void LokalizujNotifikacije()
    {
        PorukeZaNotif = new string[5];
        string jezik = XMLParser.jezik + "Prevod";

        aset = (TextAsset)Resources.Load("Lokalizacija2/" + jezik);
        XmlDocument xmlDoc = new XmlDocument();
        // With no resolver, loading the XML fetches no external DTDs or entities.
        xmlDoc.XmlResolver = null;

        xmlDoc.LoadXml(aset.ToString());
        int brojNotifikacija = xmlDoc.FirstChild.ChildNodes.Count;
        XmlNode node = xmlDoc.FirstChild;
        for (int i = 0; i < 5; i++)
        {
            PorukeZaNotif[i] = node.ChildNodes[i].InnerText;
        }
        play = node.ChildNodes[5].InnerText;
        ZakaziNotif();
    }

	/// <summary>
	/// Each char's low 8 bits are kept as one byte before UTF-8 decoding. For example, chars 0xC3
	/// and 0xA9 become "é"; chars above 255 lose their high bits.
	/// </summary>
	public string DecodeFromUtf8(string utf8String)
	{
		byte[] bytes = new byte[utf8String.Length];
		for (int i = 0; i < utf8String.Length; i++)
		{
			bytes[i] = (byte)utf8String[i];
		}
		return Encoding.UTF8.GetString(bytes,0,bytes.Length);
	}
    void ZakaziNotif()
    {
        // The int overload excludes the upper bound, so an index from 0 to 4 picks one of the five
        // texts.
        string poruka = PorukeZaNotif[UnityEngine.Random.Range(0, 5)];

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("Notifikacija", poruka);
            }
        }
    }

    /// <summary>
    /// false means the app is resuming and true means it is leaving. Away for 11 minutes gives
    /// TotalMinutes 11, which is over 10, so Reklame("Resume") runs.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == false)
        {
            LokalizujNotifikacije();

            TimeSpan dif = DateTime.Now.Subtract(vremeIzlaskaIzAplikacije);
            Debug.Log(dif.TotalSeconds);
            if (dif.TotalMinutes > 10)
            {
                Reklame("Resume");
            }
        }
        else
        {
            vremeIzlaskaIzAplikacije = DateTime.Now;
        }
    }
	public void PustiNaOnResume()
	{
	}
    /// <summary>
    /// Buyers get no ads. Any argument containing "MiniIgrice" maps to that placement and anything
    /// else, such as "Resume", maps to "PocetniDeo".
    /// </summary>
    public void Reklame(string pom)
	{
		if(!kupioInapp)
		{
            string str;
            if (pom.Contains("MiniIgrice"))
            {
                str = "MiniIgrice";
            }
            else
            {
                str = "PocetniDeo";
            }

		     using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		     {
		         using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		    	 {
		         	jo.Call("Reklame",str ); 
		         }
		     }
		}
	}
	public void ReklameSaVideo(string pom)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("ReklameSaVideo", pom);
			}
		}
	}

	public void Facebook(string pom)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("Facebook", pom); 
			}
		}
	}
	public void Mail(string pom)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("Mail", pom); 
			}
		}
	}
	public void Rate(string pom)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("Rate", pom); 
            }
        }
	}
	public void Share(string pom)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("Share", pom); 
            }
        }
	}
	public void Twitter(string pom)
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("Twitter", pom); 
            }
        }
	}
	public void MoreGames()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				jo.Call("MoreGames"); 
			}
		}
	}
	
	/// <summary>
	/// Only loading the scene at build index 2 notifies the activity.
	/// </summary>
	void OnLevelWasLoaded (int level) {
		if(level==2)
		{
			UsaoUGlavnuScenu();
		}
	}
	
	public void PrivacyPolicy()
	{
		Debug.Log("PrivacyPolicy");
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
              	jo.Call("PrivacyPolicy", "aaa"); 
            }
        }
	}
	public void UsaoUGlavnuScenu()
	{
		Debug.Log("UsaoUGlavnuScenu");
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("UsaoUGlavnuScenu", "aaa"); 
            }
        }

	}

	/// <summary>
	/// Sets the unlock-all static in KontrolaSve and persists it. DontRequireReceiver keeps a
	/// missing Kupljeno method from being an error, but both fields must be assigned.
	/// </summary>
	public void Kupljeno(string pom)
	{
		Debug.Log("Kupljeno je");
		KontrolaSve.Otkljucano=true;
		PlayerPrefs.SetString("OtkljucanoSve","aaaa");
		GlavniMeni.SendMessage("Kupljeno",SendMessageOptions.DontRequireReceiver);
		Debug.Log("Kupljeno je GlavniMeni");
		SettGlavni.SendMessage("Kupljeno",SendMessageOptions.DontRequireReceiver);
		Debug.Log("Kupljeno je SettGlavni");
		Debug.Log("Kupljeno je BuyEkrani");
	}
    /// <summary>
    /// Leaderboard indexes passed to PublishScore: Flappy 0, FoodDrop 1, Jump 3, WatchOut 5,
    /// CatSpikes 6, Mastermind 7. Of these, only ScorezaCatSpikes skips OnemoguciResume.
    /// </summary>
    public void SkorZaFlappy(int arg)
    {
        Debug.Log(" Skor za Flappy je:  " + arg);
        OnemoguciResume();
        googleLeader.PublishScore(0, arg);
    }
    public void SkorZaFoodDrop(int arg)
    {
        OnemoguciResume();
        Debug.Log(" Skor za SkorZaFoodDrop je:  " + arg);
        googleLeader.PublishScore(1, arg);
    }

    public void WatchOutScore(int arg)
    {
        OnemoguciResume();
        Debug.Log(" Skor za WatchOut je:  " + arg);
        googleLeader.PublishScore(5, arg);
    }
    public void ScorezaCatSpikes(int arg)
    {
        Debug.Log(" Skor za ScorezaCatSpikes je:  " + arg);
        googleLeader.PublishScore(6, arg);

    }

    public void ScorezaJump(int arg)
    {
        OnemoguciResume();
        Debug.Log(" Skor za ScorezaJump je:  " + arg);
        googleLeader.PublishScore(3, arg);

    }

    public void SkorZaMastermind(int arg)
    {
        OnemoguciResume();
        Debug.Log(" Skor za Master je:  " + arg);
        googleLeader.PublishScore(7, arg);

    }
}
