/*
 * Static helpers that change how a GameObject is drawn and placed. They shift the main texture
 * offset, swap the main texture, or set the position, the alpha or the whole colour. They can also
 * move the x of the first two mesh vertices. Each helper writes straight to the object's renderer
 * material, transform or mesh.
 */
using UnityEngine;

public static class MeshMod {
	
	public static void UpdateOffsetX(GameObject gameObject, float incr) {
		Vector2 offset = gameObject.renderer.material.GetTextureOffset("_MainTex");
		offset.x = offset.x + incr;
		// Only x accumulates; y is overwritten with the same fixed value on every call.
		offset.y = -0.002f;
		gameObject.renderer.material.SetTextureOffset("_MainTex", offset);
	}
	
	public static void UpdateTexture(GameObject gameObject, string path) {
		// The asset is found by path under Resources and cast to Texture before it is assigned.
		Texture tex = (Texture)Resources.Load(path);
		UpdateTexture (gameObject, tex);
	}
	
	public static void UpdateTexture(GameObject gameObject, Texture tex) {		
		gameObject.renderer.material.mainTexture = tex;
	}
	
	public static void UpdatePosition(GameObject gameObject, Vector3 pos) {
		gameObject.transform.position = pos;
	}
	
	public static void UpdateAlpha(GameObject gameObject, float alpha) {
		Color temp = gameObject.renderer.material.color;
		temp.a = alpha;
		gameObject.renderer.material.color = temp;
	}

	public static void UpdateColor(GameObject gameObject, Color color) {
		gameObject.renderer.material.color = color;
	}

	public static void UpdateWidth(GameObject gameObject, float w) {
		// In QuadCreator.CreateMesh, vertices 0 and 1 share one x edge, so setting both moves that
		// edge alone; the changed array is assigned back to the mesh.
		Vector3[] vertices = gameObject.renderer.GetComponent<MeshFilter>().mesh.vertices;
		vertices[0].x = w;
		vertices[1].x = w;
		gameObject.renderer.GetComponent<MeshFilter>().mesh.vertices = vertices;
	}
}
