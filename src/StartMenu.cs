/*
 * Runs the main menu. Load sizes every button and sub-menu from the camera's visible area. Update
 * sends each new press to the first button it hits, which plays a sound and switches screens, or
 * calls an Android Java object for the store or the web link. Screens opened from here get block
 * set first, and isHolding here stops a held press from acting again.
 */
using UnityEngine;

public class StartMenu : MonoBehaviour {
	
	//Sounds
	public AudioSource soundFx;
	public AudioClip sndBack;
	public AudioClip sndBuy;
	public AudioClip sndSel;
	public AudioClip sndBtn;
	public AudioClip sndMarket;
	public AudioClip sndMain;

	public Camera camera2d;

	//Main buttons
	public QuadButton btnStart;
	public QuadButton btnStory;
	public QuadButton btnOptions;
	public QuadButton btnCredits;
	public QuadButton background;
	public QuadButton btnExit; 	public QuadButton btnBuy;
	public QuadButton btnFace;
	
	//Other Scenes
	public OptionMenu optionMenu;
	public StoryMenu storyMenu;
	public CreditMenu creditMenu;
	public MarketMenu marketMenu;	
	public TutorialScreen tutorial;
		
	public bool isHolding;

	public string UrlLink;
	public AndroidJavaObject jo;
	public AndroidJavaObject buyShop;
	public string base64EncodedPublicKey = "Set Base64PublicKey Here";
	public string ITEM_SKU="Set Item Sku here";

	public void Load() {
		// Half-width and half-height of the orthographic view in world units; buttons multiply
		// their fractional bounds by these.
		float sizeX = camera2d.orthographicSize * camera2d.aspect;
		float sizeY = camera2d.orthographicSize;

		// The button scale is proportional to the view size; e.g. a half-width of 17.777778 gives
		// an x scale of 2.
		float temp_sizeX = sizeX/8.888889f;
		float temp_sizeY = sizeY/5f;
		
		Vector3 temp_size = new Vector3 (temp_sizeX,temp_sizeY,1);	
		
		background.Destroy ();
		btnFace.Destroy();
		btnBuy.Destroy ();

		btnStart.Load (sizeX, sizeY);
		btnStory.Load (sizeX, sizeY);
		btnOptions.Load (sizeX, sizeY);
		btnCredits.Load (sizeX, sizeY);
		btnExit.Load (sizeX, sizeY);
		btnFace.Load (sizeX, sizeY);
		btnBuy.Load (sizeX, sizeY);		
		background.Load (sizeX, sizeY);
				
		// Scale is set after Load has placed each button; the background keeps its own scale.
		btnStart.transform.localScale = temp_size;
		btnStory.transform.localScale = temp_size;
		btnOptions.transform.localScale = temp_size;
		btnCredits.transform.localScale = temp_size;		
		btnExit.transform.localScale = temp_size;		
		btnFace.transform.localScale = temp_size;
		btnBuy.transform.localScale = temp_size;

		btnStart.SetText ("Start");
		btnStory.SetText ("History");
		btnOptions.SetText ("Options");
		btnCredits.SetText ("Credits");
		
		// Each sub-menu receives the same view size and button scale as this menu.
		optionMenu.Load (sizeX, sizeY, temp_size);
		storyMenu.Load (sizeX, sizeY, temp_size);
		creditMenu.Load(sizeX, sizeY, temp_size);
		marketMenu.Load(sizeX, sizeY, temp_size);
		tutorial.Load(sizeX,sizeY,temp_size);
	}

	void Start() {
		Load ();
	}
	void Update () {
		bool isPressed = false;

		// On desktop the left mouse button counts as a press; on Android any active touch does.
		if (Application.platform != RuntimePlatform.Android) {
			isPressed = Input.GetMouseButton(0);
		} else {
			if(Input.touchCount>0){
				isPressed = true;
			}	
		}

		// Only the first frame of a press is handled; isHolding stays true until release, so a
		// held press does not fire again.
		if (isPressed && !isHolding) {				
			Vector2 mousePos;
			if (Application.platform != RuntimePlatform.Android) {
				mousePos = camera2d.ScreenToWorldPoint (Input.mousePosition);
			} else {
				mousePos = camera2d.ScreenToWorldPoint (Input.touches [0].position);
			}
			
			// Buttons are tested in this order and only the first hit acts, so where bounds
			// overlap the earlier button wins.
			if(btnExit.isClicked(mousePos)) {				
				Application.Quit ();											
			}
			else if(btnStart.isClicked(mousePos)) {
				PlaySound (sndBtn);				
				camera2d.audio.clip=sndMarket;	
				camera2d.audio.Play();
				// block makes the next screen ignore this same press until it is released.
				tutorial.block=true;
				tutorial.gameObject.SetActive(true);
				gameObject.SetActive(false);			
			}
			else if(btnOptions.isClicked(mousePos)) {
				PlaySound (sndBtn);
				optionMenu.block=true;
				optionMenu.gameObject.SetActive(true);
				gameObject.SetActive(false);
			}
			else if(btnStory.isClicked(mousePos)){
				PlaySound (sndBtn);
				storyMenu.block=true;
				storyMenu.gameObject.SetActive(true);
				gameObject.SetActive(false);
			}
			else if(btnCredits.isClicked(mousePos)){
				PlaySound (sndBtn);
				creditMenu.block=true;
				creditMenu.gameObject.SetActive(true);
				gameObject.SetActive(false);
			}			
			else if(btnBuy.isClicked(mousePos)){
				openShop();
			}
			else if(btnFace.isClicked(mousePos)){
				openWeb();
			}
			// Set even when no button was hit, so a press that slides onto a button afterwards
			// does nothing.
			isHolding = true;
		}
		else if(!isPressed) {
			isHolding = false;			
		}				
	}

	public void PlaySound(AudioClip clip){
		soundFx.clip = clip;
			soundFx.Play ();

	}
	/// <summary>
	/// Creating the Java object with the link is the whole action; the result is only stored in jo.
	/// </summary>
	public void openWeb(){
		if (Application.platform == RuntimePlatform.Android) {
			jo = new AndroidJavaObject ("arkeeper.valdebex.unityFacebook.MainFacebook", UrlLink); 
		}
	}
	void Awake()
	{
		// buyShop is created only on Android, and openShop checks the platform before it uses it.
		if(Application.platform == RuntimePlatform.Android){	
			buyShop=new AndroidJavaObject("arkeeper.valdebex.unityInAppPurchase.MainInAppPurchase",base64EncodedPublicKey,ITEM_SKU,"buyRemoveAds","preferencesARKEEKER");
		}
	}
	/***Lunch a store where we buy virtual objects. --->In this case Remove add.***/
	public void openShop()
	{	
		Debug.Log("Open shop is called");
		if(Application.platform == RuntimePlatform.Android)
		{
			// buyItem is called only when checkBuyedAds returns false.
			if(!buyShop.Call<bool>("checkBuyedAds")){			
				buyShop.Call("buyItem");
			}		
		}
	}
}
