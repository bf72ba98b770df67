/*
 * Runs the game-over screen. Start derives the camera's half-width and half-height in world units,
 * builds a button scale from them and calls Load. Update polls the mouse or touch each frame. A
 * press on the back button plays its sound through the camera's audio source and loads scene index
 * 0.
 */
using UnityEngine;

public class GOverMenu : MonoBehaviour {
   
   public QuadButton btnBack, background;
   public AudioClip sndBack;
   public Camera camera2d;
   
   void Start(){
      // Orthographic size is half the view height, so multiplying it by the aspect gives half the
      // width.
      float sizeX = camera2d.orthographicSize * camera2d.aspect;
    	float sizeY = camera2d.orthographicSize;
    	float tempSizeX = sizeX / 8.888889f;
    	float tempSizeY = sizeY / 5;
    	Vector3 tempSize = new Vector3(tempSizeX, tempSizeY, 1);
      Load(sizeX, sizeY, tempSize);
   }
   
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

      if (interaction) {
			Vector2 pos;
			if (UnityEngine.Application.platform != RuntimePlatform.Android) {
				pos = camera2d.ScreenToWorldPoint (Input.mousePosition);
			} else {
				pos = camera2d.ScreenToWorldPoint (Input.touches [0].position);
			}

			if (btnBack.isClicked (pos)) {
				camera2d.audio.clip = sndBack;
				camera2d.audio.Play ();
				Application.LoadLevel (0);
			}
		}
      }

}
