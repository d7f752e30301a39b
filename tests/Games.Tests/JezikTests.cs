using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ArabicSupport;
using UnityEngine;
using Xunit;

public class JezikTests : Scena
{
	static readonly Font F = new Font(), T = new Font();
	static readonly Material NM = new Material(), TM = new Material();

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
		t.transform.localScale = Vector3.one * 0.1f;
		return t;
	}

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
		Labela("Ruski", p.Tekstovi[59], C("Lokalizacija/Ruski", 125));
		Labela("Ruski", p.Tekstovi[51], C("Mini2Lokalizacija/RuskiMini2", 5));
		foreach (string jz in new[] { "Ruski", "Grcki", "Tajlandski", "Arapski" })
		{
			PlayerPrefs.SetString("jezik", jz);
			p.PromeniJezik();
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
			Assert.Equal(i == 2 ? "Francuski" : i == 19 ? "Poljski" : i % 19 == 1 ? "Engleski" : jz, jz);
			Labela(jz, p.Tekstovi[0], I(jz, 0));
		}
	}
}
