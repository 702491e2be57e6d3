// Stand-in for the Google mobile ads service (an ad service: a plain stand-in). It prints what it shows and loads a blank ad.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}
}
