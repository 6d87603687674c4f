using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns obstacles in regions along z. The current region lies before nextRegionPos, the next one
/// after it; each beat spawns objects for both. Region ids: 0 meteors, 1 following meteors, 2
/// lasers, 3 walls, 4 tunnel.
/// </summary>
public class NewObjectSpawn : MonoBehaviour
{
    public GameObject meteorPrefab;
    public GameObject followingMeteorPrefab;
    public GameObject rotorPrefab;
    public GameObject doubleRotorPrefab;
    public GameObject holePrefab;
    public GameObject rotatingHolePrefab;
    public GameObject laserPrefab;
    public GameObject ringPrefab;
    public GameObject tunnelPrefab;
    public GameObject wallPrefab;
    public GameObject doubleWallPrefab;
    public GameObject cam;
    public GameObject reactorObj;
    public int sample;
    public float threshold;
    public float regionSize = 40;
    private List<GameObject> objects = new List<GameObject>();
    private AudioReactor reactor;
    private bool overThreshold;
    private bool[] regionUsed;
    private int currentRegion;
    private int nextRegion;
    private float nextRegionPos;
    private bool setRegion;
    private int wallCounter;
    private int wallInterval = 2;
    private int wallDirection;
    private bool tunnelSpawned;
    private int level;
    private float difficulty;
    private float nextLevelPos = 400;
    // Start is called before the first frame update
    void Start()
    {
        // Region 0 starts marked as used, so the first pick below is always one of regions 1 to 4.
        regionUsed = new[] {true, false, false, false, false}; 
        nextRegionPos = regionSize;
        reactor = reactorObj.GetComponent<AudioReactor>();
        // Returns 0 when no difficulty has been saved, which leaves the base amounts at their
        // lowest.
        difficulty = PlayerPrefs.GetFloat("difficulty");


        //första regionen
        nextRegion = Random.Range(1, regionUsed.Length);
        regionUsed[nextRegion] = true;
    }

    // Update is called once per frame
    void Update()
    {
        // ökar svårighetsgraden
        if(cam.transform.position.z > nextLevelPos && level < 7)
        {
            level++;
            nextLevelPos += 400f;
        }

        //sätter regionerna som argument
        if(cam.transform.position.z > nextRegionPos)
        {
            setRegion = true;
            // The new region length depends on the region that is about to become current, so the
            // check must come before currentRegion is updated below.
            if(nextRegion == 4)
            {
                //tunnelregionen är mindre
                nextRegionPos = nextRegionPos + 40;
            }else
            {
                //sätter position för nästa region
                nextRegionPos = nextRegionPos + regionSize;
            }
        }

        if (setRegion)
        {
            bool reset = true;
            setRegion = false;

            //kollar om alla regioner har blivit använda
            for (int i = 0; i < regionUsed.Length; i++)
            {
                // Reset only when every entry is used; otherwise the do-while below could never
                // find a free region and would loop forever.
                if (!regionUsed[i])
                {
                    reset = false;
                }
            }

            //återställer regionUsed om alla har blivit använda
            if (reset)
            {
                for (int i = 0; i < regionUsed.Length; i++)
                {
                    regionUsed[i] = false;
                }
            }

            //ställer nuvarande region i argumentet
            currentRegion = nextRegion;


            //väljer region som inte har använts och som inte är samma som nuvarande region
            do
            {
                nextRegion = Random.Range(0, regionUsed.Length);
            } while (regionUsed[nextRegion] || nextRegion == currentRegion);
            regionUsed[nextRegion] = true;

            //ringen spawnas i de tre första regionerna
            if(nextRegion < 3)
            {
                SpawnRing();
            }
        }

        //detta är när det smäller i synkroniserad musik
        if (reactor.GetClipVolume(sample) > threshold && !overThreshold)
        {
            
            overThreshold = true;
            //spawnar objekt för båda regionerna
            SpawnOnBeat(true);
            SpawnOnBeat(false);
        }else if (reactor.GetClipVolume(sample) < threshold - threshold * 0.9f)
        {
            overThreshold = false;
        }

        //spawnar tunnel
        if(nextRegion == 4 && !tunnelSpawned)
        {
            tunnelSpawned = true;
            SpawnTunnel();
        }
        if(currentRegion == 4 && tunnelSpawned)
        {
            tunnelSpawned = false;
        }
        //spawnar rotor och hål i de tre första regionerna
        if(nextRegion < 3)
        {
            SpawnRotorHole();
        }

        // Cleanup runs after spawning in the same frame, so objects spawned this frame are
        // included in the hole and rotor clearing.
        Delete();
        DestroyAroundHole();
    }

    void SpawnOnBeat(bool forCurrentRegion)
    {
        int region;
        if (forCurrentRegion)
        {
            region = currentRegion;
        }else {
            region = nextRegion;
        }

        //spawnar objekt för varje region vid beat
        switch (region)
        {
            case 0:
                //0 = meteorer
                SpawnMeteor(meteorPrefab, 1 + level+2*difficulty, forCurrentRegion);
                break;
            case 1:
                //1 = följande meteorer
                SpawnMeteor(followingMeteorPrefab, 1+level/2+difficulty, forCurrentRegion);
                break;
            case 2:
                //2 = lasers
                SpawnLaser(laserPrefab, difficulty+level/2, forCurrentRegion);
                break;
            case 3:
                //3 = väggar
                if (Time.timeScale != 1)
                {
                    if (cam.GetComponent<CameraControl>().GetCameraSpeed() < 6)//kollar om man är långsam
                    {
                        //om spelaren är långsam så tar det längre tid att passera väggarna och då spawnar väggar med längre avstånd
                        wallInterval = 6;
                    }
                    else
                    {
                        //om man är snabb så ska man kunna hinna passera väggar snabbare. Mindre avstånd mellan väggar
                        wallInterval = 4;
                    }
                }
                else
                {
                    if (cam.GetComponent<CameraControl>().GetCameraSpeed() < 6)//kollar om man är långsam
                    {
                        //om spelaren är långsam så tar det längre tid att passera väggarna och då spawnar väggar med längre avstånd
                        wallInterval = 3;
                    }
                    else
                    {
                        //om man är snabb så ska man kunna hinna passera väggar snabbare. Mindre avstånd mellan väggar
                        wallInterval = 2;
                    }
                }
                // A wall spawns on one beat out of every wallInterval. If the interval shrinks
                // below the counter, the modulo brings it back into range.
                wallCounter = (wallCounter + 1) % wallInterval;//räknaren går upp till siffran som bestäms av argumentet. Spawnpunkten ändras
                if (wallCounter == 0)
                {
                    //varje gång counter är 0 spawnas vägg
                    SpawnWall(wallPrefab, forCurrentRegion);
                }
                break;
        }
    }

    /// <summary>
    /// amount is a float, so a fractional amount rounds up in the loop: 2.5 gives 3 tries. Tries
    /// outside the wanted region are dropped, not moved.
    /// </summary>
    void SpawnMeteor(GameObject prefab, float amount, bool forCurrentRegion)
    {
        //Spawnar meteorer
        GameObject go;
        float scale = 0.15f;
        for(int i = 0; i < amount; i++)
        {
            // första meteoren kan spawnas direkt framför spelaren 50% av gångerna
            Vector3 position = new Vector3(Random.Range(-2f, 2f), Random.Range(0f, 4f), cam.transform.position.z + 10 + Random.Range(-0f, 4f));
            // Half the time the first meteor sits right on the camera's x and y, so the player
            // cannot stay still safely.
            if (i == 0 && Random.value > 0.5f)
            {
                position = new Vector3(cam.transform.position.x, cam.transform.position.y, position.z);
            }

            //spawnar bara när objektet är i rätt region
            if(CheckRange(position.z, forCurrentRegion))
            {
                go = Instantiate(prefab, position, transform.rotation);
                go.transform.localScale = new Vector3(scale, scale, scale);
                objects.Add(go);
            }
        }
    }

    void SpawnLaser(GameObject prefab, float amount, bool forCurrentRegion)
    {
        //Lasers
        GameObject go;
        float scale = 0.1f;

        for (int i = 0; i < amount; i++)
        {
            Vector3 position = new Vector3(Random.Range(-2f, 2f), Random.Range(0f, 4f), cam.transform.position.z + 10 + Random.Range(0f, 5f));
            if (CheckRange(position.z, forCurrentRegion))
            {
                go = Instantiate(prefab, position, transform.rotation);
                go.transform.localScale = new Vector3(scale, 10, scale);
                go.transform.Rotate(0, 0, Mathf.RoundToInt(Random.Range(0f, 1f)) * 90, Space.Self);
                objects.Add(go);
            }
        }
    }

    void SpawnWall(GameObject prefab, bool forCurrentRegion)
    {
        //spawnar vägg
        GameObject go;
        float scale = 2.5f;
        int newDirection = 0;
        // Every wall spawns 11 units ahead, so whether it belongs to the current or the next
        // region depends only on where the camera is relative to nextRegionPos.
        Vector3 position = new Vector3(0, 2, cam.transform.position.z + 11);
        if (CheckRange(position.z, forCurrentRegion))
        {
            if(level > 1)
            {
                go = Instantiate(doubleWallPrefab, position, transform.rotation);
            }else
            {
                go = Instantiate(wallPrefab, position, transform.rotation);
            }
            go.transform.localScale = new Vector3(scale, scale, scale);
            // Directions are 0 to 3, quarter turns. Rerolling until the value differs from the
            // last one means two walls in a row never face the same way.
            do
            {
                newDirection = Random.Range(0, 4);
            } while (newDirection == wallDirection);
            wallDirection = newDirection;
            go.transform.Rotate(0, 0, wallDirection * 90, Space.Self);
            objects.Add(go);

            //dubblar väggen
            if (level > 1)
            {
                GameObject wallPair = Instantiate(doubleWallPrefab, position, transform.rotation);
                wallPair.transform.localScale = new Vector3(-scale, scale, scale);
                wallPair.transform.Rotate(0, 0, (wallDirection+1) * 90, Space.Self);
                objects.Add(wallPair);
            }
        }

    }

    void SpawnTunnel()
    {
        //spawnar tunnel med fast rotation
        GameObject go;
        float scale = 2.6f;
        // The tunnel is centred 20 units into region 4, which is 40 long, so it sits in the middle
        // of that region.
        Vector3 position = new Vector3(0, 2, nextRegionPos + 20);
        go = Instantiate(tunnelPrefab, position, transform.rotation);
        go.transform.localScale = new Vector3(scale, scale, scale);
        go.transform.Rotate(0, 0, Mathf.RoundToInt(Random.Range(0f, 3f)) * 90, Space.Self);
        objects.Add(go);
    }
    
    void SpawnRing()
    {
        //spawnar ring mitt i nästa region
        GameObject go;
        float scale = 5f;
        Vector3 position = new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(0.5f, 3.5f), nextRegionPos + regionSize/2);
        go = Instantiate(ringPrefab, position, transform.rotation);
        go.transform.localScale = new Vector3(scale, scale, 5*scale);
        objects.Add(go);
    }

    void SpawnRotorHole()
    {
        //spawnar bara rotor/hål om det inte redan finns ett
        bool rotorOrHoleSpawned = false;
        for (int i = 0; i < objects.Count; i++)
        {
            if (objects[i].tag == "Rotor" || objects[i].tag == "Hole")
            {
                rotorOrHoleSpawned = true;
            }
        }

        if(!rotorOrHoleSpawned)
        {
            GameObject prefab;
            int newIndex = Random.Range(0, 2);
            // The first object lands between 8 and a quarter of regionSize past the region start;
            // with regionSize 40 that is 8 to 10.
            Vector3 position = new Vector3(0, 2, nextRegionPos + Random.Range(8, regionSize * 0.25f));

            //spawnar både rotor och hål framför varandra
            for (int i = 0; i < 2; i++)
            {
                Vector3 scale;
                float zRotation;
                // The second pass flips the index, so one rotor and one hole always spawn, in
                // random order.
                newIndex = (newIndex + i) % 2;
                //väljer prefab, storlek och rotation för rotor eller hål
                if (newIndex == 0)
                {
                    scale = new Vector3(0.45f, 0.45f, 0.45f);

                    //spawnar dubbel rotor med en chans
                    if (level >= 1 && Random.value > 0.5f)
                    {
                        prefab = doubleRotorPrefab;
                    }
                    else
                    {
                        prefab = rotorPrefab;
                    }
                    zRotation = Random.Range(0f, 360f);
                }
                else
                {
                    //spawnar roterande hål med en chans
                    if (level >= 2 && Random.value >= 0.5f)
                    {
                        scale = new Vector3(2.5f, 2.5f, 2.5f);
                        prefab = rotatingHolePrefab;
                    }
                    else
                    {
                        scale = new Vector3(350, 350, 5000);
                        prefab = holePrefab;
                    }
                    // Rounding a 0..4 value gives 0 to 4, so 0 and 360 degrees both mean no turn.
                    zRotation = Mathf.RoundToInt(Random.Range(0f, 4f)) * 90;
                }

                //bestämmer positionen för objektet
                position += new Vector3(0, 0, i * Random.Range(0.4f, 0.6f) * regionSize);
                //objektet spawnas inte för nära spelaren
                if(position.z - 25 > cam.transform.position.z)
                {
                    //spawnar objektet
                    GameObject newObj = Instantiate(prefab, position, transform.rotation);
                    newObj.transform.localScale = scale;
                    newObj.transform.Rotate(0, 0, zRotation);
                    objects.Add(newObj);
                }
            }
        }
    }

    /// <summary>
    /// Objects before the boundary belong to the current region and objects after it to the next
    /// one; an object exactly on the boundary belongs to neither.
    /// </summary>
    bool CheckRange(float pos, bool forCurrentRegion)
    {
        //kollar om objektet är i rätt region
        bool inRange = false;
        if ((forCurrentRegion && pos < nextRegionPos) || (!forCurrentRegion && pos > nextRegionPos))
        {
            inRange = true;
        }
        return inRange;
    }

    bool CheckRange(float pos, bool forCurrentRegion, float offset)
    {
        //kollar om objektet är i rätt region med en offset
        bool inRange = false;
        if ((forCurrentRegion && pos < nextRegionPos + offset) || (!forCurrentRegion && pos > nextRegionPos + offset))
        {
            inRange = true;
        }
        return inRange;
    }

    void Delete()
    {
        //förstör objekt när de är bakom spelaren
        for (int i = 0; i < objects.Count; i++)
        {
            if (objects[i].transform.position.z < cam.transform.position.z - 16)
            {
                Destroy(objects[i]);
                objects.RemoveAt(i);
                i--;
            }
        }
    }

    void DestroyAroundHole()
    {
        // Förstör objekten omkring hålen och rotorerna
        float holePos = 0;
        float rotorPos = 0;
        for (int j = 0; j < objects.Count; j++)
        {
            if (objects[j].tag == "Hole")
            {
                holePos = objects[j].transform.position.z;
            }
            if (objects[j].tag == "Rotor")
            {
                rotorPos = objects[j].transform.position.z;
            }
        }

        //ta reda på om inom området runt hålen och rotorn och förstör dem
        for (int i = 0; i < objects.Count; i++)
        {
            // Hole zone is ±3.5 units and rotor zone ±1 unit on z; holes, rotors and rings are
            // never cleared.
            bool inHoleRange = (objects[i].transform.position.z > holePos - 3.5 && objects[i].transform.position.z < holePos + 3.5 && objects[i].tag != "Hole" && objects[i].tag != "Rotor" && objects[i].tag != "Ring");
            bool inRotorRange = (objects[i].transform.position.z > rotorPos - 1 && objects[i].transform.position.z < rotorPos + 1 && objects[i].tag != "Hole" && objects[i].tag != "Rotor" && objects[i].tag != "Ring");
            if ((inHoleRange || inRotorRange) && objects[i].tag != "Ring")
            {
                Destroy(objects[i]);
                objects.RemoveAt(i);
                i--;
            }
        }
    }
}
