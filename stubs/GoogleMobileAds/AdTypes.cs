// Stand-in of the ad SDK's public types that src/GoogleMobileAds/Common names; the game calls none of their members.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest { }

	public class AdSize { }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }
}
