using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds scene references. Its lifecycle hooks have no body.
/// </summary>
public class ObjectManager : MonoBehaviour
{
    public Collider2D floor;
    public List<GameObject> AllObjects;
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
