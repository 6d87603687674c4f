using UnityEngine;

/// <summary>
/// Sits on the music's object beside its AudioSource and tells the spawners how loud the music is
/// where it plays now.
/// </summary>
public class AudioReactor : MonoBehaviour
{
    private AudioSource audioSource;
    // Start is called before the first frame update
    void Start()
    {
        audioSource = gameObject.GetComponent<AudioSource>();
    }

    public float GetClipVolume(int sample)
    {
        //medelvärdet av klippets ljudstyrka där det spelar nu
        float[] samples = new float[sample];
        audioSource.clip.GetData(samples, audioSource.timeSamples);
        float sum = 0;
        for (int i = 0; i < sample; i++)
        {
            sum += Mathf.Abs(samples[i]);
        }
        return sum / sample;
    }
}
