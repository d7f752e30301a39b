using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The pig's touch, feeding and eyes; the main scene's settings, how-to, contact, rating, shop and explanation screens.</summary>
public class SvinjaIEkraniTests : Scena
{
	static Camera K;
	static AudioSource[] Z;
	static GameObject[] E;
	static GameObject R1, R2;
	static KontrolaSvinje S;
	static PratiKlik O;

	static GameObject N(string ime, Transform t = null) { return Napravi<Transform>(ime, t).gameObject; }
	static GameObject T(string ime) { return GameObject.Find(ime); }
	static Vector3 P(string ime) { return T(ime).transform.position; }
	static Vector3 V(float x, float y) { return new Vector3(x, y, 0); }
	static Vector3 Ek(Vector3 w) { return K.WorldToScreenPoint(w); }
	/// <summary>Press at a, hold over each point of preko, release at b.</summary>
	static void Potez(Vector3 a, Vector3 b, params Vector3[] preko)
	{
		Vector3 s = Ek(a); Player.Press(s.x, s.y);
		foreach (Vector3 p in preko) { s = Ek(p); Player.Drag(s.x, s.y); }
		s = Ek(b); Player.Release(s.x, s.y);
	}
	static void Tap(string ime) { Klik(K, T(ime)); }
	/// <summary>A press on the button released away from it.</summary>
	static void Promasi(string ime) { Potez(P(ime), P(ime) + V(0, -5)); }
	static int Anim() { return S.SvinjaAnim.GetInteger(Animator.StringToHash("PraseAnimacija")); }
	static void Otvori(int i) { T("KontrolaSve").SendMessage("UkljuciEkran", i.ToString()); }
	static void Vidi(int i) { Assert.Equal(i, System.Array.FindIndex(E, e => e.activeSelf)); }

	static void Osnova()
	{
		K = Kamera();
		Z = Enumerable.Range(0, 26).Select(i => Napravi<AudioSource>("Zvuk" + i)).ToArray();
		foreach (AudioSource a in Z) a.clip = AudioClip.Create("z", 1000, 1, 100, false);
		Napravi<ZvuciSve>("ZvuciSve").Zvuci = Z;
	}
	static GameObject Ekran(string ime, Transform t, params string[] dugmici)
	{
		GameObject e = N(ime, t);
		for (int i = 0; i < dugmici.Length; i++) Dugme(dugmici[i], i % 4 - 1.5f, 3 - i / 4, .9f, e.transform);
		return e;
	}
	static GameObject D(GameObject e, int i) { return e.transform.GetChild(i).gameObject; }

	/// <summary>The main scene's screens under KontrolaSve, opened with the given session count.</summary>
	static void Glavna(int sesija)
	{
		PlayerPrefs.SetInt("Sesija", sesija);
		Player.Build(() =>
		{
			Osnova();
			Napravi<GPlaySkripta>("GooglePlay");
			string[] dr = { "xDugme", "FacebookDugme", "MailDugme", "RateDugme", "ShareDugme", "TwitterDugme" };
			E = new GameObject[7];
			E[0] = N("GlavniEkran"); E[6] = N("PumpEkran");
			E[1] = N("SettingsEkran");
			SettSve ss = E[1].AddComponent<SettSve>();
			ss.NijeKupljenEkran = N("SettingsEkranCeo", E[1].transform);
			GameObject sk = ss.KupljenEkran = Ekran("SettingsEkranCeoiOSKupljeno", E[1].transform, "xDugme", "HowToDugme", "ContactDugme", "TutorialDugme", "PrivacyDugme", "GoogleSignInDugme", "ChildSliderHolder", "ViolenceSliderHolder");
			SettingsMenu s = sk.AddComponent<SettingsMenu>();
			s.HudCamera = K;
			s.SignInDugme = D(sk, 5);
			(s.SignOutDugme = Dugme("GoogleSignOutDugme", -.5f, 2, .9f, sk.transform)).SetActive(false);
			s.SliderChild = N("SliderChild", sk.transform.GetChild(6)); s.ZelenoChild = N("ZC", sk.transform); s.CrvenoChild = N("CC", sk.transform);
			s.SliderViolence = N("SliderViolence", sk.transform.GetChild(7)); s.ZelenoViolence = N("ZV", sk.transform); s.CrvenoViolence = N("CV", sk.transform);
			s.IkoniceJezici = Enumerable.Range(0, 19).Select(i => N("Ikonica" + i, sk.transform)).ToArray();
			s.ImeJezika = Napravi<TextMesh>("ImeJezika", sk.transform);
			E[2] = Ekran("ContactEkran", null, dr);
			E[2].AddComponent<ContactEkran>().HudCamera = K;
			E[3] = Ekran("HowToEkran", null, dr.Append("DugmePlay").ToArray());
			HowToEkran h = E[3].AddComponent<HowToEkran>();
			h.HudCamera = K; h.HolderSlider = N("HolderSlider", E[3].transform).transform;
			h.EveryHolder = N("EveryHolder", h.HolderSlider); h.DoleHolder = N("DoleHolder", h.HolderSlider);
			Dugme("CeoDialog", 0, 0, 8, E[3].transform).transform.position = new Vector3(0, 0, 5);
			E[4] = Ekran("BuyEkran", null, "xDugme", "DugmeBuy");
			E[4].AddComponent<BuyEkran>().HudCamera = K;
			D(E[4], 0).AddComponent<Animation>(); D(E[4], 1).AddComponent<Animation>();
			// The explanation is one of the screens: the switch to screen 0 closes it.
			E[5] = Ekran("ObjashnjenjeEkran", null, "OKDugme");
			E[5].AddComponent<ObjashnjenjeEkran>().HUD = K;
			R1 = Ekran("RateEkran", null, "DugmeSad", "DugmeNormal", "DugmeHappy");
			R2 = Ekran("Rate2Ekran", null, "YesDugme", "NoDugme");
			Rate1Ekran r = R1.AddComponent<Rate1Ekran>(); r.HUDCamera = K; r.EkranRate2 = R2;
			R2.AddComponent<Rate2Ekran>().HUDCamera = K;
			foreach (GameObject e in E.Append(R1).Append(R2)) e.SetActive(false);
			KontrolaSve ks = Napravi<KontrolaSve>("KontrolaSve");
			ks.Ekrani = E; ks.RateEkran = R1; ks.ObjashnjenjeEkran = E[5];
			Komunikacija k = Napravi<Komunikacija>("Komunikacija");
			k.GlavniMeni = E[0]; k.SettGlavni = E[1];
		});
		Player.Frame();
	}

	/// <summary>The pig (centred at x 2) with head, belly, legs, mouth and seven food slots below, and its eyes.</summary>
	static void Svinja()
	{
		Player.Build(() =>
		{
			Osnova();
			K.transform.position = new Vector3(2, 0, -10); K.orthographicSize = 6;
			S = Napravi<KontrolaSvinje>("Svinja");
			S.SvinjaAnim = Napravi<Animator>("Anim");
			S.Skaliranje = Napravi<Animation>("Skaliranje");
			S.SlushanjeObjekat = N("Slushanje");
			(S.efekatPapricica = N("Papricica")).SetActive(false);
			S.SvinjaMat = new Material();
			(S.UstaTacka = N("Usta")).transform.position = V(2, 1.5f);
			Dugme("Glava", 2, 2); Dugme("Stomak", 2, 0); Dugme("NogeLevo", 1, -2); Dugme("NogeDesno", 3, -2);
			S.HolderHranaSve = N("HolderHrana").transform;
			for (int i = 0; i < 7; i++)
			{
				SlotScript slot = Napravi<SlotScript>("Slot" + i, S.HolderHranaSve);
				slot.transform.position = V(i * .98f - .99f, -5);
				slot.enabled = false;
				Dugme("Hrana" + (i + 1), 0, 0, .9f, slot.transform).transform.localPosition = new Vector3(0, .489f, -.5f);
			}
			O = Napravi<PratiKlik>("PratiKlik");
			O.Pomocni = N("Pomocni").transform;
			O.Oko1 = N("Oko1").transform; O.Oko2 = N("Oko2").transform;
			O.Oko1Pravo = N("Oko1Pravo").transform; O.Oko2Pravo = N("Oko2Pravo").transform;
			O.Oko1.position = V(1.8f, 2.2f); O.Oko2.position = V(2.2f, 2.2f);
			O.Oko1.gameObject.SetActive(false); O.Oko2.gameObject.SetActive(false);
		});
	}

	[Fact]
	public void J12_PigTouch()
	{
		Svinja();
		Player.Run(3);
		Assert.True(S.SlushanjeObjekat.activeSelf);
		foreach (var (deo, anim, loop) in new[] { ("Stomak", 11, 7), ("Glava", 12, 16) })
		{
			Vector3 s = Ek(P(deo)); Player.Press(s.x, s.y);
			Assert.Equal(anim, Anim()); Assert.True(Z[loop].isPlaying); Assert.False(S.SlushanjeObjekat.activeSelf);
			Player.Release(s.x, s.y); Player.Run(.6f);
			Assert.Equal(0, Anim()); Assert.False(Z[loop].isPlaying);
			Player.Run(1.3f);
			Assert.True(S.SlushanjeObjekat.activeSelf);
		}
		Potez(P("NogeLevo"), P("NogeDesno"));
		Assert.Equal(0, Anim()); Assert.False(Z[3].isPlaying);
		Tap("NogeLevo"); Assert.Equal(13, Anim()); Assert.True(Z[3].isPlaying);
		Tap("NogeDesno"); Assert.Equal(14, Anim());
		Potez(V(0, 4), V(4, 4)); Player.Run(.6f);
		Assert.Equal(20, Anim()); Assert.True(Z[20].isPlaying);
		Potez(V(4.5f, 0), V(4.5f, 4));
		Assert.Equal("ScaleUp", S.Skaliranje.Playing); Assert.True(Z[21].isPlaying); Assert.False(Z[20].isPlaying);
		Potez(V(4, 4), V(0, 4)); Player.Run(.6f);
		Assert.True(Z[20].isPlaying);
		Potez(V(4.5f, 4), V(4.5f, 0));
		Assert.Equal("ScaleDown", S.Skaliranje.Playing);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void J13_Feeding()
	{
		Svinja();
		Player.Frame();
		Vector3 usta = P("Usta"), dole = V(4, -1);
		GameObject h1 = T("Hrana1"), h6 = T("Hrana6");
		Transform slot = h1.transform.parent, slot6 = h6.transform.parent;
		Potez(h1.transform.position, usta, usta);
		Assert.Equal(1f, S.SvinjaAnim.GetFloat("JedeFloat"));
		Assert.False(h1.activeSelf); Assert.Equal(26, Anim()); Assert.True(Z[12].isPlaying);
		Player.Frames(5);
		Assert.True(h1.activeSelf); Assert.True(slot.position.x > 5);
		float x = slot6.position.x;
		Potez(h6.transform.position, dole, dole);
		Player.Frames(20);
		Assert.True(KontrolaSvinje.PodigoHranu); Assert.Equal(x, slot6.position.x);
		Player.Run(2);
		Assert.False(KontrolaSvinje.PodigoHranu);
		Assert.True(Vector3.Distance(h6.transform.localPosition, new Vector3(0, .489f, -.5f)) < .01f);
		Assert.True(slot6.position.x < x);
		foreach (string h in new[] { "Hrana2", "Hrana3", "Hrana4", "Hrana5" }) Potez(P(h), usta, usta);
		Assert.Equal(26, Anim());
		Player.Run(2.5f);
		Assert.Equal(32, Anim()); Assert.True(Z[17].isPlaying);
		Potez(P("Hrana7"), usta, usta);
		Assert.True(S.efekatPapricica.activeSelf);
		Player.Run(2.4f);
		Assert.True(S.SvinjaMat.color.g < .7f); Assert.True(Z[24].isPlaying);
		Player.Run(2.7f);
		Assert.False(S.efekatPapricica.activeSelf); Assert.True(S.SvinjaMat.color.g > .8f);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void J15_EyesFollowTheTouch()
	{
		Svinja();
		Player.Frame();
		Vector3 s = Ek(V(4, 4)); Player.Press(s.x, s.y);
		Assert.True(O.Oko1.gameObject.activeSelf); Assert.False(O.Oko2Pravo.gameObject.activeSelf);
		Assert.True(O.Oko1.forward.x > 0 && O.Oko2.forward.y > 0);
		s = Ek(V(0, -4)); Player.Drag(s.x, s.y);
		Assert.True(O.Oko1.forward.x < 0 && O.Oko2.forward.y < 0);
		Player.Release(s.x, s.y);
		Assert.False(O.Oko1.gameObject.activeSelf); Assert.True(O.Oko1Pravo.gameObject.activeSelf);
		s = Ek(P("Stomak")); Player.Press(s.x, s.y);
		Assert.False(O.Oko1.gameObject.activeSelf);
	}
}
