/*
 * Drives the main-scene scripts through a simulated player: each test builds objects with Napravi
 * inside Player.Build, steps frames, then taps buttons or presses keys and checks which screens,
 * rooms, animator values, sounds and prefs result. Glavna wires one shared layout: a KontrolaSve
 * router whose seven screens come from Ruter, a GlavniEkran under screen 0, the pig's animator and
 * a HUD camera. It stores these pieces in fields that the helpers read. Tap, S, Anim and Zvuk work
 * only after Glavna has run, and Aktivni works only after Ruter, because until then the fields
 * they read are null.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GlavnaScenaTests : Scena
{
	/// <summary>
	/// Filled by Glavna or Ruter; tests that skip that setup leave them null.
	/// </summary>
	Camera hud;
	GlavniEkran g;
	KontrolaSve k;
	ZvuciSve z;
	Animator svinja;
	GameObject lopta;
	/// <summary>
	/// Button name to object, filled by D; assigning by index means a repeated name replaces the
	/// earlier button instead of throwing.
	/// </summary>
	readonly Dictionary<string, GameObject> b = new Dictionary<string, GameObject>();

	/// <summary>
	/// Starts the object hidden, so a test can later tell that the code under test switched it on.
	/// </summary>
	static GameObject Skriven(string ime, Transform r = null) { GameObject o = Napravi<Transform>(ime, r).gameObject; o.SetActive(false); return o; }
	/// <summary>
	/// Makes n objects named ime0 to ime(n-1), hidden when akt is false; for example, Niz("Soba")
	/// gives Soba0 to Soba4, all active.
	/// </summary>
	static GameObject[] Niz(string ime, int n = 5, bool akt = true) { return Enumerable.Range(0, n).Select(i => akt ? Napravi<Transform>(ime + i).gameObject : Skriven(ime + i)).ToArray(); }
	/// <summary>
	/// Uses activeSelf, so a hidden parent does not matter; comparing the result to new[] { 1 }
	/// asserts that index 1 alone is on.
	/// </summary>
	static int[] Akt(GameObject[] a) => Enumerable.Range(0, a.Length).Where(i => a[i].activeSelf).ToArray();
	int[] Aktivni() => Akt(k.Ekrani);
	/// <summary>
	/// All seven screens start active, so when Aktivni returns a single index, the router must have
	/// turned the other six off.
	/// </summary>
	void Ruter()
	{
		k = Napravi<KontrolaSve>("KontrolaSve");
		k.Ekrani = Niz("Ekran", 7);
		k.RateEkran = Skriven("Rate");
		k.ObjashnjenjeEkran = Skriven("Objasnjenje");
	}
	/// <summary>
	/// Registers the button in b under its name and adds an Animation, so the scripts can animate
	/// any button the test taps.
	/// </summary>
	GameObject D(string ime, float x, float y, Transform r) => (b[ime] = Dugme(ime, x, y, 0.5f, r)).AddComponent<Animation>().gameObject;
	/// <summary>
	/// Reads the int the scripts stored under "PraseAnimacija"; the tests only compare it with
	/// fixed values.
	/// </summary>
	int Anim() => (int)svinja.Parameters["PraseAnimacija"];
	bool Zvuk(int i) => z.Zvuci[i].isPlaying;
	/// <summary>
	/// Screen point of a button through the HUD camera, for the raw Press and Release calls.
	/// </summary>
	Vector3 S(string ime) => hud.WorldToScreenPoint(b[ime].transform.position);
	void Tap(string ime) => Klik(hud, b[ime]);
	/// <summary>
	/// Press on button a, release on button c; the tests use this to show that a gesture ending off
	/// the pressed button triggers neither button.
	/// </summary>
	void Promasi(string a, string c) { Player.Press(S(a).x, S(a).y); Player.Release(S(c).x, S(c).y); }

	// The main scene: screen 0 holds the main screen; the pig and HUD share the camera.
	void Glavna()
	{
		// Set before KontrolaSve starts, because the J07 tests show the router reads it at
		// startup; 2 is neither the fresh start (overlay shown) nor the 4 that brings up the rate
		// screen.
		PlayerPrefs.SetInt("Sesija", 2);
		hud = Kamera();
		Player.Build(() =>
		{
			Komunikacija kom = Napravi<Komunikacija>("Komunikacija");
			z = Napravi<ZvuciSve>("ZvuciSve");
			// Each clip has 9000 samples at 1000 Hz, so it lasts 9 s; a sound a tap starts is
			// therefore still playing when Zvuk checks it.
			z.Zvuci = Enumerable.Range(0, 26).Select(i => { AudioSource s = Napravi<AudioSource>("Z" + i, z.transform); s.clip = AudioClip.Create("z", 9000, 1, 1000, false); return s; }).ToArray();
			Ruter();
			KontrolaSvinje ks = Napravi<KontrolaSvinje>("Svinja");
			// The same Animator is kept in svinja so that Anim reads what KontrolaSvinje writes.
			ks.SvinjaAnim = svinja = ks.gameObject.AddComponent<Animator>();
			ks.SlushanjeObjekat = Skriven("Slushanje");
			ks.LoptaGame = lopta = Skriven("Lopta");
			// Placed under screen 0, so the main screen is live only while the router has that
			// screen on.
			g = Napravi<GlavniEkran>("1Glavni", k.Ekrani[0].transform);
			kom.GlavniMeni = g.gameObject;
			kom.SettGlavni = Napravi<Transform>("SettGlavni").gameObject;
			g.SkriptaMacka = ks;
			g.HudCamera = hud;
			g.Tamna = new Color(0.2f, 0.2f, 0.4f);
			g.SvinjaCela = ks.transform;
			g.SpavanjeGame = Skriven("Spavanje");
			g.snimanjeAnim = Napravi<Animator>("Snimanje");
			g.StandardniEkran = Napravi<Transform>("Standardni", g.transform).gameObject;
			g.DressUpEkran = Skriven("DressUp");
			// Hidden and placed under StandardniEkran; J11 checks that the scripts turn it on.
			g.everyDugmici = Skriven("Every", g.StandardniEkran.transform);
			g.Drop1 = Napravi<Animation>("Drop1").gameObject;
			g.Drop2 = Napravi<Animation>("Drop2").gameObject;
			// Starts on Drop1; the two J08 tests show which drop menu settingsBtn animates, and
			// that the Kupljeno message moves it to Drop2.
			g.DropMenu = g.Drop1;
			g.RukaHelpDesno = Napravi<Transform>("Ruka");
			g.DugmiciLevo = new[] { Napravi<Transform>("Levo") };
			g.DugmiciDesno = new[] { Napravi<Transform>("Desno") };
			g.Sobe = Niz("Soba");
			g.SobePozadina = Niz("Pozadina");
			g.DugmiciSobeHighlight = Niz("Highlight");
			g.SobeTutorijali = Niz("SobaTut", 5, false);
			// The first twelve names go under StandardniEkran; SnimajDugme and GledajDugme go
			// under everyDugmici.
			string[] imena = { "settingsBtn", "SettingsDugme", "DugmeShop", "MoreGamesDugme", "DugmeDressUp", "DugmeSoba1", "DugmeSoba2", "DugmeSoba3", "DugmeSoba4", "DugmeSoba5", "Vozic", "Ptica", "SnimajDugme", "GledajDugme" };
			// Grid of five per row: x = i % 5 - 2 and y = 4 - i / 5, so index 7 (DugmeSoba3) lands
			// at (0, 3) and index 12 (SnimajDugme) at (0, 2).
			for (int i = 0; i < imena.Length; i++) D(imena[i], i % 5 - 2, 4 - i / 5, i < 12 ? g.StandardniEkran.transform : g.everyDugmici.transform);
			// The five trick buttons all start at (0, -4); J08_LayoutBoughtUnlockedAndBackFromGame
			// checks where the scripts move them.
			g.DugmiciAnimacije = new[] { "DugmeIgra", "DugmeVezbe", "DugmeLopta", "DugmePirueta", "DugmeSpavanje" }.Select(i => D(i, 0, -4, g.StandardniEkran.transform)).ToArray();
			g.removeDugme = D("DugmeRemoveAds", 0, -3, g.StandardniEkran.transform);
		});
		// One frame lets the scripts start before any tap.
		Player.Frame();
	}

	[Fact]
	public void J02_FirstLanguage()
	{
		PrvoSve p = null;
		// The loader starts hidden, so each PromeniJezik message can be seen by the loader turning
		// back on.
		Player.Build(() => { p = Napravi<PrvoSve>("PrvoSve"); p.loaderGame = Skriven("Loader"); });
		Player.Frame();
		Player.UnitySendMessage("PrvoSve", "PromeniJezik", "Engleski");
		Assert.True(p.loaderGame.activeSelf);
		p.loaderGame.SetActive(false);
		Player.UnitySendMessage("PrvoSve", "PromeniJezik", "Srpski");
		Assert.True(p.loaderGame.activeSelf);
		// After the second message, both the pref and XMLParser.jezik still hold the first choice,
		// so a later language message does not overwrite it.
		Assert.Equal("Engleski", PlayerPrefs.GetString("jezik"));
		Assert.Equal("Engleski", XMLParser.jezik);
	}

	[Fact]
	public void J03_MicScreenChoice()
	{
		PrvoSve p = Napravi<PrvoSve>("PrvoSve");
		p.MicEkran = Skriven("MicEkran");
		// On the first "prikazi", the mic screen shows, the scene stays at level 0 and no tutorial
		// key is written; a second call on the same object loads level 2.
		p.PrikaziMic("prikazi");
		Player.Frame();
		Assert.True(p.MicEkran.activeSelf);
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(PlayerPrefs.HasKey("tutorijal"));
		p.PrikaziMic("prikazi");
		Player.Frame();
		Assert.Equal(2, Application.loadedLevel);

		p = Napravi<PrvoSve>("PrvoSve");
		// With "nema", the tutorial key is written and level 2 loads without showing the mic
		// screen.
		p.PrikaziMic("nema");
		Player.Frame();
		Assert.True(PlayerPrefs.HasKey("tutorijal"));
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void J07_ScreenRouting()
	{
		string podaci = Application.persistentDataPath;
		Player.Build(Ruter);
		Player.Frame();
		// First run ever: the explanation overlay shows, Sesija starts at 1, and both first-run
		// keys plus the static ChildMode flag are set.
		Assert.True(k.ObjashnjenjeEkran.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("Sesija"));
		Assert.True(PlayerPrefs.HasKey("PokrenuoIkada") && PlayerPrefs.HasKey("ChildMode") && SettingsMenu.ChildMode);

		// No sound: screen 6, once a run.
		Player.Reset(podaci);
		Player.Build(() => { Napravi<Komunikacija>("Komunikacija"); Ruter(); });
		Player.UnitySendMessage("Komunikacija", "NemaZvuk", "x");
		Player.Frame();
		Assert.Equal(new[] { 6 }, Aktivni());
		// The router is rebuilt when level 2 loads; two frames later only screen 0 is on, so the
		// no-sound screen does not come back in the same run.
		Player.OnLevel(2, Ruter);
		Application.LoadLevel(2);
		Player.Frames(2);
		Assert.Equal(new[] { 0 }, Aktivni());
	}

	[Fact]
	public void J07_RatingNoMicFallbackAndSavedUnlock()
	{
		PlayerPrefs.SetInt("Sesija", 4);
		PlayerPrefs.SetString("PokrenuoIkada", "a");
		PlayerPrefs.SetString("OtkljucanoSve", "a");
		// The static flag is cleared first, so that seeing it true proves it was loaded from the
		// saved OtkljucanoSve pref.
		KontrolaSve.Otkljucano = false;
		Player.Build(Ruter);
		Player.Frame();
		Assert.True(KontrolaSve.Otkljucano);
		// Session 4 brings up the rate screen, and the count is stored as 5.
		Assert.True(k.RateEkran.activeSelf);
		Assert.Equal(5, PlayerPrefs.GetInt("Sesija"));
		// "nema" shows screen 5 alone; "ima" goes back to screen 0.
		k.NemaMikrofon("nema");
		Assert.Equal(new[] { 5 }, Aktivni());
		k.NemaMikrofon("ima");
		Assert.Equal(new[] { 0 }, Aktivni());
	}

	[Fact]
	public void J08_MainButtons()
	{
		Glavna();
		Animation drop = g.Drop2.GetComponent<Animation>();
		Tap("settingsBtn");
		// The first tap plays the click animation forward (speed 1); the second plays it at speed
		// -1, running it backwards.
		Assert.Equal("dugmeAnimacijaKlik", drop.Playing);
		Assert.Equal(1f, drop["dugmeAnimacijaKlik"].speed);
		Tap("settingsBtn");
		Assert.Equal(-1f, drop["dugmeAnimacijaKlik"].speed);
		Promasi("SettingsDugme", "DugmeShop");
		Assert.Equal(new[] { 0 }, Aktivni());
		Tap("SettingsDugme");
		Assert.Equal(new[] { 1 }, Aktivni());
		// Going back to screen 0 also resets the drop menu to its idle clip.
		k.UkljuciEkran("0");
		Assert.Equal("dugmeIdle", drop.Playing);
		Tap("DugmeShop");
		Assert.Equal(new[] { 4 }, Aktivni());
		k.UkljuciEkran("0");
		Tap("MoreGamesDugme");
		Tap("DugmeRemoveAds");
		Assert.True(Pozvano("MoreGames") && Pozvano("PozoviKupovinu"));
		Tap("DugmeDressUp");
		Assert.True(g.DressUpEkran.activeSelf);
		// Escape does not quit while dress-up is open; it quits once the standard screen is
		// showing.
		Player.Key(KeyCode.Escape);
		Assert.False(Application.QuitCalled);
		g.DressUpEkran.SetActive(false);
		g.StandardniEkran.SetActive(true);
		Player.Key(KeyCode.Escape);
		Assert.True(Application.QuitCalled);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void J08_LayoutBoughtUnlockedAndBackFromGame()
	{
		PlayerPrefs.SetString("kupioInapp", "aaa");
		KontrolaSve.Otkljucano = false;
		// A saved purchase hides the remove-ads button, and coming back from a game opens
		// dress-up.
		GlavniEkran.izIgrica = true;
		Glavna();
		Assert.False(g.removeDugme.activeSelf);
		Assert.True(g.DressUpEkran.activeSelf);
		Assert.Equal(0f, g.DugmiciAnimacije[4].transform.position.x);
		Player.Run(1.5f);
		// After 1.5 s the trick buttons are spaced 1.125 apart, from -2.25 at index 0 to 2.25 at
		// index 4.
		for (int i = 0; i < 5; i++) Assert.Equal(-2.25f + i * 1.125f, g.DugmiciAnimacije[i].transform.position.x, 3);
		Assert.Equal(-2.25f, g.removeDugme.transform.position.x, 3);
		g.DressUpEkran.SetActive(false);
		g.StandardniEkran.SetActive(true);
		Tap("settingsBtn");
		Assert.Equal("dugmeAnimacijaKlik", g.Drop1.GetComponent<Animation>().Playing);
		// The Kupljeno message swaps the visible drop menu from Drop1 to Drop2.
		Player.UnitySendMessage("Komunikacija", "Kupljeno", "x");
		Assert.True(g.Drop2.activeSelf);
		Assert.False(g.Drop1.activeSelf);
		Tap("settingsBtn");
		Assert.Equal("dugmeAnimacijaKlik", g.Drop2.GetComponent<Animation>().Playing);
	}

	[Fact]
	public void J09_Rooms()
	{
		Glavna();
		// Each L advances one room; after five rooms it wraps: one press gives room 1, four more
		// give room 0.
		Player.Key(KeyCode.L);
		Assert.Equal(new[] { 1 }, Akt(g.Sobe));
		for (int i = 0; i < 4; i++) Player.Key(KeyCode.L);
		Assert.Equal(new[] { 0 }, Akt(g.Sobe));
		// A room tap selects the same index in the rooms, backgrounds, highlights and tutorials,
		// and sets animation 30.
		Tap("DugmeSoba2");
		Assert.Equal(new[] { 1 }, Akt(g.Sobe));
		Assert.Equal(new[] { 1 }, Akt(g.SobePozadina));
		Assert.Equal(new[] { 1 }, Akt(g.DugmiciSobeHighlight));
		Assert.Equal(new[] { 1 }, Akt(g.SobeTutorijali));
		Assert.Equal(30, Anim());
		Tap("DugmeSoba3");
		Assert.Equal(new[] { 2 }, Akt(g.SobeTutorijali));
		// Room 3 raises the pig to local y 0.16; going back to room 2 drops it to 0 and shows no
		// tutorial a second time.
		Assert.Equal(0.16f, g.SvinjaCela.localPosition.y, 3);
		Tap("DugmeSoba2");
		Assert.Empty(Akt(g.SobeTutorijali));
		Assert.Equal(0f, g.SvinjaCela.localPosition.y);
	}

	[Fact]
	public void J10_SleepAndTricks()
	{
		Glavna();
		Tap("DugmeSpavanje");
		Assert.Equal(27, Anim());
		// Sleeping sets animation 27, shows the sleep object, plays sounds 9 and 15, calls Reklame
		// and dims the ambient light to Tamna.
		Assert.True(g.SpavanjeGame.activeSelf && Zvuk(9) && Zvuk(15) && Pozvano("Reklame"));
		Assert.Equal(g.Tamna, RenderSettings.ambientLight);
		// A second tap wakes the pig: animation 0, the sleep loop stopped, sound 8 played and
		// white light restored.
		Tap("DugmeSpavanje");
		Assert.Equal(0, Anim());
		Assert.False(g.SpavanjeGame.activeSelf || Zvuk(15));
		Assert.True(Zvuk(8));
		Assert.Equal(Color.white, RenderSettings.ambientLight);
		Tap("DugmeIgra");
		Assert.Equal(15, Anim());
		Assert.True(Zvuk(19));
		Tap("DugmeVezbe");
		Assert.Equal(16, Anim());
		// The exercise sound 10 starts only after a delay, hence the 0.3 s run.
		Player.Run(0.3f);
		Assert.True(Zvuk(10));
		Tap("DugmeLopta");
		// The ball trick ends in either 17 or 19, so both are accepted; it also shows the ball.
		Assert.Contains(Anim(), new[] { 17, 19 });
		Assert.True(lopta.activeSelf);
		Tap("DugmePirueta");
		Assert.Equal(18, Anim());
		Assert.True(Zvuk(14));
		// A ball tap during the pirouette is ignored (still 18); the ball is hidden again within
		// 3.2 s.
		Tap("DugmeLopta");
		Assert.Equal(18, Anim());
		Player.Run(3.2f);
		Assert.False(lopta.activeSelf);
		Tap("Vozic");
		Assert.True(Zvuk(4));
		Tap("Ptica");
		Assert.True(Zvuk(23));
	}

	[Fact]
	public void J10_SleepEndsOutsideKitchenAndScreen()
	{
		Glavna();
		Tap("DugmeSpavanje");
		// Sleep continues in room 3, but room 1 ends it with animation 30; opening the settings
		// screen also wakes the pig.
		Tap("DugmeSoba3");
		Assert.True(g.SpavanjeGame.activeSelf);
		Assert.Equal(27, Anim());
		Tap("DugmeSoba1");
		Assert.False(g.SpavanjeGame.activeSelf);
		Assert.Equal(30, Anim());
		Tap("DugmeSpavanje");
		Tap("SettingsDugme");
		Assert.False(g.SpavanjeGame.activeSelf || Zvuk(15));
		Assert.True(Zvuk(8));
		Assert.Equal(Color.white, RenderSettings.ambientLight);
	}

	[Fact]
	public void J11_RecordAndShare()
	{
		// Everyplay metadata is static, so it is cleared first; otherwise entries from other tests
		// would remain.
		Everyplay.Metadata.Clear();
		Glavna();
		Assert.True(g.everyDugmici.activeSelf);
		Tap("SnimajDugme");
		Assert.True(Everyplay.IsRecording);
		Assert.Equal("PoceoSnimanje", g.snimanjeAnim.Triggers.Last());
		// A swipe from record to watch neither stops recording nor opens the viewer.
		Promasi("SnimajDugme", "GledajDugme");
		Assert.True(Everyplay.IsRecording);
		Assert.DoesNotContain("Everyplay viewer", Player.Log);
		Tap("SnimajDugme");
		Assert.False(Everyplay.IsRecording);
		Assert.Equal("ZavrshioSnimanje", g.snimanjeAnim.Triggers.Last());
		// Stopping sets the Name metadata and opens the sharing modal; after that, the watch
		// button opens the viewer.
		Assert.Equal("My Talking Pig Oinky", Everyplay.Metadata["Name"]);
		Assert.Contains("Everyplay sharing modal", Player.Log);
		Tap("GledajDugme");
		Assert.Contains("Everyplay viewer", Player.Log);
	}
}
