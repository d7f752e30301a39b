using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Sky hop, dress-up, tutorial, colour match, wired as their scenes.
public class PopravkeTests : Scena
{
	static GameObject[] Objekti(string ime, int n, Transform r = null, bool aktivni = true)
	{
		GameObject[] g = new GameObject[n];
		for (int i = 0; i < n; i++) (g[i] = Napravi<Transform>(ime + i, r).gameObject).SetActive(aktivni);
		return g;
	}
	static void Potez(float x1, float y1, float x2, float y2) { Player.Press(x1, y1); Player.Release(x2, y2); }
	static void Potez(Camera c, GameObject a, GameObject b) { Vector3 p = c.WorldToScreenPoint(a.transform.position), q = c.WorldToScreenPoint(b.transform.position); Potez(p.x, p.y, q.x, q.y); }

	// Sky hop: three holders of rows of 4, 3, 4, 3 platforms, one true a row; a 4-row keeps the
	// last row's index or adds one, a 3-row keeps it or takes one.
	static int Lanac(int od, SrediRedove h)
	{
		foreach (GameObject red in h.Deca)
		{
			GameObject[] p = red.GetComponent<RedSa3>()?.Pravi ?? red.GetComponent<RedSa4>().Pravi;
			int k = Array.IndexOf(p, Assert.Single(p, g => g.activeSelf));
			Assert.InRange(p.Length == 4 ? k - od : od - k, 0, 1);
			od = k;
		}
		return od;
	}

	[Fact]
	public void J35_SkyHop()
	{
		JumpSkyHop j = null; Igrac igrac = null; SrediRedove[] h = null;
		Action scena = () =>
		{
			j = Napravi<JumpSkyHop>("SkyHop");
			j.KameraTransform = Kamera().transform;
			igrac = Napravi<Igrac>("Igrac");
			j.IgracAnim = Napravi<Animator>("Covek", igrac.transform);
			j.IgracAnim.gameObject.AddComponent<Covek>();
			j.RedoviHolder = Objekti("Redovi", 3);
			h = j.RedoviHolder.Select((g, i) =>
			{
				g.transform.position = new Vector3(0, 12 * i, 0);
				SrediRedove s = g.AddComponent<SrediRedove>();
				s.Deca = Objekti("Red", 4, g.transform);
				for (int r = 0; r < 4; r++)
				{
					Transform t = s.Deca[r].transform;
					dynamic c = r % 2 == 0 ? t.gameObject.AddComponent<RedSa4>() : t.gameObject.AddComponent<RedSa3>();
					c.Pravi = Objekti("P", 4 - r % 2, t); c.Lazni = Objekti("L", 4 - r % 2, t);
				}
				return s;
			}).ToArray();
		};
		Player.OnLevel(5, scena);
		Player.Build(scena);
		// Each seed a game, the later ones after a Restart: every row joins the one below it, from
		// the start row (1) up through the holders and each holder moved on top.
		for (int seme = 1; seme <= 3; seme++)
		{
			UnityEngine.Random.Generator = new System.Random(seme);
			Player.Frame();
			int zadnji = Lanac(Lanac(Lanac(1, h[0]), h[1]), h[2]);
			for (int s = 1; s <= 17; s++)
			{
				Player.Tap(s % 2 == 1 ? 100 : 600, 640);
				if (s % 4 == 1 && s > 4) zadnji = Lanac(zadnji, h[(s / 4 - 1) % 3]);
			}
			Assert.Equal(new[] { 72f, 48f, 60f }, h.Select(x => x.transform.position.y));
			if (seme < 3) { Application.LoadLevel(5); Player.Frame(); }
		}
		Assert.Equal(new[] { "Levo", "Desno", "Levo" }, j.IgracAnim.Triggers.Take(3));
		Player.Run(5);
		Assert.Equal(51f, j.KameraTransform.position.y, 3);
		j.IgracAnim.SendMessage("ZavrshioLevo");
		Assert.Equal(new Vector3(-1.66f, 3, 0), igrac.transform.position);
		j.IgracAnim.SendMessage("ZavrshioDesno");
		Assert.Equal(6f, igrac.transform.position.y, 3);
		Assert.Empty(Player.Exceptions);
	}

	// Tutorial: the pet's colliders; the legs switch on after step 1.
	static TutorijalScript Tutorijal()
	{
		TutorijalScript t = null;
		Player.Build(() =>
		{
			Kamera();
			t = Napravi<TutorijalScript>("Tutorijal");
			AudioClip glas = AudioClip.Create("Glas", 8000, 1, 8000, false);
			t.Zvuci = Objekti("Glas", 5).Select(g => { AudioSource a = g.AddComponent<AudioSource>(); a.clip = glas; return a; }).ToArray();
			t.thaiFont = new Font();
			t.SkipText = Napravi<MeshRenderer>("Skip").gameObject.AddComponent<TextMesh>();
			Dugme("Glava", 0, 2); Dugme("Stomak", 0, -1); Dugme("SkipDugme", 2, 4.5f);
			(t.NogeColl1 = Dugme("NogeLevo", -1, -3.5f)).SetActive(false); (t.NogeColl2 = Dugme("NogeDesno", 1, -3.5f)).SetActive(false);
			t.MackaAnim = Napravi<Animator>("Macka"); t.Ruka = Napravi<Animator>("Ruka");
			t.TrigeriRuka = Enumerable.Range(0, 10).Select(i => "R" + i).ToArray();
			t.Skaliranje = Napravi<Animation>("Skaliranje");
		});
		Player.Frame();
		return t;
	}

	[Fact]
	public void J06_Tutorial()
	{
		TutorijalScript t = Tutorijal();
		Camera k = Camera.main;
		Assert.Equal("Skip", t.SkipText.text);
		Player.Run(1);
		// Out of order at step 1: head, belly, swipe left.
		Klik(k, new Vector3(0, 2)); Klik(k, new Vector3(0, -1)); Potez(650, 200, 400, 200);
		Assert.DoesNotContain(t.Zvuci, a => a.isPlaying);
		void Korak(Action a, int n) { a(); Assert.True(t.Zvuci[n].isPlaying); Player.Run(1.2f); }
		Korak(() => Potez(650, 200, 650, 600), 0);
		Korak(() => Potez(650, 200, 400, 200), 1);
		Korak(() => Klik(k, new Vector3(0, 2)), 2);
		Klik(k, new Vector3(0, 2));
		Korak(() => Klik(k, new Vector3(0, -1)), 3);
		Korak(() => Klik(k, t.NogeColl1), 4);
		Assert.True(Player.RunUntil(() => Application.loadedLevel == 2, 2));
		Assert.Equal(new[] { "R0", "R2", "R4", "R7", "R9", "R8", "R9" }, t.Ruka.Triggers);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void J06_TutorialLanguageSwipesAndLeaving()
	{
		PlayerPrefs.SetString("jezik", "Tajlandski");
		TutorijalScript t = Tutorijal();
		Assert.Equal("ข้าม", t.SkipText.text);
		Assert.Same(t.thaiFont, t.SkipText.font);
		// Too short a swipe starts nothing; one begun on the belly counts.
		Potez(650, 200, 650, 400);
		Assert.False(t.Zvuci[0].isPlaying);
		Potez(360, 512, 360, 812);
		Assert.True(t.Zvuci[0].isPlaying);
		Player.Key(KeyCode.Escape);
		Assert.Equal(2, Application.loadedLevel);
		Player.Reset();
		Tutorijal();
		Klik(Camera.main, new Vector3(2, 4.5f));
		Assert.Equal(2, Application.loadedLevel);
	}

	// Colour match: eight fields (to a 2x4 board), six colour children each.
	[Fact]
	public void J40_ColourMatch()
	{
		KontrolaColor kc = null; PoljeColor[] polja = null;
		Player.Build(() =>
		{
			Kamera();
			kc = Napravi<KontrolaColor>("KontrolaColorBre");
			kc.VremeSlideHolder = Napravi<Transform>("Vreme"); kc.HolderPolja = Napravi<Transform>("Polja");
			polja = Enumerable.Range(0, 8).Select(i =>
			{
				PoljeColor p = Napravi<BoxCollider>("Polje" + i, kc.HolderPolja).gameObject.AddComponent<PoljeColor>();
				p.Deca = Objekti("Boja", 6, p.transform);
				return p;
			}).ToArray();
		});
		bool znova = false;
		Player.OnLevel(0, () => znova = true);
		Player.Frame();
		Camera k = Camera.main;
		PoljeColor[] Vidljiva() { return polja.Where(p => p.transform.position.x < 50).ToArray(); }
		// All alike, on the first colour or on the second, gives a new board.
		void Resi(bool prva) { foreach (PoljeColor p in Vidljiva().Where(p => (p.VratiBoju() == KontrolaColor.Boja1) != prva).ToList()) Klik(k, p.gameObject); }
		PoljeColor a = polja[0], b = polja[1];
		int ba = a.VratiBoju(), bb = b.VratiBoju();
		Klik(k, a.gameObject);
		Assert.True(a.Deca[a.VratiBoju()].activeSelf && !a.Deca[ba].activeSelf);
		Klik(k, a.gameObject);
		// A press released on another field toggles nothing.
		Potez(k, a.gameObject, b.gameObject);
		Assert.Equal(new[] { ba, bb }, new[] { a.VratiBoju(), b.VratiBoju() });
		Player.Run(10);
		Assert.InRange(kc.VremeSlideHolder.localScale.x, 0.48f, 0.52f);
		int n = 0;
		while (Vidljiva().Length == 4 && n < 10) Resi(n++ % 2 == 0);
		Assert.InRange(n, 6, 9);
		Assert.Equal(8, Vidljiva().Length);
		Assert.InRange(kc.VremeSlideHolder.localScale.x, 0.9f, 1f);
		Assert.False(Player.RunUntil(() => znova, 17));
		Assert.True(Player.RunUntil(() => znova, 4));
		Assert.Empty(Player.Exceptions);
	}

	// Dress-up: parts (0 hats, 1 glasses, 2 outfit), arrows (3 left, 4 right), x (5) on a row;
	// the pick buttons (6 picked, 7 free, 8 locked) in one place.
	static string[] D = { "KapeDugme", "NaocareDugme", "SkinDugme", "StrelicaLevoDugme", "StrelicaDesnoDugme", "xDressDugme", "SelektovanoDugme", "OtkljucanoDugme", "ZakljucanoDugme" };
	static DressUpStvarno Garderoba(Camera hud)
	{
		DressUpStvarno d = null;
		Player.Build(() => d = Ormar(hud));
		Player.Frame();
		return d;
	}
	static DressUpStvarno Ormar(Camera hud)
	{
		ZvuciSve z = Napravi<ZvuciSve>("ZvuciSve");
		z.Zvuci = Objekti("Zvuk", 23).Select(g => g.AddComponent<AudioSource>()).ToArray();
		KontrolaSve ks = Napravi<KontrolaSve>("KontrolaSve");
		ks.ObjashnjenjeEkran = (ks.Ekrani = Objekti("Ekran", 5))[0];
		DressUpStvarno d = Napravi<DressUpStvarno>("DressUp");
		Transform t = d.transform;
		d.HudCamera = hud;
		d.Efekti = Objekti("Efekat", 3, t, false);
		d.StandardniEkran = Objekti("Standardni", 1)[0];
		d.BeliDugmici = Objekti("Beli", 4, t); d.PlaviDugmici = Objekti("Plavi", 4, t);
		d.Kape = Objekti("Kapa", 4, t); d.Naocare = Objekti("Naocare", 3, t); d.Odelo = new Material();
		LineRenderer l = Napravi<LineRenderer>("Linija", t);
		d.Tacke = new[] { t, t, t }; d.Linije = new[] { l, l, l };
		GameObject[] b = D.Select((ime, i) => { GameObject g = Dugme(ime, Math.Min(i, 6) - 2.5f, i < 6 ? 3 : -2, 0.8f, t); g.AddComponent<Animation>(); return g; }).ToArray();
		d.xDugme = d.DressUpDugme = b[5]; d.DugmiciSelect = b.Skip(6).ToArray();
		return d;
	}

	[Fact]
	public void J24_DressUp()
	{
		KontrolaSve.Otkljucano = false;
		Camera hud = Kamera("Hud", false);
		DressUpStvarno d = Garderoba(hud);
		GameObject[] sel = d.DugmiciSelect;
		void K(int i, int dugme) { Klik(hud, GameObject.Find(D[i])); Assert.True(sel[dugme].activeSelf); }
		Assert.True(sel[0].activeSelf);
		Assert.Equal("Textura0", d.Odelo.mainTexture.name);
		K(0, 1);
		Assert.True(d.Kape[0].activeSelf && d.Efekti[0].activeSelf);
		K(7, 0);
		K(1, 0);
		Assert.True(d.PlaviDugmici[1].activeSelf && !d.PlaviDugmici[0].activeSelf);
		K(1, 1); K(4, 1); K(4, 2);
		Assert.True(d.Naocare[2].activeSelf);
		K(8, 2);
		Assert.NotNull(GameObject.Find("Ekran4"));
		K(3, 1); K(7, 0);
		K(2, 0); K(3, 2);
		Assert.Equal("Textura13", d.Odelo.mainTexture.name);
		K(4, 0); K(4, 1); K(7, 0);
		Potez(hud, GameObject.Find(D[4]), GameObject.Find(D[3]));
		Klik(hud, d.xDugme);
		Assert.True(d.StandardniEkran.activeSelf && !d.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("BrojTrenutneNaocare"));
		d.gameObject.SetActive(true);
		K(0, 0); K(0, 1);
		Player.Key(KeyCode.Escape);

		// Restart, back from a mini-game (How-to's Play): level 2 loads with the main screen active,
		// which opens the dress-up screen under it; that restores what is worn (hat 1 saved by
		// Escape), and the main scene and others dress the pet from it. The open enables it once
		// (one ad line), the next open the other line.
		Player.Reset(Application.persistentDataPath);
		hud = Kamera("Hud", false);
		ObuciGa o = null; PodesiModelNaPocetku m = null;
		GlavniEkran.izIgrica = true;
		Player.Build(() =>
		{
			GlavniEkran g = Napravi<GlavniEkran>("GlavniEkran");
			Transform t = g.transform;
			d = Ormar(hud);
			g.HudCamera = hud; g.DugmiciLevo = g.DugmiciDesno = new[] { t }; g.RukaHelpDesno = t; g.removeDugme = g.gameObject;
			g.DugmiciAnimacije = Objekti("A", 5, t);
			g.everyDugmici = g.DropMenu = Napravi<Animation>("Drop", t).gameObject;
			g.SobeTutorijali = Objekti("Tut", 1, t);
			g.StandardniEkran = d.StandardniEkran; g.DressUpEkran = d.gameObject;
			d.gameObject.SetActive(false);
			d.transform.parent = t;
			o = Napravi<ObuciGa>("Obuci"); o.Kape = Objekti("K", 4, null, false); o.Naocare = Objekti("N", 3, null, false); o.Odelo = new Material();
			m = Napravi<PodesiModelNaPocetku>("Model"); m.Kape = Objekti("K", 4); m.Naocare = Objekti("N", 3); m.Odelo = new Material();
		});
		Player.Frame();
		foreach (dynamic x in new object[] { d, o, m })
		{
			Assert.Equal(new[] { 1 }, new[] { 0, 1, 2, 3 }.Where(i => x.Kape[i].activeSelf));
			Assert.Equal(new[] { 1 }, new[] { 0, 1, 2 }.Where(i => x.Naocare[i].activeSelf));
			Assert.Equal("Textura1", x.Odelo.mainTexture.name);
		}
		d.gameObject.SetActive(false);
		d.gameObject.SetActive(true);
		string[] reklame = Player.Log.Where(l => l == "ReklameSaVideo" || l == "ObicneReklame").ToArray();
		Assert.Equal(new[] { "ReklameSaVideo", "ObicneReklame" }, reklame);
		Assert.Empty(Player.Exceptions);

		// A fresh start that opens the dress-up screen before the main screen loaded what is worn,
		// and closes it: what is worn stays saved.
		Player.Reset(Application.persistentDataPath);
		hud = Kamera("Hud", false);
		d = Garderoba(hud);
		Klik(hud, d.xDugme);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { "BrojTrenutneKape", "BrojTrenutneNaocare", "BrojTrenutnoOdelo" }.Select(k => PlayerPrefs.GetInt(k)));
	}
}
