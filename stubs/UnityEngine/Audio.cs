// A plain stand-in for Unity's AudioClip and AudioSource: samples in memory, played by game time.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        float[] data;

        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { data = new float[lengthSamples * channels], samples = lengthSamples, channels = channels, frequency = frequency };
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            data.CopyTo(this.data, offsetSamples * channels);
            return true;
        }

        // Reads data.Length values from the sample offset on, wrapping at the clip's end.
        public bool GetData(float[] data, int offsetSamples)
        {
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = this.data[(offsetSamples * channels + i) % this.data.Length];
            }
            return true;
        }
    }

    public class AudioSource : Component
    {
        float playTime = -1;

        public AudioClip clip;

        // The playing position in samples, from the game time since Play, looping over the clip.
        public int timeSamples => playTime < 0 ? 0 : (int)((Time.time - playTime) * clip.frequency) % clip.samples;

        public void Play()
        {
            playTime = Time.time;
        }
    }
}
