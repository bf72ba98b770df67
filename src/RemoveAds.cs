/*
 * A QuadButton subclass whose members hide the base ones with the same bodies rather than
 * overriding them. Which version runs depends on the static type of the reference. Code holding
 * this object as a QuadButton gets the base Load, isClicked and Pressed.
 */
using UnityEngine;

public class RemoveAds : QuadButton {
	public new void Load(float parentW, float parentH) {
		Load(parentW, parentH, 5f);
	}
	
	new public void Load(float parentW, float parentH, float posZ) {
		bounds.x0 = parentW * originalBounds.x;
		bounds.y0 = originalBounds.y;
		bounds.w = parentW * originalBounds.width;
		bounds.h = parentH * originalBounds.height;
		
		bounds.CalcBounds ();
		
		if (gameObject.GetComponent<MeshFilter>() == null && raised != null) {
			QuadCreator.AddQuad(gameObject, raised, 
			                    new Vector3(bounds.x0, bounds.y0, posZ), bounds.w, bounds.h);
		}
		else {
			gameObject.transform.position = new Vector3(bounds.x0, bounds.y0, posZ);
		}
		
		bounds.x0 -= bounds.w;
		bounds.y0 += bounds.h;
	}
	
	/// <summary>
	/// new virtual starts a separate virtual chain, so calls made through a QuadButton reference
	/// never reach this method.
	/// </summary>
	public new virtual bool isClicked(Vector3 pos) {
		return bounds.Contains (pos);
	}
	
	new public bool Pressed {
		get { return pressed; }
		set {
			if (value) {
				pressed = true;
				MeshMod.UpdateTexture (gameObject, lowered);
			}
			else {
				pressed = false;
				MeshMod.UpdateTexture (gameObject, raised);
			}
		}
	}
	
	public void SetBoundX(float x) {
		bounds.x0 = x - bounds.w;
		bounds.x1 = x + bounds.w;
	}
	
	public void SetText(string str) {
		text.text = str;
		
		if (shadow != null) {
			shadow.text = str;
		}
	}	
}
