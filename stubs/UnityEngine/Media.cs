// Stand-in for the Unity engine's sound, animation and sprites, not the engine: there is no mixer
// or renderer, only fields that hold what the game sets and reads.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true, loop, isPlaying;
		public float volume = 1, pitch = 1;
		public AudioRolloffMode rolloffMode;

		public void PlayDelayed (float delay) { isPlaying = true; }

		public void Stop () { isPlaying = false; }

		public void PlayOneShot (AudioClip clip) { }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationState
	{
		public float length, speed = 1;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		string playing;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.ContainsKey(name)) states[name] = new AnimationState { length = clip != null && clip.name == name ? clip.length : 0 };
				return states[name];
			}
		}

		/// <summary>
		/// Play always returns true, and IsPlaying stays true until Stop or another Play; Unity
		/// returns false for a missing clip and stops at the clip's end.
		/// </summary>
		public bool Play (string animation) { playing = animation; return true; }

		public void Stop () { playing = null; }

		public bool IsPlaying (string name) { return playing == name; }
	}

	public class Sprite : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class ParticleRenderer : Behaviour { }

	public class Texture2D : Object { }
}
