// Stand-in for the Unity engine (not Unity): the components and assets that the scripts use, with
// plain physics, animation and a camera projection in place of the real engine's. Art and sound are
// blank placeholders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Once, Loop }

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1;
		public AnimationClip clip;
		internal float time;
	}

	// A clip that does not loop stops once it has played its length.
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;

		public AnimationState this[string name] { get { return states[name]; } }

		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { name = newName, clip = clip }; }

		public AnimationClip GetClip(string name) { return states[name].clip; }

		public void Play(string animation)
		{
			playing = states[animation];
			playing.time = 0;
		}

		public void CrossFade(string animation)
		{
			if (!IsPlaying(animation)) Play(animation);
		}

		public bool IsPlaying(string name) { return playing != null && playing.name == name; }

		void Update()
		{
			if (playing == null || playing.clip.wrapMode == WrapMode.Loop) return;
			playing.time += Time.deltaTime * playing.speed;
			if (playing.time >= playing.clip.length) playing = null;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		// The last clip given to PlayOneShot.
		public AudioClip oneShot;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { oneShot = clip; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public class Material
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool freezeRotation = true;
	}

	// A sphere of the given radius around the object's position.
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class CharacterController : Collider { }

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		// Hits the nearest active collider ahead of the origin whose sphere the ray passes through.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			var dir = direction.normalized;
			foreach (var g in GameObject.all) {
				var c = g.GetComponent<Collider>();
				if (c == null || !g.activeInHierarchy) continue;
				var along = Vector3.Dot(g.transform.position - origin, dir);
				if (along <= 0 || along > maxDistance || (hitInfo.collider != null && along >= hitInfo.distance)) continue;
				if (Vector3.Distance(origin + dir * along, g.transform.position) <= c.radius)
					hitInfo = new RaycastHit { collider = c, distance = along };
			}
			return hitInfo.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		// The camera on the object tagged MainCamera.
		public static Camera main {
			get {
				foreach (var g in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (g.GetComponent<Camera>()) return g.GetComponent<Camera>();
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float focal = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(Screen.width / 2f + p.x * focal / p.z, Screen.height / 2f + p.y * focal / p.z, p.z);
		}
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object { }

	public class TextAsset : Object
	{
		public readonly string text;
		public TextAsset(string text) { this.text = text; }
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public class GUIText : Behaviour
	{
		public Vector2 pixelOffset;
		public int fontSize;
	}
}
