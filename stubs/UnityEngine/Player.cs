// The host part of the engine stand-in: does what Unity's player would for the scripts. It resets
// the world, builds a scene, steps frames on virtual time, queues input, sends app pause, loads
// levels through registered builders, feeds the microphone and records the Android activity's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		/// <summary>Seconds a frame takes; a fixed step (Time.fixedDeltaTime) runs only once that much has passed.</summary>
		public static float FrameTime = 0.02f;
		internal static readonly List<GameObject> objekti = new List<GameObject>();
		internal static readonly List<Coroutine> korutine = new List<Coroutine>();
		class Poziv { public MonoBehaviour mb; public string ime; public float kada, ponovi; }
		static readonly List<Poziv> pozivi = new List<Poziv>();
		static readonly Dictionary<int, Action> nivoi = new Dictionary<int, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> metodi = new Dictionary<(Type, string), MethodInfo>();
		static Dictionary<FieldInfo, object> statika;
		static bool gradim;
		static int okvir;
		static float fiksno;
		internal static int? nivoZaUcitati;

		/// <summary>Each line the scripts logged (Debug.Log, errors and exceptions).</summary>
		public static readonly List<string> Log = new List<string>();
		/// <summary>Exceptions thrown by the scripts (Unity logs them and goes on).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		/// <summary>Each call made on the Android activity: method name and arguments.</summary>
		public static readonly List<(string Method, object[] Args)> ActivityCalls = new List<(string, object[])>();

		/// <summary>A new world: no objects, time 0, scripts' static fields as at first start, a fresh
		/// data folder (or the one given, kept across a restart).</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void Reset(string dataPath = null)
		{
			foreach (AssemblyName a in Assembly.GetCallingAssembly().GetReferencedAssemblies()) Assembly.Load(a);
			foreach (GameObject go in objekti) go.unisten = true;
			objekti.Clear(); korutine.Clear(); pozivi.Clear(); nivoi.Clear();
			Log.Clear(); Exceptions.Clear(); ActivityCalls.Clear();
			okvir = 0; fiksno = 0; FrameTime = 0.02f; nivoZaUcitati = null; gradim = false;
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Application.Reset();
			Microphone.Reset();
			Physics.Reset();
			RenderSettings.ambientLight = Color.white;
			Everyplay.Reset();
			Social.Active = null;
			VratiStatiku();
			Application.persistentDataPath = dataPath ?? Directory.CreateTempSubdirectory("unity").FullName;
			Directory.CreateDirectory(Application.persistentDataPath);
			PlayerPrefs.Load();
		}

		static void VratiStatiku()
		{
			if (statika == null)
			{
				statika = new Dictionary<FieldInfo, object>();
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] tipovi;
					try { tipovi = a.GetTypes(); } catch (ReflectionTypeLoadException) { continue; }
					if (!tipovi.Any(t => t.IsSubclassOf(typeof(MonoBehaviour)))) continue;
					foreach (Type t in tipovi)
						if (!t.IsGenericTypeDefinition)
							foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
								if (!f.IsInitOnly && !f.IsLiteral) statika[f] = Kopija(f.GetValue(null));
				}
			}
			else foreach (var s in statika) s.Key.SetValue(null, Kopija(s.Value));
		}
		static object Kopija(object o) { return o is Array a ? a.Clone() : o; }

		/// <summary>Builds a scene: objects made in it wake (Awake, OnEnable) only once all are made
		/// and their fields set, as a scene load does; what is awake already is left.</summary>
		public static void Build(Action scene)
		{
			gradim = true;
			try { scene(); }
			finally { gradim = false; }
			foreach (GameObject go in objekti.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.komponente.ToArray())
						if (!(c is MonoBehaviour mb && mb.probudjen)) Probudi(c);
		}

		/// <summary>Registers the builder of a level, run when the scripts load it.</summary>
		public static void OnLevel(int level, Action scene) { nivoi[level] = scene; }

		/// <summary>One frame: Start, fixed steps with physics, Update, Invoke, coroutines, LateUpdate,
		/// visibility, then a pending level load.</summary>
		public static void Frame()
		{
			okvir++;
			Time.Korak(FrameTime);
			Svima("Start", mb => !mb.startovan, mb => mb.startovan = true);
			fiksno += Time.deltaTime;
			while (fiksno >= Time.fixedDeltaTime - 1e-6f)
			{
				fiksno -= Time.fixedDeltaTime;
				Svima("FixedUpdate", mb => mb.startovan);
				Physics.Korak(Time.fixedDeltaTime);
			}
			Svima("Update", mb => mb.startovan);
			foreach (Poziv p in pozivi.ToArray())
				if (p.kada <= Time.time + 1e-5f && p.mb.gameObject.activeInHierarchy)
				{
					if (p.ponovi < 0) pozivi.Remove(p); else p.kada += Math.Max(p.ponovi, FrameTime);
					Pozovi(p.mb, p.ime, null);
				}
			foreach (Coroutine k in korutine.ToArray())
				if (!k.gotova && Spremna(k)) Napreduj(k);
			korutine.RemoveAll(k => k.gotova);
			Svima("LateUpdate", mb => mb.startovan);
			Renderer.ProveriVidljivost();
			Input.Ocisti();
			if (nivoZaUcitati.HasValue) Ucitaj(nivoZaUcitati.Value);
		}

		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }
		public static void Run(float seconds) { float kraj = Time.realtimeSinceStartup + seconds - 1e-4f; while (Time.realtimeSinceStartup < kraj) Frame(); }

		/// <summary>Runs frames until the condition holds, at most the given seconds; true if it held.</summary>
		public static bool RunUntil(Func<bool> condition, float seconds)
		{
			float kraj = Time.realtimeSinceStartup + seconds;
			while (!condition()) { if (Time.realtimeSinceStartup >= kraj) return false; Frame(); }
			return true;
		}

		// Input: each call is one frame with that input.
		public static void Press(float x, float y) { Input.Postavi(x, y, 1); Frame(); }
		public static void Drag(float x, float y) { Input.Postavi(x, y, 0); Frame(); }
		public static void Release(float x, float y) { Input.Postavi(x, y, 2); Frame(); }
		public static void Tap(float x, float y) { Press(x, y); Release(x, y); }
		public static void Key(KeyCode key) { Input.dole.Add(key); Frame(); Input.gore.Add(key); Frame(); }
		public static void Tilt(Vector3 acceleration) { Input.acceleration = acceleration; }

		/// <summary>Sends OnApplicationPause to every active script.</summary>
		public static void Pause(bool paused) { Svima("OnApplicationPause", mb => true, null, paused); }

		/// <summary>Samples the stand-in microphone device hears next (mono, at the rate it was started with).</summary>
		public static void MicSamples(float[] samples) { foreach (float s in samples) Microphone.ulaz.Enqueue(s); }
		/// <summary>A device without a microphone until the next reset.</summary>
		public static void NoMicrophone() { Microphone.nema = true; }

		/// <summary>The activity's answer: UnitySendMessage(object, method, text).</summary>
		public static void UnitySendMessage(string objectName, string method, string text)
		{
			GameObject go = GameObject.Find(objectName);
			if (go != null) go.SendMessage(method, text);
		}

		public static T Add<T>(string name, Transform parent = null) where T : Component, new()
		{
			GameObject go = new GameObject(name);
			if (parent != null) go.transform.parent = parent;
			return typeof(T) == typeof(Transform) ? go.transform as T : go.AddComponent<T>();
		}

		static void Ucitaj(int nivo)
		{
			nivoZaUcitati = null;
			foreach (GameObject go in objekti.ToArray())
				if (!go.transform.root.gameObject.cuvaj)
				{
					bool bio = go.activeInHierarchy;
					if (bio && go.transform.parent == null) { go.aktivan = false; Promena(go, true); go.aktivan = true; }
					objekti.Remove(go);
					go.unisten = true;
				}
			Application.loadedLevel = nivo;
			Application.loadedLevelName = "Level" + nivo;
			Svima("OnLevelWasLoaded", mb => true, null, nivo);
			if (nivoi.TryGetValue(nivo, out Action scena)) Build(scena);
		}

		static void Svima(string ime, Func<MonoBehaviour, bool> uslov, Action<MonoBehaviour> pre = null, object arg = null)
		{
			foreach (GameObject go in objekti.ToArray())
				foreach (Component c in go.komponente.ToArray())
					if (c is MonoBehaviour mb && mb.enabled && go.activeInHierarchy && uslov(mb))
					{
						pre?.Invoke(mb);
						Pozovi(mb, ime, arg);
					}
		}

		internal static void Promena(GameObject go, bool bio)
		{
			if (gradim) return;
			bool sada = go.activeInHierarchy;
			if (bio == sada) return;
			// Only the children active before the scripts ran: one they switch on has woken already.
			Transform[] deca = go.transform.deca.Where(t => t.gameObject.activeSelf).ToArray();
			if (sada) foreach (Component c in go.komponente.ToArray()) Probudi(c);
			else
				foreach (Component c in go.komponente.ToArray())
					if (c is MonoBehaviour mb)
					{
						foreach (Coroutine k in korutine) if (k.vlasnik == mb) k.gotova = true;
						if (mb.enabled && mb.probudjen) Pozovi(mb, "OnDisable", null);
					}
			foreach (Transform t in deca) Promena(t.gameObject, bio);
		}

		internal static void Probudi(Component c)
		{
			if (gradim || !(c is MonoBehaviour mb) || !mb.gameObject.activeInHierarchy) return;
			if (!mb.probudjen) { mb.probudjen = true; Pozovi(mb, "Awake", null); }
			if (mb.enabled && mb.gameObject.activeInHierarchy) Pozovi(mb, "OnEnable", null);
		}

		internal static MethodInfo Metod(Type t, string ime)
		{
			if (!metodi.TryGetValue((t, ime), out MethodInfo m))
			{
				for (Type b = t; m == null && b != null && b != typeof(MonoBehaviour); b = b.BaseType)
					m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == ime).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				metodi[(t, ime)] = m;
			}
			return m;
		}

		/// <summary>Calls a script's method by name, private ones too; a coroutine method is started.</summary>
		internal static bool Pozovi(MonoBehaviour mb, string ime, object arg)
		{
			MethodInfo m = Metod(mb.GetType(), ime);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
				if (r is IEnumerator e) Korutina(mb, e, ime);
			}
			catch (TargetInvocationException ex) { Izuzetak(ex.InnerException); }
			return true;
		}

		static void Izuzetak(Exception ex)
		{
			Exceptions.Add(ex);
			Debug.LogError(ex.ToString());
		}

		internal static void Zakazi(MonoBehaviour mb, string ime, float posle, float ponovi)
		{
			pozivi.Add(new Poziv { mb = mb, ime = ime, kada = Time.time + posle, ponovi = ponovi });
		}
		internal static void Otkazi(MonoBehaviour mb, string ime) { pozivi.RemoveAll(p => p.mb == mb && p.ime == ime); }

		internal static Coroutine Korutina(MonoBehaviour mb, IEnumerator e, string ime)
		{
			Coroutine k = new Coroutine { vlasnik = mb, ime = ime };
			k.stek.Push(e);
			korutine.Add(k);
			Napreduj(k);
			return k;
		}

		static bool Spremna(Coroutine k)
		{
			switch (k.ceka)
			{
				case float kada: return Time.time >= kada - 1e-5f;
				case WWW w: return w.isDone;
				case Coroutine c: return c.gotova;
				case int o: return okvir > o;
				default: return true;
			}
		}

		static void Napreduj(Coroutine k)
		{
			while (k.stek.Count > 0 && !k.gotova)
			{
				IEnumerator e = k.stek.Peek();
				bool dalje;
				try { dalje = e.MoveNext(); }
				catch (Exception ex) { Izuzetak(ex); k.gotova = true; return; }
				if (!dalje) { k.stek.Pop(); continue; }
				object c = e.Current;
				if (c is IEnumerator ugnjezdena) { k.stek.Push(ugnjezdena); continue; }
				k.ceka = c is WaitForSeconds w ? Time.time + w.sekunde : c is WWW || c is Coroutine ? c : okvir;
				return;
			}
			k.gotova = true;
		}
	}
}
