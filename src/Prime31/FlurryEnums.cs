/*
 * Flurry ad placement and gender enums; BannerBottom and Male are both zero, the defaults.
 */
namespace Prime31
{
	public enum FlurryAdPlacement
	{
		BannerBottom = 0,
		BannerTop,
		FullScreen
	}

	public enum FlurryGender
	{
		Male,
		Female,
		Unknown
	}
}
