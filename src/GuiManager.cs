/*
 * Runs the in-game HUD. Start lays out every button through ManualLoad. Each Update then refreshes
 * the score text, warns when a species' percentage returns to zero, and reads up to two pointers.
 * A fresh press on a pack button opens slots showing that pack's equipped entities and stock. A
 * press on a visible slot spawns one entity ahead of the camera; otherwise a bought, cooled-down
 * power fires. A held second touch outside the joystick zooms the camera.
 */
using UnityEngine;

public class GuiManager : MonoBehaviour {

	public AudioClip sndAdd;
	public AudioClip sndBtn;
	public AudioClip sndWarning;
	public AudioClip[] sndPowers;

	public AudioSource soundFx;

   public GuiCamera cameraJoystick;
   public Camera camera2d;
   public QuadButton addPlant;
   public QuadButton addHervivore;
   public QuadButton addCarnivore;
   public QuadButton pointer;
   public QuadButton btnExit;
   public QuadButton warning;
   public QuadButton[] slot;
   public QuadButton[] powers;
   public float[] powerCooldown;
   /// <summary>
   /// Per pointer, whether it was already down last frame; only a fresh press counts as a click.
   /// </summary>
   public bool[] isHolding = new bool[2];
   public float lastDistance = 0;
   /// <summary>
   /// Each is true while its percentage is non-zero, so the warning fires once when that percentage
   /// returns to zero.
   /// </summary>
   public bool herbWarning =false, plantWarning = false, carnWarning = false;

   public ScoreManager scoreManager;
   public EntityManager entityManager;

	// BUSINESS LOGIC
   
   public void ManualLoad(){
		float sizeX = camera2d.orthographicSize * camera2d.aspect;
		float sizeY = camera2d.orthographicSize;
		float tempSizeX = sizeX / 8.888889f;
		float tempSizeY = sizeY / 5;
      Vector3 tempSize = new Vector3(tempSizeX, tempSizeY, 1);
      
      cameraJoystick.Destroy();
      warning.Destroy();
      pointer.Destroy();
      
      for(int i = 0; i < slot.Length; i++){
         slot[i].transform.localScale = tempSize;
         slot[i].Load(sizeX, sizeY);
      }
      
      // A power counts as bought only when its index appears between commas, so ",0,2," shows
      // powers 0 and 2 and hides 1.
      string powersBought = PlayerPrefs.GetString("powersBought");
      for(int i = 0; i < powers.Length; i++){
         powers[i].Destroy();
         powers[i].Load(sizeX, sizeY);
         if(powersBought.Contains("," + i + ",")){
            powers[i].Load(sizeX, sizeY);
            powers[i].gameObject.SetActive(true);
         }else{
            powers[i].gameObject.SetActive(false);
         }
      }
      
      cameraJoystick.Load(sizeX, sizeY);
      addCarnivore.Load(sizeX, sizeY);
      addHervivore.Load(sizeX, sizeY);      
      addPlant.Load(sizeX, sizeY);      
      pointer.Load(sizeX, sizeY);
      warning.Load(sizeX, sizeY);
      btnExit.Load(sizeX, sizeY);

      addCarnivore.transform.localScale = tempSize;
      addHervivore.transform.localScale = tempSize;
      addPlant.transform.localScale = tempSize;
      btnExit.transform.localScale = tempSize;

      addCarnivore.SetText("Zombie\neat\nanimals");
      addHervivore.SetText("Animal\neat\nplants");
      addPlant.SetText("Plants");
      cameraJoystick.Init();
      restoreSelection();
      }
      
      void Start() {
			ManualLoad();
			showSlot(false, 0, null, null, null);
		}


	void Update () {
			scoreManager.setText(entityManager.plants.Count, entityManager.hervivores.Count, entityManager.carnivores.Count, entityManager.pointsPerCicle,
								 entityManager.plantsLeft, entityManager.herbsLeft, entityManager.carnsLeft);

			//colore scritta percentuali
			if(scoreManager.plantPercent != 0){
				plantWarning = true;
			}else if(plantWarning){	// dalla rossa torni ad essere bianca --> avvisa
				// Disarming the flag here keeps the sound and banner from firing again every frame
				// the percentage stays zero.
				PlaySound(sndWarning);
				warning.gameObject.SetActive(true);
				plantWarning = false;
			}
			if(scoreManager.herbPercent != 0){
				herbWarning = true;
			}else if(herbWarning){
				PlaySound(sndWarning);
				warning.gameObject.SetActive(true);
				herbWarning = false;
			}
			if(scoreManager.carnPercent != 0){
				carnWarning = true;
			}else if (carnWarning){
				PlaySound(sndWarning);
				warning.gameObject.SetActive(true);
				carnWarning = false;
			}
			// The banner hides only while all three percentages are non-zero.
			if(plantWarning && herbWarning && carnWarning)
				warning.gameObject.SetActive(false);

			//guarda se ci sono degli input in generale
			bool[] interaction = new bool[2];
			interaction[0] = interaction[1] = false;

			if (UnityEngine.Application.platform != RuntimePlatform.Android) {
				interaction[0] = Input.GetMouseButton (0);
			} else {
				// Dropping to one touch clears the second pointer's hold, so a new second finger
				// starts as a fresh press.
				if (Input.touchCount == 1) {
					interaction [0] = true;
					isHolding [1] = false;
					interaction [1] = false;
				} else if (Input.touchCount >= 2) {
					interaction [0] = interaction [1] = true;
				} else {
					interaction [0] = interaction [1] = false;
				}
			}

			// Set once any pointer is handled; it lets only one pointer zoom per frame, and if it
			// is still false afterwards the joystick and hold state are reset.
			bool avoidExtraTouch = false;
			for (int i = 0; i < 2; i++) {
				if (interaction [i]) {
					//getto il punto in cui si sta interagendo
					Vector2 pos, posIn;
					if (UnityEngine.Application.platform != RuntimePlatform.Android) {
						posIn = Input.mousePosition;
					} else {
						posIn = Input.touches [i].position;
					}

					pos = camera2d.ScreenToWorldPoint (posIn);
					if (!isHolding [i]) {
						if (btnExit.isClicked (pos)) {
							Application.Quit ();
						} else if (addPlant.isClicked (pos)) {

							PlaySound (sndBtn);
							// Pressing an open pack closes its slots; pressing a closed one clears
							// other selections first, so at most one pack is open.
							if (addPlant.Pressed) {
								showSlot (false, 0, entityManager.defaultPlant, entityManager.eqPlant, entityManager.plantsLeft);
								addPlant.Pressed = false;
							} else {
								restoreSelection ();
								addPlant.Pressed = true;
								showSlot (true, addPlant.transform.position.x, entityManager.defaultPlant, entityManager.eqPlant, entityManager.plantsLeft);
							}
						} else if (addHervivore.isClicked (pos)) {

							PlaySound (sndBtn);
							if (addHervivore.Pressed) {
								showSlot (false, 0, entityManager.defaultHervivore, entityManager.eqHerb, entityManager.herbsLeft);
								addHervivore.Pressed = false;
							} else {
								restoreSelection ();
								addHervivore.Pressed = true;
								showSlot (true, addHervivore.transform.position.x, entityManager.defaultHervivore, entityManager.eqHerb, entityManager.herbsLeft);
							}
						} else if (addCarnivore.isClicked (pos)) {

							PlaySound (sndBtn);

							if (addCarnivore.Pressed) {
								showSlot (false, 0, entityManager.defaultCarnivore, entityManager.eqCarn, entityManager.carnsLeft);
								addCarnivore.Pressed = false;
							} else {
								restoreSelection ();
								addCarnivore.Pressed = true;
								showSlot (true, addCarnivore.transform.position.x, entityManager.defaultCarnivore, entityManager.eqCarn, entityManager.carnsLeft);
							}
						} else {
							// Spawn point is the camera position with z advanced by 10*(y/10),
							// which is its height, at ground level 0.5; a camera at y=15, z=-20
							// spawns at z=-5.
							Vector3 tmp = Camera.main.transform.position;
							tmp.z += 10 * (tmp.y / 10);
							tmp.y = 0.5f;

							bool playEmptySlot = true;

							for (int j = 0; j < slot.Length; j++) {
								// The first visible slot under the pointer spends one unit of the
								// open pack's stock at that index; even with no stock left, the
								// selection clears and powers are skipped.
								if (slot [j].gameObject.activeInHierarchy && slot [j].isClicked (pos)) {
									if (addPlant.Pressed && entityManager.plantsLeft [j] > 0) {
										PlaySound (sndAdd);
										entityManager.AddPlant (tmp, entityManager.eqPlant [j], false);
										entityManager.plantsLeft [j]--;
									} else if (addHervivore.Pressed && entityManager.herbsLeft [j] > 0) {
										PlaySound (sndAdd);
										entityManager.AddHervivore (tmp, entityManager.eqHerb [j], false);
										entityManager.herbsLeft [j]--;
									} else if (addCarnivore.Pressed && entityManager.carnsLeft [j] > 0) {
										PlaySound (sndAdd);
										entityManager.AddCarnivore (tmp, entityManager.eqCarn [j], false);
										entityManager.carnsLeft [j]--;
									}
									restoreSelection ();

									playEmptySlot = false;
									break;
								}
							}

							if (playEmptySlot) {
								for (int j = 0; j < powers.Length; j++) {
									// A power fires only if it is bought (active), off cooldown
									// and hit; its cooldown restarts at 50 and drains by
									// Time.deltaTime below.
									if (powerCooldown [j] <= 0 && powers [j].gameObject.activeSelf && powers [j].isClicked (pos)) {
										entityManager.ExecutePower (j, tmp);
										PlaySound (sndPowers [j]);
										powerCooldown [j] = 50;
										break;
									}
								}
							}

						}
					} else {	//sto premendo
						// Zoom needs a second touch and a pointer for which the joystick's
						// CheckInteraction returns false; the break lets only one pointer zoom.
						if (!avoidExtraTouch && !cameraJoystick.CheckInteraction (pos) && interaction [1]) {
							//zooming!!!
							Touch touchZero = Input.GetTouch (0);
							Touch touchOne = Input.GetTouch (1);
							Vector2 posZero = touchZero.position;
							Vector2 posOne = touchOne.position;

							float distance = Vector2.Distance (posZero, posOne);

							Vector3 tmp = Camera.main.transform.position;
							float speedZoom = 0.35f;
							// Fingers closing flip the step to -0.35, moving the camera back and
							// up; spreading them moves it forward and down.
							if (lastDistance - distance > 0)
								speedZoom *= -1;
							tmp.z += speedZoom;
							tmp.y -= speedZoom;
							// The move applies only if the new height stays strictly between 9 and
							// 25; lastDistance updates either way.
							if (tmp.y > 9 && tmp.y < 25)
								Camera.main.transform.position = tmp;

							lastDistance = distance;
							isHolding [i] = true;
							avoidExtraTouch = true;

							break;
						}

					}//isHolding
					isHolding [i] = true;
					avoidExtraTouch = true;
				} else {
					isHolding [i] = false;
				}
			}

			if (!avoidExtraTouch) {
				cameraJoystick.Pressed = false;
				cameraJoystick.isMoving = false;
				isHolding [0] = isHolding [1] = false;
			}

			for (int i = 0; i < powers.Length; i++) {
				if (powers [i].gameObject.activeSelf) {
					if (powerCooldown [i] > 0) {
						// The power's text stays hidden until its cooldown drains to zero.
						powerCooldown [i] -= Time.deltaTime;
						powers [i].text.gameObject.SetActive (false);
					} else {
						powers [i].text.gameObject.SetActive (true);
					}
				}
			}
		}

      void restoreSelection(){
         showSlot(false, 0, null, null, null);
         addPlant.Pressed = false;
         addHervivore.Pressed = false;
         addCarnivore.Pressed = false;
         for(int i = 0; i < powers.Length; i++){
				if(powers [i].gameObject.activeSelf)
					powers[i].Pressed = false;
         }
      }

	//mostra le pack di piante / erbivori / carnivori appena viene selezionata la pack
      void showSlot(bool show, float pos, EntityList list, int[] equipped, int[] instancesLeft){
         for(int i = 0; i < slot.Length; i++){
            slot[i].gameObject.SetActive(false);
            if(list != null && list.GetEntity(equipped[i]) != null){
               Vector3 tempPos = slot[i].transform.position;
               tempPos.x = pos;
               slot[i].SetBoundX(pos);
               slot[i].transform.position = tempPos;
               slot[i].SetText(list.GetEntity(equipped[i]).entityName + " " + instancesLeft[i]);
               slot[i].gameObject.SetActive(show);
            }
         }
      }


		/// <summary>
		/// One shared source, so each new sound cuts off the previous one.
		/// </summary>
		public void PlaySound (AudioClip clip) {
			soundFx.clip = clip;
			soundFx.Play();
		}
   }
