using UnityEngine;

public class MeteorFollow : MonoBehaviour
{
    // Start is called before the first frame update
    float followingSpeed = 0.4f;
    GameObject cam;
    /// <summary>
    /// Speed is fixed at spawn as a tenth of the camera speed; later camera speed changes do not
    /// affect meteors already spawned.
    /// </summary>
    void Start()
    {
        cam = GameObject.Find("Main Camera");
        followingSpeed = cam.GetComponent<CameraControl>().GetCameraSpeed()*0.1f;
    }

    // Update is called once per frame
    void Update()
    {
        //flyttar meteorerna som går mot spelaren direkt mot spelaren
        Vector3 meteorPos = new Vector3(cam.transform.position.x, cam.transform.position.y, gameObject.transform.position.z);
        // Only x and y are chased; z stays the meteor's own, so it drifts sideways into the
        // player's lane while the player flies toward it.
        gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, meteorPos, Time.deltaTime * followingSpeed);
    }
}
