using UnityEngine;

public class AdManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GoogleMobileAdsPlugin.ShowBannerView();
    }

    // Update is called once per frame
    void Update()
    {
        // On Android the back button arrives as Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Close();
        }
    }

    public void Close(){
        // Hide the banner shown in Start before returning.
        GoogleMobileAdsPlugin.HideBannerView();
        Application.LoadLevel("Main");
    }
}
