// Stand-in for the Unity engine: objects, components and the lifecycle that Unity runs on them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		/// <summary>
		/// Destroys at once: the object leaves its parent, and its scripts stop.
		/// </summary>
		public static void Destroy(Object obj) {
			// This acts at once and only on GameObjects. Unity waits until the end of the frame,
			// sends OnDisable and OnDestroy, and also destroys components passed to it.
			GameObject go = obj as GameObject;
			if (go != null) {
				go.SetActive(false);
				go.transform.SetParent(null);
				go.Destroyed();
			}
		}

		public static T Instantiate<T>(T original) where T : Object {
			// Anything but a GameObject gives null here. Unity also clones a component, together
			// with its GameObject, and other objects.
			GameObject go = original as GameObject;
			return go == null ? null : (T)(Object)go.Clone(go.name + "(Clone)");
		}

		internal Object Copy() {
			return (Object)MemberwiseClone();
		}
	}

	public class GameObject : Object {
		public string name;
		public readonly RectTransform transform;
		private bool active = true;
		private readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = new RectTransform();
			Attach(transform);
		}

		public bool activeSelf {
			get { return active; }
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) {
				HierarchyChanged(value);
			}
		}

		/// <summary>
		/// Awake the first time, then OnEnable, on every script of each object that comes alive; the
		/// coroutines of each object that goes inactive stop.
		/// </summary>
		private void HierarchyChanged(bool nowActive) {
			foreach (Component c in components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null) {
					if (nowActive) {
						b.Enable();
					}
					else {
						// No OnDisable is sent here, unlike Unity, which sends it to each enabled
						// script when its object goes inactive.
						b.StopAllCoroutines();
					}
				}
			}
			foreach (Transform child in transform.children.ToArray()) {
				if (child.gameObject.activeSelf && child.parent == transform) {
					child.gameObject.HierarchyChanged(nowActive);
				}
			}
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T) {
					return (T)(object)c;
				}
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			if (typeof(Transform).IsAssignableFrom(type)) {
				return transform;
			}
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			return c;
		}

		private void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) {
				Host.Register(b);
			}
		}

		/// <summary>
		/// Calls the method on every script of this active object and of its active children.
		/// </summary>
		public void BroadcastMessage(string methodName, object parameter = null) {
			List<MonoBehaviour> receivers = new List<MonoBehaviour>();
			Collect(receivers);
			foreach (MonoBehaviour b in receivers) {
				if (parameter == null) {
					Host.Send(b, methodName);
				}
				else {
					Host.Send(b, methodName, parameter);
				}
			}
		}

		private void Collect(List<MonoBehaviour> receivers) {
			if (!activeInHierarchy) {
				return;
			}
			foreach (Component c in components) {
				if (c is MonoBehaviour) {
					receivers.Add((MonoBehaviour)c);
				}
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Collect(receivers);
			}
		}

		internal GameObject Clone(string cloneName) {
			GameObject copy = new GameObject(cloneName);
			copy.active = active;
			foreach (Component c in components) {
				if (c != transform) {
					copy.Attach((Component)c.Copy());
				}
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Clone(child.name).transform.SetParent(copy.transform);
			}
			return copy;
		}

		internal void Destroyed() {
			foreach (Component c in components) {
				if (c is MonoBehaviour) {
					((MonoBehaviour)c).destroyed = true;
				}
			}
			foreach (Transform child in transform.children) {
				child.gameObject.Destroyed();
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string name {
			get { return gameObject.name; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;

		public bool isActiveAndEnabled {
			get { return enabled && gameObject.activeInHierarchy; }
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;
		internal bool destroyed;
		private readonly List<Coroutine> coroutines = new List<Coroutine>();

		internal void Enable() {
			if (!awoken) {
				awoken = true;
				Host.Send(this, "Awake");
			}
			if (enabled) {
				Host.Send(this, "OnEnable");
			}
		}

		/// <summary>
		/// Runs the routine up to its first yield.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine(routine);
			coroutines.Add(c);
			if (!c.Step()) {
				coroutines.Remove(c);
			}
			return c;
		}

		public void StopAllCoroutines() {
			coroutines.Clear();
		}

		internal void StepCoroutines() {
			foreach (Coroutine c in coroutines.ToArray()) {
				if (coroutines.Contains(c) && c.Due() && !c.Step()) {
					coroutines.Remove(c);
				}
			}
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public void SetParent(Transform newParent) {
			if (parent != null) {
				parent.children.Remove(this);
			}
			parent = newParent;
			if (newParent != null) {
				newParent.children.Add(this);
			}
		}
	}

	public class RectTransform : Transform {
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta;
	}

	public sealed class Coroutine {
		private readonly IEnumerator routine;
		private int frame;
		private float until;

		internal Coroutine(IEnumerator routine) {
			this.routine = routine;
		}

		internal bool Due() {
			return Time.frameCount > frame && Time.time >= until;
		}

		/// <summary>
		/// Runs to the next yield; null waits one frame, WaitForSeconds that long in game time.
		/// </summary>
		internal bool Step() {
			if (!routine.MoveNext()) {
				return false;
			}
			frame = Time.frameCount;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			until = wait == null ? 0f : Time.time + wait.seconds;
			return true;
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		/// <summary>
		/// The types are ignored. Unity adds the required components when the script is added.
		/// </summary>
		public RequireComponent(Type requiredComponent) {
		}

		public RequireComponent(Type requiredComponent, Type requiredComponent2) {
		}
	}

	public class DisallowMultipleComponent : Attribute {
	}

	public class HideInInspector : Attribute {
	}
}
