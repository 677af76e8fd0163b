// Stand-in for the Google Mobile Ads Unity plug-in (an ad service, not on these machines): it shows no
// ad and only keeps whether the banner would show.
public static class GoogleMobileAdsPlugin
{
	public static bool bannerShown;

	public static void ShowBannerView() { bannerShown = true; }

	public static void HideBannerView() { bannerShown = false; }
}
