// Stand-in for Unity's AudioSource: plays nothing, keeps clip/loop/isPlaying as the managers need.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		bool m_bPlaying;

		/// <summary>A placeholder clip has no length, so only a looping source is still playing after Play.</summary>
		public bool isPlaying { get { return m_bPlaying && loop && (object)clip != null; } }

		public void Play() { m_bPlaying = true; }
		public void Stop() { m_bPlaying = false; }

		/// <summary>Plays the clip over the source's own without touching it; a placeholder clip ends at once.</summary>
		public void PlayOneShot(AudioClip clip) { }
	}
}
