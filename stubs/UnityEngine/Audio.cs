// Stand-in for the Unity engine's audio (not rebuilt): clips hold samples, sources play on real
// (virtual) time, one microphone device records what the host part gives it, and the listener's
// spectrum is taken from what is playing now.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FFTWindow { BlackmanHarris = 5 }

	public class AudioClip : Object
	{
		internal float[] podaci;
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public int samples { get { return podaci.Length / channels; } }
		public float length { get { return (float)samples / frequency; } }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, channels = channels, frequency = frequency, podaci = new float[lengthSamples * channels] };
		}
		public bool GetData(float[] data, int offsetSamples)
		{
			if (this == Microphone.klip) Microphone.Osvezi();
			for (int i = 0; i < data.Length; i++) data[i] = podaci[(offsetSamples * channels + i) % podaci.Length];
			return true;
		}
		public bool SetData(float[] data, int offsetSamples)
		{
			for (int i = 0; i < data.Length; i++) podaci[(offsetSamples * channels + i) % podaci.Length] = data[i];
			return true;
		}
	}

	public class AudioSource : Behaviour
	{
		float pocetak = -1;
		public AudioClip clip;
		public float pitch = 1f;
		public bool loop;
		/// <summary>Seconds of the clip played so far.</summary>
		public float time { get { return isPlaying ? (Time.realtimeSinceStartup - pocetak) * pitch % Math.Max(clip.length, 1e-6f) : 0f; } }
		public bool isPlaying
		{
			get { return pocetak >= 0 && clip != null && gameObject.activeInHierarchy && (loop || (Time.realtimeSinceStartup - pocetak) * pitch < clip.length); }
		}
		public void Play() { pocetak = Time.realtimeSinceStartup; }
		public void Stop() { pocetak = -1; }
		/// <summary>The sample playing now (mono mix of the clip's channels).</summary>
		internal float Uzorak(int unazad)
		{
			int n = (int)(time * clip.frequency) - unazad;
			if (n < 0) return 0f;
			float s = 0;
			for (int c = 0; c < clip.channels; c++) s += clip.podaci[(n * clip.channels + c) % clip.podaci.Length];
			return s / clip.channels;
		}
	}

	public static class AudioListener
	{
		/// <summary>Magnitude spectrum (Blackman-Harris window) of the last 2n samples of everything playing.</summary>
		public static void GetSpectrumData(float[] samples, int channel, FFTWindow window)
		{
			// This stub ignores the channel and window arguments: it always applies
			// Blackman-Harris and mixes every playing source down to mono. Unity uses both
			// arguments. It also skips the length check, whereas Unity requires the array length
			// to be a power of two from 64 to 8192.
			int n = samples.Length * 2;
			double[] re = new double[n], im = new double[n];
			foreach (GameObject go in Player.objekti)
				foreach (Component c in go.komponente)
					if (c is AudioSource a && a.isPlaying)
						for (int i = 0; i < n; i++) re[i] += a.Uzorak(n - 1 - i);
			for (int i = 0; i < n; i++)
			{
				double x = 2 * Math.PI * i / (n - 1);
				re[i] *= 0.35875 - 0.48829 * Math.Cos(x) + 0.14128 * Math.Cos(2 * x) - 0.01168 * Math.Cos(3 * x);
			}
			Fft(re, im);
			for (int i = 0; i < samples.Length; i++) samples[i] = (float)(Math.Sqrt(re[i] * re[i] + im[i] * im[i]) * 2 / n);
		}

		static void Fft(double[] re, double[] im)
		{
			int n = re.Length;
			for (int i = 1, j = 0; i < n; i++)
			{
				int bit = n >> 1;
				for (; (j & bit) != 0; bit >>= 1) j ^= bit;
				j ^= bit;
				if (i < j) { (re[i], re[j]) = (re[j], re[i]); (im[i], im[j]) = (im[j], im[i]); }
			}
			for (int len = 2; len <= n; len <<= 1)
			{
				double ug = -2 * Math.PI / len;
				for (int i = 0; i < n; i += len)
					for (int k = 0; k < len / 2; k++)
					{
						double wr = Math.Cos(ug * k), wi = Math.Sin(ug * k);
						int a = i + k, b = a + len / 2;
						double tr = re[b] * wr - im[b] * wi, ti = re[b] * wi + im[b] * wr;
						re[b] = re[a] - tr; im[b] = im[a] - ti; re[a] += tr; im[a] += ti;
					}
			}
		}
	}

	/// <summary>One stand-in device; its clip fills as time passes from the samples the host part gave (silence when none).</summary>
	public static class Microphone
	{
		internal static readonly Queue<float> ulaz = new Queue<float>();
		internal static AudioClip klip;
		static bool snima, petlja;
		internal static bool nema;
		static float pocetak;
		static int upisano;
		public static string[] devices { get { return nema ? new string[0] : new[] { "Stand-in microphone" }; } }
		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			klip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false);
			snima = true; petlja = loop; pocetak = Time.realtimeSinceStartup; upisano = 0;
			return klip;
		}
		public static void End(string deviceName) { Osvezi(); snima = false; }
		public static bool IsRecording(string deviceName) { Osvezi(); return snima; }
		public static int GetPosition(string deviceName) { Osvezi(); return klip == null ? 0 : upisano % klip.podaci.Length; }
		internal static void Osvezi()
		{
			if (!snima) return;
			int cilj = (int)((Time.realtimeSinceStartup - pocetak) * klip.frequency);
			for (; upisano < cilj; upisano++)
			{
				if (!petlja && upisano >= klip.podaci.Length) { snima = false; return; }
				klip.podaci[upisano % klip.podaci.Length] = ulaz.Count > 0 ? ulaz.Dequeue() : 0f;
			}
		}
		internal static void Reset() { ulaz.Clear(); klip = null; snima = nema = false; }
	}
}
