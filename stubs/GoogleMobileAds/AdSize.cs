// Stand-in for the Google mobile ads service (an ad service: a plain stand-in). It prints what it shows and loads a blank ad.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);
		public readonly int width, height;

		public AdSize(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}
}
