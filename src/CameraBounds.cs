using UnityEngine;

public class CameraBounds : MonoBehaviour
{
    public GameObject camBounds;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Bounds come from camBounds' BoxCollider2D and are read every frame, so moving or
        // resizing it is picked up.
        transform.position = new Vector3(transform.position.x, Mathf.Clamp(transform.position.y, camBounds.GetComponent<BoxCollider2D>().bounds.min.y, camBounds.GetComponent<BoxCollider2D>().bounds.max.y), transform.position.z);
    }
}
