/*
 * Shows the Android plugin's interstitial ad once jflag is set and the plugin reports the ad
 * loaded, then clears the flag.
 */
using UnityEngine;

public class AdmobGwangGo : MonoBehaviour {

	private AdmobGwangGo s_Controller;
	
	private AndroidJavaObject jo;
	public bool jflag = false;
	
	void Awake(){
		s_Controller = this;
		jo = new AndroidJavaObject("com.example.googleplayplugin.playads");
	}

	void OnGUI(){
		if(jflag && jo.Call<bool>("isInterstitialLoaded")){
			jo.Call("displayInterstitial");
			jflag=false;
		}
	}
}
