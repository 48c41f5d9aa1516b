// Stand-in for Google Play Services Ads: the banner keeps the request it was given and shows no ad.
using System.Collections.Generic;
using Android.Content;
using Android.Views;

namespace Android.Gms.Ads
{
	public class AdRequest : Java.Lang.Object
	{
		AdRequest(IReadOnlyList<string> testDevices) { TestDevices = testDevices; }

		public IReadOnlyList<string> TestDevices { get; }

		public class Builder
		{
			readonly List<string> testDevices = new List<string>();

			public Builder AddTestDevice(string deviceId)
			{
				testDevices.Add(deviceId);
				return this;
			}

			public AdRequest Build() => new AdRequest(testDevices);
		}
	}

	public class AdView : View
	{
		public AdView(Context context) : base(context) { }

		public AdRequest Request { get; private set; }

		/// <summary>
		/// Only keeps the request; Google's AdView would fetch an ad.
		/// </summary>
		public void LoadAd(AdRequest adRequest) => Request = adRequest;

		public override string ToString() => Request == null ? "" : "anuncio solicitado (sin anuncio)";
	}
}
