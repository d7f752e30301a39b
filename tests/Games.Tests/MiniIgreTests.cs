/*
 * Plays the mini-games with simulated taps, keys, drags, tilts and time. Each setup builds the
 * scene inside Build, wires the controller's unset fields with Spoji and hides the pause and end
 * screens. Osnova runs first inside most setups: it sets the Google login pref, makes the
 * GooglePlay, Komunikacija and AchCounter objects, and sets the camera the later helpers use.
 * Tests check score labels, saved high scores and the leaderboard entries read through Rez. The
 * tests that first save a high record show that a lower result keeps the old record and reports
 * nothing.
 */
using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;
using static UnityEngine.Player;
using static Xunit.Assert;

public class MiniIgreTests : Scena
{
	/// <summary>
	/// Static, and set by Osnova or directly by J36; Klizni, Pauze, Igraj and the taps on buttons
	/// read it.
	/// </summary>
	static Camera kam;
	/// <summary>
	/// The five fruit transforms Vocke makes; Igraj moves them each step.
	/// </summary>
	Transform[] voce = new Transform[5];

	// Fills unset object fields with objects of their names, made if missing.
	static void Spoji(MonoBehaviour s)
	{
		// Only public instance fields are visited; fields already set are skipped, which is why
		// setups set some fields before calling Spoji.
		foreach (var f in s.GetType().GetFields())
		{
			// GameObject fields are filled through their Transform, so they pass the Component
			// check below.
			Type t = f.FieldType == typeof(GameObject) ? typeof(Transform) : f.FieldType;
			if (f.IsStatic || f.GetValue(s) != null || !t.IsSubclassOf(typeof(Component))) continue;
			// An object named like the field is reused; otherwise one is made, and it carries an
			// Animation.
			var g = GameObject.Find(f.Name) ?? Add<Animation>(f.Name).gameObject;
			object c = Gen("GetComponent", t, g) ?? Gen("AddComponent", t, g);
			// Component fields get the component; GameObject fields get the object itself.
			f.SetValue(s, t == f.FieldType ? c : g);
		}
	}
	/// <summary>
	/// Calls the generic GetComponent or AddComponent for a type known only at run time.
	/// </summary>
	static object Gen(string m, Type t, GameObject g) => typeof(GameObject).GetMethod(m).MakeGenericMethod(t).Invoke(g, null);

	static void Osnova()
	{
		PlayerPrefs.SetString("LogovanSaGoogle", "a");
		Napravi<GPlaySkripta>("GooglePlay");
		Napravi<Komunikacija>("Komunikacija");
		Napravi<AchCounter>("AchCounter");
		kam = Kamera();
	}

	static GameObject Okidac<T>(string ime, float x, float y, float w, float h) where T : Component, new()
	{
		// The button is stretched to w by h and turned into a trigger; for example, a post of 0.2
		// by 1000 spans any height the bird reaches.
		GameObject o = Dugme(ime, x, y);
		o.transform.localScale = new Vector3(w, h, 1);
		o.GetComponent<BoxCollider>().isTrigger = true;
		o.AddComponent<T>();
		return o;
	}

	static Rigidbody Telo(string ime, float x, float y, bool kin = true)
	{
		Rigidbody r = Dugme(ime, x, y).AddComponent<Rigidbody>();
		r.isKinematic = kin;
		return r;
	}

	/// <summary>
	/// Tries three routes to pause: the pause button, Escape and an app pause. Each must show the
	/// menu with timeScale 0, and the menu and timeScale are then restored by hand.
	/// </summary>
	static void Pauze(GameObject meni)
	{
		for (int i = 0; i < 3; i++)
		{
			if (i == 0) Klik(kam, GameObject.Find("PauzaDugme")); else if (i == 1) Key(KeyCode.Escape); else Pause(true);
			True(meni.activeSelf && Time.timeScale == 0);
			meni.SetActive(false);
			Time.timeScale = 1;
		}
	}
	static void Ugasi(params GameObject[] o) { foreach (var g in o) g.SetActive(false); }

	/// <summary>
	/// Joins every reported score; one entry prints as "(LEADERBOARD_ID_1, 4)", and no entries give
	/// "".
	/// </summary>
	static string Rez() => string.Join(",", PlayGamesPlatform.Instance.Scores);
	/// <summary>
	/// A swipe that starts on the pause button and ends at screen point (100, 300), off the button.
	/// </summary>
	static void Klizni()
	{
		Vector3 d = kam.WorldToScreenPoint(GameObject.Find("PauzaDugme").transform.position);
		Press(d.x, d.y);
		Release(100, 300);
	}

	Rigidbody p;
	Kontrola Flappy()
	{
		Kontrola k = null;
		Build(() =>
		{
			Osnova();
			k = Napravi<Kontrola>("Kontrola");
			p = Telo("Ptica", 0, 0);
			k.Ptica = p.gameObject;
			k.MajmunCol = p.GetComponent<BoxCollider>();
			Napravi<KriviSe>("MajmunSlika", p.transform);
			kam.gameObject.AddComponent<kameraPomeraj>().igrac = p.transform;
			// Ten posts at x 2, 4, … 20.
			k.Bandere = Enumerable.Range(1, 10).Select(i => Okidac<CollTrigger>("Bandera", 2 * i, 0, 0.2f, 1e3f)).ToArray();
			Okidac<Impact>("Stub", 9, 0, 0.2f, 1e3f);
			Dugme("PauzaDugme", 2, 4);
			Spoji(k);
			Ugasi(k.PauzaMeni, k.KrajEkran);
		});
		Frame();
		return k;
	}

	[Fact]
	public void J32_Flappy()
	{
		var k = Flappy();
		Klik(kam, Vector3.zero);
		False(k.Objashnjenje.activeSelf);
		Equal(1, PlayerPrefs.GetInt("brojFlappy"));
		Run(0.5f);
		Klik(kam, Vector3.zero);
		// A tap sets the bird's upward speed to 6, and the next frame tilts its picture to 36
		// degrees.
		Equal(6, p.velocity.y);
		Frame();
		Equal(36, k.MajmunSlika.transform.eulerAngles.z, 2);
		True(RunUntil(() => k.KrajEkran.activeSelf, 9));
		InRange(kam.transform.position.x - p.transform.position.x, 1.2f, 1.5f);
		// Four posts passed; the first post has moved on ahead to x 37.
		Equal("4", k.ScoreText.text);
		Equal(37, k.Bandere[0].transform.position.x);
		Equal(4, PlayerPrefs.GetInt("HighScoreFlappy"));
		Equal("(LEADERBOARD_ID_1, 4)", Rez());
		Empty(Exceptions);
	}

	[Fact]
	public void FlappyPauzaTasterIRekord()
	{
		PlayerPrefs.SetInt("HighScoreFlappy", 9);
		var k = Flappy();
		Pauze(k.PauzaMeni);
		True(p.isKinematic);
		// The A key starts the game, making the bird dynamic, and counts one play.
		Key(KeyCode.A);
		False(p.isKinematic);
		Equal(1, PlayerPrefs.GetInt("brojFlappy"));
		True(RunUntil(() => k.KrajEkran.activeSelf, 9));
		Equal("9", k.HighScoreText.text);
		Equal("", Rez());
	}

	UputstvoDrop u;
	KontrolaVocke kv;
	ImpactVocke m;
	void Vocke()
	{
		Build(() =>
		{
			Osnova();
			kv = Napravi<KontrolaVocke>("Kontrola");
			m = Telo("Majmun", 0, -3).gameObject.AddComponent<ImpactVocke>();
			Spoji(m);
			// The ground spans the whole width below the monkey; with Majmun false, it counts
			// fruit that lands there.
			ImpactVocke z = Okidac<ImpactVocke>("Zemlja", 0, -6, 100, 1).GetComponent<ImpactVocke>();
			z.Majmun = false;
			Spoji(z);
			kv.KrajEkranGame = m.ZadnjiEkran;
			kv.Hud = m.HUD;
			kv.OkVockeHolder2 = Napravi<Transform>("OkVocke2");
			Spoji(kv);
			for (int i = 0; i < 5; i++)
			{
				// Fruits 0 to 2 sit at x -2, -1 and 0 among the good ones; fruits 3 and 4 sit at
				// 1.5 and 2.5 among the bad ones.
				GameObject v = Okidac<Animation>("Vocka", i - (i < 3 ? 2 : 1.5f), 5, 1, 1);
				v.transform.parent = i < 3 ? kv.OkVockeHolder : kv.PokvareneVockeHolder;
				v.AddComponent<Rigidbody>().isKinematic = true;
				v.AddComponent<VockaAktivirana>();
				v.SetActive(false);
				voce[i] = v.transform;
			}
			Dugme("PauzaDugme", 2, 4);
			u = Napravi<UputstvoDrop>("Uputstvo");
			u.KontrolaGame = kv.gameObject;
			Spoji(u);
			Ugasi(kv.gameObject, kv.PauseMeni, m.ZadnjiEkran);
		});
	}

	// Fruit falls as its clip would; the monkey is dragged under the lowest one wanted.
	bool Igraj(string lovi)
	{
		return RunUntil(() =>
		{
			float x = -4, y = 9;
			foreach (Transform v in voce)
			{
				// Only fruit the game has moved under a holder whose name ends in 2 falls, 0.5 per
				// step; the rest is held at y 5.
				bool pada = v.parent.name.EndsWith("2");
				v.position = new Vector3(v.position.x, pada ? v.position.y - 0.5f : 5, 0);
				// The monkey chases the lowest falling fruit under lovi, but only while the score
				// is below 3; otherwise it is parked at x -4, so the game can reach its end.
				if (v.parent.name == lovi && ImpactVocke.Score < 3 && v.position.y < y) { y = v.position.y; x = v.position.x; }
			}
			Drag(kam.WorldToScreenPoint(new Vector3(x, 0, 0)).x, 100);
			return m.ZadnjiEkran.activeSelf;
		}, 60);
	}

	[Fact]
	public void J33_FoodDrop()
	{
		Vocke();
		Tap(360, 640);
		// A tap starts the countdown at "3" and hides the instructions.
		Equal("3", u.Odbrojavanje.text);
		False(u.ObjasnjenjeSve.activeSelf);
		True(RunUntil(() => kv.gameObject.activeSelf, 3));
		Key(KeyCode.Escape); Run(15);	// time paused is not played
		kv.PauseMeni.SetActive(false); Time.timeScale = 1;
		// "Baci 1.5" appears within 2 s of resuming, and "Baci 0.8" by the end.
		True(RunUntil(() => Log.Contains("Baci 1.5"), 2));
		True(Igraj("OkVocke2"));
		Contains("Baci 0.8", Log);
		// With catching stopped at 3, the game ends after eight logged misses.
		Equal(8, Log.Count(l => l == "promashio vocku"));
		Contains("VockaNaDole", voce[0].GetComponent<Animation>().Playing);
		Equal("3", m.ScoreText.text);
		Equal(3, PlayerPrefs.GetInt("HighScoreVocke"));
		Equal("(LEADERBOARD_ID_2, 3)", Rez());
		Empty(Exceptions);
	}

	[Fact]
	public void FoodPauzaILosaVocka()
	{
		PlayerPrefs.SetInt("HighScoreVocke", 5);
		Vocke();
		Key(KeyCode.Escape);
		// Escape on the instructions also starts the game within 3 s.
		True(RunUntil(() => kv.gameObject.activeSelf, 3));
		Pauze(kv.PauseMeni);
		Equal(0, m.transform.position.x);
		True(Igraj("PokvareneVockeHolder2"));
		// Catching bad fruit ends the game, and the saved record of 5 stays.
		Contains("majmun pojeo nesto drugo", Log);
		Equal("5", m.HighScoreText.text);
		Equal("", Rez());
	}

	static KontrolaSkoka Lijane()
	{
		KontrolaSkoka k = null;
		Build(() =>
		{
			Osnova();
			k = Napravi<KontrolaSkoka>("KontrolaSkoka");
			kam.gameObject.AddComponent<KameraPrati>().Karakter = Telo("Majmun", -5, 0).transform;
			k.KameraSve = kam.transform;
			Spoji(k);
			// Sixteen lianes at x -5 to 10, at y -7.
			for (int i = 0; i < 16; i++) Napravi<Transform>("Lijana", k.DrzacLijane).position = new Vector3(i - 5, -7, 0);
			Napravi<Transform>("Pozadina", k.DrzacPozadina);
			// The clock trigger sits at x -2.
			GameObject s = Okidac<SatKolizija>("Sat", -2, 0, 1, 1);
			s.AddComponent<DeteSat>(); s.AddComponent<SpriteRenderer>(); s.AddComponent<Animation>();
			Dugme("PauzaDugme", 0, 4, 1, kam.transform).AddComponent<Animation>();
			UputstvoLijane u = Napravi<UputstvoLijane>("Uputstvo");
			u.KontrolaSkokaGame = k.gameObject;
			Spoji(u);
			Ugasi(k.gameObject, k.PauzaEkran, k.KrajEkran);
		});
		return k;
	}

	[Fact]
	public void J34_LianeJump()
	{
		var k = Lijane();
		Tap(100, 300);
		True(RunUntil(() => k.gameObject.activeSelf, 3));
		float t = Time.time, x = -5;
		Transform sat = GameObject.Find("Sat").transform;
		while (!k.KrajEkran.activeSelf)
		{
			// Taps x 100 when a liane lies exactly one unit right of the monkey, and x 1200
			// otherwise.
			Tap(Enumerable.Range(0, 16).Any(i => k.DrzacLijane.GetChild(i).position.x == x + 1) ? 100 : 1200, 300);
			Run(0.2f);
			True(k.Stoji.activeSelf || k.KrajEkran.activeSelf);
			x = k.Majmun.position.x;
			// The clock is shrunk when reached; the end checks show that the game restored it to
			// scale 1 and played "sat".
			if (x == -2) sat.localScale = Vector3.zero;
		}
		// The run lasts 23 to 23.3 s; the score is the distance from the start, x + 5.
		InRange(Time.time - t, 23, 23.3f);
		Equal(1, sat.localScale.x);
		Equal("sat", sat.GetComponent<Animation>().Playing);
		True(k.DrzacPozadina.GetChild(0).position.x > 50);
		True(k.DrzacLijane.GetChild(0).position.x > x - 11);
		Equal((x + 5).ToString(), k.ScoreText.text);
		Equal(x + 5, PlayerPrefs.GetInt("HighScoreLiane"));
		Equal($"(LEADERBOARD_ID_3, {x + 5})", Rez());
		Empty(Exceptions);
	}

	[Fact]
	public void LijanePromasajPauzaIRekord()
	{
		PlayerPrefs.SetInt("HighScoreLiane", 99);
		var k = Lijane();
		Key(KeyCode.Escape);
		True(RunUntil(() => k.gameObject.activeSelf, 3));
		// The swipe off the pause button neither pauses nor moves the monkey from -5.
		Klizni();
		Run(0.2f);
		False(k.PauzaEkran.activeSelf);
		Equal(-5, k.Majmun.position.x);
		Pauze(k.PauzaEkran);
		Key(KeyCode.S);
		// After S, pressing A every 0.2 s ends the game with the fall shown.
		True(RunUntil(() => { Key(KeyCode.A); Run(0.2f); return k.KrajEkran.activeSelf; }, 20));
		True(k.Pada.activeSelf);
		Equal("99", k.HighScoreText.text);
		Equal("", Rez());
	}

	[Fact]
	public void J36_TiltFall()
	{
		KontrolaPada k = null;
		Build(() =>
		{
			kam = Kamera();
			k = Napravi<KontrolaPada>("KontrolaPada");
			k.Igrac = Telo("Igrac", 0, 0, false).transform;
			k.Igrac.GetComponent<Rigidbody>().useGravity = false;
			kam.gameObject.AddComponent<KameraPratiNaDole>().Target = k.Igrac;
			for (int i = 1; i < 4; i++)
			{
				Transform o = Okidac<PreprekaFall>("Oblak", 0, 0, 1, 1).transform;
				Napravi<SpriteNevidljiv>("Slika", o).gameObject.AddComponent<SpriteRenderer>();
				// Clouds at y -6, -12 and -18.
				o.position = new Vector3(0, -6 * i, 0);
			}
			Spoji(k);
		});
		Run(4.1f);
		// After 4.1 s there are two hits, the fall speed is -4.5, and one cloud has moved to y
		// -46.
		Equal("2", k.PogodakText.text);
		Equal(-4.5f, k.Igrac.GetComponent<Rigidbody>().velocity.y);
		Equal(-46, GameObject.Find("Oblak").transform.position.y);
		Tilt(Vector3.one);
		Run(1);
		// One second of tilt moves the player to x 2.8125; the opposite tilt takes it to -2.8125.
		Equal(2.8125f, k.Igrac.position.x);
		Tilt(-Vector3.one);
		Run(1);
		Equal(-2.8125f, k.Igrac.position.x);
		Empty(Exceptions);
	}

	static KontrolaGravitacija Gravitacija()
	{
		KontrolaGravitacija k = null;
		Build(() =>
		{
			Osnova();
			Napravi<PauseScript>("PauzaEkran").JesteGravitu = true;	// made first: runs before the game in each frame
			k = Napravi<KontrolaGravitacija>("Kontrola");
			k.Karakter = Telo("Karakter", 0, 0, false).gameObject;
			kam.gameObject.AddComponent<KameraPrati>().Karakter = k.Karakter.transform;
			// Spikes at x 40, tall enough to cover any height.
			Okidac<KillZone>("Siljci", 40, 0, 1, 1e5f);
			// A 1000-wide touch target at z 1.
			Dugme("Ekran", 0, 0, 1e3f).transform.position = Vector3.forward;
			Dugme("PauzaDugme", 0, 4, 1, kam.transform);
			Spoji(k);
			k.PauzaEkran.GetComponent<PauseScript>().HUD = k.HUD;
			Ugasi(k.Karakter, k.KrajEkran, k.PauzaEkran);
		});
		Tap(100, 300);
		True(k.Karakter.activeSelf);
		return k;
	}

	[Fact]
	public void J37_Gravity()
	{
		var k = Gravitacija();
		var t = k.Karakter.transform;
		True(RunUntil(() =>
		{
			// Presses A to flip gravity whenever the character is on the side gravity pulls
			// toward, which keeps it between -5 and 5.
			if (t.position.y * Physics.gravity.y > 0) Key(KeyCode.A);
			return k.KrajEkran.activeSelf;
		}, 12));
		InRange(t.position.y, -5, 5);
		Equal(32, Math.Abs(Physics.gravity.y));
		// The label shows x with two decimals, the pref holds the raw x, and the leaderboard gets
		// 39.
		Equal(t.position.x.ToString("F"), k.Score.text);
		Equal(t.position.x, PlayerPrefs.GetFloat("HighScoreGravity"));
		Equal("(LEADERBOARD_ID_5, 39)", Rez());
		Run(1);
		// The character is hidden one second after the end.
		False(k.Karakter.activeSelf);
		Empty(Exceptions);
	}

	[Fact]
	public void GravitacijaDodirPauzaIRekord()
	{
		PlayerPrefs.SetFloat("HighScoreGravity", 99);
		var k = Gravitacija();
		Tap(100, 300);
		// Each tap on the screen flips the character: scale y goes from 1 to -1 and back.
		Equal(-1, k.Karakter.transform.localScale.y);
		Key(KeyCode.A);
		// A flips back to 1, and the swipe flips again to -1.
		Klizni();	// off the pause button: a flip, no pause
		Equal(-1, k.Karakter.transform.localScale.y);
		False(k.PauzaEkran.activeSelf);
		// Escape opens the pause screen, and a second Escape closes it with the HUD back.
		Key(KeyCode.Escape);
		True(k.PauzaEkran.activeSelf);
		Key(KeyCode.Escape);
		True(!k.PauzaEkran.activeSelf && k.HUD.activeSelf);
		Tap(100, 300);
		Equal(1, k.Karakter.transform.localScale.y);
		Pauze(k.PauzaEkran);
		True(RunUntil(() => k.KrajEkran.activeSelf, 12));
		Equal("99.00", k.HighScore.text);
		Equal("", Rez());
		// An app pause after the game has ended does not open the pause screen.
		Pause(true);
		False(k.PauzaEkran.activeSelf);
	}
}
