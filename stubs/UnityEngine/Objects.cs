// Stand-in for Unity's scene objects as the game's scripts call them (shared/unity-surface.md):
// GameObjects found by name, components looked up by type, an orthographic camera whose rays hit
// a box, meshes that keep their arrays and audio sources that keep their state. No renderer and
// no sound device stand behind them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		// The object leaves the scene at once: nothing here plays out the delay.
		public static void Destroy(Object obj, float t)
		{
			// Only a GameObject is removed; a component passed here stays attached, unlike Unity,
			// which removes it.
			GameObject go = obj as GameObject;
			if (go != null) GameObject.scene.Remove(go);
		}
	}

	public class GameObject : Object
	{
		public static List<GameObject> scene = new List<GameObject>();

		public string name;
		public Transform transform;
		private List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public static GameObject Find(string name) { return scene.Find(g => g.name == name); }

		public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }

		public T AddComponent<T>() where T : Component, new() { return (T)Add(new T()); }
		public Component AddComponent(string className) { return Add((Component)Activator.CreateInstance(Type.GetType("UnityEngine." + className))); }

		private Component Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public class Camera : Behaviour
	{
		public float fov, orthographicSize;
		public Color backgroundColor;

		// Orthographic: the ray starts on the camera plane at the pixel's world point and runs along +z.
		public Ray ScreenPointToRay(Vector3 pixel)
		{
			float units = orthographicSize * 2f / Screen.height;
			Vector3 p = transform.position;
			Ray ray = new Ray();
			ray.origin = new Vector3(p.x + (pixel.x - Screen.width * 0.5f) * units, p.y + (pixel.y - Screen.height * 0.5f) * units, p.z);
			// The transform's rotation is ignored, unlike Unity, where the ray runs along the
			// camera's forward direction.
			ray.direction = new Vector3(0f, 0f, 1f);
			return ray;
		}
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 center, size;

		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			Vector3 p = transform.position;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			// Only the position moves the box; Unity also applies the object's rotation and scale.
			float[] lo = { p.x + center.x - size.x * 0.5f, p.y + center.y - size.y * 0.5f, p.z + center.z - size.z * 0.5f };
			float[] hi = { p.x + center.x + size.x * 0.5f, p.y + center.y + size.y * 0.5f, p.z + center.z + size.z * 0.5f };
			float near = 0f, far = maxDistance;
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			hit.point = new Vector3(o[0] + d[0] * near, o[1] + d[1] * near, o[2] + d[2] * near);
			return true;
		}
	}

	public class Mesh
	{
		public Vector3[] vertices;
		public Vector2[] uv;
		public Color[] colors;
		/// <summary>
		/// Setting triangles leaves bounds as they were, unlike Unity, which recalculates the
		/// bounding volume then.
		/// </summary>
		public int[] triangles;
		public Bounds bounds;

		public void Clear() { vertices = null; uv = null; colors = null; triangles = null; }
	}

	public class MeshFilter : Component
	{
		private Mesh created;

		public Mesh mesh { get { if (created == null) created = new Mesh(); return created; } }
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class Texture
	{
		public string name;
	}

	public class Material
	{
		public int renderQueue;
		public Texture mainTexture;
		public Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string name, float value) { floats[name] = value; }
	}

	public class AudioClip
	{
		public float length;

		public static AudioClip Create(float length) { AudioClip clip = new AudioClip(); clip.length = length; return clip; }
	}

	public class AudioSource : Behaviour
	{
		public static int clips_played;

		public AudioClip clip;
		public float volume = 1f, pitch = 1f, time;
		public bool loop, isPlaying;
		public int priority;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; time = 0f; }
		public void Pause() { isPlaying = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			// Only counts clips played above zero volume; Unity creates a temporary object whose
			// audio source plays the clip and is then destroyed.
			if (volume > 0f) clips_played++;
		}
	}

	public class AudioLowPassFilter : Behaviour
	{
		public float cutoffFrequency, lowpassResonaceQ;
	}
}
