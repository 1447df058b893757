using UnityEngine;

public class RotationSprite : MonoBehaviour
{
    public float RotateZ = 0f;
    public bool IsRotate = true;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (IsRotate)
        {
            // Turns at 120 degrees per second whatever the frame rate. Wrapping keeps RotateZ
            // within -180 to 180, so 181 becomes -179, the same orientation.
            RotateZ += 120f * Time.deltaTime;
            if (RotateZ >= 180f)
            {
                RotateZ -= 360f;
            }
            gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, RotateZ));
        }
    }
}
