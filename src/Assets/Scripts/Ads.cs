using UnityEngine;
using GoogleMobileAds.Api;

public class Ads : MonoBehaviour
{
	public GameObject character; //the hero, kept between levels
	public string interstitialId;
	
	[HideInInspector]
	public bool win; //last fight won?
	[HideInInspector]
	public bool logined; //intro seen in this run?
	
	static Ads instance;
	InterstitialAd interstitial;
	int playTimes;
	
	void Awake()
	{
		if(instance != null) //1Main loaded again, keep the first
		{
			DestroyImmediate(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
		RequestInterstitial();
	}
	
	public void PlusPlayTimes()
	{
		playTimes++;
		Debug.Log("plays: " + playTimes);
		if(playTimes % 3 == 0 && interstitial.IsLoaded()) //every third play
		{
			interstitial.Show();
			RequestInterstitial();
		}
	}
	
	void RequestInterstitial()
	{
		if(interstitial != null) interstitial.Destroy();
		interstitial = new InterstitialAd(interstitialId);
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}
}
