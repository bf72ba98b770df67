using UnityEngine;

/// <summary>
/// Standalone version of the social-link opener, matching StartMenu.openWeb.
/// </summary>
public class FacebookLink : MonoBehaviour {
	public string UrlLink;	
	public AndroidJavaObject jo;
	/***Lunch the android browser when we tap on the facebook logo ---> from the start menu***/
	public void openWeb(){
		Debug.Log("open");
		if(Application.platform == RuntimePlatform.Android)
		{
			// Constructing this Java object opens the URL.
			jo=new AndroidJavaObject("arkeeper.valdebex.unityFacebook.MainFacebook",UrlLink);
		}
	}
}
