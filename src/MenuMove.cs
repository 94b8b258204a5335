using UnityEngine;

/// <summary>
/// Starts hidden and snaps to the origin, keeping its own depth.
/// </summary>
public class MenuMove : MonoBehaviour
{
    void Start()
    {
        this.gameObject.SetActive(false);
        this.transform.position = new Vector3(0, 0, this.transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
