// Stand-in for the engine's audio (UnityEngine): there is no sound device, so playing says which clip.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			this.isPlaying = true;
			Debug.Log("Playing " + this.clip.name + (this.loop ? " (loop)" : string.Empty));
		}

		public void Stop()
		{
			this.isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			Debug.Log("Playing " + clip.name);
		}
	}
}
