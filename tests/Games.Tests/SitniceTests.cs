/*
 * Drives small scene scripts through a simulated player and checks what they do: a screenshot key
 * handler, the tic-tac-toe menu screens, a level-select menu, screen-edge and camera-follow
 * helpers, and assorted visual effects. Each test builds objects inside a Player.Build or
 * Player.OnLevel callback. It then advances time with Frame, Frames or Run and asserts on
 * positions, active flags, PlayerPrefs or the loaded level. Prijem records the messages that
 * helper scripts send to it by name. Prevuci turns a world-space drag into a press and a release
 * at screen coordinates. Most tests end by requiring that Player.Exceptions stayed empty.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Screenshot, tic-tac-toe and test menus, edge, camera and visual helpers.</summary>
public class SitniceTests : Scena
{
	/// <summary>Stands for the receiver a helper messages (1Glavni, Kontrola): records the calls.</summary>
	public class Prijem : MonoBehaviour
	{
		/// <summary>
		/// Messages are appended in arrival order, so tests compare the joined list against strings
		/// such as "LD" or "BB".
		/// </summary>
		public List<string> Poruke = new List<string>();
		/// <summary>
		/// The handlers are private and take no arguments, so they can only be reached through
		/// Unity messaging by method name; each appends a one-letter tag.
		/// </summary>
		void SrediLevo() { Poruke.Add("L"); }
		void SrediDesno() { Poruke.Add("D"); }
		void PovecajBroj() { Poruke.Add("B"); }
	}

	/// <summary>
	/// Only x and y of the projected screen points are used, and the depth from WorldToScreenPoint
	/// is dropped.
	/// </summary>
	static void Prevuci(Camera k, GameObject od, GameObject do_)
	{
		Vector3 a = k.WorldToScreenPoint(od.transform.position), b = k.WorldToScreenPoint(do_.transform.position);
		Player.Press(a.x, a.y);
		Player.Release(b.x, b.y);
	}

	[Fact]
	public void J46_Screenshot()
	{
		// The screenshot component is created in the first scene, and the keys are pressed only
		// after level 3 has loaded.
		Player.Build(() => Napravi<Slikanje>("Slikanje"));
		Player.Frame();
		Application.LoadLevel(3);
		Player.Frame();
		// Language and screen sides are set just before the keys, so the capture uses these values
		// for its name and size.
		XMLParser.jezik = "Srpski";
		Screen.ShortSide = 72;
		Screen.LongSide = 128;
		Player.Key(KeyCode.A);
		Player.Key(KeyCode.S);
		// Single throws unless exactly one PNG is in the persistent data folder, so the keys must
		// produce exactly one capture.
		string f = Directory.GetFiles(Application.persistentDataPath, "*.png").Single();
		// The name must start with colon-separated digit groups and end with the language set
		// above plus .png.
		Assert.Matches(@"/\d+:\d\d:\d\d.*Srpski\.png$", f);
		byte[] b = File.ReadAllBytes(f);
		// PNG stores width and height as big-endian 32-bit values at bytes 16 to 23, and the low
		// two bytes of each are enough here. The expected 216 by 384 is three times the 72 by 128
		// sides set above.
		Assert.Equal((216, 384), (b[18] << 8 | b[19], b[22] << 8 | b[23]));
	}

	[Fact]
	public void J47_TicTacToeMenu()
	{
		Camera k = Kamera();
		GameObject[] e = new GameObject[6];
		GameObject m = null;
		Player.Build(() =>
		{
			Napravi<AchCounter>("AchCounter");
			// Six screen objects are created. Ekran maps their activeSelf flags to a digit string,
			// so "010000" means only Ekran1 is active.
			for (int i = 0; i < 6; i++) e[i] = Napravi<Transform>("Ekran" + i).gameObject;
			Napravi<GlavnaSve>("GLAVNI").Ekrani = e;
			// Manager starts inactive, and the assert after the first frame checks that it has
			// been switched on.
			m = Napravi<Transform>("Manager").gameObject;
			m.SetActive(false);
			Napravi<GamePlay>("GamePlay").Manager = m;
		});
		GameObject stats = Dugme("Stats", -2, 0), themes = Dugme("Themes", 2, 0), more = Dugme("More", 0, 3);
		string Ekran() => string.Concat(e.Select(x => x.activeSelf ? 1 : 0));
		Player.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("brojTicTac"));
		Assert.True(m.activeSelf);
		Assert.Equal("010000", Ekran());
		// Stats shows screen 0 and Themes shows screen 2.
		Klik(k, stats);
		Assert.Equal("100000", Ekran());
		Klik(k, themes);
		Assert.Equal("001000", Ekran());
		// A drag from More to Stats followed by a tap on More leaves screen 2 shown.
		Prevuci(k, more, stats);
		Klik(k, more);
		Assert.Equal("001000", Ekran());
		// Escape loads level 2 and sets GlavniEkran.izIgrica.
		Player.Key(KeyCode.Escape);
		Assert.True(GlavniEkran.izIgrica);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Empty(Player.Exceptions);
	}

	/// <summary>
	/// Each call builds a fresh menu: a camera, Prva, and buttons Quad1 to Quad5 at y = 2i - 6,
	/// which gives -4, -2, 0, 2 and 4. It returns the new camera.
	/// </summary>
	static Camera Meni()
	{
		Camera k = null;
		Player.Build(() =>
		{
			k = Kamera();
			Napravi<Prva>("Prva");
			for (int i = 1; i <= 5; i++) Dugme("Quad" + i, 0, 2 * i - 6);
		});
		return k;
	}

	[Fact]
	public void J48_TestMenu()
	{
		Camera k = null;
		// Every load of level 3 adds a camera, an xDugme and a button at (2, 0), so later taps at
		// (2, 0) on that level hit this button.
		Player.OnLevel(3, () => { k = Kamera(); Napravi<xDugme>("x"); Dugme("xDugme", 2, 0); });
		for (int i = 1; i <= 5; i++)
		{
			// Tapping Quad i must load level i; for example, i = 3 taps y = 0 and expects level 3.
			Klik(Meni(), new Vector3(0, 2 * i - 6));
			Assert.Equal(i, Application.loadedLevel);
		}
		k = Meni();
		// The drag between two menu buttons and the tap at (2, 0), where the menu has no button,
		// both leave level 5 loaded.
		Prevuci(k, GameObject.Find("Quad1"), GameObject.Find("Quad2"));
		Klik(k, new Vector3(2, 0));
		Assert.Equal(5, Application.loadedLevel);
		// The tap at (0, 0) hits Quad3 and loads level 3. The tap at (0, 2) that follows leaves
		// level 3 in place.
		Klik(k, new Vector3(0, 0));
		Klik(k, new Vector3(0, 2));
		Assert.Equal(3, Application.loadedLevel);
		// On level 3, (2, 0) now hits the button added by the OnLevel callback, and that loads
		// level 2.
		Klik(k, new Vector3(2, 0));
		Assert.Equal(2, Application.loadedLevel);
		Assert.Empty(Player.Exceptions);
	}

	/// <summary>
	/// Places T at (0, y, 3). If the type has a public field named HudKamera, it is set to hud by
	/// reflection. GetField returns null for other types, so ?. skips the call.
	/// </summary>
	static T Na<T>(string ime, float y, Camera hud = null) where T : Component, new()
	{
		T c = Napravi<T>(ime);
		c.transform.position = new Vector3(0, y, 3);
		c.GetType().GetField("HudKamera")?.SetValue(c, hud);
		return c;
	}

	[Fact]
	public void J49_EdgeAndCameraHelpers()
	{
		ZalepiLevo p = null;
		Player.Build(() => { p = Na<ZalepiLevo>("Prva", 1, Kamera("Hud", false)); p.PrvaScena = true; });
		Prijem g = null;
		Transform[] t = null;
		// On level 2, Prijem is named 1Glavni so that messages addressed to that object are
		// recorded in g.
		Player.OnLevel(2, () =>
		{
			Camera hud = Kamera("Hud", false);
			g = Na<Prijem>("1Glavni", 0);
			t = new Transform[] { Na<LevoNew>("L", 1, hud).transform, Na<DesnoNew>("D", 2, hud).transform, Na<ZalepiLevo>("ZL", 3, hud).transform, Na<ZalepiDesno>("ZD", 4, hud).transform };
		});
		Player.Run(0.1f);
		Assert.Equal(new Vector3(-2.609022f, 1, 3), p.transform.position);
		Application.LoadLevel(2);
		// After two frames only the first two helpers sit at x = ±2.8125, while both Zalepi
		// objects are still at x 0.
		Player.Frames(2);
		Assert.Equal(new[] { -2.8125f, 2.8125f, 0, 0 }, t.Select(x => x.position.x));
		Player.Run(0.1f);
		// After 0.1 s all four sit at x = ±2.8125, and their y values 1 to 4 are unchanged.
		Assert.Equal(new[] { -2.8125f, 2.8125f, -2.8125f, 2.8125f, 1, 2, 3, 4 }, t.Select(x => x.position.x).Concat(t.Select(x => x.position.y)));
		// Exactly two messages arrive, SrediLevo and then SrediDesno.
		Assert.Equal("LD", string.Concat(g.Poruke));
		Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);

		Transform lik = Napravi<Transform>("Lik");
		lik.position = new Vector3(1, 7, 0);
		// Creating KameraPrati switches the orientation to LandscapeLeft before any frame runs,
		// and LoadPortrait does the same after the orientation is reset to Portrait.
		KameraPrati kp = Na<KameraPrati>("Kamera", 1);
		kp.Karakter = lik;
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		Screen.orientation = ScreenOrientation.Portrait;
		Na<LoadPortrait>("LP", 0);
		Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
		KameraPratiNaDole nd = Na<KameraPratiNaDole>("Dole", 0);
		nd.Target = lik;
		PratiNaGoreKameru ng = Na<PratiNaGoreKameru>("Gore", 0);
		ng.Kamera = lik;
		Player.Frames(3);
		// With lik at (1, 7, 0), after three frames kp has x 0.6, nd has y 5 and ng sits at (0,
		// -13, 0).
		Assert.Equal(new Vector3(0.6f, 1, 3), kp.transform.position);
		Assert.Equal(new Vector3(0, 5, 3), nd.transform.position);
		Assert.Equal(new Vector3(0, -13, 0), ng.transform.position);
		// After lik moves to (0, 2, 0), kp returns to x 0 and nd to y 0, while ng stays put.
		lik.position = new Vector3(0, 2, 0);
		Player.Frames(5);
		Assert.Equal(new Vector3(0, 1, 3), kp.transform.position);
		Assert.Equal(new Vector3(0, 0, 3), nd.transform.position);
		Assert.Equal(new Vector3(0, -13, 0), ng.transform.position);
		Assert.Empty(Player.Exceptions);
	}

	/// <summary>
	/// A MeshRenderer comes first, so the component under test finds a Renderer on the same object.
	/// </summary>
	static T Sa<T>(string ime) where T : Component, new() { return Napravi<MeshRenderer>(ime).gameObject.AddComponent<T>(); }
	/// <summary>
	/// Checks activeSelf only, not whether a parent is active.
	/// </summary>
	static bool Ziv<T>(T c) where T : Component { return c.gameObject.activeSelf; }

	[Fact]
	public void J50_VisualHelpers()
	{
		Renderer[] r = null;
		ParticlesSortingLayers ps = null;
		grebanje gr = null;
		DeaktivirajSe d = null;
		UgasiSe u = null;
		ZvezdiceEfekti z = null;
		VratiScale v = null;
		OnDis o = null;
		RotirajSe rs = null;
		KreciSeLevo k = null;
		Prijem b = null;
		Player.Build(() =>
		{
			// The five renderers keep their creation order, which the layer string below relies
			// on.
			r = new Component[] { Sa<IspredText>("a"), Sa<SkrozIspred>("b"), Sa<IzaSvegaPoz>("c"), Sa<PozadinaIspred>("d"), Sa<SetRenderQueue>("e") }.Select(c => c.GetComponent<Renderer>()).ToArray();
			ps = Napravi<ParticleSystem>("ps").gameObject.AddComponent<ParticlesSortingLayers>();
			ps.gameObject.AddComponent<MeshRenderer>();
			ps.ime_lejera = "Efekti";
			ps.rb_u_lejeru = 4;
			gr = Napravi<grebanje>("Greb");
			// Four scratch objects are created, all inactive.
			gr.Grebovi = Enumerable.Range(0, 4).Select(i => Napravi<Transform>("G" + i).gameObject).ToArray();
			foreach (GameObject g in gr.Grebovi) g.SetActive(false);
			d = Napravi<DeaktivirajSe>("D");
			d.VremeTrajanja = 0.3f;
			u = Napravi<UgasiSe>("U");
			z = Sa<ParticleSystem>("Z").gameObject.AddComponent<ZvezdiceEfekti>();
			v = Napravi<VratiScale>("V");
			v.transform.localScale = new Vector3(2, 3, 1);
			o = Napravi<OnDis>("O");
			// The child starts inactive, and after its parent O is disabled it is found active.
			Napravi<Transform>("Dete", o.transform).gameObject.SetActive(false);
			rs = Napravi<RotirajSe>("R");
			b = Napravi<Prijem>("Kontrola");
			k = Napravi<KreciSeLevo>("K");
		});
		ParticleSystem zp = z.GetComponent<ParticleSystem>();
		Player.Frame();
		// Expected pairs of layer name and order in the same order, for example IspredText gives
		// TextMeni 0 and ParticlesSortingLayers applies Efekti 4 from its fields.
		Assert.Equal("TextMeni0 Naocare0 IzaSvega0 Naocare3 Naocare5 Efekti4", string.Join(" ", r.Append(ps.GetComponent<Renderer>()).Select(x => x.sortingLayerName + x.sortingOrder)));
		// One frame is enough for VratiScale to reset the scale from (2, 3, 1) to one.
		Assert.Equal(Vector3.one, v.transform.localScale);
		Player.Run(0.26f);
		Assert.Equal(7f, rs.transform.eulerAngles.y, 2);
		Assert.InRange(k.transform.position.y, -3, 3);
		Assert.NotEqual(0, k.transform.position.y);
		// VremeTrajanja is 0.3, so D is still active after one frame plus 0.26 s and inactive
		// after another 0.04 s.
		Assert.True(Ziv(d));
		Assert.Equal("0 100", string.Concat(gr.Grebovi.Count(x => x.activeSelf), " ", zp.maxParticles));
		Player.Run(0.04f);
		Assert.False(Ziv(d));
		Assert.True(Ziv(u));
		Player.Run(0.26f);
		Assert.False(Ziv(u));
		Assert.Equal(100, zp.maxParticles);
		Player.Run(0.06f);
		// After 0.06 s more the particle maximum drops from 100 to 94.
		Assert.Equal(94, zp.maxParticles);
		Player.Run(0.26f);
		// Scratches appear over time: one is active after the next 0.26 s and three after 0.4 s
		// more, when Kontrola gets its first PovecajBroj.
		Assert.Equal(1, gr.Grebovi.Count(x => x.activeSelf));
		Assert.Empty(b.Poruke);
		Player.Run(0.4f);
		Assert.Equal(3, gr.Grebovi.Count(x => x.activeSelf));
		Assert.Equal("B", string.Concat(b.Poruke));
		// Disabling the grebanje object leaves none of its scratches active.
		gr.gameObject.SetActive(false);
		Assert.Equal(0, gr.Grebovi.Count(x => x.activeSelf));
		// RunUntil returns true once Z deactivates itself within one second.
		Assert.True(Player.RunUntil(() => !Ziv(z), 1f));
		z.gameObject.SetActive(true);
		Player.Run(0.5f);
		// Reactivating Z restores the particle maximum to 100 within 0.5 s.
		Assert.Equal(100, zp.maxParticles);

		// Re-enabling V also resets a changed scale to one.
		v.transform.localScale = new Vector3(2, 3, 1);
		v.gameObject.SetActive(false);
		o.gameObject.SetActive(false);
		Assert.True(o.transform.GetChild(0).gameObject.activeSelf);
		v.gameObject.SetActive(true);
		Assert.Equal(Vector3.one, v.transform.localScale);
		// Over 40 s Kontrola gets a second PovecajBroj, and K drifts to an x between -9 and -2.
		Player.Run(40f);
		Assert.Equal("BB", string.Concat(b.Poruke));
		Assert.InRange(k.transform.position.x, -9, -2);
		Assert.Empty(Player.Exceptions);
	}
}
