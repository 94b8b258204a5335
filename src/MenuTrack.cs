using UnityEngine;

public class MenuTrack : MonoBehaviour
{
    /// <summary>
    /// Logs a page view under this object's name each time it is enabled.
    /// </summary>
    void OnEnable()
    {
        GoogleAnalytics.Instance.LogPageView(transform.name);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
