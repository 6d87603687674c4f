/*
 * Fills the scene once, on start, with 20 meteors and 10 lasers at random points inside a fixed
 * box, all using this object's rotation.
 */
using UnityEngine;

public class MenuObjects : MonoBehaviour
{
    public GameObject prefab;
    public GameObject laserPrefab;
    // Start is called before the first frame update
    void Start()
    {
        for (int i = 0; i < 20; i++)
        {
            // This passes the prefab field, which the parameter of the same name in SpawnMeteor
            // shadows.
            SpawnMeteor(prefab);
            if(i%2 == 0)
            {
                SpawnLaser();
            }
        }
    }

    void SpawnMeteor(GameObject prefab)
    {
        //Spawnar meteorer
        float scale = 0.2f;
        Vector3 position = new Vector3(Random.Range(-2.5f, 2.5f), Random.Range(-0.5f, 4.5f), Random.Range(1f, 6f));
        GameObject go = Instantiate(prefab, position, transform.rotation);
        go.transform.localScale = new Vector3(scale, scale, scale);
    }

    void SpawnLaser()
    {
        //Lasers
        Vector3 position = new Vector3(Random.Range(-2f, 2f), Random.Range(0f, 4f), Random.Range(1f, 6f));
        GameObject go = Instantiate(laserPrefab, position, transform.rotation);
        go.transform.localScale = new Vector3(0.03f, 5f, 0.03f);
        // RoundToInt of a value from 0 to 1 gives 0 or 1, so each laser either stands upright or
        // is turned 90 degrees.
        go.transform.Rotate(0, 0, (Mathf.RoundToInt(Random.Range(0f, 1f)) * 90), Space.Self);
    }
}
