// A plain stand-in for the Unity engine, which can't run here: only the members that the game's
// scripts and the example host call. No rendering, physics or animation clips: the host does those.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum KeyCode { A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space }

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public override string ToString () { return string.Format ("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion {
		public static readonly Quaternion identity;
	}

	public class Object {
		public string name;

		// Copies the whole GameObject of the given component; the copies' references to the
		// original's components point at the copy's own.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var source = ((Component)original).gameObject;
			var copy = (GameObject)source.MemberwiseClone ();
			copy.components = source.components.Select (c => (Component)c.MemberwiseClone ()).ToList ();
			foreach (var component in copy.components) {
				for (var type = component.GetType (); type != typeof(Object); type = type.BaseType) {
					foreach (var field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						var value = field.GetValue (component);
						if (value == source) {
							field.SetValue (component, copy);
						} else if (value is Component part && part.gameObject == source) {
							field.SetValue (component, copy.components [source.components.IndexOf (part)]);
						}
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			GameObject.scene.Add (copy);
			return copy.components [source.components.IndexOf ((Component)original)];
		}

		public static void Destroy (Object obj) {
			// The object leaves the scene at once in this stub, unlike Unity, which destroys it
			// only after the current Update loop.
			GameObject.scene.Remove ((GameObject)obj);
		}
	}

	public class GameObject : Object {
		// The live objects: the scene that the host steps.
		public static List<GameObject> scene = new List<GameObject> ();
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			scene.Add (this);
		}

		public Transform transform { get { return (Transform)GetComponent (typeof(Transform)); } }
		public Collider2D collider2D { get { return (Collider2D)GetComponent (typeof(Collider2D)); } }

		public void SetActive (bool value) {
			// Only the flag changes here, unlike Unity, which also stops the object's components
			// from getting updates and collisions.
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public Component[] GetComponents (Type type) {
			return components.Where (type.IsInstanceOfType).ToArray ();
		}

		public Component GetComponent (Type type) {
			return GetComponents (type).FirstOrDefault ();
		}

		// Calls the method on each component that has it.
		public void SendMessage (string methodName, object value = null) {
			foreach (var component in components.ToArray ()) {
				// Only public methods are found here, and a missing receiver is passed over in
				// silence, unlike Unity, which also calls non-public methods and by default logs
				// an error when no component has the method.
				var method = component.GetType ().GetMethod (methodName);
				if (method != null) {
					method.Invoke (component, method.GetParameters ().Length == 0 ? null : new [] { value });
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody2D rigidbody2D { get { return (Rigidbody2D)GetComponent (typeof(Rigidbody2D)); } }
		public string tag { get { return gameObject.tag; } }

		public Component GetComponent (Type type) {
			return gameObject.GetComponent (type);
		}
	}

	public class MonoBehaviour : Component {
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public class Collider2D : Component {
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1, 1);
		public Vector2 center;
	}

	public class Animator : Component {
		Dictionary<string, int> values = new Dictionary<string, int> ();

		// A new dictionary on each change, so a copy made by Instantiate keeps its own values.
		public void SetInteger (string name, int value) {
			values = new Dictionary<string, int> (values) { [name] = value };
		}

		public int GetInteger (string name) {
			return values.GetValueOrDefault (name);
		}
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public static class Input {
		static HashSet<KeyCode> held = new HashSet<KeyCode> (), before = new HashSet<KeyCode> ();

		// The host sets the keys held during each frame.
		public static void SetKeys (IEnumerable<KeyCode> keys) {
			before = held;
			held = new HashSet<KeyCode> (keys);
		}

		public static bool GetKey (KeyCode key) {
			return held.Contains (key);
		}

		public static bool GetKeyDown (KeyCode key) {
			return held.Contains (key) && !before.Contains (key);
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Mathf {
		public static float Min (float a, float b) { return Math.Min (a, b); }
		public static float Max (float a, float b) { return Math.Max (a, b); }
		// Halves round to even.
		public static int RoundToInt (float f) { return (int)Math.Round (f); }
	}

	public static class Random {
		static System.Random generator = new System.Random ();
		// In [0, 1], both ends included, as the engine's.
		public static float value { get { return generator.Next ((1 << 24) + 1) / (float)(1 << 24); } }
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Application {
		// The host registers how each level is built.
		public static Action[] levels;
		public static int loadedLevel;

		public static void LoadLevel (int index) {
			// The new level is built at once, unlike Unity, which loads it on the next frame.
			GameObject.scene.Clear ();
			loadedLevel = index;
			levels [index] ();
		}
	}
}
