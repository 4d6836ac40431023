// Stands in for the Unity engine: Renderer, Animation, audio (a recording device), Rigidbody, Camera, GUITexture.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material mMaterial;
		public Material material { get { return mMaterial ?? (mMaterial = new Material()); } set { mMaterial = value; } }
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
		public bool enabled;
	}

	// Holds a state per clip name (made on first use, as the stand-in has no clips); Play enables one.
	public class Animation : Behaviour
	{
		readonly List<AnimationState> mStates = new List<AnimationState>();
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = mStates.Find(t => t.name == name);
				if (s == null) mStates.Add(s = new AnimationState { name = name });
				return s;
			}
		}
		public bool isPlaying { get { return mStates.Exists(s => s.enabled); } }
		public bool Play() { return mStates.Count > 0 && Play(mStates[0].name); }
		public bool Play(string name)
		{
			foreach (AnimationState s in mStates) s.enabled = false;
			this[name].enabled = true;
			return true;
		}
	}

	public class AudioClip : Object { }

	// Records every play, stop and pause in Log as "play NAME" etc., NAME being the clip's name, else the object's.
	public class AudioSource : Behaviour
	{
		static public List<string> Log = new List<string>();
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool mute;
		bool mPlaying;
		public bool isPlaying { get { return mPlaying; } }

		string SoundName(AudioClip c) { return c != null ? c.name : name; }
		public void Play() { mPlaying = true; Log.Add("play " + SoundName(clip)); }
		public void Stop() { mPlaying = false; Log.Add("stop " + SoundName(clip)); }
		public void Pause() { mPlaying = false; Log.Add("pause " + SoundName(clip)); }
		public void PlayOneShot(AudioClip oneShot) { Log.Add("play " + SoundName(oneShot)); }
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		public Vector3 velocity;
		public float mass = 1f;
		Vector3 mForce;

		// The stand-in's bodies never sleep.
		public void WakeUp() { }
		public void AddForce(Vector3 force) { mForce += force; }

		void FixedUpdate()
		{
			float dt = Time.fixedDeltaTime;
			Vector3 accel = mForce / mass + (useGravity ? new Vector3(0, -9.81f, 0) : Vector3.zero);
			velocity += accel * dt;
			transform.position += velocity * dt;
			mForce = Vector3.zero;
		}
	}

	// Orthographic: orthographicSize world units from the centre to the top edge of the screen.
	public class Camera : Behaviour
	{
		public float orthographicSize = 1f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera cam = go.GetComponent<Camera>();
					if (cam != null && cam.enabled) return cam;
				}
				return null;
			}
		}

		float PixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3(d.x * PixelsPerUnit + Screen.width / 2f, d.y * PixelsPerUnit + Screen.height / 2f, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x - Screen.width / 2f) / PixelsPerUnit, c.y + (position.y - Screen.height / 2f) / PixelsPerUnit, c.z + position.z);
		}
	}

	// On screen: centred on the viewport position (transform.position), localScale of the screen size, grown by pixelInset.
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position, s = transform.localScale;
			Rect r = new Rect((p.x - s.x / 2) * Screen.width + pixelInset.x, (p.y - s.y / 2) * Screen.height + pixelInset.y,
				s.x * Screen.width + pixelInset.width, s.y * Screen.height + pixelInset.height);
			return r.Contains(screenPosition);
		}
	}
}
