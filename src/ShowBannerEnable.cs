using UnityEngine;

public class ShowBannerEnable : MonoBehaviour
{
    /// <summary>
    /// Runs each time the object is enabled, so the bottom banner is re-shown.
    /// </summary>
    void OnEnable()
    {
        AVAdMobManager.Instance.ShowBannerWithConfiguration(AVAdPositionConfiguration.eAdConfigBottomCenter);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
