/*
 * Tests the pig's listen-and-repeat cycle, the microphone permission screen and the Arabic text
 * components, by feeding microphone samples, keys and taps through Player. It then watches
 * animator values, audio sources, the microphone state and the loaded level. Zvuci is public and
 * static because JezikTests also uses it for the 26 sounds.
 */
using System;
using UnityEngine;
using Xunit;

public class MikrofonTests : Scena
{
	public static ZvuciSve Zvuci()
	{
		ZvuciSve z = Napravi<ZvuciSve>("ZvuciSve");
		z.Zvuci = new AudioSource[26];
		for (int i = 0; i < 26; i++)
			(z.Zvuci[i] = z.gameObject.AddComponent<AudioSource>()).clip = AudioClip.Create("z", 44100, 1, 44100, false);
		return z;
	}

	[Fact]
	public void J14_Talking()
	{
		ZvuciSve z = Zvuci();
		Animator a = null; GameObject sl = null;
		Player.Build(() =>
		{
			KontrolaSvinje k = Napravi<KontrolaSvinje>("Svinja");
			SlushanjeISmaranje s = Napravi<SlushanjeISmaranje>("Slushanje");
			a = s.SvinjaAnimator = k.SvinjaAnim = k.gameObject.AddComponent<Animator>();
			sl = k.SlushanjeObjekat = s.gameObject;
			s.MikrofonSkripta = sl.AddComponent<MicControlC>();
			sl.AddComponent<AudioSource>();
			s.Udaranje = k.gameObject;
			s.SpavanjeZ = Napravi<Transform>("Z").gameObject;
			sl.SetActive(false);
		});
		int h = Animator.StringToHash("PraseAnimacija");
		float[] glas = new float[22050];
		// A sine stepping 0.02 rad per sample, which gives a period of about 314 samples; this is
		// fed to the microphone as a voice.
		for (int i = 0; i < glas.Length; i++) glas[i] = (float)Math.Sin(i * 0.02);
		Player.MicSamples(glas);
		Assert.True(Player.RunUntil(() => sl.activeSelf, 3f));
		Assert.True(Microphone.IsRecording(null));
		// Listening reaches 22 within 0.1 s of opening, then 23 within 2 s, when the microphone
		// stops and the replay starts.
		Assert.True(Player.RunUntil(() => a.GetInteger(h) == 22, 0.1f));
		Assert.True(Player.RunUntil(() => a.GetInteger(h) == 23, 2f));
		AudioSource izvor = sl.GetComponent<AudioSource>();
		Assert.False(Microphone.IsRecording(null));
		// The replay is pitched up, and the recorded clip lasts 0.9 to 1.2 s.
		Assert.True(izvor.isPlaying && izvor.pitch > 1);
		Assert.InRange(izvor.clip.length, 0.9f, 1.2f);
		Player.Frames(10);
		// The talking float is positive while the replay plays and drops back to 0 once listening
		// closes.
		Assert.True(a.GetFloat("PricanjeFloat") > 0);
		Assert.True(Player.RunUntil(() => !sl.activeSelf, 0.5f));
		Assert.Equal(0f, a.GetFloat("PricanjeFloat"));
		// KontrolaSvinje brings listening back; silence: boredom on the third time only.
		for (int r = 1; r <= 3; r++)
		{
			Assert.True(Player.RunUntil(() => sl.activeSelf, 2f));
			Assert.Equal(r == 3, Player.RunUntil(() => a.GetInteger(h) == 21, 3.5f));
		}
		// Sound 11 is playing after the third silent round.
		Assert.True(z.Zvuci[11].isPlaying);
		Assert.True(Player.RunUntil(() => sl.activeSelf, 3f));
		Player.Pause(true);
		// A pause closes listening and stops the microphone.
		Assert.False(sl.activeSelf || Microphone.IsRecording(null));
		Assert.Empty(Player.Exceptions);
	}

	[Fact]
	public void J05_MicPermission()
	{
		foreach (bool tap in new[] { true, false })
		{
			Player.Reset();
			Camera c = Kamera();
			AudioSource izvor = Napravi<MicEkran>("MicEkran").gameObject.AddComponent<AudioSource>();
			GameObject ok = Dugme("OKDugme", 0, -2);
			if (tap)
			{
				Vector3 p = c.WorldToScreenPoint(ok.transform.position);
				Player.Press(p.x, p.y);
				// Releasing off the OK button (y 10) does nothing; only a real click loads the
				// clip.
				Player.Release(p.x, 10);
				Assert.Null(izvor.clip);
				Klik(c, ok);
			}
			else Player.Key(KeyCode.Escape);
			// Both the tap and Escape load the microphone clip, leave the microphone off and move
			// to level 2.
			Assert.Equal("Microphone", izvor.clip.name);
			Assert.False(Microphone.IsRecording(null));
			Assert.Equal(2, Application.loadedLevel);
		}
		Player.Reset(); Player.NoMicrophone();	// no microphone: on to the next level all the same
		Napravi<MicEkran>("MicEkran");
		Player.Key(KeyCode.Escape);
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void J45_ArabicFixers()
	{
		TextMesh tm = null; GUIText gt = null;
		Player.Build(() =>
		{
			Fix3dTextCS f = Napravi<Fix3dTextCS>("F");
			tm = f.gameObject.AddComponent<TextMesh>();
			f.text = "\u0643\u064E\u062A\u0627\u0628 3"; // kaf+fatha teh alef beh: tashkeel dropped, digit Arabic-Indic
			f.tashkeel = false;
			FixGUITextCS g = Napravi<FixGUITextCS>("G");
			gt = g.gameObject.AddComponent<GUIText>();
			g.text = "\u0634\u0645\u064F\u0633 12"; // sheen meem+damma seen: damma kept, digits as they are
			g.hinduNumbers = false;
		});
		Player.Frame();
		// The digit becomes Arabic-Indic and the fatha is dropped, in left-to-right drawing order.
		Assert.Equal("\u0663 \uFE8F\uFE8E\uFE98\uFEDB", tm.text);
		// The damma is kept and the digits 12 stay as they are.
		Assert.Equal("12 \uFEB2\uFEE4\u064F\uFEB7", gt.text);
	}
}
