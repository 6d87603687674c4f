/*
 * Parses the command line into one of three scenes and runs it headless. Main builds the scene
 * through Scenes, decoding a WAV file into a clip for both game modes. It then calls
 * Engine.RunFrame sixty times per second of play, and after each sixtieth frame it prints every
 * scene object whose tag is not "Untagged".
 */
using System;
using System.Globalization;
using NAudio.Wave;
using UnityEngine;

/// <summary>
/// Does Unity's part: builds the scene, plays the WAV as its music, runs the frames at 60 a second
/// and prints the tagged objects once every second of game time.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string mode = args.Length > 0 ? args[0] : "";
        float seconds;
        // Each mode accepts only its own range of argument counts; anything else prints the usage
        // and exits with 1.
        if (mode == "menu" && args.Length <= 2)
        {
            Scenes.Menu();
            seconds = Number(args, 1, 60);
        }
        else if (mode == "game" && args.Length >= 2 && args.Length <= 4)
        {
            // Difficulty comes after seconds, so "game x.wav 30 2" plays 30 seconds at difficulty
            // 2, and leaving it out gives 0.
            Scenes.Game(ReadWav(args[1]), Number(args, 3, 0));
            seconds = Number(args, 2, 60);
        }
        else if (mode == "oldgame" && args.Length >= 2 && args.Length <= 3)
        {
            Scenes.OldGame(ReadWav(args[1]));
            seconds = Number(args, 2, 60);
        }
        else
        {
            Console.Error.WriteLine("usage: menu [seconds] | game <music.wav> [seconds] [difficulty] | oldgame <music.wav> [seconds]");
            return 1;
        }

        // Frames run while frame <= seconds*60, so 2.5 seconds gives 150 frames and prints t=1 and
        // t=2 only.
        for (int frame = 1; frame <= seconds * 60; frame++)
        {
            Engine.RunFrame();
            if (frame % 60 == 0)
            {
                Console.WriteLine("t=" + frame / 60);
                foreach (GameObject go in Engine.Objects)
                {
                    // The camera is tagged MainCamera, so it is printed too; prefabs stay out of
                    // Engine.Objects and never are.
                    if (go.tag != "Untagged")
                    {
                        Console.WriteLine(go.tag + " " + go.transform.position + " " + go.transform.localScale + " " + go.transform.rotation);
                    }
                }
            }
        }
        return 0;
    }

    static float Number(string[] args, int index, float otherwise)
    {
        return args.Length > index ? float.Parse(args[index], CultureInfo.InvariantCulture) : otherwise;
    }

    static AudioClip ReadWav(string path)
    {
        using (WaveFileReader reader = new WaveFileReader(path))
        {
            int channels = reader.WaveFormat.Channels;
            // NAudio's SampleCount counts per channel, so it is multiplied by channels to hold
            // every interleaved value.
            float[] data = new float[reader.SampleCount * channels];
            ISampleProvider samples = reader.ToSampleProvider();
            int read = 0;
            int count;
            // Read can return fewer values than asked, so the loop resumes at the offset reached
            // until it returns 0.
            while ((count = samples.Read(data.AsSpan(read))) > 0)
            {
                read += count;
            }
            AudioClip clip = AudioClip.Create(path, (int)reader.SampleCount, channels, reader.WaveFormat.SampleRate, false);
            clip.SetData(data, 0);
            return clip;
        }
    }
}
