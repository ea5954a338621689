// Stand-in for the Java ad plugin that AndroidJavaObject opens, an ad service that is not rebuilt: an
// interstitial is always loaded, and showing one is said and counted.
#pragma warning disable CS8981 // the class keeps the Java plugin's name, which AndroidJavaObject opens
namespace com.example.googleplayplugin
{
	public class playads
	{
		public static int interstitialsShown;

		public bool isInterstitialLoaded()
		{
			return true;
		}

		public void displayInterstitial()
		{
			interstitialsShown++;
			System.Console.WriteLine("Ad: interstitial shown");
		}
	}
}
