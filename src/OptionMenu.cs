/*
 * Handles a sound on/off screen whose choice persists in PlayerPrefs under "sound", where 1 means
 * on and any other value means off. Load lays out the buttons and applies the saved choice to
 * AudioListener. Update reacts to presses on the two toggles and on Back, which returns to the
 * main menu.
 */
using UnityEngine;

public class OptionMenu : MonoBehaviour
{
	public QuadButton btnSoundOff;

	public QuadButton btnSoundOn;

	public QuadButton btnBack;

	public QuadButton background;

	public StartMenu mainMenu;

	/// <summary>
	/// While true, presses are ignored; Update clears it once the pointer is released.
	/// </summary>
	public bool block;

	public void Load(float sizeX, float sizeY, Vector3 tempSize)
	{
		this.background.Destroy();
		this.background.Load(sizeX, sizeY);
		Vector3 pos = this.background.transform.position;
		// The background is moved one unit along z from its loaded position, away from the
		// buttons' depth.
		pos.z = pos.z + 1f;
		this.background.transform.position = pos;
		this.btnSoundOff.Load(sizeX, sizeY);
		this.btnSoundOn.Load(sizeX, sizeY);
		this.btnBack.Load(sizeX, sizeY);
		this.btnSoundOff.transform.localScale = tempSize;
		this.btnSoundOn.transform.localScale = tempSize;
		this.btnBack.transform.localScale = tempSize;
		// Off means AudioListener is both paused and muted. With no saved key, the On button shows
		// pressed but AudioListener is left as it is.
		if (PlayerPrefs.HasKey("sound"))
		{
			if (PlayerPrefs.GetInt("sound") != 1)
			{
				this.btnSoundOff.Pressed = true;
				this.btnSoundOn.Pressed = false;
				AudioListener.pause = true;
				AudioListener.volume = 0f;
				return;
			}
			this.btnSoundOff.Pressed = false;
			this.btnSoundOn.Pressed = true;
			AudioListener.pause = false;
			AudioListener.volume = 1f;
			return;
		}
		this.btnSoundOff.Pressed = false;
		this.btnSoundOn.Pressed = true;
	}

	private void Update()
	{
		bool isPressed = false;
		if (Application.platform != RuntimePlatform.IPhonePlayer)
		{
			isPressed = Input.GetMouseButton(0);
		}
		else if (Input.touchCount > 0)
		{
			isPressed = true;
		}
		// The press that opened this screen is ignored until it is released. Unlike the shop there
		// is no hold guard after that, so these actions repeat every frame the pointer is down. They
		// set fixed states, so repeating them changes nothing.
		if (!isPressed)
		{
			this.block = false;
		}
		if (isPressed && !this.block)
		{
			Vector2 pos = (Application.platform != RuntimePlatform.IPhonePlayer ? this.mainMenu.camera2d.ScreenToWorldPoint(Input.mousePosition) : this.mainMenu.camera2d.ScreenToWorldPoint(Input.touches[0].position));
			if (this.btnSoundOff.isClicked(pos))
			{
				this.btnSoundOn.Pressed = false;
				this.btnSoundOff.Pressed = true;
				AudioListener.pause = true;
				AudioListener.volume = 0f;
				// Only stored with SetInt here; Load reads it back the next time the screen is
				// built.
				PlayerPrefs.SetInt("sound", 0);
				return;
			}
			if (this.btnSoundOn.isClicked(pos))
			{
				this.btnSoundOff.Pressed = false;
				this.btnSoundOn.Pressed = true;
				AudioListener.pause = false;
				AudioListener.volume = 1f;
				PlayerPrefs.SetInt("sound", 1);
				return;
			}
			if (this.btnBack.isClicked(pos))
			{
				// Back leaves the sound key alone, since the last toggle pressed has already
				// stored it.
				this.mainMenu.PlaySound(this.mainMenu.sndBack);
				this.mainMenu.gameObject.SetActive(true);
				base.gameObject.SetActive(false);
			}
		}
	}
}
