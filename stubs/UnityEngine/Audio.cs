// Stand-in for Unity's audio (AudioClip, AudioSource). Nothing is heard: a source keeps its clip and settings,
// whether it plays (Play until Stop; a clip has no length here), and the last clip it played (Play or PlayOneShot),
// which is what a test can hear. It holds no game knowledge.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float pitch = 1f;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		// Stand-in only (Unity has no such member): the clip this source played last.
		public AudioClip lastPlayed { get; private set; }

		public void Play() { isPlaying = true; lastPlayed = clip; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lastPlayed = clip; }
	}
}
