using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Shared scene building: the world is reset for each test; objects are made and wired as a scene would.</summary>
public abstract class Scena
{
	protected Scena() { Player.Reset(); UnityEngine.Random.Generator = new System.Random(7); }

	/// <summary>A new object with the given component (Transform for a bare one), under an optional parent.</summary>
	protected static T Napravi<T>(string ime, Transform roditelj = null) where T : Component, new() { return Player.Add<T>(ime, roditelj); }

	/// <summary>A button: an object with a box collider of the given size at a world point.</summary>
	protected static GameObject Dugme(string ime, float x, float y, float velicina = 1f, Transform roditelj = null)
	{
		BoxCollider b = Napravi<BoxCollider>(ime, roditelj);
		b.transform.position = new Vector3(x, y, 0);
		b.size = new Vector3(velicina, velicina, 1);
		return b.gameObject;
	}

	/// <summary>An orthographic camera at the origin, tagged MainCamera when asked.</summary>
	protected static Camera Kamera(string ime = "Main Camera", bool glavna = true)
	{
		Camera c = Napravi<Camera>(ime);
		c.transform.position = new Vector3(0, 0, -10);
		if (glavna) c.gameObject.tag = "MainCamera";
		return c;
	}

	/// <summary>Taps the screen point over a world position, seen from the camera.</summary>
	protected static void Klik(Camera kamera, Vector3 svet)
	{
		Vector3 s = kamera.WorldToScreenPoint(svet);
		Player.Tap(s.x, s.y);
	}
	protected static void Klik(Camera kamera, GameObject dugme) { Klik(kamera, dugme.transform.position); }

	protected static bool Pozvano(string metod) { return Player.ActivityCalls.Any(c => c.Method == metod); }
}
