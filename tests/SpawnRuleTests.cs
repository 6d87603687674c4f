/*
 * Checks rules of both spawners that the job tests would not catch, with each test reseeding
 * Random with 3. Where a rule holds for both spawners, a loop builds Game and then OldGame, and
 * each Scenes call starts over with a fresh scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the spawners rest on, where a fault would pass the job tests.
/// </summary>
public class SpawnRuleTests
{
    public SpawnRuleTests()
    {
        UnityEngine.Random.InitState(3);
    }

    [Fact]
    public void NothingSpawnsOnTheBeatOfASilentClip()
    {
        foreach (Action scene in new Action[] { () => Scenes.Game(Play.Beat(true), 1), () => Scenes.OldGame(Play.Beat(true)) })
        {
            scene();
            // The silent clip keeps GetClipVolume at 0, under the 0.1 threshold, so no beat kind
            // may appear for 40 seconds.
            Play.Run(40, () => Assert.DoesNotContain(Engine.Objects, Play.OnBeat));
        }
    }

    [Fact]
    public void TwoWallsInARowNeverFaceTheSameWay()
    {
        foreach (Action scene in new Action[] { () => Scenes.Game(Play.Beat(), 0), () => Scenes.OldGame(Play.Beat()) })
        {
            scene();
            var walls = new List<GameObject>();
            // Except adds only walls not yet collected, so the list holds each wall once, in the
            // order it appeared.
            Play.Run(90, () => walls.AddRange(Play.Tagged("Wall").Except(walls)));
            Assert.True(walls.Count > 2);
            for (int i = 1; i < walls.Count; i++)
            {
                Assert.NotEqual(walls[i - 1].transform.rotation.ToString(), walls[i].transform.rotation.ToString());
            }
        }
    }

    [Fact]
    public void ObjectSpawnLasersStopGrowingAtTheirStoredScale()
    {
        Scenes.OldGame(Play.Beat());
        float tallest = 0;
        // Append feeds the previous maximum into Max, so tallest never drops when lasers are
        // destroyed.
        Play.Run(90, () => tallest = Play.Tagged("Laser").Select(go => go.transform.localScale.y).Append(tallest).Max());
        Assert.InRange(tallest, 10, 10.2f);
    }

    [Fact]
    public void ObjectSpawnNoRegionChangeKeepsTheRegion()
    {
        Scenes.OldGame(Play.Beat());
        ObjectSpawn spawn = GameObject.Find("ObjectSpawner").GetComponent<ObjectSpawn>();
        FieldInfo region = typeof(ObjectSpawn).GetField("region", BindingFlags.Instance | BindingFlags.NonPublic);
        FieldInfo time = typeof(ObjectSpawn).GetField("time", BindingFlags.Instance | BindingFlags.NonPublic);
        int changes = 0;
        int lastRegion = 0;
        float lastTime = 0;
        Play.Run(200, () =>
        {
            // A fall in the private time field is taken as a region change, after which region
            // must differ from the previous frame's.
            if ((float)time.GetValue(spawn) < lastTime)
            {
                changes++;
                Assert.NotEqual(lastRegion, (int)region.GetValue(spawn));
            }
            lastRegion = (int)region.GetValue(spawn);
            lastTime = (float)time.GetValue(spawn);
        });
        Assert.True(changes > 8);
    }
}
