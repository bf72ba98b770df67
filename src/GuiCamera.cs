/*
 * Screen-space pan control. Once a touch lands inside its bounds, each call while isMoving is set
 * pans the main camera toward the touch. Each axis moves by up to 2 units times 8 times the frame
 * time, within x -35..22 and z -40..16.
 */
using UnityEngine;

public class GuiCamera : QuadButton {
	public bool isMoving;
	public float centerX;
	public float centerY;

	public void Init() {
		isMoving = false;
		centerX = bounds.x0 + bounds.w;
		centerY = bounds.y0 - bounds.h;
	}

	public bool CheckInteraction(Vector3 touchPos) {
		if(isClicked(touchPos) || isMoving) {
			float delta = Time.deltaTime * 8;
			float distX = centerX - touchPos.x;
			float distY = centerY - touchPos.y;
			Vector3 pos = Camera.main.transform.position;

			if(distX > 2) {
				distX = 2;
			} else if(distX < -2) {
				distX = -2;
			}
			pos.x -= distX * delta;
			if(pos.x < -35f) {
				pos.x = -35f;
			} else if(pos.x > 22) {
				pos.x = 22;
			}
			if(distY > 2) {
				distY = 2;
			} else if(distY < -2) {
				distY = -2;
			}
			pos.z -= distY * delta;
			if(pos.z < -40f) {
				pos.z = -40f;
			} else if(pos.z > 16) {
				pos.z = 16;
			}
			Camera.main.transform.position = pos;
			isMoving = true;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Pressed mirrors isMoving before the bounds test, so the control shows pressed while panning.
	/// </summary>
	public override bool isClicked(Vector3 pos) {
		if(isMoving) {
			Pressed = true;
		} else {
			Pressed = false;
		}

		if(bounds.Contains(pos)) {
			return true;
		}

		return false;
	}
}
