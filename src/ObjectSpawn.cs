/*
 * Spawns obstacles ahead of the camera in timed regions, paced by an audio level read from
 * AudioReactor. Each frame, Update deletes objects left behind, spawns the active region's
 * obstacles on a beat, randomly adds rotors and holes, slides following meteors toward the camera,
 * grows new objects and switches region when time runs out. The objects and scales lists stay
 * index-aligned: every spawn method adds one entry to each. Regions 0 to 4 are meteors, following
 * meteors, lasers, tunnel and walls.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectSpawn : MonoBehaviour
{
    public GameObject meteorPrefab;
    public GameObject followingMeteorPrefab;
    public GameObject rotorPrefab;
    public GameObject doubleRotorPrefab;
    public GameObject holePrefab;
    public GameObject laserPrefab;
    public GameObject ringPrefab;
    public GameObject tunnelPrefab;
    public GameObject wallPrefab;
    public GameObject camera;
    public GameObject reactorObj;
    public int sample;
    public float threshold;
    public int spawnNumber = 5;
    private List<GameObject> objects = new List<GameObject>();
    /// <summary>
    /// Target size for the object at the same index in objects: the y length for lasers, the x
    /// width for rotors, otherwise a uniform size.
    /// </summary>
    private List<float> scales = new List<float>();
    private AudioReactor reactor;
    private int laserSpawnAmount = 2;
    private int fMeteorSpawnAmount = 3;
    /// <summary>
    /// Set when the volume rises above threshold and cleared only once it drops below a tenth of
    /// it, so one loud passage spawns one wave.
    /// </summary>
    private bool overThreshold;
    private int region;
    private float time;
    private bool tunnelSpawned;
    private bool tunnelEnded;
    /// <summary>
    /// The world z at which the current tunnel counts as passed; SpawnTunnel sets it to the camera
    /// z plus 60, ten units beyond the tunnel's spawn point.
    /// </summary>
    private float tunnelEndPos;
    private float followingSpeed = 0;
    private int level;
    private int wallCounter = 0;
    private int wallDirection;
    private bool[] regions;
    // Start is called before the first frame update
    void Start()
    {
        reactor = reactorObj.GetComponent<AudioReactor>();
        regions = new[] { true, false, false, false, false };
    }

    // Update is called once per frame
    void Update()
    {
        //time för att byta region
        time = time + Time.deltaTime;

        //Förstör objekt
        Delete();

        // Öka svårighetsgrad
        if (camera.transform.position.z > 1000 && level == 0)
        {
            // This runs once only, because level becomes 1; lasers per beat rise from 2 to 3 and
            // following meteors from 3 to 4.
            level = level + 1;
            laserSpawnAmount = laserSpawnAmount + 1;
            fMeteorSpawnAmount = fMeteorSpawnAmount + 1;
        }

        //Spawna baserat på regionen och beatet.
        if(reactor.GetClipVolume(sample) > threshold && !overThreshold)
        {
            overThreshold = true;
            if (region == 0)
            {
                //meteores region
                for (int i = 0; i < spawnNumber; i++)
                {
                    SpawnMeteor(meteorPrefab);
                }
                if(Random.value > 0.5)
                {
                    SpawnMeteor(meteorPrefab, camera);
                }

            }else if(region == 2)
            {
                //lasers
                for (int i = 0; i < laserSpawnAmount; i++)
                {
                    SpawnLaser();
                }
            }
            else if(region == 1)
            {
                //meteores som flyger mot spelaren
                for (int i = 0; i < fMeteorSpawnAmount; i++)
                {
                    SpawnMeteor(followingMeteorPrefab);
                }
            }
            else if(region == 4)
            {
                if(wallCounter == 0)
                {
                    //väggar
                    SpawnWall();
                }
                // The counter toggles between 0 and 1 after the check, so walls appear on every
                // second beat in region 4, starting with the first.
                wallCounter = (wallCounter + 1)%2;
            }
        }else if(reactor.GetClipVolume(sample) < threshold - threshold * 0.9f)
        {
            // The rearm level is threshold times 0.1; with a threshold of 0.5, the volume must
            // fall below 0.05 before the next beat can spawn.
            overThreshold = false;
        }

        //om spelaren är i tunnelregionen
        if(region == 3 && !tunnelSpawned)
        {
            // SpawnTunnel must run before the end check below, because it sets tunnelEndPos; a
            // stale or initial value behind the camera would end this region at once.
            SpawnTunnel();
            tunnelSpawned = true;
        }
        if(camera.transform.position.z > tunnelEndPos && region == 3)
        {
            tunnelEnded = true;
        }

        //Gradvis rörelse av objekten som följer mot spelaren.
        if(followingSpeed < 0.6)
        {
            // Adds 1 per 500 seconds, so the extra speed reaches 0.6 after about 300 seconds, and
            // meteors then close in at about 1 unit per second instead of 0.4.
            followingSpeed = followingSpeed + Time.deltaTime/500;
        }
        for (int i = 0; i < objects.Count; i++)
        {
            
            if (objects[i].tag == "FollowingMeteor")
            {
                // The target keeps the meteor's own z, so it only slides sideways and vertically
                // toward the camera while staying at its depth.
                Vector3 meteorPos = new Vector3(camera.transform.position.x, camera.transform.position.y, objects[i].transform.position.z);
                objects[i].transform.position = Vector3.MoveTowards(objects[i].transform.position, meteorPos, Time.deltaTime * (0.4f + followingSpeed));
            }
        }

        // This is a 1 percent chance checked each frame, so rotors are tried more often at higher
        // frame rates; only regions 0 to 2 get them.
        if(Random.value < 0.01 && region < 3)
        {
            //spawna rotor i regionerna med runda hål
            if(level < 1)
            {
                SpawnRotor(rotorPrefab);
            }
            else {
                if (Random.value < 0.5f)
                {
                    SpawnRotor(rotorPrefab);
                    Debug.Log("Rotor");
                }
                else
                {
                    SpawnRotor(doubleRotorPrefab);
                    Debug.Log("Double");
                }
            }
        }

        if(Random.value < 0.01 && region < 3)
        {
            //spawna hålet i regionerna med runda hål
            SpawnHole();
        }


        //Gradvis rörelse av objekten som spawnas
        for (int i = 0; i < objects.Count; i++)
        {
            if(objects[i].tag == "Meteor" || objects[i].tag == "FollowingMeteor")
            {   
                // Meteors start at zero scale and grow 0.4 per second, so a 0.2 target is reached
                // in about half a second; the last step can overshoot slightly.
                if (objects[i].transform.localScale.x < scales[i])
                {
                    objects[i].transform.localScale = objects[i].transform.localScale + new Vector3(0.4f * Time.deltaTime, 0.4f * Time.deltaTime, 0.4f * Time.deltaTime);
                }
            }else if(objects[i].tag == "Rotor")
            {
                if (objects[i].transform.localScale.x < scales[i])
                {
                    objects[i].transform.localScale = objects[i].transform.localScale + new Vector3(1f * Time.deltaTime, 0, 0);
                }
            }else if(objects[i].tag == "Laser")
            {
                if (objects[i].transform.localScale.y < scales[i])
                {
                    // Lasers start with zero length and stretch 10 per second toward 10, which
                    // takes about one second.
                    objects[i].transform.localScale = objects[i].transform.localScale + new Vector3(0, 10 * Time.deltaTime, 0);
                }
            }
        }

        //byta region
        int regionDuration = 0;
        if(region == 3)//om spelaren är i tunnelregionen tar det längre tid att komma till nästa region
        {
            regionDuration = 100;
        }
        else
        {
            regionDuration = 18;
        }

        // A tunnel region ends when the camera passes tunnelEndPos, or after 100 seconds if it
        // never does; other regions last 18 seconds.
        if (time > regionDuration || tunnelEnded)
        {
            time = 0;
            bool resetCheck = true;
            int newRegion = 0;
            tunnelSpawned = false;
            tunnelEnded = false;

            //kollar om alla regioner har blivit använda
            for (int i = 0; i < regions.Length; i++)
            {
                if (!regions[i])
                {
                    resetCheck = false;
                }
            }

            //återställer regionerna som argument om alla har blivit använda i slutet
            if (resetCheck)
            {
                // After all five regions have been marked, for example 0, 2, 4, 1, 3, every flag
                // is cleared before the next pick.
                for (int i = 0; i < regions.Length; i++)
                {
                    regions[i] = false;
                }
            }

            //Väljer en ny region med argumenten
            do
            {
                // Rejecting the current region keeps it from repeating, even right after a reset
                // when every flag is false.
                newRegion = Random.Range(0, regions.Length);
            } while (regions[newRegion] || newRegion == region);
            regions[newRegion] = true;
            region = newRegion;

            //spawnar ringen om det inte är i tunnelregionen
            if(region != 3)
            {
                SpawnRing();
            }
        }
    }

    void SpawnRotor(GameObject rotorPrefab)
    {
        //kollar om det finns en rotor
        bool rotor = false;
        bool hole = false;
        int index = 0;
        // Only one rotor may exist at a time; if one is tracked, the method does nothing.
        for (int i = 0; i < objects.Count; i++)
        {
            if (objects[i].tag == "Rotor")
            {
                rotor = true;
            }
        }
        
        if (!rotor)
        {
            //spawna rotor
            GameObject go;
            float scale = 0.45f;
            Vector3 position;
            bool noTunnel = true;

            //ser ifall det finns ett hål
            for (int i = 0; i < objects.Count; i++)
            {
                if (objects[i].tag == "Hole")
                {
                    hole = true;
                    index = i;
                }
            }

            //ser ifall spelaren är i en tunnel
            for (int i = 0; i < objects.Count; i++)
            {
                if (objects[i].tag == "Tunnel")
                {
                    noTunnel = false;
                }
            }

            //om det finns ett hål så ska rotorn spawnas framför hålet
            if(hole && objects[index].transform.position.z - 10 > camera.transform.position.z)
            {
                // A hole more than 10 units ahead gets the rotor 5 to 17 units past it; for
                // example, a hole at camera z plus 30 puts the rotor at plus 35 to 47.
                position = new Vector3(0, 2, objects[index].transform.position.z + Random.Range(5f, 17f));
            }else
            {
                position = new Vector3(0, 2, camera.transform.position.z + 20);
            }
            
            if (noTunnel)
            {
                //skapa rotorn
                go = Instantiate(rotorPrefab, position, transform.rotation);
                go.transform.localScale = new Vector3(0, scale, scale);
                go.transform.Rotate(0, 0, Random.Range(0f, 360f));
                objects.Add(go);
                scales.Add(scale);
            }
        }
    }

    void SpawnHole()
    {
        //kollar om det redan finns ett hål eller en rotor
        bool rotorOrHole = false;
        for (int i = 0; i < objects.Count; i++)
        {
            if (objects[i].tag == "Hole" || objects[i].tag == "Rotor")
            {
                rotorOrHole = true;
            }
        }
        // Holes are skipped while any hole or rotor is tracked, so a hole is never added while a
        // rotor is present.
        if (!rotorOrHole)
        {
            GameObject go;
            float scale = 350;
            Vector3 position = new Vector3(0, 2, camera.transform.position.z + 30);

            //skapa hålet
            go = Instantiate(holePrefab, position, transform.rotation);
            go.transform.localScale = new Vector3(scale, scale, 5000);
            // RoundToInt over 0 to 3 gives 0, 1, 2 or 3 quarter turns, with 0 and 3 half as likely
            // as 1 and 2.
            go.transform.Rotate(0, 0, Mathf.RoundToInt(Random.Range(0f, 3f)) * 90, Space.Self);
            objects.Add(go);
            scales.Add(scale);
        }
    }

    void SpawnTunnel()
    {
        GameObject go;
        float scale = 2.6f;
        Vector3 position = new Vector3(0, 2, camera.transform.position.z + 50);
        go = Instantiate(tunnelPrefab, position, transform.rotation);
        go.transform.localScale = new Vector3(scale, scale, scale);
        go.transform.Rotate(0, 0, Mathf.RoundToInt(Random.Range(0f, 3f)) * 90, Space.Self);
        objects.Add(go);
        scales.Add(scale);
        // Update ends the tunnel region once the camera passes this z, ten units past where the
        // tunnel was placed.
        tunnelEndPos = camera.transform.position.z + 60;
    }

    void SpawnRing()
    {
        GameObject go;
        float scale = 5f;
        Vector3 position = new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(0.5f, 3.5f), camera.transform.position.z + 40);
        go = Instantiate(ringPrefab, position, transform.rotation);
        go.transform.localScale = new Vector3(scale, scale, 5*scale);
        objects.Add(go);
        scales.Add(scale);
    }

    void SpawnLaser()
    {
        //Lasers
        GameObject go;
        float scale = 10f;
        Vector3 position = new Vector3(Random.Range(-2f, 2f), Random.Range(0f, 4f), camera.transform.position.z + 10 + Random.Range(-0f, 8f));
        go = Instantiate(laserPrefab, position, transform.rotation);
        go.transform.localScale = new Vector3(0.03f, 0f, 0.03f);
        go.transform.Rotate(0, 0, Mathf.RoundToInt(Random.Range(0f, 1f)) * 90, Space.Self);
        objects.Add(go);
        scales.Add(scale);
    }

    void SpawnWall()
    {
        //Walls
        GameObject go;
        float scale = 2.5f;
        int newDirection = 0;
        Vector3 position = new Vector3(0, 2, camera.transform.position.z + 11);

        //skapa väggen
        go = Instantiate(wallPrefab, position, transform.rotation);
        go.transform.localScale = new Vector3(scale, scale, scale);

        //spawnar väggen i en riktning som är annorlunda än den förra väggen. Väggarna ändrar alltid riktning.
        do
        {
            // This retries until the direction differs from the last wall's; wallDirection starts
            // at 0, so the first wall never uses direction 0.
            newDirection = Mathf.RoundToInt(Random.Range(0f, 3f));
        } while (newDirection == wallDirection);
        wallDirection = newDirection;
        go.transform.Rotate(0, 0, wallDirection * 90, Space.Self);
        objects.Add(go);
        scales.Add(scale);
    }

    void SpawnMeteor(GameObject prefab)
    {
        //Spawnar meteorer
        GameObject go;
        float scale = Random.Range(0.1f, 0.2f);
        // Meteors appear 10 to 16 units ahead of the camera at zero scale, and their target size
        // goes into scales for the growth loop.
        Vector3 position = new Vector3(Random.Range(-2f, 2f), Random.Range(-0f, 4f), camera.transform.position.z + 10 + Random.Range(-0f, 6));
        go = Instantiate(prefab, position, transform.rotation);
        go.transform.localScale = new Vector3(0f, 0f, 0f);
        objects.Add(go);
        scales.Add(scale);
    }

    void SpawnMeteor(GameObject prefab, GameObject cam)
    {
        //Spawnar meteorer på kamerans x- och y-position
        GameObject go;
        float scale = Random.Range(0.1f, 0.2f);
        Vector3 position = new Vector3(cam.transform.position.x, cam.transform.position.y, camera.transform.position.z + 10 + Random.Range(-0f, 3));
        go = Instantiate(prefab, position, transform.rotation);
        go.transform.localScale = new Vector3(0f, 0f, 0f);
        objects.Add(go);
        scales.Add(scale);
    }

    void Delete()
    {
        //Förstör objekten som är bakom spelaren
        for (int i = 0; i < objects.Count; i++)
        {
            // Removing at i shifts the next object down to i; scales must be removed at the same
            // index to stay aligned.
            if(objects[i].transform.position.z < camera.transform.position.z - 20)
            {
                Destroy(objects[i]);
                objects.RemoveAt(i);
                scales.RemoveAt(i);
                i--;
            }
        }
    }
}
