using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Sky hop, dress-up, tutorial and colour match, each wired as its scene.</summary>
public class PopravkeTests : Scena
{
	static GameObject[] Objekti(string ime, int n, Transform r = null, bool aktivni = true)
	{
		return Enumerable.Range(0, n).Select(i => { GameObject g = Napravi<Transform>(ime + i, r).gameObject; g.SetActive(aktivni); return g; }).ToArray();
	}
	static void Potez(float x1, float y1, float x2, float y2) { Player.Press(x1, y1); Player.Release(x2, y2); }
	static void Potez(Camera c, GameObject a, GameObject b) { Vector3 p = c.WorldToScreenPoint(a.transform.position), q = c.WorldToScreenPoint(b.transform.position); Potez(p.x, p.y, q.x, q.y); }

	// Sky hop: three holders of four rows (4, 3, 4, 3 platforms), one true platform a row.
	static int Pravi(GameObject red)
	{
		GameObject[] p = red.GetComponent<RedSa3>()?.Pravi ?? red.GetComponent<RedSa4>().Pravi;
		Assert.Single(p, g => g.activeSelf);
		return Array.FindIndex(p, g => g.activeSelf);
	}
	// Each row goes on from the last: a 4-row keeps the index or adds one, a 3-row keeps it or takes one.
	static int Lanac(int od, SrediRedove h)
	{
		foreach (GameObject red in h.Deca)
		{
			int k = Pravi(red);
			Assert.InRange(red.GetComponent<RedSa4>() != null ? k - od : od - k, 0, 1);
			od = k;
		}
		return od;
	}

	[Fact]
	public void J35_SkyHop()
	{
		JumpSkyHop j = null; Igrac igrac = null; SrediRedove[] h = null;
		Player.Build(() =>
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
				s.Deca = Enumerable.Range(0, 4).Select(r =>
				{
					GameObject red = Napravi<Transform>("Red" + r, g.transform).gameObject;
					GameObject[] p = Objekti("P", 4 - r % 2, red.transform), l = Objekti("L", 4 - r % 2, red.transform);
					if (r % 2 == 0) { RedSa4 a = red.AddComponent<RedSa4>(); a.Pravi = p; a.Lazni = l; }
					else { RedSa3 b = red.AddComponent<RedSa3>(); b.Pravi = p; b.Lazni = l; }
					return red;
				}).ToArray();
				return s;
			}).ToArray();
		});
		Player.Frame();
		int zadnji = Lanac(1, h[0]);
		for (int s = 1; s <= 17; s++)
		{
			Player.Tap(s % 2 == 1 ? 100 : 600, 640);
			if (s % 4 == 1 && s > 4) zadnji = Lanac(zadnji, h[(s / 4 - 1) % 3]);
		}
		Assert.Equal(new[] { 72f, 48f, 60f }, h.Select(x => x.transform.position.y));
		Assert.Equal(new[] { "Levo", "Desno", "Levo" }, j.IgracAnim.Triggers.Take(3));
		Player.Run(5);
		Assert.Equal(51f, j.KameraTransform.position.y, 3);
		j.IgracAnim.SendMessage("ZavrshioLevo");
		Assert.Equal(new Vector3(-1.66f, 3, 0), igrac.transform.position);
		j.IgracAnim.SendMessage("ZavrshioDesno");
		Assert.Equal(6f, igrac.transform.position.y, 3);
		Assert.Empty(Player.Exceptions);
		Assert.DoesNotContain(Player.Log, l => l.StartsWith("Error"));
	}

	// Tutorial: the pet's colliders seen by the main camera; the legs switch on after step 1.
	static TutorijalScript Tutorijal()
	{
		TutorijalScript t = null;
		Player.Build(() =>
		{
			Kamera();
			t = Napravi<TutorijalScript>("Tutorijal");
			t.Zvuci = Enumerable.Range(0, 5).Select(i => { AudioSource a = t.gameObject.AddComponent<AudioSource>(); a.clip = AudioClip.Create("Glas" + i, 8000, 1, 8000, false); return a; }).ToArray();
			t.Normalan = new Font(); t.thaiFont = new Font();
			t.NormalanMat = new Material(); t.ThaiMat = new Material();
			t.SkipText = Napravi<TextMesh>("Skip");
			t.SkipText.gameObject.AddComponent<MeshRenderer>();
			Dugme("Glava", 0, 2); Dugme("Stomak", 0, -1); Dugme("SkipDugme", 2, 4.5f);
			t.NogeColl1 = Dugme("NogeLevo", -1, -3.5f); t.NogeColl2 = Dugme("NogeDesno", 1, -3.5f);
			t.NogeColl1.SetActive(false); t.NogeColl2.SetActive(false);
			t.MackaAnim = Napravi<Animator>("Macka");
			t.Ruka = Napravi<Animator>("Ruka");
			t.TrigeriRuka = Enumerable.Range(0, 10).Select(i => "R" + i).ToArray();
			t.Skaliranje = t.MackaAnim.gameObject.AddComponent<Animation>();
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
		Klik(k, GameObject.Find("Glava")); Klik(k, GameObject.Find("Stomak")); Potez(650, 200, 400, 200);
		Assert.DoesNotContain(t.Zvuci, a => a.isPlaying);
		void Korak(Action a, int n) { a(); Assert.True(t.Zvuci[n].isPlaying); Player.Run(1.2f); }
		Korak(() => Potez(650, 200, 650, 600), 0);
		Assert.Equal("ScaleUp", t.Skaliranje.Playing);
		Korak(() => Potez(650, 200, 400, 200), 1);
		Korak(() => Klik(k, GameObject.Find("Glava")), 2);
		Klik(k, GameObject.Find("Glava"));
		Korak(() => Klik(k, GameObject.Find("Stomak")), 3);
		Korak(() => Klik(k, t.NogeColl1), 4);
		Assert.True(Player.RunUntil(() => Application.loadedLevel == 2, 2));
		Assert.Equal(new[] { "R0", "R2", "R4", "R7", "R9", "R8", "R9" }, t.Ruka.Triggers);
		Assert.Equal(13, t.MackaAnim.Parameters["PraseAnimacija"]);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void J06_TutorialLanguageSwipesAndLeaving()
	{
		PlayerPrefs.SetString("jezik", "Tajlandski");
		TutorijalScript t = Tutorijal();
		Assert.Equal("ข้าม", t.SkipText.text);
		Assert.Same(t.thaiFont, t.SkipText.font);
		Assert.Same(t.ThaiMat, t.SkipText.GetComponent<Renderer>().material);
		// Too short a swipe starts nothing; one begun on the belly counts.
		Potez(650, 200, 650, 400);
		Assert.False(t.Zvuci[0].isPlaying);
		Vector3 s = Camera.main.WorldToScreenPoint(new Vector3(0, -1, 0));
		Potez(s.x, s.y, s.x, s.y + 300);
		Assert.True(t.Zvuci[0].isPlaying);
		Player.Key(KeyCode.Escape);
		Assert.Equal(2, Application.loadedLevel);
		Player.Reset();
		Tutorijal();
		Klik(Camera.main, GameObject.Find("SkipDugme"));
		Assert.Equal(2, Application.loadedLevel);
	}

	// Colour match: eight fields (up to a 2x4 board) under the holder, each a collider with six colour children.
	[Fact]
	public void J40_ColourMatch()
	{
		KontrolaColor kc = null; PoljeColor[] polja = null;
		Player.Build(() =>
		{
			Kamera();
			kc = Napravi<KontrolaColor>("KontrolaColorBre");
			kc.VremeSlideHolder = Napravi<Transform>("Vreme");
			kc.HolderPolja = Napravi<Transform>("Polja");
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
		Assert.Equal(1f, kc.VremeSlideHolder.localScale.x, 2);
		PoljeColor a = polja[0], b = polja[1];
		int ba = a.VratiBoju(), bb = b.VratiBoju();
		Assert.True(a.Deca[ba].activeSelf);
		Klik(k, a.gameObject);
		Assert.NotEqual(ba, a.VratiBoju());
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

	// Dress-up: part buttons, arrows, x on a row; the three pick buttons in one place.
	static DressUpStvarno Garderoba(Camera hud)
	{
		DressUpStvarno d = null;
		Player.Build(() =>
		{
			ZvuciSve z = Napravi<ZvuciSve>("ZvuciSve");
			z.Zvuci = Enumerable.Range(0, 23).Select(i => z.gameObject.AddComponent<AudioSource>()).ToArray();
			KontrolaSve ks = Napravi<KontrolaSve>("KontrolaSve");
			ks.Ekrani = Objekti("Ekran", 5);
			ks.ObjashnjenjeEkran = Napravi<Transform>("Objasnjenje").gameObject;
			d = Napravi<DressUpStvarno>("DressUp");
			Transform t = d.transform;
			d.HudCamera = hud;
			d.Efekti = Objekti("Efekat", 3, t, false);
			d.StandardniEkran = Objekti("Standardni", 1)[0];
			d.BeliDugmici = Objekti("Beli", 4, t); d.PlaviDugmici = Objekti("Plavi", 4, t);
			d.Kape = Objekti("Kapa", 4, t); d.Naocare = Objekti("Naocare", 3, t); d.Odelo = new Material();
			d.Tacke = new[] { t, t, t }; d.Linije = Enumerable.Range(0, 3).Select(i => Napravi<LineRenderer>("Linija", t)).ToArray();
			string[] imena = { "KapeDugme", "NaocareDugme", "SkinDugme", "StrelicaLevoDugme", "StrelicaDesnoDugme", "xDressDugme", "SelektovanoDugme", "OtkljucanoDugme", "ZakljucanoDugme" };
			GameObject[] b = imena.Select((ime, i) => { GameObject g = Dugme(ime, Math.Min(i, 6) - 2.5f, i < 6 ? 3 : -2, 0.8f, t); g.AddComponent<Animation>(); return g; }).ToArray();
			d.xDugme = d.DressUpDugme = b[5]; d.DugmiciSelect = b.Skip(6).ToArray();
		});
		Player.Frame();
		return d;
	}
	static string[] Kljucevi = { "BrojTrenutneKape", "BrojTrenutneNaocare", "BrojTrenutnoOdelo" };

	[Fact]
	public void J24_DressUp()
	{
		KontrolaSve.Otkljucano = false;
		Camera hud = Kamera("Hud", false);
		DressUpStvarno d = Garderoba(hud);
		GameObject[] sel = d.DugmiciSelect;
		void K(string ime, int dugme) { Klik(hud, GameObject.Find(ime)); Assert.True(sel[dugme].activeSelf); }
		Assert.True(sel[0].activeSelf);
		Assert.Equal("Textura0", d.Odelo.mainTexture.name);
		K("KapeDugme", 1);
		Assert.True(d.Kape[0].activeSelf && d.Efekti[0].activeSelf);
		K("OtkljucanoDugme", 0);
		K("NaocareDugme", 0);
		Assert.True(d.PlaviDugmici[1].activeSelf && !d.PlaviDugmici[0].activeSelf);
		K("NaocareDugme", 1); K("StrelicaDesnoDugme", 1); K("StrelicaDesnoDugme", 2);
		Assert.True(d.Naocare[2].activeSelf);
		K("ZakljucanoDugme", 2);
		Assert.True(GameObject.Find("Ekran4") != null && GameObject.Find("Ekran0") == null);
		K("StrelicaLevoDugme", 1); K("OtkljucanoDugme", 0);
		K("SkinDugme", 0); K("StrelicaLevoDugme", 2);
		Assert.Equal("Textura13", d.Odelo.mainTexture.name);
		K("StrelicaDesnoDugme", 0); K("StrelicaDesnoDugme", 1); K("OtkljucanoDugme", 0);
		Potez(hud, GameObject.Find("StrelicaDesnoDugme"), GameObject.Find("StrelicaLevoDugme"));
		Klik(hud, d.xDugme);
		Assert.True(d.StandardniEkran.activeSelf && !d.gameObject.activeSelf);
		Assert.Equal(new[] { 0, 1, 1 }, Kljucevi.Select(k => PlayerPrefs.GetInt(k)));
		d.gameObject.SetActive(true);
		K("KapeDugme", 0); K("KapeDugme", 1);
		Player.Key(KeyCode.Escape);
		Assert.Equal(1, PlayerPrefs.GetInt(Kljucevi[0]));

		// Restart: enabling restores what is worn; the main scene and the other scenes dress the pet from it.
		Player.Reset(Application.persistentDataPath);
		hud = Kamera("Hud", false);
		d = Garderoba(hud);
		ObuciGa o = null; PodesiModelNaPocetku m = null;
		Player.Build(() =>
		{
			GlavniEkran g = Napravi<GlavniEkran>("GlavniEkran");
			Transform t = g.transform;
			g.HudCamera = hud; g.DugmiciLevo = g.DugmiciDesno = new[] { t }; g.RukaHelpDesno = t; g.removeDugme = g.gameObject;
			g.DugmiciAnimacije = Objekti("A", 5, t);
			g.everyDugmici = g.DropMenu = Objekti("Drop", 1, t)[0];
			g.DropMenu.AddComponent<Animation>();
			o = Napravi<ObuciGa>("Obuci"); o.Kape = Objekti("K", 4, null, false); o.Naocare = Objekti("N", 3, null, false); o.Odelo = new Material();
			m = Napravi<PodesiModelNaPocetku>("Model"); m.Kape = Objekti("K", 4); m.Naocare = Objekti("N", 3); m.Odelo = new Material();
		});
		Player.Frame();
		foreach ((GameObject[] k, GameObject[] n, Material od) in new[] { (d.Kape, d.Naocare, d.Odelo), (o.Kape, o.Naocare, o.Odelo), (m.Kape, m.Naocare, m.Odelo) })
		{
			Assert.Equal(new[] { 1 }, Enumerable.Range(0, 4).Where(i => k[i].activeSelf));
			Assert.Equal(new[] { 1 }, Enumerable.Range(0, 3).Where(i => n[i].activeSelf));
			Assert.Equal("Textura1", od.mainTexture.name);
		}
		Assert.Empty(Player.Exceptions);
	}
}
