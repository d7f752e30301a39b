// The start: does the host's part for the launch scene. It builds the launch scene's objects,
// answers the activity's language choice, runs until the loader asks for the next level and prints
// the log. Its data (PlayerPrefs) stays in the data folder beside the program, so a second run is a
// second launch; delete that folder to start afresh.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

string podaci = Path.Combine(AppContext.BaseDirectory, "data");
Player.Reset(podaci);
Camera hud = null;
GameObject dugme = null;
Player.Build(() =>
{
	hud = Player.Add<Camera>("Main Camera");
	hud.tag = "MainCamera";
	hud.transform.position = new Vector3(0, 0, -10);
	Komunikacija komunikacija = Player.Add<Komunikacija>("Komunikacija");
	Player.Add<GPlaySkripta>("GooglePlay");
	Player.Add<AchCounter>("AchCounter");
	Player.Add<ZvuciSve>("ZvuciSve").Zvuci = new AudioSource[0];
	PrvoSve prvo = Player.Add<PrvoSve>("PrvoSve");
	prvo.MicEkran = Player.Add<AudioSource>("MicEkran").gameObject;
	prvo.MicEkran.AddComponent<MicEkran>();
	prvo.MicEkran.SetActive(false);
	FakeLoader loader = Player.Add<FakeLoader>("Loader");
	loader.HudCamera = hud;
	loader.communication = komunikacija;
	loader.loaderBar = Player.Add<Transform>("LoaderBar", loader.transform);
	loader.chickensObjects = Player.Add<Transform>("Chickens", loader.transform).gameObject;
	dugme = Player.Add<BoxCollider>("ContinueButton", loader.transform).gameObject;
	dugme.AddComponent<Animation>();
	dugme.SetActive(false);
	loader.buttonObject = dugme;
	loader.gameObject.SetActive(false);
	prvo.loaderGame = loader.gameObject;
});
Player.Frame();

// The activity answers the language choice, and later which ad is available.
Player.UnitySendMessage("PrvoSve", "PromeniJezik", "Engleski");
Player.RunUntil(() => Application.loadedLevel != 0 || Player.ActivityCalls.Any(c => c.Method == "CheckWhitchAdIsAvailable"), 10f);
if (Application.loadedLevel == 0)
{
	Player.UnitySendMessage("Loader", "AdsChecked", "AdMob");
	Vector3 ekran = hud.WorldToScreenPoint(dugme.transform.position);
	Player.Tap(ekran.x, ekran.y);
}

foreach (string red in Player.Log) Console.WriteLine(red);
Console.WriteLine();
Console.WriteLine("Session: " + PlayerPrefs.GetInt("Sesija") + ", language: " + PlayerPrefs.GetString("jezik") + ", level: " + Application.loadedLevel);
Console.WriteLine("Activity calls: " + string.Join(", ", Player.ActivityCalls.Select(c => c.Method)));
Console.WriteLine("Data folder: " + podaci);
