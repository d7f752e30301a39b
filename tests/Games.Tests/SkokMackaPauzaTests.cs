/*
 * Plays through several mini-games and their shared pause and game-over screens with a simulated
 * player. It covers the WatchOut reaction game, the Jumper platformer and its set recycling, the
 * cat that reacts to touches, and the PauseScript and KrajIgrice menus. Small factory helpers
 * build each scene from bare objects, collider buttons and trigger boxes, and fill the scripts'
 * public fields directly. Tests then tap, drag, tilt or press keys and advance time. They check
 * scores, PlayerPrefs, leaderboard entries, animator triggers, time scale and which screens are
 * active. Scenes that must survive a reload are registered with both Player.Build and
 * Player.OnLevel, so the reloaded level gets the same objects.
 */
using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class SkokMackaPauzaTests : Scena
{
	/// <summary>
	/// O creates a plain object under r and sets its active flag, and N is the inactive, unparented
	/// shorthand.
	/// </summary>
	static GameObject O(string ime, Transform r = null, bool ak = true) { var g = Napravi<Transform>(ime, r).gameObject; g.SetActive(ak); return g; }
	static GameObject N(string ime) => O(ime, null, false);
	static TextMesh T(string ime) => Napravi<TextMesh>(ime);
	/// <summary>
	/// Sets the LogovanSaGoogle key before creating GPlaySkripta and Komunikacija.
	/// </summary>
	static void Google() { PlayerPrefs.SetString("LogovanSaGoogle", "a"); Napravi<GPlaySkripta>("GooglePlay"); Napravi<Komunikacija>("Komunikacija"); }
	/// <summary>
	/// Makes a button whose BoxCollider becomes a trigger sirina units wide and then adds S. This
	/// is used for kill zones, platforms and the small-part tap areas.
	/// </summary>
	static S Okidac<S>(string ime, float y, float sirina, Transform r = null) where S : Component, new()
	{
		var b = Dugme(ime, 0, y, 1, r).GetComponent<BoxCollider>();
		b.isTrigger = true; b.size = new Vector3(sirina, 1, 1); return b.gameObject.AddComponent<S>();
	}
	/// <summary>
	/// Adds a sprite child at the parent's origin, with S attached.
	/// </summary>
	static void Sprajt<S>(Transform r) where S : Component, new()
	{
		var s = Napravi<SpriteRenderer>("Sprajt", r); s.transform.localPosition = Vector3.zero; s.gameObject.AddComponent<S>();
	}
	/// <summary>
	/// Lays out three buttons at y -3 and x -2, 0 and 2: the given first name, then Restart and
	/// Quit.
	/// </summary>
	static void Dugmad(string prvo, Transform r = null) { for (int i = 0; i < 3; i++) Dugme(new[] { prvo, "Restart", "Quit" }[i], 2 * i - 2, -3, 1, r); }
	/// <summary>
	/// Returns an inactive pause screen that holds Resume, Restart and Quit and whose HUD field
	/// points to hud.
	/// </summary>
	static PauseScript Pauza(GameObject hud, Transform r = null)
	{
		var p = Napravi<PauseScript>("Pauza", r); p.HUD = hud;
		Dugmad("Resume", p.transform); p.gameObject.SetActive(false); return p;
	}
	/// <summary>
	/// The release lands 256 pixels to the right of the press, so the gesture ends away from where
	/// it began.
	/// </summary>
	static void Promasaj(float x, float y) { var s = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)); Player.Press(s.x, s.y); Player.Release(s.x + 256, s.y); }
	static void Klik(string ime) { Klik(Camera.main, GameObject.Find(ime)); }
	/// <summary>
	/// Is true once ekran becomes active within s seconds of simulated time.
	/// </summary>
	static bool Kraj(GameObject ekran, float s) => Player.RunUntil(() => ekran.activeSelf, s);

	/// <summary>
	/// Kontrola is built inactive and handed to ObjasnjenjeWatch, whose tutorial taps come first in
	/// the test.
	/// </summary>
	static KontrolaWatchOut WatchOut()
	{
		KontrolaWatchOut k = null;
		Player.Build(() =>
		{
			Kamera(); Google();
			k = Napravi<KontrolaWatchOut>("Kontrola");
			// Both sounds share one AudioSource, and all four colour renderers share one sprite.
			k.GameOver = k.Jump = k.gameObject.AddComponent<AudioSource>();
			k.Belo = k.Sivo = k.Belo2 = k.Sivo2 = Napravi<SpriteRenderer>("Boja");
			k.Boje = new[] { Color.white, Color.red };
			k.Brojka = k.ScoreText = T("Score"); k.HighscoreText = T("Best");
			k.Levo = Napravi<Transform>("Levo", k.transform); k.Desno = Napravi<Transform>("Desno", k.transform);
			var eks = N("Eks");
			// The parts alternate big and small: indices 0 and 1 go under Levo, and 2 and 3 under
			// Desno. Even parts get a kinematic body and an Opet trigger 3 units up. Odd parts get
			// a TriggerMali tied to Eks and a sprite child.
			k.Delovi = new[] { "VelikiL", "MaliL", "VelikiD", "MaliD" }.Select((ime, i) =>
			{
				var d = O(ime, i < 2 ? k.Levo : k.Desno); d.AddComponent<Animation>(); d.AddComponent<ZavrshioSkok>();
				if (i % 2 == 0) { d.AddComponent<BoxCollider>(); d.AddComponent<Rigidbody>().isKinematic = true; Okidac<SkriptaOpet>("Opet", 3, 1, d.transform); }
				else { var t = Okidac<TriggerMali>("Trigger", 0, 1, d.transform); t.Efekat = eks; t.Sprajt = O("S", d.transform); }
				return d;
			}).ToArray();
			k.HUD = O("HUD"); Dugme("PauzaDugme", 0, 4, 1, k.HUD.transform);
			k.PauzaEkran = Pauza(k.HUD).gameObject; k.KrajEkran = N("Kraj");
			O("Eff", Napravi<PustiEfekat>("PustiEfekat").transform, false);
			var o = Napravi<ObjasnjenjeWatch>("Objasnjenje");
			o.Sredina = o.Levo = o.Desno = o.Tap = O("Ekran");
			o.Kontrola = k.gameObject; k.gameObject.SetActive(false);
		});
		return k;
	}

	[Fact]
	public void J38_WatchOut()
	{
		var k = WatchOut();
		for (int i = 0; i < 4; i++) Player.Tap(360, 200);	// tutorial
		Klik("PauzaDugme");	// pause, not a jump
		// A tap on the pause screen away from its buttons keeps time stopped.
		Player.Tap(100, 1000);
		Assert.Equal(0f, Time.timeScale);
		Klik("Resume");
		for (int i = 0; i < 5; i++)
		{
			// If the left big part is active, the right small part is used; otherwise the left
			// small part is used.
			var mali = k.Delovi[0].activeSelf ? k.Delovi[3] : k.Delovi[1];
			Klik(Camera.main, new Vector3(mali.transform.position.x, 3, 0));
			Assert.Equal("Skok", mali.GetComponent<Animation>().Playing);
			mali.transform.localPosition += new Vector3(0, i == 0 ? 1.5f : 3, 0);	// the clip; the low one needs Hop
			// Only the first jump needs Hop sent by hand, because its part is raised by just 1.5.
			Player.Run(0.7f); if (i == 0) mali.SendMessage("Hop"); Player.Run(0.6f);
		}
		// After five jumps the score shows 5 and Belo takes the second colour.
		Assert.Equal("5", k.Brojka.text);
		Assert.Equal(Color.red, k.Belo.color);
		float x = k.Levo.position.x; Player.Frame();
		// Levo now moves 0.063 along x in one frame.
		Assert.Equal(0.063f, k.Levo.position.x - x, 4);
		// Game over arrives within 3 s, the best score becomes 5, and leaderboard 6 receives 5.
		Assert.True(Kraj(k.KrajEkran, 3));
		Assert.Equal("5", k.HighscoreText.text);
		Assert.Contains(("LEADERBOARD_ID_6", 5L), PlayGamesPlatform.Instance.Scores);
		// Both the PustiEfekat child and the TriggerMali effect are shown.
		Assert.True(GameObject.Find("Eff").activeSelf && GameObject.Find("Eks").activeSelf);
		k.PocniOpet();	// a new game: back in place, at the first speed
		Player.Frame();
		// After a restart one frame moves Levo to x 0.06.
		Assert.Equal(0.06f, k.Levo.position.x, 4);
		Assert.Empty(Player.Exceptions);

		// A fresh world is built on the same data path. The best score of 5 carries over while
		// this run ends at 0, and no score is submitted.
		Player.Reset(Application.persistentDataPath);
		k = WatchOut();
		Player.Tap(360, 200);
		Assert.True(Kraj(k.KrajEkran, 3));
		Assert.Equal("0 5", k.ScoreText.text + " " + k.HighscoreText.text);
		Assert.Empty(PlayGamesPlatform.Instance.Scores);
	}

	/// <summary>
	/// The HUD, pause menu and a 20-wide KillZone at y -7 ride on the camera, which FollowJuper
	/// points at the character. Three platforms with invisible-sprite children sit at y -2, -4 and
	/// 2, and a Raketa trigger sits at y 18.
	/// </summary>
	static KontrolaJumper Jumper()
	{
		KontrolaJumper k = null;
		Player.Build(() =>
		{
			var c = Kamera(); Google(); Napravi<AchCounter>("AchCounter");
			k = Napravi<KontrolaJumper>("Kontrola");
			k.ObicanSkok = k.TrampolinaSkok = k.RaketaSound = k.GameOver = k.gameObject.AddComponent<AudioSource>();
			k.KrajEkran = N("Kraj"); k.RaketaGlavna = N("Raketa1"); k.Objashnjenje = O("Obj");
			k.Score = k.TrenutniScore = T("Score"); k.Highscore = T("Best");
			var kj = Napravi<KarakterJump>("Karakter");
			kj.Leti = kj.Pada = O("Izgled"); kj.par = kj.gameObject.AddComponent<ParticleSystem>();
			kj.gameObject.AddComponent<BoxCollider>();
			var rb = kj.gameObject.AddComponent<Rigidbody>(); rb.mass = 10; rb.isKinematic = true;
			k.Karakter = kj.gameObject;
			c.gameObject.AddComponent<FollowJuper>().Karakter = kj.transform;
			k.HUD = O("HUD", c.transform); Dugme("PauzaDugme", 2, 4, 1, k.HUD.transform);
			k.PauzaMeni = Pauza(k.HUD, c.transform).gameObject;
			Okidac<KillZone>("KillZone", -7, 20, c.transform);
			foreach (var (ime, y) in new[] { ("Platforma", -2f), ("Obicna", -4f), ("Odskocna", 2f) })
				Sprajt<NevidljivSpriteJumper>(Okidac<TriggerPlatforma>(ime, y, 8).transform);
			Okidac<Raketa>("Raketa", 18, 8);
		});
		return k;
	}

	[Fact]
	public void J39_SpikesJumper()
	{
		var k = Jumper();
		var kar = k.Karakter.transform;
		Player.FrameTime = 1f / 300;	// frames shorter than the physics step
		Promasaj(2, 4);	// starts, no pause
		Assert.False(k.Objashnjenje.activeSelf);
		Player.FrameTime = 0.02f;
		// The first start raises the brojJump counter to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("brojJump"));
		Klik("PauzaDugme");
		Assert.Equal(0f, Time.timeScale);
		Klik("Resume");
		// Escape opens the pause menu each time, and Resume closes it again.
		for (int i = 0; i < 2; i++) { Player.Key(KeyCode.Escape); Assert.True(k.PauzaMeni.activeSelf); Klik("Resume"); }
		// The character leaves the Platforma trigger, which must disappear within 0.6 s.
		Assert.True(Player.RunUntil(() => GameObject.Find("Platforma") == null, 0.6f));
		// The rocket screen must appear within 5 s.
		Assert.True(Kraj(k.RaketaGlavna, 5));
		k.SendMessage("Poginuo");
		Player.Tilt(new Vector3(1, 0, 0));
		Assert.True(Player.RunUntil(() => kar.position.x < -2, 1));	// wraps
		Player.Tilt(new Vector3(-1, 0, 0));
		// Tilting the other way wraps the character past x 2.
		Assert.True(Player.RunUntil(() => kar.position.x > 2, 1));
		// The end screen appears within 20 s. The best score lies between 100 and 150, is shown
		// with the F format, and its truncated long is submitted to leaderboard 4.
		Assert.True(Kraj(k.KrajEkran, 20));
		float best = PlayerPrefs.GetFloat("HighscoreJumper");
		Assert.InRange(best, 100, 150);
		Assert.Equal(best.ToString("F"), k.Highscore.text);
		Assert.Contains(("LEADERBOARD_ID_4", (long)best), PlayGamesPlatform.Instance.Scores);
		Assert.Null(GameObject.Find("Odskocna"));
		// The character's particle system reports 20 emissions.
		Assert.Equal(20, kar.GetComponent<ParticleSystem>().Emitted);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void J39_Setovi()
	{
		HolderJumperSetovi h = null;
		// Makes a parent with n inactive children named after it, for example E0 to E6.
		Transform Skup(string ime, int n) { var t = Napravi<Transform>(ime); for (int i = 0; i < n; i++) O(ime + i, t, false); return t; }
		Player.Build(() =>
		{
			h = Napravi<HolderJumperSetovi>("Setovi"); h.Igrac = Napravi<Transform>("Igrac");
			h.NeaktivniEasy = Skup("E", 7); h.NeaktivniHard = Skup("H", 1); h.NeaktivniSuperHard = Skup("S", 1);
		});
		Transform h0 = h.NeaktivniHard.GetChild(0), s0 = h.NeaktivniSuperHard.GetChild(0);
		var deo = O("deo", s0, false);
		// With Igrac at y 300, after 15 frames the holder's lowest child sits at y 260 and the
		// superhard set at 360.
		h.Igrac.position = new Vector3(0, 300, 0);
		Player.Frames(15);
		Assert.Equal(260f, Enumerable.Range(0, h.transform.childCount).Min(i => h.transform.GetChild(i).position.y));
		Assert.Equal(360f, s0.position.y);
		// deo inside the moved set is switched on, and the hard set stays inactive but is moved
		// under the superhard parent.
		Assert.True(deo.activeSelf && !h0.gameObject.activeSelf);
		Assert.Equal(h.NeaktivniSuperHard, h0.parent);

		var c = Kamera();
		Napravi<HolderSetovi>("HolderSetovi"); var set = Napravi<Set>("Set").transform;
		Sprajt<Nevidljiv>(Napravi<PostaoNevidljiv>("D1", set).transform);
		Sprajt<SpriteNevidljiv>(Napravi<PostaoNevidljiv>("D2", set).transform);
		Player.Frame();
		// After the camera moves to x 20, the Set is sent to x 280 and detached from its parent.
		c.transform.position = new Vector3(20, 0, -10);
		Player.Frame();
		Assert.Equal(280f, set.position.x);
		Assert.Null(set.parent);
	}

	[Fact]
	public void J41_Cat()
	{
		KontrolaMacke m = null;
		Player.Build(() =>
		{
			Kamera();
			var z = Napravi<ZvuciSve>("ZvuciSve");
			// The 18 sound slots all refer to one AudioSource.
			z.Zvuci = Enumerable.Repeat(z.gameObject.AddComponent<AudioSource>(), 18).ToArray();
			m = Napravi<KontrolaMacke>("Macka");
			m.MackaAnim = m.gameObject.AddComponent<Animator>(); m.Skaliranje = m.gameObject.AddComponent<Animation>();
			// Triggers are named T0 to T24, and each animation lasts 0.3 s.
			m.Trigeri = Enumerable.Range(0, 25).Select(i => "T" + i).ToArray(); m.DuzineAnimacije = Enumerable.Repeat(0.3f, 25).ToArray();
			m.SlushanjeObjekat = N("Slusa"); m.Spavanje = m.Truba = N("Truba");
			Dugme("Levo", -2, 1); Dugme("NogeLevo", -1, -3); Dugme("Stomak", 1, -1);
		});
		Klik("NogeLevo");
		Player.Key(KeyCode.Q);	// busy
		Player.Run(1);
		Assert.True(m.SlushanjeObjekat.activeSelf);
		Promasaj(-2, 1); Player.Run(1);	// slap
		Player.Press(600, 300); Player.Release(100, 300); Player.Run(1);	// swipe
		Player.Tilt(new Vector3(2, 0, 0)); Player.Frame(); Player.Tilt(Vector3.zero); Player.Run(1);	// shake
		Player.Key(KeyCode.W);
		Player.Run(2.5f);
		var st = Camera.main.WorldToScreenPoint(new Vector3(1, -1, 0));
		Player.Press(st.x, st.y); Player.Run(0.7f); Player.Release(st.x, st.y);	// belly held: laughs, then stops
		// T24 follows each of the first five reactions. Q adds nothing, and the held belly ends
		// with T4 then T5.
		Assert.Equal(new[] { "T8", "T24", "T11", "T24", "T20", "T24", "T16", "T24", "T19", "T24", "T4", "T5" }, m.MackaAnim.Triggers);
		Klik("Stomak"); Player.Run(1);	// belly tap, then a slap on Levo released the wrong way: nothing
		int n = m.MackaAnim.Triggers.Count;
		var l = Camera.main.WorldToScreenPoint(new Vector3(-2, 1, 0));
		Player.Press(l.x, l.y); Player.Release(l.x - 256, l.y); Player.Run(1);
		Assert.Equal(n, m.MackaAnim.Triggers.Count);
	}

	[Fact]
	public void J42_PauseMenu()
	{
		PauseScript p = null;
		// The same scene runs for the first build and for level 0, so Restart rebuilds the pause
		// screen and p points to the new one.
		Action scena = () => { Kamera(); p = Pauza(N("HUD")); p.JesteGravitu = p.landscape = true; p.Crno = N("Crno"); p.gameObject.SetActive(true); };
		Player.OnLevel(0, scena); Player.Build(scena);
		Time.timeScale = 0;
		// Pressing on Resume and sliding off keeps time stopped.
		Promasaj(0, -3);
		Assert.Equal(0f, Time.timeScale);
		Klik("Resume");
		// Resume restarts time, shows the HUD and hides the pause screen.
		Assert.True(Time.timeScale == 1 && p.HUD.activeSelf && !p.gameObject.activeSelf);
		p.gameObject.SetActive(true);
		Player.Key(KeyCode.Escape);
		Assert.False(p.gameObject.activeSelf);
		p.gameObject.SetActive(true);
		// Restart must clear both the stopped time and KontrolaGravitacija.PauzaGravity.
		Time.timeScale = 0; KontrolaGravitacija.PauzaGravity = true;
		var prva = p;
		Klik("Restart");
		Assert.True(prva != p && Time.timeScale == 1 && !KontrolaGravitacija.PauzaGravity);
		// Crno is captured before Quit, and after Quit level 2 is loaded with that object shown.
		var crno = p.Crno;
		Klik("Quit");
		Assert.True(Application.loadedLevel == 2 && crno.activeSelf && GlavniEkran.izIgrica);
	}

	[Fact]
	public void J43_GameOver()
	{
		KrajIgrice kraj = null;
		Action scena = () => { Kamera(); kraj = Napravi<KrajIgrice>("Kraj"); kraj.KojaIgrica = 2; kraj.Crno = N("Crno"); Dugmad("LeaderBoardSve"); };
		// KrajIgrice is rebuilt on levels 0 and 2, and only the first build adds the Google
		// objects.
		Player.OnLevel(0, scena); Player.OnLevel(2, scena);
		Player.Build(() => { Google(); scena(); });
		Player.Run(0.5f);
		// Within 0.5 s an activity call names KrajIgrice:Level0, and one Reklame call passes
		// MiniIgrice.
		Assert.Contains(Player.ActivityCalls, a => a.Args[0].Equals("KrajIgrice:Level0"));
		Assert.Equal("MiniIgrice", Player.ActivityCalls.Single(a => a.Method == "Reklame").Args[0]);
		Promasaj(-2, -3);
		Klik("LeaderBoardSve");
		// The slide-off press on the leaderboard button adds nothing, and the tap logs exactly one
		// leaderboard request.
		Assert.Single(Player.Log, s => s == "ShowLeaderboardUI LEADERBOARD_ID_3");
		Klik("Restart");
		Player.Run(0.5f);
		// After Restart and 0.5 s there is still only one Reklame call.
		Assert.Single(Player.ActivityCalls, a => a.Method == "Reklame");
		var crno = kraj.Crno;
		Klik("Quit");
		Assert.True(crno.activeSelf && GlavniEkran.izIgrica && Application.loadedLevel == 2);
		// Crno is read again because the level 2 rebuild makes a new KrajIgrice.
		crno = kraj.Crno;
		Player.Key(KeyCode.Escape);
		Assert.True(crno.activeSelf);
	}
}
