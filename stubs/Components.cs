// Stand-in for the Unity engine (not available here): built-in components (colliders, meshes, camera, animator, audio) and raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// An axis-aligned box at transform.position, half-extents size * |lossyScale| / 2.
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Vector3 size = Vector3.one;
		/// <summary>
		/// Rotation is ignored and every collider is this box, while Unity's colliders turn with
		/// the transform and keep their own shape.
		/// </summary>
		internal (Vector3 c, Vector3 h) Box()
		{
			Vector3 s = transform.lossyScale;
			return (transform.position, Vector3.Scale(size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))) / 2);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		public Material sharedMaterial { get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null; set => sharedMaterials = new[] { value }; }
		/// <summary>
		/// material is the shared material itself, while Unity's Renderer.material makes a
		/// per-renderer copy on first access.
		/// </summary>
		public Material material { get => sharedMaterial; set => sharedMaterial = value; }
	}
	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		Mesh shared;
		bool own;
		public Mesh sharedMesh { get => shared; set { shared = value; own = false; } }
		// Unity's copy on first access: the filter gets its own instance of the shared mesh.
		public Mesh mesh
		{
			get
			{
				if (shared == null) shared = new Mesh();
				else if (!own) shared = shared.Instance();
				own = true;
				return shared;
			}
			set { shared = value; own = true; }
		}
	}

	public class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		int[] tris = new int[0];
		public Vector3[] vertices { get => (Vector3[])verts.Clone(); set => verts = (Vector3[])(value ?? new Vector3[0]).Clone(); }
		public int[] triangles { get => (int[])tris.Clone(); set => tris = (int[])(value ?? new int[0]).Clone(); }
		internal Mesh Instance() => new Mesh { name = name + " Instance", verts = verts, tris = tris };
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			var v = new List<Vector3>();
			var t = new List<int>();
			foreach (var ci in combine)
			{
				if (ci.mesh == null) continue;
				int offset = v.Count;
				foreach (var p in ci.mesh.verts) v.Add(useMatrices ? ci.transform.MultiplyPoint3x4(p) : p);
				foreach (var i in ci.mesh.tris) t.Add(i + offset);
			}
			verts = v.ToArray();
			tris = t.ToArray();
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public class Texture2D : Object
	{
		internal byte[] png;
		public int width { get; }
		public int height { get; }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// Gives the bytes put in png, or none, rather than encoding the texture's pixels as Unity
		/// does.
		/// </summary>
		public byte[] EncodeToPNG() => png == null ? new byte[0] : (byte[])png.Clone();
	}

	public class ParticleSystem : Component
	{
		public float emissionRate = 10;
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, bool> Bools = new Dictionary<string, bool>();
		public readonly Dictionary<string, int> Ints = new Dictionary<string, int>();
		public void SetBool(string name, bool value) => Bools[name] = value;
		public bool GetBool(string name) => Bools.TryGetValue(name, out var v) && v;
		public void SetInteger(string name, int value) => Ints[name] = value;
		public int GetInteger(string name) => Ints.TryGetValue(name, out var v) ? v : 0;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public bool mute;
		public float pitch = 1;
		/// <summary>
		/// isPlaying stays true until Stop, where in Unity it turns false when a non-looping clip
		/// ends.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public static Camera main
		{
			get
			{
				// Returns the first enabled camera on a live object, without the MainCamera tag
				// check of Unity's Camera.main.
				foreach (var g in EngineHost.objects)
					if (EngineHost.Live(g)) foreach (var c in g.comps) if (c is Camera cam && cam.on) return cam;
				return null;
			}
		}
		// The screen maps onto the camera's plane at a fixed scale; the ray goes along the camera's forward.
		public Ray ScreenPointToRay(Vector3 p)
		{
			Transform t = transform;
			return new Ray(t.position + t.right * ((p.x - EngineHost.ScreenWidth / 2) * EngineHost.PixelToUnits)
				+ t.up * ((p.y - EngineHost.ScreenHeight / 2) * EngineHost.PixelToUnits), t.forward);
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		// Nearest enabled collider box on an active scene object that the ray enters within maxDistance (slab test).
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			Vector3 d = direction.normalized;
			if (d == Vector3.zero) return false;
			float best = float.PositiveInfinity;
			foreach (var g in EngineHost.objects)
				if (EngineHost.Live(g))
					foreach (var c in g.comps)
						if (c is Collider col && col.enabled && Enter(origin, d, col.Box(), out float t) && t <= maxDistance && t < best)
						{
							best = t;
							hitInfo = new RaycastHit { collider = col };
						}
			return !float.IsPositiveInfinity(best);
		}

		static float At(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
		static bool Enter(Vector3 o, Vector3 d, (Vector3 c, Vector3 h) box, out float t)
		{
			double near = double.NegativeInfinity, far = double.PositiveInfinity;
			t = 0;
			for (int i = 0; i < 3; i++)
			{
				double oi = At(o, i), di = At(d, i), lo = At(box.c, i) - At(box.h, i), hi = At(box.c, i) + At(box.h, i);
				if (Math.Abs(di) < 1e-12) { if (oi < lo || oi > hi) return false; continue; }
				double a = (lo - oi) / di, b = (hi - oi) / di;
				if (a > b) (a, b) = (b, a);
				near = Math.Max(near, a); far = Math.Min(far, b);
			}
			t = (float)near;
			return near <= far && near >= 0;
		}
	}
}
