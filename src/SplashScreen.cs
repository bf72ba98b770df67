/*
 * Shows a full-screen background, then activates the main menu and deactivates itself once about
 * three seconds have passed. Its size comes from the main menu's orthographic camera.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour {
	public QuadButton background;
	public StartMenu mainMenu; 
	public float startTime;

	// Use this for initialization
	void Start () {
		float sizeX = mainMenu.camera2d.orthographicSize*mainMenu.camera2d.aspect;
		float sizeY = mainMenu.camera2d.orthographicSize;
		
		background.Destroy ();
		background.Load (sizeX, sizeY);
		startTime=Time.deltaTime;
	}
	
	// Update is called once per frame
	void Update () {
		startTime+=Time.deltaTime;
		if(startTime>3.0f){
			mainMenu.gameObject.SetActive(true);
			gameObject.SetActive(false);
		}
	}
}
