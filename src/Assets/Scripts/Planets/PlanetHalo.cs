using UnityEngine;

/// <summary>
/// Turns each frame to face directly away from the camera, so the halo always presents the same
/// side to the view.
/// </summary>
public class PlanetHalo : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Quaternion lookingTowards = Quaternion.LookRotation(transform.position - Camera.main.transform.position);
        transform.rotation = lookingTowards;
    }
}
