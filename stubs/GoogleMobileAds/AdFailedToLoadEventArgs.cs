// Stand-in for the Google mobile ads service (an ad service: a plain stand-in). It prints what it shows and loads a blank ad.
using System;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
	}
}
