/*
 * A textured quad button that sizes itself from a parent area and hit-tests against a
 * RectangleGUI. Load scales originalBounds by the parent size and builds or moves the quad. It
 * then reshapes bounds into a rectangle centred on the quad. Pressed swaps between the raised and
 * lowered textures.
 */
using UnityEngine;

public class QuadButton : GuiObject {
		
	public RectangleGUI bounds;
	public Rect originalBounds;
		
	public Color clickedColor;
	
	public Texture raised;
	public Texture lowered;
	
	public TextMesh text;
	public TextMesh shadow;
		
	protected bool pressed;

	public void Load(float parentW, float parentH) {
		Load(parentW, parentH, 5f);
	}
		
	public void Load(float parentW, float parentH, float posZ) {
		// x, width and height are fractions of the parent size, but y is used as given; e.g.
		// parentW 10 and originalBounds.x 0.5 give x0 5.
		bounds.x0 = parentW * originalBounds.x;
		bounds.y0 = originalBounds.y;
		bounds.w = parentW * originalBounds.width;
		bounds.h = parentH * originalBounds.height;
				
		bounds.CalcBounds ();
				
		// The quad is built only when none exists and a raised texture is set; otherwise the
		// object is just moved.
		if (gameObject.GetComponent<MeshFilter>() == null && raised != null) {
			QuadCreator.AddQuad(gameObject, raised, 
			                    new Vector3(bounds.x0, bounds.y0, posZ), bounds.w, bounds.h);
		}
		else {
			gameObject.transform.position = new Vector3(bounds.x0, bounds.y0, posZ);
		}
		
		// After CalcBounds this makes the hit area span x0-w to x0+w and y0-h to y0+h, matching
		// the quad's own extent around its position.
		bounds.x0 -= bounds.w;
		bounds.y0 += bounds.h;
	}
		
	public virtual bool isClicked(Vector3 pos) {
		return bounds.Contains (pos);
	}
	
	public bool Pressed {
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
		// Recentres the hit span on x, keeping the half-width w used by Load.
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
