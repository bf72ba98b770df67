using UnityEngine;

/// <summary>
/// Creates the native banner on Android and asks the Java side every second whether the ad-free
/// purchase has been made.
/// </summary>
public class AdsPlayer : MonoBehaviour {
	// Its a simple class that prompts the java code for the advertisement.
	public enum AdsSize {BANNER,MEDIUM_RECTANGLE,FULL_BANNER,LEADERBOARD,SMART_BANNER};	
	public enum AdPosition {TOP,BOTTOM,TOP_LEFT,TOP_RIGHT,BOTTOM_LEFT,BOTTOM_RIGHT};
	
	public AdsSize Ads_Size;/*Banner size,Medium,Full Leaderboard,Smart phone/Tablet*/
	public AdPosition Ads_Position;/*Where the banner is going to be located*/
	public AndroidJavaObject jo;/*Class to connect java code to unity*/
	
	/*****Public variables *************************/
	/*Admob id..*/
	public string AdmobId="PutAdmobIdHere";	
	public int maxNumClicksPerDay=1;
	/********************************************/
	void Start(){
		//Test if the platform is for android
		if(Application.platform==RuntimePlatform.Android){
			// The enum values are cast to int, so their order must match the constants on the Java
			// side.
			jo=new AndroidJavaObject("arkeeper.valdebex.unityGooglePlugIn.playads",AdmobId,(int)Ads_Position,(int)Ads_Size,maxNumClicksPerDay);	
			// The check starts at once and repeats every second. On other platforms jo stays null
			// and the check never runs.
			InvokeRepeating("checkBuyAds",0,1.0f);
		}
	}
	/*This method prompts to the java method in order to control the interactivity with the google play.
	 * Be reprinting the advertisement 
	 * */
	public void checkBuyAds(){
		jo.Call("checkBuyedAds");
	}
}
