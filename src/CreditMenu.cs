/*
 * Runs the credits screen. Load sizes the background and back button from the caller's view
 * extents and scale. Update polls the mouse, or any touch on Android, each frame. A press on the
 * back button plays the start menu's back sound, reactivates that menu and deactivates this
 * object.
 */
using UnityEngine;

public class CreditMenu : MonoBehaviour {
   
   public QuadButton btnBack, background;
   public StartMenu mainMenu;
   /// <summary>
   /// While true, presses are ignored; Update clears it on the first frame with no press.
   /// </summary>
   public bool block;
   
   public void Load(float sizeX, float sizeY, Vector3 tempSize){
      background.Destroy();
      background.Load(sizeX, sizeY);
      
      btnBack.Load(sizeX, sizeY);
      btnBack.transform.localScale = tempSize;
   }
   
   void Update(){
      bool interaction = false;
      if (UnityEngine.Application.platform != RuntimePlatform.Android) {
			interaction = Input.GetMouseButton (0);
		} else {
			if (Input.touchCount > 0) {
				interaction = true;
			}
		}

      // The press that opened this screen is ignored until it is released.
      if (!interaction) {
         block = false;
      }
      if (interaction && !block) {
			Vector2 pos;
			if (UnityEngine.Application.platform != RuntimePlatform.Android) {
				pos = mainMenu.camera2d.ScreenToWorldPoint (Input.mousePosition);
			} else {
				pos = mainMenu.camera2d.ScreenToWorldPoint (Input.touches [0].position);
			}

			if (btnBack.isClicked (pos)) {
				mainMenu.PlaySound (mainMenu.sndBack);
				mainMenu.gameObject.SetActive (true);
				gameObject.SetActive (false);
			}
		}
      
      }

}
