/*
 * Checks QuadCreator, MeshMod and QuadButton on bare GameObjects, without a scene, by reading back
 * mesh vertices, material values and hit tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class QuadTests {
	[Fact]
	public void AQuadSpansBothHalfExtentsWithTheTexture() {
		GameObject quad = new GameObject("quad");
		Texture texture = new Texture("art");
		QuadCreator.AddQuad(quad, texture, new Vector3(1, 2, 3), 2, 1);
		Mesh mesh = quad.GetComponent<MeshFilter>().mesh;
		// Half extents 2 and 1 give x values of -2, -2, 2, 2 and y values of -1, 1, -1, 1; the
		// triangles 0,1,2 and 2,1,3 cover the quad.
		Assert.Equal(new[] { -2f, -2f, 2f, 2f }, mesh.vertices.Select(v => v.x));
		Assert.Equal(new[] { -1f, 1f, -1f, 1f }, mesh.vertices.Select(v => v.y));
		Assert.Equal(new[] { 0, 1, 2, 2, 1, 3 }, mesh.triangles);
		Assert.Same(texture, quad.renderer.material.mainTexture);
		Assert.Equal(new Vector3(1, 2, 3), quad.transform.position);
	}

	[Fact]
	public void MeshModChangesTextureOffsetAlphaColourWidthAndPosition() {
		GameObject quad = new GameObject("quad");
		QuadCreator.AddQuad(quad, new Texture("art"), new Vector3(), 2, 1);
		MeshMod.UpdateTexture(quad, new Texture("other"));
		Assert.Equal("other", quad.renderer.material.mainTexture.name);
		MeshMod.UpdateOffsetX(quad, 0.25f);
		MeshMod.UpdateOffsetX(quad, 0.25f);
		// Two offsets of 0.25 add up to 0.5, so UpdateOffsetX accumulates rather than replaces.
		Assert.Equal(new Vector2(0.5f, -0.002f), quad.renderer.material.GetTextureOffset("_MainTex"));
		MeshMod.UpdateColor(quad, new Color(1, 0, 0, 1));
		MeshMod.UpdateAlpha(quad, 0.5f);
		Assert.Equal(new Color(1, 0, 0, 0.5f), quad.renderer.material.color);
		MeshMod.UpdateWidth(quad, 5);
		// Only the first two vertices move to the new width, 5; the other two keep 2.
		Assert.Equal(new[] { 5f, 5f, 2f, 2f }, quad.GetComponent<MeshFilter>().mesh.vertices.Select(v => v.x));
		MeshMod.UpdatePosition(quad, new Vector3(4, 5, 6));
		Assert.Equal(new Vector3(4, 5, 6), quad.transform.position);
	}

	[Fact]
	public void AButtonHitBoxIsCentredOnItsBoundsAndExcludesItsEdges() {
		QuadButton button = new GameObject("button").AddComponent<QuadButton>();
		button.bounds = new RectangleGUI();
		button.originalBounds = new Rect(0.5f, 1, 0.1f, 0.2f);
		button.Load(10, 5);
		Assert.True(button.isClicked(new Vector3(5, 1, 0)));
		Assert.True(button.isClicked(new Vector3(5.99f, 1.99f, 0)));
		// The box holds x = 5.99 but not 6, so its far edge is excluded.
		Assert.False(button.isClicked(new Vector3(6, 1, 0)));
		Assert.False(button.isClicked(new Vector3(5, 0, 0)));
	}
}
