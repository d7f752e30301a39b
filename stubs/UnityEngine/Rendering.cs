// Stand-in for the Unity engine's cameras, renderers and animation (not rebuilt): nothing is drawn.
// The orthographic camera maps screen points to the world; renderers report leaving the view;
// Animator and Animation only keep what they were told; textures hand on to StbImageSharp.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	public static class RenderSettings
	{
		public static Color ambientLight = Color.white;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Player.objekti)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
				return null;
			}
		}
		/// <summary>Orthographic, looking along +z: x and y from the screen point, z the distance from the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// This is always an orthographic mapping that ignores the camera's rotation. Unity
			// uses whatever projection and orientation the camera has.
			Vector3 k = transform.position;
			return new Vector3(k.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
				k.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, k.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 k = transform.position;
			return new Vector3(((w.x - k.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
				((w.y - k.y) / (2 * orthographicSize) + 0.5f) * Screen.height, w.z - k.z);
		}
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward); }
		internal bool Vidi(Vector3 min, Vector3 max)
		{
			Vector3 k = transform.position;
			float w = orthographicSize * aspect, h = orthographicSize;
			return max.x >= k.x - w && min.x <= k.x + w && max.y >= k.y - h && min.y <= k.y + h;
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public enum TextureFormat { RGBA32 = 4, DXT5 = 12 }

	public class Texture2D : Texture
	{
		byte[] pikseli;
		public Texture2D(int width, int height) { Velicina(width, height); }
		/// <summary>
		/// The format and mipmap arguments are ignored, and pixels are always kept as four bytes
		/// each, unlike Unity.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		void Velicina(int w, int h) { width = w; height = h; pikseli = new byte[w * h * 4]; }
		public bool LoadImage(byte[] data)
		{
			try
			{
				ImageResult slika = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
				width = slika.Width; height = slika.Height; pikseli = slika.Data;
				return true;
			}
			catch (Exception) { Velicina(8, 8); return false; }
		}
		public byte[] EncodeToPNG()
		{
			using MemoryStream ms = new MemoryStream();
			new ImageWriter().WritePng(pikseli, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, ms);
			return ms.ToArray();
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		Material materijal;
		bool? vidljiv;
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
		public Material material { get { return materijal ??= new Material(); } set { materijal = value; } }

		/// <summary>A renderer's box is its object's position and scale; OnBecameInvisible when it leaves every camera.</summary>
		internal static void ProveriVidljivost()
		{
			List<Camera> kamere = new List<Camera>();
			foreach (GameObject go in Player.objekti)
				if (go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) kamere.Add(c);
			foreach (GameObject go in Player.objekti.ToArray())
				if (go.activeInHierarchy && go.GetComponent<Renderer>() is Renderer r && r.enabled)
				{
					Vector3 h = go.transform.lossyScale / 2, p = go.transform.position;
					h = new Vector3(Math.Abs(h.x), Math.Abs(h.y), 0);
					bool sada = kamere.Exists(c => c.Vidi(p - h, p + h));
					bool bio = r.vidljiv == true;
					r.vidljiv = sada;
					// Only leaving the view is reported. No OnBecameVisible is sent, which Unity
					// sends when a renderer comes into view.
					if (bio && !sada) go.SendMessage("OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
				}
		}
	}

	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Color color = Color.white; }
	public class LineRenderer : Renderer
	{
		/// <summary>
		/// This does nothing and no position is kept, unlike Unity, which stores the line's points.
		/// </summary>
		public void SetPosition(int index, Vector3 position) { }
	}

	public class Font : Object { }

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class ParticleSystem : Component
	{
		public int maxParticles = 1000;
		public int Emitted { get; private set; }
		public bool isPlaying { get; private set; }
		/// <summary>
		/// This only adds to the count. No particles exist, and maxParticles is not applied as a
		/// cap here.
		/// </summary>
		public void Emit(int count) { Emitted += count; }
		public void Play() { isPlaying = true; }
	}

	/// <summary>Keeps the parameters and triggers it was given; no state machine runs.</summary>
	public class Animator : Behaviour
	{
		public readonly Dictionary<string, object> Parameters = new Dictionary<string, object>();
		public readonly List<string> Triggers = new List<string>();
		static readonly Dictionary<int, string> imena = new Dictionary<int, string>();
		public float speed = 1f;
		/// <summary>
		/// string.GetHashCode can differ between runs of .NET, unlike Unity's fixed hash, so ids
		/// should not be stored. The id overloads look names up in imena, so an id that did not
		/// come from this method throws KeyNotFoundException.
		/// </summary>
		public static int StringToHash(string name) { int h = name.GetHashCode(); imena[h] = name; return h; }
		public void SetInteger(int id, int value) { SetInteger(imena[id], value); }
		public void SetFloat(int id, float value) { SetFloat(imena[id], value); }
		public int GetInteger(int id) { return Parameters.TryGetValue(imena[id], out object v) && v is int i ? i : 0; }
		public void SetBool(string name, bool value) { Parameters[name] = value; }
		public void SetInteger(string name, int value) { Parameters[name] = value; }
		public void SetFloat(string name, float value) { Parameters[name] = value; }
		public float GetFloat(string name) { return Parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		public void SetTrigger(string name) { Triggers.Add(name); }
	}

	public class AnimationState
	{
		public float speed = 1f;
		public float normalizedTime;
		public float time;
	}

	/// <summary>Keeps the clip played and each state's speed and time; nothing moves.</summary>
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> stanja = new Dictionary<string, AnimationState>();
		public string Playing { get; private set; }
		public AnimationState this[string name] { get { return stanja.TryGetValue(name, out AnimationState s) ? s : stanja[name] = new AnimationState(); } }
		public bool Play() { return Play("default"); }
		public bool Play(string animation) { Playing = animation; return true; }
	}
}
