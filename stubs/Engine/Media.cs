// Stand-in for the engine's audio, animation and rendering components (AudioSource, AudioClip,
// Animator, Renderer, Camera). Nothing is heard or drawn: a clip plays for its length of player time.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		AudioClip _clip;
		float _clipEnd, _oneShotEnd;

		// A new clip stops what was playing.
		public AudioClip clip
		{
			get { return _clip; }
			set { _clip = value; _clipEnd = 0; }
		}

		public bool isPlaying
		{
			get { return (_clip != null && Time.time < _clipEnd) || Time.time < _oneShotEnd; }
		}

		public void Play()
		{
			if (_clip != null) _clipEnd = Time.time + _clip.length;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null && Time.time + clip.length > _oneShotEnd) _oneShotEnd = Time.time + clip.length;
		}
	}

	public class Animator : Behaviour
	{
		// Host side: every trigger set so far, in order.
		public readonly List<string> triggers = new List<string>();

		public void SetTrigger(string name)
		{
			if (!triggers.Contains(name)) triggers.Add(name);
		}
	}

	public class Renderer : Component
	{
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return FindObjectOfType<Camera>(); } }
	}
}
