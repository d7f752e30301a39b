/*
 * Bridges the game to Google Play Games services and the Android activity. Start keeps the object
 * alive across scene loads and activates the Play Games platform. If an earlier successful sign-in
 * left the "LogovanSaGoogle" preference, Start signs in again. The private Logovan flag is set
 * only in the authentication callbacks and cleared by IzlogujSe, and it gates achievement and
 * score reporting; ProveriSignIn asks Social.localUser directly instead. Sign-in results go to a
 * settings-screen object by SendMessage, and the last three methods pass strings to the Android
 * activity through JNI.
 */
using UnityEngine;

using GooglePlayGames;

public class GPlaySkripta : MonoBehaviour {

	void Start () {
		// Kept across scene loads so the sign-in flag and the JNI bridge survive scene changes.
		DontDestroyOnLoad(gameObject);


		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;		
		GooglePlayGames.PlayGamesPlatform.Activate();


		// Only the key's presence matters; LogujSe stores an arbitrary value under it after a
		// successful sign-in, and IzlogujSe deletes it.
		if (PlayerPrefs.HasKey ("LogovanSaGoogle"))
		{
			LogujSe ();
			
		}
		
	}
		
	private bool Logovan;

	/// <summary>
	/// Indexed directly by the leaderBoardID given to PublishScore and ShowLeaderBoard, so valid
	/// ids are 0 to 7; any other value throws IndexOutOfRangeException.
	/// </summary>
	string [] LeaderBoardIds = new string [] {"LEADERBOARD_ID_1","LEADERBOARD_ID_2","LEADERBOARD_ID_3","LEADERBOARD_ID_4","LEADERBOARD_ID_5","LEADERBOARD_ID_6","LEADERBOARD_ID_7","LEADERBOARD_ID_8"};
	/// <summary>
	/// Indexed by the ach argument of OtkljucajAch, so valid values are 0 to 4.
	/// </summary>
	string [] AchIDs = new string [] { "ACHIEVEMENT_ID_1", "ACHIEVEMENT_ID_2", "ACHIEVEMENT_ID_3", "ACHIEVEMENT_ID_4", "ACHIEVEMENT_ID_5" };

	public static bool Chartboost = false;

	public bool JelLogovan()
	{
		return Social.localUser.authenticated;
	}

	public void ProveriSignIn()
	{
		// Reads the platform's authentication state, not the Logovan field.
		if (JelLogovan ()) {
			LogovanJe ();

		} else {
			NijeLogovan();

		}	
	}

	void LogovanJe(){
		// The reply is dropped when no object with that name exists in the current scene.
		if(GameObject.Find("SettingsEkranCeoiOSKupljeno") != null)
			GameObject.Find ("SettingsEkranCeoiOSKupljeno").SendMessage ("ProverioGoogle", "logovan");
	}
	void NijeLogovan(){
		if(GameObject.Find("SettingsEkranCeoiOSKupljeno") != null)
			GameObject.Find ("SettingsEkranCeoiOSKupljeno").SendMessage ("ProverioGoogle", "nijelogovan");
	}

	public void IzlogujSe()
	{
		Logovan = false;
		// Deleting the key stops Start from signing in automatically on the next launch.
		PlayerPrefs.DeleteKey ("LogovanSaGoogle");
		((GooglePlayGames.PlayGamesPlatform) Social.Active).SignOut();

	}
	public void LogujSe(){
		// The object named "Komunikacija" must exist in the scene, or GameObject.Find returns null
		// and the SendMessage call throws before authentication starts.
		GameObject.Find ("Komunikacija").SendMessage ("OnemoguciResume");
		Debug.Log ("krece logovanje");
		if (!Logovan) {

			// authenticate user:
			Social.localUser.Authenticate((bool success) => {
				// On failure the flag and the preference are left unchanged and the settings
				// screen is not told.
				if (success) {
					GameObject.Find ("Komunikacija").SendMessage ("OnemoguciResume");
					Logovan = true;
					
					PlayerPrefs.SetString("LogovanSaGoogle","aaa");
					LogovanJe();
				}
				
			});
		}
	}




	public void OtkljucajAch(int ach){
		// An achievement is unlocked by reporting 100 percent progress; while not signed in the
		// call is skipped and not queued, and the result callback is ignored.
		if (Logovan) {
			Social.ReportProgress (AchIDs [ach], 100.0f, (bool success) => {
			});
		}
	}

	public void ChartboostSklonjen(string a){
		Chartboost = false;
		Komunikacija.Chartboost = false; 
	}
	public void ChartboostPrikazan(string a){
		Chartboost = true;
		Komunikacija.Chartboost = true; 
	}

	public void PublishScore(int leaderBoardID,int Score)
	{
		Debug.Log ("GP Publish Score id:" + leaderBoardID + " Score:" + Score);
		
		// Scores published before sign-in are discarded.
		if (Logovan) {
			Social.ReportScore (Score, LeaderBoardIds [leaderBoardID], (bool success) => {
			});
		}


	}


	public void ShowLeaderBoard(int leaderBoardID){
		GameObject.Find ("Komunikacija").SendMessage ("OnemoguciResume");
		// When not signed in, this authenticates first and opens the leaderboard from the success
		// callback, so the log line below runs before the board appears.
		if (Logovan) {
			((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI (LeaderBoardIds [leaderBoardID]);
		} else {
			Social.localUser.Authenticate((bool success) => {
				if (success) {
					Logovan = true;
					Debug.Log ("logovao se posle show");
					
					PlayerPrefs.SetString("LogovanSaGoogle","aaa");
					((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI (LeaderBoardIds [leaderBoardID]);
					
				}			
			});

		}
		Debug.Log ("GP Show LeaderBoard id:" + leaderBoardID);
		
	}
	public void ReklameObicne(string pom){

		// Gets Unity's current Android activity and calls the Java method of the given name with
		// the string; the using blocks release both JNI references afterwards.
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				jo.Call ("Reklame", pom);
			}
		}
	}

	
	public void Reklame(string pom){

		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				jo.Call ("Reklame", pom);
			}
		}
	}


	public void FlurryDogadjaj(string dog){
		
		using(AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using(AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				jo.Call ("FlurryDogadjaj", dog);
			}
		}
	}
}
