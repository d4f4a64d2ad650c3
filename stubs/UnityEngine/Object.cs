// Stand-in for the Unity engine, which no registry serves: what the project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
	internal const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	[NonSerialized] internal bool destroyed;
	internal static List<(Object o, float at)> pending = new();
	public virtual string name { get; set; }

	public static implicit operator bool(Object o) => o is not null && !o.destroyed;
	public static bool operator ==(Object a, Object b) => a ? (object)a == b : !b;
	public static bool operator !=(Object a, Object b) => !(a == b);
	public static void Destroy(Object obj, float t = 0) => pending.Add((obj, Time.time + t));
	public static T[] FindObjectsOfType<T>() where T : Object => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

	public static T Instantiate<T>(T original) where T : Object => Instantiate(original, Root(original).transform.position, new());

	public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
		var map = new Dictionary<Object, Object>();
		var root = Copy(Root(original), map, null);
		// Copies every instance field not marked NonSerialized, private ones too, and shares other
		// references such as lists with the original, where Unity copies only serialized fields
		// and gives lists and serializable classes their own copies.
		foreach (var (o, c) in map)
			for (var t = o.GetType(); o is Component && t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
					if (!f.IsDefined(typeof(NonSerializedAttribute)))
						f.SetValue(c, f.GetValue(o) is Object v && map.TryGetValue(v, out var m) ? m : f.GetValue(o));
		root.transform.position = position;
		// Always activates the copy, where Unity keeps the original's activeSelf, so copying an
		// inactive template here yields an active object.
		root.SetActive(true);
		return (T)map[original];
	}

	static GameObject Root(Object o) => o as GameObject ?? ((Component)o).gameObject;

	static GameObject Copy(GameObject g, Dictionary<Object, Object> map, Transform parent) {
		// Keeps the original's name, where Unity appends (Clone).
		var n = new GameObject(g.name) { activeSelf = false };
		map[g] = n;
		foreach (var c in g.components)
			map[c] = c.GetType() == typeof(Transform) ? n.transform : n.AddComponent(c.GetType());
		n.transform.SetParent(parent);
		foreach (var t in g.transform.children)
			Copy(t.gameObject, map, n.transform).activeSelf = t.gameObject.activeSelf;
		return n;
	}

	internal static void Kill(Object o) {
		if (!o) return;
		if (o is GameObject g) {
			foreach (var t in g.transform.children.ToArray()) Kill(t.gameObject);
			foreach (var c in g.components.ToArray()) Kill(c);
			g.transform.SetParent(null);
			GameObject.all.Remove(g);
		}
		if (o is Behaviour b && b.awoken) {
			if (b.enabled && b.gameObject.activeInHierarchy) b.Call("OnDisable");
			b.Call("OnDestroy");
		}
		if (o is Component k) k.gameObject.components.Remove(k);
		o.destroyed = true;
	}
}

public class GameObject : Object {
	internal static List<GameObject> all = new();
	internal List<Component> components = new();
	public Transform transform;
	public bool activeSelf { get; internal set; } = true;
	public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

	public GameObject(string name) {
		this.name = name;
		all.Add(this);
		AddComponent<Transform>();
	}

	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
	public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

	public Component AddComponent(Type type) {
		var c = (Component)Activator.CreateInstance(type);
		c.gameObject = this;
		if (c is Transform t) { components.Remove(transform); transform = t; }
		components.Add(c);
		if (c is Behaviour b && activeInHierarchy) b.Wake();
		return c;
	}

	public void SetActive(bool value) {
		var was = activeInHierarchy;
		activeSelf = value;
		if (was != activeInHierarchy) Switch(!was);
	}

	void Switch(bool on) {
		foreach (var b in components.OfType<Behaviour>().ToArray())
			if (on) b.Wake(); else if (b.enabled && b.awoken) b.Call("OnDisable");
		foreach (var t in transform.children.ToArray())
			if (t.gameObject.activeSelf && activeInHierarchy == on) t.gameObject.Switch(on);
	}
}

public class Component : Object {
	[NonSerialized] public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public override string name { get => gameObject.name; set => gameObject.name = value; }
	public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
	public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? (transform.parent ? transform.parent.GetComponentInParent<T>() : null);
}

public class Transform : Component {
	public Vector3 position, localScale = Vector3.one;
	[NonSerialized] public Transform parent;
	[NonSerialized] internal List<Transform> children = new();

	public void SetParent(Transform p) {
		parent?.children.Remove(this);
		parent = p;
		p?.children.Add(this);
	}
}

public class RectTransform : Transform { }

public class Behaviour : Component {
	bool isEnabled = true;
	[NonSerialized] internal bool awoken, started;

	public bool enabled {
		get => isEnabled;
		set {
			var change = isEnabled != value && awoken && gameObject.activeInHierarchy;
			isEnabled = value;
			if (change) Call(value ? "OnEnable" : "OnDisable");
		}
	}

	internal void Call(string method) => GetType().GetMethod(method, Fields)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);

	internal void Wake() {
		if (!awoken) { awoken = true; Call("Awake"); }
		if (enabled && gameObject.activeInHierarchy) Call("OnEnable");
	}
}

public class MonoBehaviour : Behaviour {
	internal static List<(MonoBehaviour b, IEnumerator e, float at)> routines = new();

	public void StartCoroutine(IEnumerator routine) {
		// Any yield other than WaitForSeconds resumes the next frame, so a yielded nested routine
		// is not waited on as Unity would.
		if (routine.MoveNext())
			routines.Add((this, routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 1e-4f)));
	}

	public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Repeat(methodName, time, repeatRate));

	IEnumerator Repeat(string methodName, float time, float repeatRate) {
		for (var wait = time; ; wait = repeatRate) {
			yield return new WaitForSeconds(wait);
			Call(methodName);
		}
	}

	public static void print(object message) => Debug.Log(message);
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class HideInInspector : Attribute { }
