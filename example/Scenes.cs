/*
 * Rebuilds each playable scene from scratch in the engine's scene list. Menu adds only the menu
 * spawner. Game and OldGame first call Stage, which clears the scene, places the camera and starts
 * the music. They then add a spawner that looks both up by name and holds placeholder prefabs,
 * which serve only as templates.
 */
using UnityEngine;

/// <summary>
/// Builds the game's scenes in code as the Unity scenes hold them, with blank placeholder prefabs.
/// </summary>
public static class Scenes
{
    public static void Menu()
    {
        Engine.NewScene();
        MenuObjects menu = new GameObject("MenuObjects").AddComponent<MenuObjects>();
        menu.prefab = Engine.Prefab("Meteor", "Meteor");
        // Components on a prefab are copied to each Instantiate clone, so spawned meteors carry
        // the animation.
        menu.prefab.AddComponent<MeteorAnimation>();
        menu.laserPrefab = Engine.Prefab("Laser", "Laser");
    }

    public static void Game(AudioClip music, float difficulty)
    {
        // Stored before the spawner is added; the stub's PlayerPrefs keeps it for the rest of the
        // process.
        PlayerPrefs.SetFloat("difficulty", difficulty);
        Stage(music);
        NewObjectSpawn spawn = new GameObject("ObjectSpawner").AddComponent<NewObjectSpawn>();
        // Find needs the names that Stage has just added, so Stage must run first.
        spawn.cam = GameObject.Find("Main Camera");
        spawn.reactorObj = GameObject.Find("Music");
        spawn.sample = 1024;
        spawn.threshold = 0.1f;
        spawn.meteorPrefab = Engine.Prefab("Meteor", "Meteor");
        spawn.meteorPrefab.AddComponent<MeteorAnimation>();
        spawn.followingMeteorPrefab = Engine.Prefab("FollowingMeteor", "FollowingMeteor");
        spawn.followingMeteorPrefab.AddComponent<MeteorAnimation>();
        spawn.followingMeteorPrefab.AddComponent<MeteorFollow>();
        spawn.rotorPrefab = Engine.Prefab("Rotor", "Rotor");
        // The double rotor shares the Rotor tag, as the rotating hole and double wall share
        // theirs, so tag counts cannot tell them apart.
        spawn.doubleRotorPrefab = Engine.Prefab("DoubleRotor", "Rotor");
        spawn.holePrefab = Engine.Prefab("Hole", "Hole");
        spawn.rotatingHolePrefab = Engine.Prefab("RotatingHole", "Hole");
        spawn.laserPrefab = Engine.Prefab("Laser", "Laser");
        spawn.ringPrefab = Engine.Prefab("Ring", "Ring");
        spawn.tunnelPrefab = Engine.Prefab("Tunnel", "Tunnel");
        spawn.wallPrefab = Engine.Prefab("Wall", "Wall");
        spawn.doubleWallPrefab = Engine.Prefab("DoubleWall", "Wall");
    }

    /// <summary>
    /// Unlike Game, this sets no difficulty, gives its meteor prefabs no scripts and has no
    /// rotating hole or double wall.
    /// </summary>
    public static void OldGame(AudioClip music)
    {
        Stage(music);
        ObjectSpawn spawn = new GameObject("ObjectSpawner").AddComponent<ObjectSpawn>();
        spawn.camera = GameObject.Find("Main Camera");
        spawn.reactorObj = GameObject.Find("Music");
        spawn.sample = 1024;
        spawn.threshold = 0.1f;
        spawn.meteorPrefab = Engine.Prefab("Meteor", "Meteor");
        spawn.followingMeteorPrefab = Engine.Prefab("FollowingMeteor", "FollowingMeteor");
        spawn.rotorPrefab = Engine.Prefab("Rotor", "Rotor");
        spawn.doubleRotorPrefab = Engine.Prefab("DoubleRotor", "Rotor");
        spawn.holePrefab = Engine.Prefab("Hole", "Hole");
        spawn.laserPrefab = Engine.Prefab("Laser", "Laser");
        spawn.ringPrefab = Engine.Prefab("Ring", "Ring");
        spawn.tunnelPrefab = Engine.Prefab("Tunnel", "Tunnel");
        spawn.wallPrefab = Engine.Prefab("Wall", "Wall");
    }

    // The camera and the music, which both games share.
    static void Stage(AudioClip music)
    {
        Engine.NewScene();
        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 2, 0);
        // At speed 8 and 60 frames a second, the camera gains 8/60 in z per frame, which is 8 per
        // second.
        cam.AddComponent<CameraControl>().speed = 8;
        GameObject musicObj = new GameObject("Music");
        AudioSource audioSource = musicObj.AddComponent<AudioSource>();
        audioSource.clip = music;
        // Play records Time.time, which NewScene has just reset to 0, so the music starts with the
        // first frame.
        audioSource.Play();
        musicObj.AddComponent<AudioReactor>();
    }
}
