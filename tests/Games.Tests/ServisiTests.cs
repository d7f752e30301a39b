using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class ServisiTests : Scena, IDisposable
{
	// Receivers of other areas' messages.
	class Prijem : MonoBehaviour
	{
		/// <summary>
		/// Payloads in arrival order; J28 and J29 compare the whole list.
		/// </summary>
		public List<string> P = new();
		void ProverioGoogle(string p) => P.Add(p);
		void ProverioVideo(string p) => P.Add(p);
		void Odgledao() => P.Add("odgledao");
	}

	static PlayGamesPlatform Gp => PlayGamesPlatform.Instance;
	/// <summary>
	/// First argument of each recorded call to the method, in call order; null for a call without
	/// arguments.
	/// </summary>
	static object[] Args(string m) => Player.ActivityCalls.Where(c => c.Method == m).Select(c => c.Args.FirstOrDefault()).ToArray();

	static Komunikacija Servisi()
	{
		Komunikacija k = null;
		// Linking googleLeader lets score messages sent to communication reach Google Play.
		Player.Build(() => { k = Napravi<Komunikacija>("Komunikacija"); k.googleLeader = Napravi<GPlaySkripta>("GooglePlay"); });
		Player.Frame();
		return k;
	}

	Camera hud; DressUpKontrola meni;
	/// <summary>
	/// Button names, also used as Find keys; the first nine pair by index with the levels in J25.
	/// </summary>
	static readonly string[] igre = { "0IksOks", "1Spikes", "2Tilt", "3FoodDrop", "4PigVS", "5Mastermind", "6Flappy", "7Gravity", "8Hop",
		"9MyTalkingDog", "14TalkingCat", "Promocija", "xDressDugme" };
	void Meni()
	{
		Player.Build(() =>
		{
			meni = Napravi<DressUpKontrola>("MiniIgre");
			meni.HudCamera = hud = Kamera("Hud", false);
			meni.StandardniEkran = Napravi<Transform>("1Glavni").gameObject;
			meni.StandardniEkran.SetActive(false);
			meni.GamesDugme = Napravi<Transform>("GamesDugme");
			meni.HolderSlider = Napravi<Transform>("Holder", meni.transform);
			// Four columns 1.5 apart, one row per four buttons: i = 5 gives x = 1·1.5 − 2.25 =
			// −0.75, y = 4 − 5/4 = 3.
			for (int i = 0; i < igre.Length; i++) Dugme(igre[i], i % 4 * 1.5f - 2.25f, 4 - i / 4, 1, meni.HolderSlider);
		});
		Player.Frame();
	}
	void Tapni(string i) => Klik(hud, GameObject.Find(i));
	Vector3 Ekran(string i) => hud.WorldToScreenPoint(GameObject.Find(i).transform.position);
	/// <summary>
	/// Press, forty drags to the end point, then release there, all at x = 360.
	/// </summary>
	static void Potez(float y0, float y1) { Player.Press(360, y0); for (int i = 0; i < 40; i++) Player.Drag(360, y1); Player.Release(360, y1); }

	[Fact]
	public void J25_MiniGamesMenu()
	{
		Servisi();
		int[] nivoi = { 11, 9, 6, 4, 8, 10, 3, 7, 5 };
		for (int i = 0; i < nivoi.Length; i++)
		{
			// Rebuilt each pass, since every tap loads another level.
			Meni();
			Tapni(igre[i]);
			Assert.Equal(nivoi[i], Application.loadedLevel);
		}
		Assert.True(GlavniEkran.izIgrica && Gp.authenticated);
		// Nine game launches start sign-in only once.
		Assert.Single(Player.Log, "krece logovanje");
	}

	[Fact]
	public void MeniOstalo()
	{
		// With "pitaoLog" saved, opening the menu leaves the player signed out.
		PlayerPrefs.SetString("pitaoLog", "aaa");
		Servisi();
		Meni();
		Assert.False(Gp.authenticated);
		LoadFromWeb.PromocijaPaket = "com.promo";
		Tapni("9MyTalkingDog"); Tapni("14TalkingCat"); Tapni("Promocija");
		Assert.Equal(new object[] { "mydog", "cat", "com.promo" }, Args("OtvoriIgru"));
		// Mistakes: nothing opens.
		Vector3 a = Ekran("0IksOks"), b = Ekran("1Spikes");
		// Release on another button, then a ten-frame hold on one; neither loads a level.
		Player.Press(a.x, a.y); Player.Release(b.x, b.y);
		Player.Press(a.x, a.y); Player.Frames(10); Player.Release(a.x, a.y);
		Assert.Equal(0, Application.loadedLevel);
		Tapni("xDressDugme");
		Assert.True(GameObject.Find("1Glavni").activeSelf && !meni.gameObject.activeSelf);
		meni.gameObject.SetActive(true);
		// Two full swipes each way reach the scroll limits, 11.14 up and 0.2 down.
		Potez(10, 1270); Potez(10, 1270);
		Assert.Equal(11.14f, meni.HolderSlider.localPosition.y, 3);
		Potez(1270, 10); Potez(1270, 10);
		Assert.Equal(0.2f, meni.HolderSlider.localPosition.y, 3);
		Player.Key(KeyCode.Escape);
		Assert.False(meni.gameObject.activeSelf);
	}

	TcpListener srv;
	readonly List<string> putanje = new();
	string datum = "1", paket = "com.drugi";
	/// <summary>
	/// A 3×2 image, so a loaded texture of width 3 shows this body was used.
	/// </summary>
	readonly byte[] png = new Texture2D(3, 2).EncodeToPNG();
	byte[] Odgovor(string p)
	{
		// One RSS item whose description holds a picture link and the package, split by "||"; the
		// test expects the picture to be fetched from "/s720/p.png".
		if (p.StartsWith("/feeds/")) return Encoding.UTF8.GetBytes("<rss><channel><item><pubDate>" + datum + "</pubDate><title/><description>http://promo-feed.example/s1600/p.png||" + paket + "</description></item></channel></rss>");
		// Any other path gets a one-byte body.
		return p == "/s720/p.png" ? png : new byte[1];
	}
	void Posluzi()
	{
		// Port 0 takes any free port; the host mapping sends WWW requests for the feed host there.
		srv = new TcpListener(IPAddress.Loopback, 0);
		srv.Start();
		WWW.Hosts["promo-feed.example"] = "127.0.0.1:" + ((IPEndPoint)srv.LocalEndpoint).Port;
		Task.Run(() =>
		{
			// Stopping the listener in Dispose makes AcceptTcpClient throw, and the empty catch
			// ends the loop.
			try
			{
				// One request per connection, answered and closed.
				while (true) using (var c = srv.AcceptTcpClient())
				{
					var s = c.GetStream(); var r = new StreamReader(s);
					// The second token of the request line is the path.
					string p = r.ReadLine().Split(' ')[1];
					// Headers end at the first empty line.
					while (r.ReadLine() is string l && l != "") { }
					lock (putanje) putanje.Add(p);
					byte[] b = Odgovor(p);
					s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + b.Length + "\r\nConnection: close\r\n\r\n"));
					s.Write(b);
				}
			}
			catch { }
		});
	}
	public void Dispose() { srv?.Stop(); WWW.Hosts.Remove("promo-feed.example"); }
	/// <summary>
	/// Up to 1000 frames with 5 ms sleeps, giving the server thread time to answer; returns the
	/// final state.
	/// </summary>
	static bool Dok(Func<bool> c) { for (int i = 0; i < 1000 && !c(); i++) { Player.Frame(); Thread.Sleep(5); } return c(); }
	LoadFromWeb Promo()
	{
		LoadFromWeb w = null;
		Player.Build(() =>
		{
			w = Napravi<LoadFromWeb>("LoadFromWeb");
			w.Mat = new Material();
			w.HolderOstale = Napravi<Transform>("Ostale");
			w.HolderStrelice = Napravi<Transform>("Strelice");
			w.PromocijaGame = Napravi<Transform>("Promocija").gameObject;
			w.PromocijaGame.SetActive(false);
		});
		// The package appearing in the log marks the feed as read.
		Assert.True(Dok(() => Player.Log.Contains(paket)));
		return w;
	}
	/// <summary>
	/// Stands in for the activity's answer on whether the promoted game is installed.
	/// </summary>
	static void Odgovori(string p) => Player.UnitySendMessage("LoadFromWeb", "ProverioIgricu", p);

	[Fact]
	public void J26_Promotion()
	{
		string podaci = Application.persistentDataPath;
		Posluzi();
		var w = Promo();
		Assert.Equal(new object[] { paket }, Args("ProveriIgricu"));
		Odgovori("nijeInstalirana");
		Assert.True(Dok(() => w.PromocijaGame.activeSelf));
		Assert.Equal(3, w.Mat.mainTexture.width);
		// The two holders together sit at −2.8, and the menu's upper limit becomes 7.
		Assert.Equal(-2.8f, w.HolderOstale.position.y + w.HolderStrelice.position.y, 3);
		Assert.Equal(7f, DressUpKontrola.GranicaGore);
		Assert.Contains("/s720/p.png", putanje);
		// Same date: the saved picture.
		Player.Reset(podaci);
		putanje.Clear();
		w = Promo();
		// "instalirana" keeps the promotion hidden; "nijeInstalirana" then shows it.
		Odgovori("instalirana");
		Player.Frames(5);
		Assert.False(w.PromocijaGame.activeSelf);
		Odgovori("nijeInstalirana");
		Assert.True(Dok(() => w.PromocijaGame.activeSelf));
		Assert.Equal(3, w.Mat.mainTexture.width);
		Assert.Single(putanje);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void PromocijaPaketi()
	{
		string podaci = Application.persistentDataPath;
		Posluzi();
		// For this package no install check goes to the activity.
		paket = "com.test.test";
		Promo();
		Assert.Empty(Player.ActivityCalls);
		// New date, own package: the saved picture.
		File.WriteAllBytes(podaci + "/slika.png", png);
		Player.Reset(podaci);
		datum = "2"; paket = "com.torleza.funtalkinggames";
		var w = Promo();
		Odgovori("nijeInstalirana");
		Assert.True(Dok(() => w.PromocijaGame.activeSelf));
		Assert.DoesNotContain("/s720/p.png", putanje);
	}

	[Fact]
	public void J27_DownloadIcons()
	{
		Servisi();
		DownloadIcons d = null;
		Player.Build(() => (d = Napravi<DownloadIcons>("DownloadIcons")).DecaIkonice = new[] { "A", "B", "C" }.Select(i => Napravi<Transform>(i).gameObject).ToArray());
		// Asked once on build and again on resume.
		Assert.Single(Args("ProveriDownload"));
		Player.Pause(true);
		Player.Pause(false);
		Assert.Equal(2, Args("ProveriDownload").Length);
		// One letter per icon by index: 'i' hides and 'n' shows, so "ini" gives hidden, shown,
		// hidden.
		d.PodesiIkonice("ini");
		Assert.Equal(new[] { false, true, false }, d.DecaIkonice.Select(g => g.activeSelf));
		d.PodesiIkonice("nnn");
		Assert.All(d.DecaIkonice, g => Assert.True(g.activeSelf));
	}

	[Fact]
	public void J28_Communication()
	{
		var k = Servisi();
		k.Reklame("KrajMiniIgrice");
		k.Reklame("Spavanje");
		Player.Pause(true); Player.Pause(false);
		// Backdates the private exit time by 11 minutes so this resume counts as a long absence;
		// with the two direct calls the ads sent are MiniIgrice, PocetniDeo, PocetniDeo.
		typeof(Komunikacija).GetField("vremeIzlaskaIzAplikacije", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(k, DateTime.Now.AddMinutes(-11));
		Player.Pause(false);
		Assert.Equal(new object[] { "MiniIgrice", "PocetniDeo", "PocetniDeo" }, Args("Reklame"));
		Application.LoadLevel(2);
		Player.Frame();
		Assert.True(Pozvano("UsaoUGlavnuScenu"));
		Player.UnitySendMessage("Komunikacija", "NemaZvuk", "x");
		Assert.False(Komunikacija.ImaZvuk);
		// Video chest.
		var soba = Napravi<Prijem>("GameRoom");
		k.ProveriVideokovceg();
		k.ProverioReklame("ima");
		k.OdgledaoCeoVideo("x");
		// Bought.
		Player.UnitySendMessage("Komunikacija", "KupioInApp", "x");
		k.Reklame("KrajMiniIgrice");
		k.ProveriVideokovceg();
		Assert.Equal(new[] { "ima", "odgledao", "nema" }, soba.P);
		Assert.Equal(3, Args("Reklame").Length);
		Assert.Single(Args("ProveriVideokovceg"));
		k.googleLeader.LogujSe();
		// The six messages map in order to leaderboards 1, 2, 4, 6, 7 and 8, each with score 9.
		foreach (string m in new[] { "SkorZaFlappy", "SkorZaFoodDrop", "ScorezaJump", "WatchOutScore", "ScorezaCatSpikes", "SkorZaMastermind" }) k.SendMessage(m, 9);
		Assert.Equal(new[] { 1, 2, 4, 6, 7, 8 }.Select(i => ("LEADERBOARD_ID_" + i, 9L)), Gp.Scores);
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void J29_GooglePlay()
	{
		var g = Servisi().googleLeader;
		// Named so it receives the sign-in results.
		var sett = Napravi<Prijem>("SettingsEkranCeoiOSKupljeno");
		Assert.False(Gp.authenticated);
		// Signed out, unlocks and scores are not recorded. After ShowLeaderBoard(2), which opens
		// id 3, unlocking index 2 records ACHIEVEMENT_ID_3 at 100.
		g.ProveriSignIn();
		g.OtkljucajAch(2);
		g.PublishScore(0, 5);
		Assert.Empty(Gp.Achievements);
		Assert.Empty(Gp.Scores);
		g.ShowLeaderBoard(2);
		Assert.Contains("ShowLeaderboardUI LEADERBOARD_ID_3", Player.Log);
		g.OtkljucajAch(2);
		Assert.Equal(100.0, Gp.Achievements["ACHIEVEMENT_ID_3"]);
		g.ProveriSignIn();
		Assert.Equal(new[] { "nijelogovan", "logovan" }, sett.P);
		g.FlurryDogadjaj("d");
		g.Reklame("r");
		Assert.True(Pozvano("FlurryDogadjaj") && Pozvano("Reklame"));
		// Signed in before: signs in at start.
		Player.Reset(Application.persistentDataPath);
		g = Servisi().googleLeader;
		Assert.True(Gp.authenticated);
		g.IzlogujSe();
		Assert.False(Gp.authenticated || PlayerPrefs.HasKey("LogovanSaGoogle"));
	}

	[Fact]
	public void J30_PlayCounters()
	{
		string[] ime = { "TicTac", "Jump", "Spikes", "Flappy", "Food" };
		// At 48, the first round brings each counter to 49 with no unlock; the second reaches 50
		// and unlocks ids 1 to 5.
		foreach (var i in ime) PlayerPrefs.SetInt("broj" + i, 48);
		Servisi().googleLeader.LogujSe();
		AchCounter a = null;
		Player.Build(() => a = Napravi<AchCounter>("AchCounter"));
		Player.Frame();
		foreach (var i in ime) a.SendMessage("Povecaj" + i);
		Assert.Empty(Gp.Achievements);
		foreach (var i in ime) a.SendMessage("Povecaj" + i);
		Assert.Equal(Enumerable.Range(1, 5).Select(i => "ACHIEVEMENT_ID_" + i), Gp.Achievements.Keys.OrderBy(x => x));
		Assert.Equal(50, PlayerPrefs.GetInt("brojFood"));
		Gp.Achievements.Clear();
		a.test = true;
		a.SendMessage("PovecajJump");
		Assert.Equal(new[] { "ACHIEVEMENT_ID_2" }, Gp.Achievements.Keys);
	}

	[Fact]
	public void J31_Sounds()
	{
		ZvuciSve z = null;
		Player.Build(() =>
		{
			z = Napravi<ZvuciSve>("ZvuciSve");
			z.Zvuci = Enumerable.Range(0, 10).Select(i => Napravi<AudioSource>("Z" + i, z.transform)).ToArray();
			foreach (var s in z.Zvuci) s.clip = AudioClip.Create("k", 1000, 1, 1000, false);
		});
		// After ten frames only 3 and 8 play, and replaying 3 does not restart it. Playing 4 and
		// stopping loop 8 leave only 4.
		z.PustiLoop(8); z.PustiLoop(5); z.PustiZvuk(3);
		Player.Frames(10);
		z.PustiZvuk(3);
		Assert.Equal(new[] { 3, 8 }, Enumerable.Range(0, 10).Where(i => z.Zvuci[i].isPlaying));
		Assert.True(z.Zvuci[3].time > 0.15f);
		z.PustiZvuk(4); z.ZaustaviLoop(8);
		Assert.Equal(new[] { 4 }, Enumerable.Range(0, 10).Where(i => z.Zvuci[i].isPlaying));
		// Each clip is 1000 samples at 1000 Hz, one second, so after 1.1 s sound 4 has ended.
		Player.Run(1.1f);
		Assert.False(z.Zvuci[4].isPlaying);
	}
}
