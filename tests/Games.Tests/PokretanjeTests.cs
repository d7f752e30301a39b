/*
 * Tests start-up and the loader scene by building their objects through Player.Build and advancing
 * frames. The first launch reports "UnitySePokrenuo" to the activity, keeps the screen awake at
 * 300 fps, and counts sessions in PlayerPrefs. The loader tests wire a FakeLoader to a HUD camera,
 * communication, bar, hidden continue button and chickens object. They check the bar's growth,
 * that the first run loads level 1, and that later runs either wait for the ad answer or skip it
 * once a purchase is saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PokretanjeTests : Scena
{
	static PrvoSve Pokreni()
	{
		PrvoSve prvo = null;
		// The object exists only once the build runs; the following frame lets its start-up code
		// act before the test reads state.
		Player.Build(() => prvo = Napravi<PrvoSve>("PrvoSve"));
		Player.Frame();
		return prvo;
	}

	[Fact]
	public void J01_Launch()
	{
		Pokreni();
		Assert.Equal("UnitySePokrenuo", Player.ActivityCalls.Single().Method);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Equal(300, Application.targetFrameRate);
		Assert.Equal(0, PlayerPrefs.GetInt("Sesija"));
		string podaci = Application.persistentDataPath;
		// Keeping the data path keeps PlayerPrefs, so the counter carries over: 0 on the first
		// launch, 2 after two more.
		Player.Reset(podaci);
		Pokreni();
		Pokreni();
		Assert.Equal(2, PlayerPrefs.GetInt("Sesija"));
	}

	static (FakeLoader, GameObject dugme, GameObject kokoske) Loader(Camera hud)
	{
		FakeLoader l = null; GameObject dugme = null, kokoske = null;
		Player.Build(() =>
		{
			Napravi<GPlaySkripta>("GooglePlay");
			Komunikacija k = Napravi<Komunikacija>("Komunikacija");
			l = Napravi<FakeLoader>("Loader");
			l.HudCamera = hud;
			l.communication = k;
			l.loaderBar = Napravi<Transform>("Bar");
			dugme = Dugme("ContinueButton", 0, -2);
			dugme.AddComponent<Animation>();
			// Hidden at first; it is expected active only once AdsChecked reports "AdMob".
			dugme.SetActive(false);
			l.buttonObject = dugme;
			l.chickensObjects = kokoske = Napravi<Transform>("Chickens").gameObject;
		});
		return (l, dugme, kokoske);
	}

	[Fact]
	public void J04_Loader()
	{
		Camera hud = Kamera("Hud", false);
		var (l, dugme, _) = Loader(hud);
		Player.Frames(2);
		Assert.Equal(0f, l.loaderBar.localScale.x);
		// On this first run the bar ends at x scale 13, and the "tutorijal" key gets written.
		Assert.True(Player.RunUntil(() => Application.loadedLevel == 1, 8f));
		Assert.Equal(13f, l.loaderBar.localScale.x, 3);
		Assert.True(PlayerPrefs.HasKey("tutorijal"));
		Assert.Equal(1, Application.loadedLevel);

		// Later run, not bought: the activity is asked; AdMob shows the continue button, its tap loads scene 2.
		hud = Kamera("Hud", false);
		(l, dugme, GameObject kokoske) = Loader(hud);
		Assert.True(Player.RunUntil(() => Pozvano("CheckWhitchAdIsAvailable"), 8f));
		Player.UnitySendMessage("Loader", "AdsChecked", "AdMob");
		Assert.True(dugme.activeSelf);
		Assert.False(kokoske.activeSelf);
		Klik(hud, new Vector3(3, 3, 0));
		Assert.Equal(1, Application.loadedLevel);
		Klik(hud, dugme);
		Assert.True(Pozvano("Reklame"));
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void J04_LoaderOtherAdAndBought()
	{
		// A saved "tutorijal" key makes this a later run, so the loader does not go to level 1.
		PlayerPrefs.SetString("tutorijal", "x");
		var (l, _, _) = Loader(Kamera("Hud", false));
		Player.Frame();
		l.AdsChecked("Chartboost");
		Player.Frame();
		Assert.True(Pozvano("Reklame"));
		Assert.Equal(2, Application.loadedLevel);

		Player.Reset();
		PlayerPrefs.SetString("tutorijal", "x");
		// With "kupioInapp" saved, the loader reaches level 2 without asking the activity which ad
		// is available.
		PlayerPrefs.SetString("kupioInapp", "aaa");
		Loader(Kamera("Hud", false));
		Assert.True(Player.RunUntil(() => Application.loadedLevel == 2, 8f));
		Assert.False(Pozvano("CheckWhitchAdIsAvailable"));
	}
}
