using UnityEngine;

/// <summary>
/// Marker type only; Fox checks for this component to decide to jump.
/// </summary>
public class GraveStone : MonoBehaviour
{
    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
