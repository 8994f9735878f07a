// Stand-in for the ad SDKs' types that the ad-code data hands out: Google Mobile Ads' AdPosition and
// AdSize, and the i-mobile plugin's position and ad type.
namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom, Center }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);
		public static readonly AdSize MediumRectangle = new AdSize(300, 250);

		public int Width { get; }
		public int Height { get; }
		public AdSize(int width, int height) { Width = width; Height = height; }
		public override string ToString() { return Width + "x" + Height; }
	}
}

public class IMobileSdkAdsUnityPlugin
{
	public enum AdValignPosition { TOP, MIDDLE, BOTTOM }
	public enum AdType { BANNER, MEDIUM_RECTANGLE }
}
