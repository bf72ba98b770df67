using UnityEngine;

public static class QuadCreator {

	public static void AddQuad(GameObject item, string texturePath, 
	                           Vector3 pos,float w, float h) {
		/*Mesh Texture*/
		Texture tex  = (Texture)Resources.Load(texturePath);
		/*Editing the mesh components*/
		AddQuad (item, tex, pos, w, h);
	}

	/// <summary>
	/// Builds the renderable quad on item. It must not already have a MeshFilter or MeshRenderer,
	/// because AddComponent would then fail.
	/// </summary>
	public static void AddQuad (GameObject item, Texture tex, 
	                            Vector3 pos,float w,float h) {
		/*Creating the mesh*/
		item.AddComponent(typeof(MeshFilter));	
		MeshRenderer renderer = item.AddComponent(typeof(MeshRenderer)) as MeshRenderer;
		renderer.castShadows = false;
		renderer.receiveShadows = false;
		
		/*Create mesh and apply texture */		
		item.GetComponent<MeshFilter>().mesh = CreateMesh(w, h);
		item.renderer.material.mainTexture = tex;
		item.renderer.material.shader = Shader.Find("XG/Unlit/Transparent");

		/*Defining the object position*/
		item.transform.position = pos;
		// This quaternion is not normalised. It is meant as a half-turn about z, which flips the
		// quad.
		item.transform.rotation = new Quaternion(0, 0, 180, 0);
	}

	/// <summary>
	/// Unlike the other overloads, this one expects item to already have a MeshFilter and renderer.
	/// </summary>
	public static void AddQuad(GameObject item, string texturePath, 
	                           float x, float y, float z, float w, float h) {		
		/* Create mesh and apply texture */
		item.GetComponent<MeshFilter>().mesh = CreateMesh(w, h);	
		Texture tex  = (Texture)Resources.Load(texturePath);
		
		item.renderer.material.mainTexture = tex;
		item.renderer.material.shader = Shader.Find("XG/Unlit/Transparent");
		
		/* Define object's position and rotation*/
		item.transform.position = new Vector3(x, y, z);
		item.transform.rotation = new Quaternion(0, 0, 180, 0);
	}

	/// <summary>
	/// Returns a quad spanning -sizeX..sizeX and -sizeY..sizeY, so w and h act as half-extents.
	/// </summary>
	public static Mesh CreateMesh(float sizeX, float sizeY) {
		Mesh m = new Mesh();
		
		Vector3[] newVertices = new Vector3[] {
			new Vector3(1, 1, 0),
			new Vector3(1, -1, 0), 
			new Vector3(-1, 1, 0),
			new Vector3(-1, -1, 0)
		};
		
		// Each corner is reassigned, so the literal values in the array initialiser are all
		// overwritten.
		newVertices[0].x = -sizeX;	newVertices[0].y = -sizeY;
		newVertices[1].x = -sizeX;	newVertices[1].y = sizeY;
		newVertices[3].x = sizeX;	newVertices[3].y = sizeY;
		newVertices[2].x = sizeX;	newVertices[2].y = -sizeY;
		/*Defining new UV's*/ 
		Vector2[] newUV = new Vector2[] {
			new Vector2(1, 1),
			new Vector2(1, 0), 
			new Vector2(0, 1),
			new Vector2(0, 0)
		};	
		
		/*The triangle's vertices based on the 4 points of the quad*/
		int[] newTriangles = new int[] { 0, 1, 2, 2, 1, 3 };
		/*Defining mesh patterns*/ 
		m.vertices = newVertices;
		// The UVs stay tied to the array indices, so the texture orientation depends on the vertex
		// assignments above.
		m.uv = newUV;
		m.triangles = newTriangles;
		/*Recalculates normal*/ 
		m.RecalculateNormals();

		return m;
	}
}
