/*
 * Checks each game script through the scenes that Scenes builds, running frames with Play and
 * reading positions, scales and rotations through their formatted strings. xUnit makes a new
 * instance per test, so the constructor reseeds UnityEngine.Random with 3 before each test and
 * spawns repeat between runs. Every scene call clears the one shared engine scene. Private spawner
 * fields are read by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, through the scenes as the example builds them.
/// </summary>
public class JobTests
{
    public JobTests()
    {
        UnityEngine.Random.InitState(3);
    }

    [Fact]
    public void MenuPlacesTwentyMeteorsAndTenLasersInTheirRanges()
    {
        Scenes.Menu();
        // One frame runs each script's Start and Update once before the counts are taken.
        Play.Run(1 / 60f);
        GameObject[] meteors = Play.Tagged("Meteor").ToArray();
        GameObject[] lasers = Play.Tagged("Laser").ToArray();
        Assert.Equal(20, meteors.Length);
        Assert.Equal(10, lasers.Length);
        Assert.All(meteors, m => Play.AssertWithin(m.transform.position, new Vector3(-2.5f, -0.5f, 1), new Vector3(2.5f, 4.5f, 6)));
        Assert.All(lasers, l =>
        {
            Play.AssertWithin(l.transform.position, new Vector3(-2, 0, 1), new Vector3(2, 4, 6));
            Assert.Equal("(0.03, 5.00, 0.03)", l.transform.localScale.ToString());
            Assert.Contains(l.transform.rotation.ToString(), new[] { "(0.00, 0.00, 0.00)", "(0.00, 0.00, 90.00)" });
        });
    }

    [Fact]
    public void MeteorAnimationGrowsASpawnedMeteorFromZeroToItsScaleAndTurnsIt()
    {
        Scenes.Game(Play.Beat(), 0);
        GameObject meteor = Play.RunUntil(() => Play.Tagged("Meteor").FirstOrDefault());
        Play.Run(1 / 60f);
        Assert.InRange(meteor.transform.localScale.x, 0, 0.01f);
        Play.Run(0.5f);
        Assert.InRange(meteor.transform.localScale.x, 0.15f, 0.16f);
        Assert.NotEqual("(0.00, 0.00, 0.00)", meteor.transform.rotation.ToString());
    }

    [Fact]
    public void MeteorFollowMovesTowardTheCameraXAndYAtATenthOfItsSpeed()
    {
        Scenes.Game(Play.Beat(), 0);
        // Distance in the x-y plane from (0, 2), the camera's fixed x and y, since CameraControl
        // moves it only along z.
        Func<GameObject, float> offCamera = go => (float)Math.Sqrt(go.transform.position.x * go.transform.position.x + (go.transform.position.y - 2) * (go.transform.position.y - 2));
        // Only a meteor more than 1 unit off is taken, so at a tenth of speed 8, which is 0.8 a
        // second, it cannot reach the axis in the second that follows.
        GameObject meteor = Play.RunUntil(() => Play.Tagged("FollowingMeteor").FirstOrDefault(go => offCamera(go) > 1));
        Play.Run(1 / 60f);
        Vector3 before = meteor.transform.position;
        float distance = offCamera(meteor);
        Play.Run(1);
        Assert.Equal(distance - 0.8f, offCamera(meteor), 3);
        Assert.Equal(before.z, meteor.transform.position.z);
    }

    [Fact]
    public void NewObjectSpawnSpawnsEveryKindThroughAllRegionsAndClearsWhatIsBehind()
    {
        Scenes.Game(Play.Beat(), 1);
        NewObjectSpawn spawn = GameObject.Find("ObjectSpawner").GetComponent<NewObjectSpawn>();
        FieldInfo nextRegionPos = typeof(NewObjectSpawn).GetField("nextRegionPos", BindingFlags.Instance | BindingFlags.NonPublic);
        var seen = new HashSet<string>();
        bool nextRegionFilled = false;
        var nearGap = new List<GameObject>();
        Play.Run(40, () =>
        {
            seen.UnionWith(Engine.Objects.Select(go => go.tag));
            // Set once any beat object lies beyond nextRegionPos, showing that spawning reaches
            // ahead into the next region.
            nextRegionFilled |= Engine.Objects.Any(go => Play.OnBeat(go) && go.transform.position.z > (float)nextRegionPos.GetValue(spawn));
            // Tagged objects more than 17 units behind the camera must be gone by the end of every
            // frame.
            Assert.DoesNotContain(Engine.Objects, go => go.tag != "Untagged" && go.transform.position.z < Play.CameraZ - 17);
            // Nothing near a hole or rotor stays two frames running.
            List<GameObject> gaps = Play.Tagged("Hole").Concat(Play.Tagged("Rotor")).ToList();
            List<GameObject> near = Engine.Objects.Where(go => Play.OnBeat(go) && gaps.Any(gap => Math.Abs(go.transform.position.z - gap.transform.position.z) < (gap.tag == "Hole" ? 3.5f : 1))).ToList();
            Assert.Empty(near.Intersect(nearGap));
            nearGap = near;
        });
        Assert.True(nextRegionFilled);
        Assert.Superset(new HashSet<string> { "Meteor", "FollowingMeteor", "Laser", "Wall", "Tunnel", "Ring", "Rotor", "Hole" }, seen);
    }

    [Fact]
    public void ObjectSpawnSpawnsMeteorsOnTheBeatInItsFirstRegionAndClearsWhatIsBehind()
    {
        Scenes.OldGame(Play.Beat());
        Play.Run(10, () => Assert.DoesNotContain(Engine.Objects, go => go.tag != "Untagged" && go.transform.position.z < Play.CameraZ - 21));
        Assert.NotEmpty(Play.Tagged("Meteor"));
        Assert.DoesNotContain(Engine.Objects, go => Play.OnBeat(go) && go.tag != "Meteor");
    }

    [Fact]
    public void AudioReactorGivesTheVolumeOfTheClipWhereItPlays()
    {
        // At 8000 Hz mono this is one loud second of alternating ±0.5, averaging 0.5, then one
        // silent second.
        float[] data = new float[16000];
        for (int i = 0; i < 8000; i++)
        {
            data[i] = i % 2 == 0 ? 0.5f : -0.5f;
        }
        AudioClip clip = AudioClip.Create("loud then silent", data.Length, 1, 8000, false);
        clip.SetData(data, 0);
        Scenes.Game(clip, 0);
        NewObjectSpawn spawn = GameObject.Find("ObjectSpawner").GetComponent<NewObjectSpawn>();
        AudioReactor reactor = GameObject.Find("Music").GetComponent<AudioReactor>();
        // After 15 frames the position is 2000 samples, so the 1024 values read lie in the loud
        // half, giving 0.5 against the 0.1 threshold.
        Play.Run(0.25f);
        Assert.True(reactor.GetClipVolume(spawn.sample) > spawn.threshold);
        Play.Run(1);
        // After 75 frames the position is 10000 samples, and 10000 to 11023 fall in the silent
        // half before the wrap at 16000, so the sum is exactly 0.
        Assert.Equal(0, reactor.GetClipVolume(spawn.sample));
    }

    [Fact]
    public void CameraControlFliesTheCameraForwardAtItsSpeed()
    {
        Scenes.Game(Play.Beat(), 0);
        Play.Run(1);
        // 60 frames of 8/60 give z = 8, with y = 2 set by Stage.
        Assert.Equal("(0.00, 2.00, 8.00)", GameObject.Find("Main Camera").transform.position.ToString());
    }
}
