// Stand-in for the Unity engine's camera, renderer and speaker: plain objects that keep what the game
// sets on them; sounds and particles are printed instead of played.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Component {
		public static Camera main;
		public float orthographicSize = 5;

		/// <summary>
		/// The screen's width over its height.
		/// </summary>
		public float aspect {
			get { return (float)Screen.width / Screen.height; }
		}

		/// <summary>
		/// For an orthographic camera: screen pixels to world units around the camera's position.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			Vector3 p = transform.position;
			return new Vector3(p.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
			                   p.y + (position.y / Screen.height * 2 - 1) * orthographicSize, p.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 p = transform.position;
			return new Vector3(((position.x - p.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width,
			                   ((position.y - p.y) / orthographicSize + 1) / 2 * Screen.height, position.z - p.z);
		}
	}

	public class Texture : Object {
		public Texture(string name) {
			this.name = name;
		}
	}

	public class Shader : Object {
		public static Shader Find(string name) {
			return new Shader { name = name };
		}
	}

	public class Material : Object {
		public Texture mainTexture;
		public Shader shader;
		public Color color = new Color(1, 1, 1, 1);
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Vector2 GetTextureOffset(string propertyName) {
			Vector2 offset;
			offsets.TryGetValue(propertyName, out offset);
			return offset;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) {
			offsets[propertyName] = offset;
		}
	}

	public class Renderer : Component {
		[SerializeField]
		Material sharedMaterial;

		/// <summary>
		/// Made on first use.
		/// </summary>
		public Material material {
			get {
				if (sharedMaterial == null) {
					sharedMaterial = new Material { name = name };
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}
	}

	public class MeshRenderer : Renderer {
		public bool castShadows, receiveShadows;
	}

	public class SkinnedMeshRenderer : Renderer {
	}

	public class Mesh : Object {
		public Vector3[] vertices;
		public Vector2[] uv;
		public int[] triangles;

		/// <summary>
		/// Nothing is drawn, so there are no normals to keep.
		/// </summary>
		public void RecalculateNormals() {
		}
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class AudioClip : Object {
	}

	public static class AudioListener {
		public static bool pause;
		public static float volume = 1;
	}

	public class AudioSource : Component {
		public AudioClip clip;

		public void Play() {
			if (!AudioListener.pause) {
				Console.WriteLine("sound " + (clip == null ? "" : clip.name));
			}
		}
	}

	public class AnimationState {
		public string name;
		public float speed = 1;
	}

	/// <summary>
	/// The clips are given by name; nothing is drawn, so Play has nothing to move.
	/// </summary>
	public class Animation : Component, IEnumerable {
		public string[] clips = new string[0];
		[NonSerialized]
		List<AnimationState> states;

		public bool Play(string animation) {
			return true;
		}

		public IEnumerator GetEnumerator() {
			if (states == null) {
				states = new List<AnimationState>();
				foreach (string clip in clips) {
					states.Add(new AnimationState { name = clip });
				}
			}
			return states.GetEnumerator();
		}
	}

	public class ParticleSystem : Component {
		public void Play() {
			Console.WriteLine("particles " + gameObject.name + " at " + transform.position);
		}
	}
}
