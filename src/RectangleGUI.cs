/*
 * An axis-aligned rectangle with y0 as the top and y1 as the bottom. CalcBounds derives x1 and y1
 * from w and h. Contains is strict, so points on an edge miss.
 */
using System;
using UnityEngine;

[Serializable]
public class RectangleGUI {
	public float x0;
	public float x1;
	public float y0;
	public float y1;
	public float w;
	public float h;
	
	public RectangleGUI() {}
		
	public void CalcBounds() {
		x1 = x0 + w; 		
		y1 = y0 - h;
	}
	
	public bool Contains(Vector3 pos) {
		return Contains(new Vector2(pos.x, pos.y));
	}
		
	public bool Contains(Vector2 pos) {
		if (pos.x > x0 && pos.x < x1 && pos.y > y1 && pos.y < y0) {
			return true;
		}
		return false;
	}
}
