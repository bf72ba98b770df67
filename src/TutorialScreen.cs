/*
 * Shows a background and hands over to the market menu on the first press that begins after this
 * screen opened.
 */
using UnityEngine;

public class TutorialScreen : MonoBehaviour {

	public QuadButton background;
	
	public MarketMenu marketMenu;
	public bool block; 
	

	public void Load(float sizeX, float sizeY,Vector3 tempSize) {
		
		background.Destroy ();
		background.Load (sizeX, sizeY);	
		
	}
	
	void Update () {
		bool isPressed = false;
		
		if (Application.platform != RuntimePlatform.Android) {
			isPressed = Input.GetMouseButton(0);
		} else {
			if(Input.touchCount>0){
				isPressed = true;
			}	
		}
		// The opener sets block while its press is still held; it clears once input is released,
		// so that press cannot skip this screen.
		if(!isPressed){
			block=false;
		}
		
		if (isPressed && !block) {				
			// The market ignores the press that opened it until it is released.
			marketMenu.isHolding = true;
			marketMenu.gameObject.SetActive(true);
			gameObject.SetActive(false);
			
		}
	}
}
