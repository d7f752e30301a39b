/*
 * Checks that the localisation scripts fill TextMesh labels from the XML resources. Each test
 * builds an XMLParser or a mini-game script with Parser or Mini and sets the language in
 * PlayerPrefs. It then compares each label with the node C reads from that language's resource.
 * Labela also checks that Arabic text went through ArabicFixer and that Tajlandski alone gets the
 * Thai font and material. Notifikacija checks the notification sent to the activity against the
 * language's Prevod entries.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ArabicSupport;
using UnityEngine;
using Xunit;

public class JezikTests : Scena
{
	/// <summary>
	/// Labela compares these by reference, so Fontovi must hand the scripts these exact objects.
	/// </summary>
	static readonly Font F = new Font(), T = new Font();
	static readonly Material NM = new Material(), TM = new Material();

	/// <summary>
	/// Parses the resource text as XML and returns the inner text of the i-th child of its first
	/// node.
	/// </summary>
	static string C(string fajl, int i)
	{
		XmlDocument d = new XmlDocument();
		d.LoadXml(Resources.Load(fajl).ToString());
		return d.FirstChild.ChildNodes[i].InnerText;
	}
	static string I(string jz, int i) { return C("Lokalizacija/" + jz + "Interfejs", i); }

	static TextMesh L(string ime)
	{
		TextMesh t = Napravi<TextMesh>(ime);
		t.gameObject.AddComponent<MeshRenderer>();
		// 0.1 is the base scale that J17 multiplies by 0.85 for the languages that shrink labels.
		t.transform.localScale = Vector3.one * 0.1f;
		return t;
	}

	/// <summary>
	/// Uses dynamic so that one helper fits XMLParser and every mini-game script that has these
	/// four fields; a script without one of them throws at run time.
	/// </summary>
	static void Fontovi(dynamic s) { s.Normalan = F; s.thaiFont = T; s.NormalanMat = NM; s.ThaiMat = TM; }

	// The label's text (shaped for Arabic), font and material for the language.
	static void Labela(string jz, TextMesh t, string tekst)
	{
		Assert.Equal(jz == "Arapski" ? ArabicFixer.Fix(tekst) : tekst, t.text);
		Assert.Same(jz == "Tajlandski" ? T : F, t.font);
		Assert.Same(jz == "Tajlandski" ? TM : NM, t.GetComponent<Renderer>().material);
	}

	static XMLParser Parser(string jezik)
	{
		PlayerPrefs.SetString("jezik", jezik);
		XMLParser p = null;
		Player.Build(() =>
		{
			p = Napravi<XMLParser>("XMLParser");
			Fontovi(p);
			p.NaslovJezika = L("N1");
			p.NaslovJezika2 = L("N2");
			p.Tekstovi = Enumerable.Range(0, 66).Select(i => L("T" + i)).ToArray();
		});
		return p;
	}

	static bool Notifikacija(string jz)
	{
		var n = Player.ActivityCalls.Where(c => c.Method == "Notifikacija").ToList();
		// True only when exactly one Notifikacija call was made and its first argument equals one
		// of the first five Prevod entries.
		return n.Count == 1 && Enumerable.Range(0, 5).Any(i => C("Lokalizacija2/" + jz + "Prevod", i) == (string)n[0].Args[0]);
	}

	[Fact]
	public void J17_MainLabels()
	{
		Napravi<Komunikacija>("Komunikacija");
		XMLParser p = Parser("Ruski");
		Assert.True(Notifikacija("Ruski"));
		Assert.DoesNotContain(p.Tekstovi, t => t.text == "");
		Labela("Ruski", p.Tekstovi[0], I("Ruski", 0));
		// Label 59 comes from node 125 of the general Russian file, and label 51 from the Mini2
		// file.
		Labela("Ruski", p.Tekstovi[59], C("Lokalizacija/Ruski", 125));
		Labela("Ruski", p.Tekstovi[51], C("Mini2Lokalizacija/RuskiMini2", 5));
		foreach (string jz in new[] { "Ruski", "Grcki", "Tajlandski", "Arapski" })
		{
			PlayerPrefs.SetString("jezik", jz);
			p.PromeniJezik();
			// Ruski and Grcki shrink by 0.85: label 9 goes from 0.1 to 0.085, and the second title
			// from 0.081618 to about 0.069375.
			float k = jz == "Ruski" || jz == "Grcki" ? 0.85f : 1f;
			Assert.Equal(0.1f * k, p.Tekstovi[9].transform.localScale.x, 5);
			Assert.Equal(0.081618f * k, p.NaslovJezika2.transform.localScale.y, 5);
			Labela(jz, p.Tekstovi[40], I(jz, 44));
			Assert.Same(jz == "Tajlandski" ? T : F, p.NaslovJezika.font);
		}
		Assert.Equal(p.Tekstovi[31].text, p.Tekstovi[32].text);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void J18_LanguageKey()
	{
		XMLParser p = Parser("Ruski");
		Player.Build(() => Napravi<PromenaJezika>("PromenaJezika").JezikSkripta = p);
		for (int i = 1; i <= 20; i++)
		{
			Player.Key(KeyCode.J);
			string jz = PlayerPrefs.GetString("jezik");
			// Each J press moves to the next language: press 1 gives Engleski, press 2 Francuski,
			// press 19 Poljski and press 20 Engleski again, so the cycle has 19 steps; the other
			// steps are checked only through their labels.
			Assert.Equal(i == 2 ? "Francuski" : i == 19 ? "Poljski" : i % 19 == 1 ? "Engleski" : jz, jz);
			Labela(jz, p.Tekstovi[0], I(jz, 0));
		}
	}

	/// <summary>
	/// Label i must show node cvorovi[i] of "Lokalizacija/" + jz + fajl; an empty fajl means the
	/// language's main file, and a repeated index means two labels share one text.
	/// </summary>
	static void Mini<S>(string jz, string fajl, params int[] cvorovi) where S : MonoBehaviour, new()
	{
		TextMesh[] t = cvorovi.Select(i => L("M" + i)).ToArray();
		Player.Build(() => { dynamic s = Napravi<S>(typeof(S).Name); Fontovi(s); s.Tekstovi = t; });
		for (int i = 0; i < t.Length; i++) Labela(jz, t[i], C("Lokalizacija/" + jz + fajl, cvorovi[i]));
	}

	[Fact]
	public void J44_MiniGameLabels()
	{
		foreach (string jz in new[] { "Engleski", "Tajlandski", "Arapski" })
		{
			PlayerPrefs.SetString("jezik", jz);
			XMLParser.jezik = jz;
			Mini<XMLFood>(jz, "Interfejs", 39, 35, 36, 37, 54);
			Mini<XMLHop>(jz, "Interfejs", 39, 35, 36, 37, 55);
			Mini<XMLGravity>(jz, "Interfejs", 39, 35, 36, 37, 60);
			Mini<XMLMini>(jz, "Interfejs", 39, 35, 36, 37, 53);
			Mini<XMLWatchOut>(jz, "Interfejs", 39, 35, 36, 37, 57, 58, 59, 54);
			Mini<IksOksXML>(jz, "", 103, 104, 105, 106, 107, 107, 108, 108, 109);
			TextMesh m = L("Mic");
			// XMLMic is checked after one frame, while the other scripts are checked right after
			// Build.
			Player.Build(() => { XMLMic x = Napravi<XMLMic>("XMLMic"); Fontovi(x); x.TextMic = m; });
			Player.Frame();
			Labela(jz, m, C("Lokalizacija/" + jz, 78));
		}
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void J16_SettingsLanguage()
	{
		// Supplies the 26 sounds the settings menu may play.
		MikrofonTests.Zvuci();
		XMLParser p = Parser("Engleski");
		Camera hud = Kamera("Hud", false);
		SettingsMenu s = null;
		Player.Build(() => Napravi<GPlaySkripta>("GooglePlay"));	// started at launch
		Player.Frame();
		Player.Build(() =>
		{
			s = Napravi<SettingsMenu>("Settings");
			s.HudCamera = hud;
			s.JezikSkripta = p;
			s.ImeJezika = L("Ime");
			// 19 icons, one per language, by index.
			s.IkoniceJezici = p.Tekstovi.Take(19).Select(t => Napravi<Transform>("Ikonica", s.transform).gameObject).ToArray();
			// Set by reflection, so these names must stay public instance fields of SettingsMenu.
			foreach (string n in new[] { "ZelenoChild", "CrvenoChild", "SliderChild", "ZelenoViolence", "CrvenoViolence", "SliderViolence" })
				typeof(SettingsMenu).GetField(n).SetValue(s, Napravi<Transform>(n).gameObject);
			// The language button sits at the origin, so each Klik at Vector3.zero presses it.
			Dugme("JezikDugme", 0, 0);
		});
		Assert.Equal("English", s.ImeJezika.text);
		HashSet<string> jezici = new HashSet<string>();
		for (int i = 1; i <= 19; i++)
		{
			Klik(hud, Vector3.zero);
			string jz = PlayerPrefs.GetString("jezik");
			jezici.Add(jz);
			// Click i selects language i % 19 and shows only its icon; after 19 clicks the index
			// is back to 0 and the pref is Engleski again, with 19 distinct languages seen.
			Assert.Equal(new[] { i % 19 }, Enumerable.Range(0, 19).Where(k => s.IkoniceJezici[k].activeSelf));
			// al-arabiyya: alef isolated, lam initial, ain medial, reh final, beh initial, yeh medial, teh marbuta final
			Assert.Equal(i == 6 ? "\uFE94\uFEF4\uFE91\uFEAE\uFECC\uFEDF\uFE8D" : s.Imena[i % 19], s.ImeJezika.text);
			Labela(jz, p.Tekstovi[0], I(jz, 0));
		}
		Assert.Equal(19, jezici.Count);
		Assert.Equal("Engleski", PlayerPrefs.GetString("jezik"));
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void J28_ResumeNotification()
	{
		Parser("Grcki");
		Napravi<Komunikacija>("Komunikacija");
		// A pause followed by a resume must send exactly one notification, in Greek.
		Player.Pause(true);
		Player.Pause(false);
		Assert.True(Notifikacija("Grcki"));
	}
}
