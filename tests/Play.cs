using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the scenes that the example builds, on music made here.
/// </summary>
static class Play
{
    // A drum beat at 8000 Hz: a 60 ms hit twice a second, silence between; or silence alone.
    public static AudioClip Beat(bool silent = false)
    {
        float[] data = new float[8000 * 20];
        for (int i = 0; i < data.Length; i++)
        {
            data[i] = !silent && i % 4000 < 480 ? (i % 2 == 0 ? 0.6f : -0.6f) : 0;
        }
        AudioClip clip = AudioClip.Create("beat", data.Length, 1, 8000, false);
        clip.SetData(data, 0);
        return clip;
    }

    public static void Run(float seconds, Action eachFrame = null)
    {
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            Engine.RunFrame();
            eachFrame?.Invoke();
        }
    }

    // Runs frames, a minute at most, until find gives an object.
    public static GameObject RunUntil(Func<GameObject> find)
    {
        GameObject found = null;
        for (int frame = 0; found == null && frame < 3600; frame++)
        {
            Engine.RunFrame();
            found = find();
        }
        Assert.NotNull(found);
        return found;
    }

    public static IEnumerable<GameObject> Tagged(string tag) => Engine.Objects.Where(go => go.tag == tag);

    // The kinds that the spawners make only on a beat.
    public static bool OnBeat(GameObject go) => go.tag == "Meteor" || go.tag == "FollowingMeteor" || go.tag == "Laser" || go.tag == "Wall";

    public static float CameraZ => GameObject.Find("Main Camera").transform.position.z;

    public static void AssertWithin(Vector3 v, Vector3 min, Vector3 max)
    {
        Assert.InRange(v.x, min.x, max.x);
        Assert.InRange(v.y, min.y, max.y);
        Assert.InRange(v.z, min.z, max.z);
    }
}
