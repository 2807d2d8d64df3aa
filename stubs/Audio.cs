// Stand-in for the Unity engine, which cannot run here: sound is a printed line, `sound <clip>`,
// heard only while the listener's volume is above 0 and the source is not muted.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public static class AudioListener
	{
		internal static float level = 1;

		public static float volume
		{
			get { return level; }
			set {
				if (value != level) Engine.Log("volume " + value.ToString(System.Globalization.CultureInfo.InvariantCulture));
				level = value;
			}
		}
	}

	public class AudioSource : Behaviour
	{
		bool muted;

		public bool mute
		{
			get { return muted; }
			set {
				if (value != muted) Engine.Log("mute " + gameObject.name + (value ? " true" : " false"));
				muted = value;
			}
		}

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }

		public void PlayOneShot(AudioClip clip, float volumeScale) { if (!muted) Heard(clip); }

		/// <summary>A one-shot is heard whole the moment it is played here, so nothing is left playing to stop.</summary>
		public void Stop() { }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Heard(clip); }

		static void Heard(AudioClip clip)
		{
			if (AudioListener.volume > 0) Engine.Log("sound " + (clip == null ? "(none)" : clip.name));
		}
	}
}
