// Stand-in for Unity's AudioClip and AudioSource: silent; a source plays for its clip's length.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		/// Seconds; a blank clip lasts one second.
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		float started = float.NaN;
		public bool isPlaying
		{ get { return !float.IsNaN(started) && clip != null && (loop || Time.time < started + clip.length); } }
		public void Play() { started = Time.time; }
		public void Stop() { started = float.NaN; }
	}
}
