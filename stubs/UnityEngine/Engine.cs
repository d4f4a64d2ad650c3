// Stand-in for the Unity engine, which no registry serves: what the project calls. Loop is no Unity API: it resets the
// world and runs frames of a fixed step.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace UnityEngine;

public static class Loop {
	public const float step = 0.05f;

	public static void Reset() {
		foreach (var g in GameObject.all.ToArray()) Object.Kill(g);
		Object.pending.Clear();
		MonoBehaviour.routines.Clear();
		PlayerPrefs.prefs.Clear();
		Time.time = 0;
	}

	public static void Run(float seconds) {
		for (var n = Math.Max(1, (int)Math.Round(seconds / step)); n > 0; n--) {
			Time.deltaTime = step;
			Time.time += step;
			foreach (var b in GameObject.all.ToArray().SelectMany(g => g.components.OfType<Behaviour>().ToArray()))
				if (b.enabled && b.gameObject.activeInHierarchy) {
					if (!b.started) { b.started = true; b.Call("Start"); }
					b.Call("Update");
				}
			var due = MonoBehaviour.routines;
			MonoBehaviour.routines = new();
			foreach (var r in due.Where(r => r.b && r.b.gameObject.activeInHierarchy))
				if (Time.time >= r.at) r.b.StartCoroutine(r.e); else MonoBehaviour.routines.Add(r);
			foreach (var p in Object.pending.ToArray())
				if (p.at <= Time.time) { Object.pending.Remove(p); Object.Kill(p.o); }
		}
	}
}

public static class Time { public static float time, deltaTime; }

public static class Random {
	static readonly System.Random random = new();
	public static int Range(int min, int max) => random.Next(min, max);
	public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class PlayerPrefs {
	internal static Dictionary<string, int> prefs = new();
	public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) ? v : defaultValue;
	public static void SetInt(string key, int value) => prefs[key] = value;
}

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public static class Application {
	public static event Action quitting;
	/// <summary>
	/// Only raises quitting; the process keeps running, whereas a Unity player shuts down.
	/// </summary>
	public static void Quit() => quitting?.Invoke();
	/// <summary>
	/// Only prints the link, where Unity opens it.
	/// </summary>
	public static void OpenURL(string url) => Debug.Log("[open] " + url);
}

/// <summary>
/// Drops both arguments, where Unity's Vector2 keeps x and y.
/// </summary>
public struct Vector2 { public Vector2(float x, float y) { } }

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new();
	public static Vector3 one => new(1, 1, 1);
	public static Vector3 forward => new(0, 0, 1);
	public static Vector3 right => new(1, 0, 0);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	public static float Distance(Vector3 a, Vector3 b) { var d = a - b; return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }

	public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
		var d = Distance(current, target);
		return d <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / d);
	}
}

public struct Quaternion { }

public struct Rect {
	public float width, height;
	/// <summary>
	/// Keeps only width and height, where Unity's Rect also keeps x and y.
	/// </summary>
	public Rect(float x, float y, float width, float height) { this.width = width; this.height = height; }
}

public class Sprite : Object {
	public Texture2D texture;
	public Rect rect;
	public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new() { texture = texture, rect = rect };
}

public class Texture2D : Object {
	public int width, height;
	public Texture2D(int width, int height) { this.width = width; this.height = height; }

	/// <summary>
	/// Reads only a PNG's width and height from its header, decoding no pixels, where Unity decodes
	/// the whole image.
	/// </summary>
	public bool LoadImage(byte[] data) {
		if (data.Length < 24 || Encoding.ASCII.GetString(data, 1, 3) != "PNG") return false;
		width = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(16));
		height = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(20));
		return true;
	}
}

public class WWWForm {
	internal Dictionary<string, string> fields = new();
	public void AddField(string fieldName, string value) => fields[fieldName] = value;
}

// Done at once; the CROSSPROMO_SERVER setting (default http://127.0.0.1:8765) stands for https://crosspromo.example.
public class WWW {
	public string text, error;
	public byte[] bytes;

	/// <summary>
	/// Fetches synchronously inside the constructor, where Unity's WWW downloads in the background.
	/// </summary>
	public WWW(string url, WWWForm form = null) {
		url = url.Replace("https://crosspromo.example", Environment.GetEnvironmentVariable("CROSSPROMO_SERVER") ?? "http://127.0.0.1:8765");
		try {
			using var client = new HttpClient();
			var response = (form == null ? client.GetAsync(url) : client.PostAsync(url, new FormUrlEncodedContent(form.fields))).Result;
			bytes = response.EnsureSuccessStatusCode().Content.ReadAsByteArrayAsync().Result;
			text = Encoding.UTF8.GetString(bytes);
		}
		catch (Exception e) { error = e.GetBaseException().Message; }
	}
}
