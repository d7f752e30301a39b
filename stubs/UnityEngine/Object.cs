// Stand-in for the Unity engine (not rebuilt): objects, components, hierarchy, lifecycle and
// messages, with only the members the scripts and the host part (Player) call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string ime = "";
		public virtual string name { get { return ime; } set { ime = value; } }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.cuvaj = true;
		}
		/// <summary>
		/// The name is followed by the short type name, such as "Cube (GameObject)", while Unity
		/// gives the type with its namespace, as in "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> komponente = new List<Component>();
		internal bool cuvaj, unisten, aktivan = true;
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { go = this };
			komponente.Add(transform);
			Player.objekti.Add(this);
		}

		public bool activeSelf { get { return aktivan; } }
		public bool activeInHierarchy
		{
			get { return !unisten && aktivan && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (aktivan == value) return;
			bool bio = activeInHierarchy;
			aktivan = value;
			Player.Promena(this, bio);
		}

		/// <summary>
		/// Names are compared whole, so a path such as "Parent/Child" finds nothing in this stub,
		/// while Unity follows such a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Player.objekti.ToArray())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.go = this;
			komponente.Add(c);
			// Awake and OnEnable run here at once only outside Player.Build. During a build,
			// Probudi returns early and they wait until the whole scene is made. Unity calls Awake
			// inside AddComponent even while a scene loads.
			if (activeInHierarchy) Player.Probudi(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in komponente)
				if (c is T t) return t;
			return null;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool primljeno = false;
			if (activeInHierarchy)
				foreach (Component c in komponente.ToArray())
					if (c is MonoBehaviour mb && Player.Pozovi(mb, methodName, value)) primljeno = true;
			if (!primljeno && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, null, options); }
	}

	public class Behaviour : Component
	{
		bool ukljucen = true;
		public bool enabled
		{
			get { return ukljucen; }
			set
			{
				if (ukljucen == value) return;
				ukljucen = value;
				if (gameObject != null && gameObject.activeInHierarchy && this is MonoBehaviour mb)
				{
					if (value) Player.Probudi(mb); else Player.Pozovi(mb, "OnDisable", null);
				}
			}
		}
	}

	public class Coroutine
	{
		internal readonly Stack<IEnumerator> stek = new Stack<IEnumerator>();
		internal MonoBehaviour vlasnik;
		internal string ime;
		internal object ceka;
		internal bool gotova;
	}

	public sealed class WaitForSeconds
	{
		internal float sekunde;
		public WaitForSeconds(float seconds) { sekunde = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool probudjen, startovan;

		public Coroutine StartCoroutine(IEnumerator routine) { return Player.Korutina(this, routine, null); }
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Player.Metod(GetType(), methodName);
			object r = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
			return Player.Korutina(this, (IEnumerator)r, methodName);
		}
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine k in Player.korutine)
				if (k.vlasnik == this && k.ime == methodName) k.gotova = true;
		}
		public void Invoke(string methodName, float time) { Player.Zakazi(this, methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Player.Zakazi(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { Player.Otkazi(this, methodName); }
	}

	public class Transform : Component
	{
		Transform roditelj;
		internal readonly List<Transform> deca = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return roditelj; }
			set
			{
				Vector3 p = position; Quaternion r = rotation;
				bool bio = gameObject.activeInHierarchy;
				roditelj?.deca.Remove(this);
				roditelj = value;
				roditelj?.deca.Add(this);
				position = p; rotation = r;
				Player.Promena(gameObject, bio);
			}
		}
		public Transform root { get { return roditelj == null ? this : roditelj.root; } }
		public int childCount { get { return deca.Count; } }
		public Transform GetChild(int index) { return deca[index]; }

		public Vector3 lossyScale { get { return roditelj == null ? localScale : Vector3.Scale(roditelj.lossyScale, localScale); } }
		public Quaternion rotation
		{
			get { return roditelj == null ? localRotation : roditelj.rotation * localRotation; }
			set { localRotation = roditelj == null ? value : Quaternion.Inverse(roditelj.rotation) * value; }
		}
		public Vector3 position
		{
			get { return roditelj == null ? localPosition : roditelj.TransformPoint(localPosition); }
			set { localPosition = roditelj == null ? value : roditelj.InverseTransformPoint(value); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}
		public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}
}
