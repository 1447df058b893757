using UnityEngine;

// Removes its object when its time runs out; setting DestroyTime again (even to 0) sets the time left.
public class yAutoDestroy : MonoBehaviour
{
    public float DestroyTime = 2f;

    void Update()
    {
        // Removal is requested once the time left reaches zero or below.
        DestroyTime -= Time.deltaTime;
        if (DestroyTime <= 0f)
        {
            Destroy(gameObject);
        }
    }
}
