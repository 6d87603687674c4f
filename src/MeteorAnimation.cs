/*
 * Makes an object grow in from zero size and tumble at a random, fixed speed on each axis.
 */
using UnityEngine;

public class MeteorAnimation : MonoBehaviour
{
    // Start is called before the first frame update
    float rotX;
    float rotY;
    float rotZ;
    float finalScale;
    void Start()
    {
        rotX = Random.Range(-100f, 100f);
        rotY = Random.Range(-100f, 100f);
        rotZ = Random.Range(-100f, 100f);
        // The current x scale is saved as the target before it is zeroed; swapping these lines
        // would leave the target at 0.
        finalScale = gameObject.transform.localScale.x;
        gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
    }

    // Update is called once per frame
    void Update()
    {
        if(gameObject.transform.localScale.x < finalScale)
        {
            // The object grows by twice the target per second, so it reaches full size in about
            // half a second, possibly overshooting on the last frame.
            float scaleChange = (Time.deltaTime * finalScale * 2);
            gameObject.transform.localScale += new Vector3(scaleChange, scaleChange, scaleChange);
        }
        gameObject.transform.Rotate(rotX * Time.deltaTime, rotY * Time.deltaTime, rotZ * Time.deltaTime);
    }
}
