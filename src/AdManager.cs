using UnityEngine;
using UnityEngine.UI;
using admob;

public class AdManager : MonoBehaviour
{
	private int interstitial_shown=1;
	private  bool b = true;
	public static AdManager Instance {get;set;}
	// Use this for initialization
	void Start () {

		Instance = this;
		DontDestroyOnLoad (gameObject);
		
		admob.Admob.Instance ().initAdmob ("YOUR_ADMOB_BANNER_UNIT_ID","YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		admob.Admob.Instance().loadInterstitial();
	}
	// Update is 	called once per frame
	void Update () {
		// interstitial_shown is 0 after show_banner or show_video; the interstitial shows on the first
		// frame it is ready, then interstitial_shown returns to 1 and the next one loads.
		if(admob.Admob.Instance().isInterstitialReady() && interstitial_shown==0){
			admob.Admob.Instance().showInterstitial();
			admob.Admob.Instance().loadInterstitial();
			interstitial_shown=1;
		}
	}
	public void show_banner(){
		admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 4, "defaultBanner");
		interstitial_shown = 0;
	}
	public void show_video(){
		interstitial_shown = 0;
	}
}
