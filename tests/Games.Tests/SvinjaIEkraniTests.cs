/*
 * Tests the pig game and the main menu screens with a simulated player. Static fields share the
 * camera, 26 sound sources, screens and the components under test between the builders and
 * helpers. Svinja builds the pig with touch zones, seven food slots and eye-tracking objects.
 * Glavna builds seven screens with settings, contact, how-to, buy and explanation panels, plus two
 * rating screens, all inactive until KontrolaSve switches them. Input helpers project world points
 * through K, so a builder must run first, and Vidi checks which screen is shown.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Xunit.Assert;

public class SvinjaIEkraniTests : Scena
{
	/// <summary>
	/// These statics are overwritten on each build, so a test uses only the scene from its own
	/// Svinja or Glavna call.
	/// </summary>
	static Camera K;
	static AudioSource[] Z;
	static GameObject[] E;
	static GameObject R1, R2;
	static KontrolaSvinje S;
	static PratiKlik O;
	/// <summary>
	/// Roots of the social button names, in the order Drustvene expects the activity calls.
	/// </summary>
	static string[] Dr = { "Facebook", "Mail", "Rate", "Share", "Twitter" };

	static GameObject N(string n, Transform t = null) => Napravi<Transform>(n, t).gameObject;
	static GameObject T(string n) => GameObject.Find(n);
	static Vector3 P(string n) => T(n).transform.position;
	static Vector3 V(float x, float y) => new Vector3(x, y, 0);
	// k: 0 press, 1 hold, 2 release
	static void Mis(Vector3 w, int k)
	{
		// Uses the camera from the latest build.
		w = K.WorldToScreenPoint(w);
		if (k == 0) Player.Press(w.x, w.y); else if (k == 1) Player.Drag(w.x, w.y); else Player.Release(w.x, w.y);
	}
	/// <summary>
	/// The first point presses, the last releases and any point in between drags. Potez(a, b), for
	/// example, presses at a and releases at b with no drag.
	/// </summary>
	static void Potez(params Vector3[] t) { for (int i = 0; i < t.Length; i++) Mis(t[i], i == 0 ? 0 : i < t.Length - 1 ? 1 : 2); }
	static void Tap(string n) => Klik(K, T(n));
	/// <summary>
	/// Presses on the named button and releases 5 units below it.
	/// </summary>
	static void Promasi(string n) => Potez(P(n), P(n) + V(0, -5));
	static int Anim() => S.SvinjaAnim.GetInteger(Animator.StringToHash("PraseAnimacija"));
	/// <summary>
	/// FindIndex gives the first active screen, or -1 if none is active, so checking a screen index
	/// fails when everything is hidden.
	/// </summary>
	static void Vidi(int i) => Equal(i, System.Array.FindIndex(E, e => e.activeSelf));
	/// <summary>
	/// The screen index is sent as a string to UkljuciEkran.
	/// </summary>
	static void Otvori(int i) => T("KontrolaSve").SendMessage("UkljuciEkran", i.ToString());
	static void Ide(int e, string d, int posle) // d null: Escape
	{
		Otvori(e);
		if (d == null) Player.Key(KeyCode.Escape); else Tap(d);
		Vidi(posle);
	}

	static GameObject Ekran(string n, params string[] d)
	{
		GameObject e = N(n);
		// Buttons form rows of four, with x = i % 4 - 1.5 giving -1.5 to 1.5 and y = 3 - i / 4 in
		// integer division. The eighth button (i = 7), for example, sits at (1.5, 2). Each button
		// gets an Animation.
		for (int i = 0; i < d.Length; i++) Dugme(d[i], i % 4 - 1.5f, 3 - i / 4, .9f, e.transform).AddComponent<Animation>();
		return e;
	}
	static void Gradi(System.Action scena)
	{
		Player.Build(() =>
		{
			K = Kamera();
			Z = Enumerable.Range(0, 26).Select(i => Napravi<AudioSource>("Z" + i)).ToArray();
			// Each source gets a short created clip, and the tests read its isPlaying flag.
			foreach (AudioSource a in Z) a.clip = AudioClip.Create("z", 1000, 1, 100, false);
			Napravi<ZvuciSve>("ZvuciSve").Zvuci = Z;
			scena();
		});
		Player.Frame();
	}

	static void Glavna(int sesija)
	{
		// Sesija is set before the build. Tests start from session 0 to see the explanation
		// screen, from 4 for rating, and from 2 otherwise.
		PlayerPrefs.SetInt("Sesija", sesija);
		Gradi(() =>
		{
			Napravi<GPlaySkripta>("GooglePlay");
			// Yields xDugme, FacebookDugme, MailDugme, RateDugme, ShareDugme and TwitterDugme.
			string[] dr = Dr.Prepend("x").Select(d => d + "Dugme").ToArray();
			// The explanation is screen 5: the switch to screen 0 closes it.
			E = new[] { N("E0"), N("E1"), Ekran("E2", dr), Ekran("E3", dr.Append("DugmePlay").ToArray()),
				Ekran("E4", "xDugme", "DugmeBuy"), Ekran("E5", "OKDugme"), N("E6") };
			var ss = E[1].AddComponent<SettSve>();
			ss.NijeKupljenEkran = N("NK", E[1].transform);
			// Children 5, 6 and 7 are the sign-in button and the two slider holders, and the
			// GetChild calls below rely on this order.
			Transform t = (ss.KupljenEkran = Ekran("SettingsEkranCeoiOSKupljeno", "xDugme", "HowToDugme", "ContactDugme",
				"TutorialDugme", "PrivacyDugme", "GoogleSignInDugme", "ChildSliderHolder", "ViolenceSliderHolder")).transform;
			t.parent = E[1].transform;
			var s = t.gameObject.AddComponent<SettingsMenu>();
			s.HudCamera = K;
			s.SignInDugme = t.GetChild(5).gameObject;
			(s.SignOutDugme = Dugme("GoogleSignOutDugme", -.5f, 2, .9f, t)).SetActive(false);
			s.SliderChild = N("SC", t.GetChild(6)); s.ZelenoChild = N("ZC", t); s.CrvenoChild = N("CC", t);
			s.SliderViolence = N("SV", t.GetChild(7)); s.ZelenoViolence = N("ZV", t); s.CrvenoViolence = N("CV", t);
			s.IkoniceJezici = Enumerable.Range(0, 19).Select(i => N("J" + i, t)).ToArray();
			s.ImeJezika = Napravi<TextMesh>("i", t);
			E[2].AddComponent<ContactEkran>().HudCamera = K;
			var h = E[3].AddComponent<HowToEkran>();
			h.HudCamera = K; h.HolderSlider = t = N("HS", E[3].transform).transform;
			h.EveryHolder = N("EH", t); h.DoleHolder = N("DH", t);
			// A large button covers the how-to screen and is pushed to z 5.
			Dugme("CeoDialog", 0, 0, 8, E[3].transform).transform.position = new Vector3(0, 0, 5);
			E[4].AddComponent<BuyEkran>().HudCamera = K;
			E[5].AddComponent<ObjashnjenjeEkran>().HUD = K;
			R1 = Ekran("RateEkran", "DugmeSad", "DugmeNormal", "DugmeHappy");
			R2 = Ekran("Rate2Ekran", "YesDugme", "NoDugme");
			var r = R1.AddComponent<Rate1Ekran>(); r.HUDCamera = K; r.EkranRate2 = R2;
			R2.AddComponent<Rate2Ekran>().HUDCamera = K;
			// Every screen and both rating screens start inactive.
			foreach (GameObject e in E.Append(R1).Append(R2)) e.SetActive(false);
			var ks = Napravi<KontrolaSve>("KontrolaSve");
			ks.Ekrani = E; ks.RateEkran = R1; ks.ObjashnjenjeEkran = E[5];
			var k = Napravi<Komunikacija>("Komunikacija");
			k.GlavniMeni = E[0]; k.SettGlavni = E[1];
		});
	}

	static void Svinja()
	{
		Gradi(() =>
		{
			// The camera shifts 2 right with orthographic size 6, so the pig parts around x 2 are
			// in view.
			K.transform.position += V(2, 0); K.orthographicSize = 6;
			S = Napravi<KontrolaSvinje>("Svinja");
			S.SvinjaAnim = Napravi<Animator>("a");
			S.Skaliranje = Napravi<Animation>("a");
			S.SlushanjeObjekat = N("s");
			(S.efekatPapricica = N("pa")).SetActive(false);
			S.SvinjaMat = new Material();
			(S.UstaTacka = N("Usta")).transform.position = V(2, 1.5f);
			Dugme("Glava", 2, 2); Dugme("Stomak", 2, 0); Dugme("NogeLevo", 1, -2); Dugme("NogeDesno", 3, -2);
			S.HolderHranaSve = N("h").transform;
			for (int i = 0; i < 7; i++)
			{
				var slot = Napravi<SlotScript>("s", S.HolderHranaSve);
				// Slots run along y -5 at x = 0.98i - 0.99, giving -0.99, -0.01, 0.97 and so on.
				// Each holds a food button at local (0, 0.489, -0.5), the height it must return
				// to.
				slot.transform.position = V(i * .98f - .99f, -5);
				slot.enabled = false;
				Dugme("Hrana" + (i + 1), 0, 0, .9f, slot.transform).transform.localPosition = new Vector3(0, .489f, -.5f);
			}
			O = Napravi<PratiKlik>("PratiKlik");
			O.Pomocni = N("p").transform;
			O.Oko1 = N("o1").transform; O.Oko2 = N("o2").transform;
			O.Oko1Pravo = N("o1p").transform; O.Oko2Pravo = N("o2p").transform;
			O.Oko1.gameObject.SetActive(false); O.Oko2.gameObject.SetActive(false);
		});
	}

	[Fact]
	public void J12_PigTouch()
	{
		Svinja();
		var sl = S.SlushanjeObjekat;
		Player.Run(3);
		True(sl.activeSelf);
		// Each entry is the touched part, the expected animation value and the index of the
		// looping sound.
		foreach (var (deo, anim, loop) in new[] { ("Stomak", 11, 7), ("Glava", 12, 16) })
		{
			Mis(P(deo), 0);
			True(Anim() == anim && Z[loop].isPlaying && !sl.activeSelf);
			Mis(P(deo), 2); Player.Run(.6f);
			True(Anim() == 0 && !Z[loop].isPlaying);
			Player.Run(1.3f);
			True(sl.activeSelf);
		}
		Mis(P("Stomak"), 0); Mis(P("Stomak"), 2); Player.Run(.2f);
		Mis(P("Stomak"), 0); Player.Run(1.2f);	// a new stroke within half a second goes on
		True(Anim() == 11 && Z[7].isPlaying);
		Mis(P("Stomak"), 2); Player.Run(.6f);
		// A press on one leg released on the other is not a tap and starts nothing.
		Potez(P("NogeLevo"), P("NogeDesno"));
		True(Anim() == 0 && !Z[3].isPlaying);
		Tap("NogeLevo"); Equal(13, Anim()); True(Z[3].isPlaying);
		Tap("NogeDesno"); Equal(14, Anim());
		// A horizontal swipe at y 4 gives animation 20 with sound 20. The vertical swipe at x 4.5
		// plays ScaleUp and sound 21 and stops sound 20.
		Potez(V(0, 4), V(4, 4)); Player.Run(.6f);
		Equal(20, Anim()); True(Z[20].isPlaying);
		Potez(V(4.5f, 0), V(4.5f, 4));
		Equal("ScaleUp", S.Skaliranje.Playing); True(Z[21].isPlaying); False(Z[20].isPlaying);
		Potez(V(4, 4), V(0, 4)); Player.Run(.6f);
		True(Z[20].isPlaying);
		Potez(V(4.5f, 4), V(4.5f, 0));
		Equal("ScaleDown", S.Skaliranje.Playing);
	}

	[Fact]
	public void J13_Feeding()
	{
		Svinja();
		Vector3 usta = P("Usta"), d = V(4, -1);
		GameObject h1 = T("Hrana1"), h6 = T("Hrana6");
		var slot6 = h6.transform.parent;
		// The drag ends at the mouth twice, once as a drag and once as the release.
		Potez(h1.transform.position, usta, usta);
		True(!h1.activeSelf && Z[12].isPlaying); Equal(26, Anim());
		Player.Frames(5);
		// Within five frames the eaten food is active again in a slot past x 5.
		True(h1.activeSelf && h1.transform.parent.position.x > 5);
		float x = slot6.position.x;
		// Food dropped at (4, -1), away from the mouth, keeps PodigoHranu true. Its slot does not
		// move for 20 frames, and after 2 s the food is back at local y 0.489 with the slot moved
		// left.
		Potez(h6.transform.position, d, d);
		Player.Frames(20);
		True(KontrolaSvinje.PodigoHranu); Equal(x, slot6.position.x);
		Player.Run(2);
		False(KontrolaSvinje.PodigoHranu);
		Equal(.489f, h6.transform.localPosition.y, 2); True(slot6.position.x < x);
		foreach (string h in new[] { "Hrana2", "Hrana3", "Hrana4", "Hrana5" }) Potez(P(h), usta, usta);
		Equal(26, Anim());
		Player.Run(2.5f);
		// After four more feedings and 2.5 s, the animation is 32 and sound 17 plays.
		Equal(32, Anim()); True(Z[17].isPlaying);
		Potez(P("Hrana7"), usta, usta);
		True(S.efekatPapricica.activeSelf);
		Player.Run(2.4f);
		// Hrana7 shows the pepper effect and drops the material's green below 0.7. After 2.7 s
		// more the effect is off and the green is back above 0.8.
		True(S.SvinjaMat.color.g < .7f && Z[24].isPlaying);
		Player.Run(2.7f);
		True(!S.efekatPapricica.activeSelf && S.SvinjaMat.color.g > .8f);
	}

	[Fact]
	public void J15_EyesFollowTouch()
	{
		Svinja();
		Mis(V(4, 4), 0);
		// A press shows the tracking eyes, pointing toward the touch, and hides the straight ones.
		True(O.Oko1.gameObject.activeSelf && !O.Oko2Pravo.gameObject.activeSelf);
		True(O.Oko1.forward.x > 0 && O.Oko2.forward.y > 0);
		Mis(V(-1, -3), 1);
		True(O.Oko1.forward.x < 0 && O.Oko2.forward.y < 0);
		Mis(V(-1, -3), 2);
		// Releasing restores the straight eyes, and a press on the belly keeps the tracking eyes
		// hidden.
		True(!O.Oko1.gameObject.activeSelf && O.Oko1Pravo.gameObject.activeSelf);
		Mis(P("Stomak"), 0);
		False(O.Oko1.gameObject.activeSelf);
	}

	[Fact]
	public void J16_Settings()
	{
		PlayerPrefs.SetString("LogovanSaGoogle", "a");	// signed in before: signs in at launch
		Glavna(2);
		// Tapping the child slider keeps the settings screen shown.
		Ide(1, "ChildSliderHolder", 1);
		var s = T("SettingsEkranCeoiOSKupljeno").GetComponent<SettingsMenu>();
		True(s.SignOutDugme.activeSelf && !s.SignInDugme.activeSelf);
		Tap("GoogleSignOutDugme");
		Player.Frames(5);
		// After sign-out, five frames leave child mode off and the red marker shown, with the
		// slider at local x -0.2.
		True(!SettingsMenu.ChildMode && s.CrvenoChild.activeSelf); Equal(-.2f, s.SliderChild.transform.localPosition.x, 3);
		Vector3 v = P("ViolenceSliderHolder");
		// The violence slider is dragged 1 unit left over 0.4 s and turns violence mode off.
		Mis(v, 0); Mis(v -= V(1, 0), 1); Player.Run(.4f); Mis(v, 2);
		True(!SettingsMenu.ViolenceMode && s.CrvenoViolence.activeSelf);
		// A press on x released on HowTo triggers neither button.
		Potez(P("xDugme"), P("HowToDugme"));
		Vidi(1);
		Ide(1, "xDugme", 0);
		// Closing with x saves neither mode, but closing with Escape after using the child slider
		// saves ChildMode.
		False(PlayerPrefs.HasKey("ChildMode") || PlayerPrefs.HasKey("Violence"));
		Ide(1, "ChildSliderHolder", 1);
		Ide(1, null, 0);
		True(PlayerPrefs.HasKey("ChildMode"));
		Ide(1, "HowToDugme", 3);
		Ide(1, "ContactDugme", 2);
		// Reopening settings shows sign-in again, and tapping it switches back to sign-out.
		True(s.SignInDugme.activeSelf && !s.SignOutDugme.activeSelf);
		Ide(1, "GoogleSignInDugme", 1);
		True(s.SignOutDugme.activeSelf && !s.SignInDugme.activeSelf);
		Tap("PrivacyDugme");
		True(Pozvano("PrivacyPolicy"));
		Tap("TutorialDugme");
		// The tutorial button loads level 1.
		Equal(1, Application.loadedLevel);
	}

	static void Drustvene()
	{
		// The slide-off on Mail calls nothing, so the activity calls must match Dr exactly and in
		// order.
		Promasi("MailDugme");
		foreach (string m in Dr) Tap(m + "Dugme");
		Equal(Dr, Player.ActivityCalls.Select(c => c.Method));
	}

	[Fact]
	public void J19_HowTo()
	{
		Glavna(2);
		Otvori(3);
		var h = E[3].GetComponent<HowToEkran>();
		// Dragging up 3 units on the how-to screen hides EveryHolder and leaves the slider at
		// local y 0.1.
		Potez(V(0, -2), V(0, 1), V(0, 1));
		False(h.EveryHolder.activeSelf);
		Equal(.1f, h.HolderSlider.localPosition.y, 3);
		Drustvene();
		Ide(3, "xDugme", 1);
		Ide(3, null, 1);
		// Play goes to screen 0 and sets GlavniEkran.izIgrica, while x and Escape go to screen 1.
		Ide(3, "DugmePlay", 0);
		True(GlavniEkran.izIgrica);
	}

	[Fact]
	public void J20_Contact()
	{
		Glavna(2);
		Otvori(2);
		Drustvene();
		Ide(2, "xDugme", 1);
		Ide(2, null, 1);
	}

	[Fact]
	public void J21_Rating()
	{
		Glavna(4);
		Promasi("DugmeHappy");
		Tap("DugmeHappy");
		True(!R1.activeSelf && R2.activeSelf);
		Tap("YesDugme");
		// Yes calls Rate, sets Rate2Ekran.Rate, hides the second rating screen and shows screen 0.
		True(Pozvano("Rate") && Rate2Ekran.Rate && !R2.activeSelf); Vidi(0);
		// Screen 6 is opened before each button, and each button must close its rating screen and
		// show screen 0.
		foreach (var (r, d) in new[] { (R1, "DugmeSad"), (R1, "DugmeNormal"), (R2, "NoDugme") })
		{
			r.SetActive(true);
			Ide(6, d, 0);
			False(r.activeSelf);
		}
	}

	[Fact]
	public void J22_ShopAndBoughtState()
	{
		Glavna(2);
		// The static unlock flag is cleared so the buy and settings checks start from the
		// not-bought state.
		KontrolaSve.Otkljucano = false;
		Otvori(4);
		Promasi("DugmeBuy");
		Ide(4, "xDugme", 0);
		False(KontrolaSve.Otkljucano);
		Ide(4, "DugmeBuy", 0);
		True(KontrolaSve.Otkljucano);
		KontrolaSve.Otkljucano = false;
		Otvori(1);
		var ss = E[1].GetComponent<SettSve>();
		True(ss.NijeKupljenEkran.activeSelf && !ss.KupljenEkran.activeSelf);
		// The Kupljeno message unlocks everything and swaps the settings panel to the bought one
		// at once.
		Player.UnitySendMessage("Komunikacija", "Kupljeno", "x");
		True(KontrolaSve.Otkljucano && ss.KupljenEkran.activeSelf && !ss.NijeKupljenEkran.activeSelf);
		Player.UnitySendMessage("Komunikacija", "KupioInApp", "x");
		True(Komunikacija.kupioInapp && PlayerPrefs.HasKey("kupioInapp") && PlayerPrefs.HasKey("OtkljucanoSve"));
		// After the in-app purchase, a Reklame message makes no activity call.
		T("Komunikacija").SendMessage("Reklame", "x");
		Empty(Player.ActivityCalls);
	}

	[Fact]
	public void J23_Explanation()
	{
		// Session 0 opens the explanation screen, which a slide-off on OK leaves open and both OK
		// and Escape close.
		Glavna(0);
		Vidi(5);
		Promasi("OKDugme");
		Vidi(5);
		Ide(5, "OKDugme", 0);
		Ide(5, null, 0);
	}
}
