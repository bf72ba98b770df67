// Stand-in for the Unity engine: objects, components and the scene graph, written from the game's calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		static bool Alive(Object o) {
			return (object)o != null && !o.destroyed;
		}

		// As in Unity, a destroyed object equals null.
		public static bool operator ==(Object a, Object b) {
			if ((object)a == null || (object)b == null) {
				return !Alive(a) && !Alive(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		/// <summary>
		/// Clones the whole GameObject of original with its children and components. Serialized
		/// fields are copied, and references into the original hierarchy point at the clone's own.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = CloneTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map) {
			// Every cloned object, children included, gets "(Clone)" appended here; Unity appends
			// it only to the root's name.
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.activeSelf = source.activeSelf;
			copy.transform.parent = parent;
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					map[c] = copy.AddComponent(c.GetType());
				}
			}
			foreach (Transform child in source.transform.children) {
				CloneTree(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute))) {
						f.SetValue(to, Remap(f.GetValue(from), map));
					}
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map) {
			Object o = value as Object;
			if ((object)o != null && map.ContainsKey(o)) {
				return map[o];
			}
			Array array = value as Array;
			if (array != null) {
				array = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++) {
					array.SetValue(Remap(array.GetValue(i), map), i);
				}
				return array;
			}
			return value;
		}

		/// <summary>
		/// Removes the object at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			Player.toDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj) {
			if ((object)obj == null || obj.destroyed) {
				return;
			}
			obj.destroyed = true;
			GameObject go = obj as GameObject;
			if ((object)go != null) {
				Player.objects.Remove(go);
				foreach (Component c in go.components) {
					c.destroyed = true;
				}
				foreach (Transform child in go.transform.children.ToArray()) {
					DestroyImmediate(child.gameObject);
				}
				go.transform.parent = null;
			} else {
				((Component)obj).gameObject.components.Remove((Component)obj);
			}
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public bool activeSelf = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Player.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			// In this stub only the flag changes; Unity also calls OnEnable or OnDisable on the
			// behaviours.
			activeSelf = value;
		}

		public Renderer renderer {
			get { return GetComponent<Renderer>(); }
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c)) {
					return c;
				}
			}
			return null;
		}

		public Component AddComponent(Type type) {
			// Awake is not called here but at the next Player.Frame, whereas Unity calls Awake
			// during AddComponent on an active object.
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public Renderer renderer {
			get { return gameObject.renderer; }
		}

		public AudioSource audio {
			get { return GetComponent<AudioSource>(); }
		}

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public Component GetComponent(Type type) {
			return gameObject.GetComponent(type);
		}
	}

	public class Transform : Component {
		/// <summary>
		/// A plain field, so moving a parent does not move its children, unlike Unity, where a
		/// child's world position follows its parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if ((object)parentTransform != null) {
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if ((object)value != null) {
					value.children.Add(this);
				}
			}
		}

		public Vector3 forward {
			get { return rotation * new Vector3(0, 0, 1); }
		}

		public Transform FindChild(string name) {
			foreach (Transform child in children) {
				if (child.gameObject.name == name) {
					return child;
				}
			}
			return null;
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Player.invokes.Add(new Player.Invoke { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}
}
