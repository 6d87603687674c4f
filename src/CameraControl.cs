using UnityEngine;

/// <summary>
/// Flies the "Main Camera" forward along z at its speed, which the meteors and walls read.
/// </summary>
public class CameraControl : MonoBehaviour
{
    public float speed;

    // Update is called once per frame
    void Update()
    {
        //flyttar kameran framåt
        transform.position += new Vector3(0, 0, speed * Time.deltaTime);
    }

    public float GetCameraSpeed()
    {
        return speed;
    }
}
