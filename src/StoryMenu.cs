using UnityEngine;

/// <summary>
/// Story screen. It can return to the main menu or go straight to the market.
/// </summary>
public class StoryMenu : MonoBehaviour {

	public QuadButton btnBack;
	public QuadButton background;
	public QuadButton btnStart;
	
	public StartMenu mainMenu;
	public MarketMenu marketMenu;
	public bool block;
	
	// Use this for initialization
	public void Load(float sizeX, float sizeY,Vector3 tempSize) {
		
		background.Destroy ();
		background.Load (sizeX, sizeY);	
		btnBack.Load (sizeX, sizeY);
		btnBack.transform.localScale = tempSize;
		
		btnStart.Load (sizeX, sizeY);
		btnStart.transform.localScale = tempSize;
		btnStart.SetText ("Start");
	}
	
	// Update is called once per frame
	void Update () {
		bool isPressed = false;
		if (Application.platform != RuntimePlatform.Android) {
			isPressed = Input.GetMouseButton(0);
		} else {
			if(Input.touchCount>0){
				isPressed = true;
			}	
		}
		
		// The press that opened this screen is ignored until it is released. There is no hold latch
		// after that, so a press held across frames is handled on every frame.
		if(!isPressed){
			block=false;
		}
		if (isPressed && !block) {				
			Vector2 mousePos;
			if (Application.platform != RuntimePlatform.Android) {
				mousePos = mainMenu.camera2d.ScreenToWorldPoint (Input.mousePosition);
			} else {
				mousePos = mainMenu.camera2d.ScreenToWorldPoint (Input.touches [0].position);
			}
			if(btnBack.isClicked(mousePos)) {
				mainMenu.PlaySound (mainMenu.sndBack);
				mainMenu.gameObject.SetActive(true);
				gameObject.SetActive(false);
			}
			else if(btnStart.isClicked(mousePos)) {
				mainMenu.PlaySound (mainMenu.sndBtn);
				mainMenu.camera2d.audio.clip=mainMenu.sndMarket;	
				mainMenu.camera2d.audio.Play();
				// Presetting isHolding keeps the market from reacting to the same touch that
				// opened it.
				marketMenu.isHolding = true;
				marketMenu.gameObject.SetActive(true);
				gameObject.SetActive(false);			
			}
		}
	}
}
