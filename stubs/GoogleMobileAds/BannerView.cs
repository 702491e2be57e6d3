// Stand-in for the Google mobile ads service (an ad service: a plain stand-in). It prints what it shows and loads a blank ad.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		readonly string adUnitId;
		readonly AdSize size;
		readonly AdPosition position;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.size = size;
			this.position = position;
		}

		// The ad arrives on a later frame, as from the network.
		public void LoadAd(AdRequest request)
		{
			AdsEventExecutor.Post(() =>
			{
				Debug.Log(string.Format("[ads] {0} {1}x{2} banner at {3}: blank ad loaded", adUnitId, size.width, size.height, position));
				if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
			});
		}

		public void Show()
		{
			Debug.Log("[ads] banner shown");
		}

		public void Hide()
		{
			Debug.Log("[ads] banner hidden");
		}

		public void Destroy()
		{
			Debug.Log("[ads] banner destroyed");
		}
	}
}
