// Plain stand-in of the Unity engine: the built-in components and assets the game uses. Nothing is
// drawn and nothing sounds; they hold their state and answer as the scripts expect.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>The active object tagged "MainCamera" with a Camera.</summary>
		public static Camera main
		{
			get
			{
				return Engine.Objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
					.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
			}
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Skybox : Behaviour
	{
		public Material material;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class Animation : Behaviour
	{
		/// <summary>The clips this animation holds, by name.</summary>
		public List<string> clips = new List<string>();
		public string playing;

		public bool Play(string animation)
		{
			if (!clips.Contains(animation))
				return false;
			playing = animation;
			return true;
		}
	}

	/// <summary>Plays for the clip's length of game time unless it loops; a looping source's time wraps within its clip.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;

		bool playing;
		float offset, startedAt, oneShotEnd;

		public float time
		{
			get
			{
				float t = playing ? offset + (Time.time - startedAt) : offset;
				return loop && clip != null && clip.length > 0 ? t % clip.length : t;
			}
			set
			{
				offset = value;
				startedAt = Time.time;
			}
		}

		public bool isPlaying
		{
			get { return playing && clip != null && (loop || time < clip.length) || Time.time < oneShotEnd; }
		}

		public void Play()
		{
			playing = true;
			time = 0;
		}

		public void Pause()
		{
			offset = time;
			playing = false;
		}

		public void Stop()
		{
			playing = false;
			offset = 0;
		}

		public void PlayOneShot(AudioClip clip)
		{
			oneShotEnd = Time.time + clip.length;
		}
	}

	/// <summary>Screen rect = position (viewport centre) and localScale (viewport size) times the screen size.</summary>
	public class GUITexture : Behaviour
	{
		public Texture texture;

		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			return new Rect((p.x - s.x / 2) * Screen.width, (p.y - s.y / 2) * Screen.height, s.x * Screen.width, s.y * Screen.height);
		}

		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	/// <summary>An axis-aligned box: centre and size, scaled by the transform.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 Min { get { return World - Half; } }
		internal Vector3 Max { get { return World + Half; } }
		Vector3 World { get { return transform.position + Vector3.Scale(center, transform.lossyScale); } }

		Vector3 Half
		{
			get
			{
				Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2;
				return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			}
		}
	}
}
