// Stand-in for the Unity engine (not available here): Object, GameObject, Component, MonoBehaviour and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal int id = ++lastId;
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get => objectName; set => objectName = value; }
		/// <summary>
		/// Gives the bare name only, while Unity's ToString also appends the object's type in
		/// brackets.
		/// </summary>
		public override string ToString() => name;
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		internal Object Copy() { var o = (Object)MemberwiseClone(); o.id = ++lastId; o.destroyed = false; return o; }

		// Unity's rule: a destroyed Object equals null.
		static bool IsNull(Object o) => o is null || o.destroyed;
		public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static Object Instantiate(Object original) => EngineHost.Clone(original, null, Quaternion.identity);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => EngineHost.Clone(original, position, rotation);
		public static void Destroy(Object obj) => EngineHost.QueueDestroy(obj, 0);
		public static void Destroy(Object obj, float t) => EngineHost.QueueDestroy(obj, t);
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; !(t is null); t = t.parentT)
				foreach (var c in t.go.comps) if (c is T found) return found;
			return default;
		}
	}

	public class Behaviour : Component
	{
		internal bool on = true, awoken, started, enableSent;
		public bool enabled
		{
			get => on;
			set
			{
				if (on == value) return;
				on = value;
				if (!value) EngineHost.SendDisable(this);
				else if (awoken && !destroyed && EngineHost.Live(go)) EngineHost.SendEnable(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(string methodName) => EngineHost.StartRoutine(this, methodName, null);
		public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartRoutine(this, null, routine);
		public void StopCoroutine(string methodName) => EngineHost.StopRoutines(this, methodName);
		public void Invoke(string methodName, float time) => EngineHost.AddTimer(this, methodName, time);
		public static void print(object message) => Debug.Log(message);
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class Coroutine : YieldInstruction { internal Coroutine() { } }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// Only the one-type form exists here. Unity's attribute also has two- and three-type
		/// constructors filling m_Type1 and m_Type2.
		/// </summary>
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal Transform tr;
		internal bool prefab, self = true;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			tr = new Transform { go = this };
			comps.Add(tr);
			if (inScene) EngineHost.objects.Add(this);
		}

		public Transform transform => tr;
		public bool activeSelf => self;
		public bool activeInHierarchy => self && (tr.parentT is null || tr.parentT.go.activeInHierarchy);
		public void SetActive(bool value)
		{
			if (self == value) return;
			bool was = activeInHierarchy;
			self = value;
			if (was != activeInHierarchy) EngineHost.ActiveChanged(this, !was);
		}

		public T GetComponent<T>() { foreach (var c in comps) if (c is T t) return t; return default; }
		public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
		// Self and descendants, active objects only (Unity's default).
		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			if (activeInHierarchy) Collect(found);
			return found.ToArray();
		}
		void Collect<T>(List<T> found)
		{
			found.AddRange(comps.OfType<T>());
			foreach (var child in tr.children) if (child.go.self) child.go.Collect(found);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!comps.Any(req.m_Type0.IsInstanceOfType)) AddComponent(req.m_Type0);
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (!type.IsInstanceOfType(tr)) ReplaceTransform((Transform)Activator.CreateInstance(type, true));
				return tr;
			}
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			if (c is MonoBehaviour) EngineHost.SerializedDefaults(c);
			comps.Add(c);
			if (c is Behaviour b && EngineHost.Live(this)) EngineHost.Awaken(b);
			return c;
		}

		internal void ReplaceTransform(Transform t)
		{
			t.go = this; t.lp = tr.lp; t.lr = tr.lr; t.ls = tr.ls;
			t.parentT = tr.parentT; t.children = tr.children;
			if (!(t.parentT is null)) t.parentT.children[t.parentT.children.IndexOf(tr)] = t;
			foreach (var child in t.children) child.parentT = t;
			comps[comps.IndexOf(tr)] = t;
			tr.destroyed = true;
			tr = t;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value.Norm(); }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
		public Vector3 position
		{
			get => parentT is null ? lp : parentT.TransformPoint(lp);
			set => lp = parentT is null ? value : parentT.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentT is null ? lr : (parentT.rotation * lr).Norm();
			set => lr = parentT is null ? value.Norm() : (Quaternion.Inverse(parentT.rotation) * value.Norm()).Norm();
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => parentT is null ? ls : Vector3.Scale(parentT.lossyScale, ls);
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value, Vector3.up); }
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;
		public Matrix4x4 localToWorldMatrix => parentT is null ? Matrix4x4.TRS(lp, lr, ls) : parentT.localToWorldMatrix * Matrix4x4.TRS(lp, lr, ls);
		public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;
		public Vector3 TransformPoint(Vector3 p)
		{
			p = lr * Vector3.Scale(ls, p) + lp;
			return parentT is null ? p : parentT.TransformPoint(p);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (!(parentT is null)) p = parentT.InverseTransformPoint(p);
			return Vector3.Scale(Inv(ls), Quaternion.Inverse(lr) * (p - lp));
		}
		static Vector3 Inv(Vector3 s) => new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z);

		public Transform parent { get => parentT; set => SetParent(value, true); }
		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			if (p == null) p = null;
			if (ReferenceEquals(p, parentT)) return;
			for (var a = p; !(a is null); a = a.parentT) if (ReferenceEquals(a, this)) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			bool was = go.activeInHierarchy;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				ls = p is null ? ws : Vector3.Scale(ws, Inv(p.lossyScale));
			}
			if (was != go.activeInHierarchy) EngineHost.ActiveChanged(go, !was);
		}
		public Transform root { get { var t = this; while (!(t.parentT is null)) t = t.parentT; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (var part in n.Split('/'))
				if ((t = t.children.FirstOrDefault(c => c.name == part)) is null) return null;
			return t;
		}
		public Transform FindChild(string n) => Find(n);
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
		public void Translate(Vector3 translation) => position += rotation * translation;
		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// A plain stored value that never moves the transform, unlike Unity's, which sets the
		/// object's position from its anchors.
		/// </summary>
		public Vector3 anchoredPosition3D { get; set; }
	}
}
