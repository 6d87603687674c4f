// A plain stand-in for Unity's Random, Mathf, PlayerPrefs and Debug.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Random
    {
        static System.Random random = new System.Random();

        public static float value => Range(0f, 1f);

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        // Both ends included, as in Unity.
        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (maxInclusive - minInclusive) * (random.Next(0x1000001) / (float)0x1000000);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);

        // Halves round to the even number, as in Unity.
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this static map for the process, so they carry over between scenes
        /// and tests; Unity also saves them to disk.
        /// </summary>
        static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public static float GetFloat(string key)
        {
            return floats.TryGetValue(key, out float value) ? value : 0;
        }

        public static void SetFloat(string key, float value)
        {
            floats[key] = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
