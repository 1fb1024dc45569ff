// Stand-in for the Unity engine's UI, events and pointer events.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;

		public RectTransform rectTransform {
			get { return gameObject.transform; }
		}
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic {
		public Sprite sprite;
		public float fillAmount = 1f;

		/// <summary>
		/// Blank sprites have no size to take.
		/// </summary>
		public void SetNativeSize() {
		}
	}

	public class Selectable : Behaviour {
		public bool interactable = true;

		/// <summary>
		/// Its own flag and every CanvasGroup above it must allow it.
		/// </summary>
		public bool IsInteractable() {
			for (Transform t = transform; t != null; t = t.parent) {
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && !group.interactable) {
					return false;
				}
			}
			return interactable;
		}
	}

	public class Button : Selectable, IPointerClickHandler {
		public UnityEvent onClick = new UnityEvent();

		public void OnPointerClick(PointerEventData eventData) {
			if (isActiveAndEnabled && IsInteractable()) {
				onClick.Invoke();
			}
		}
	}

	public class Toggle : Selectable, IPointerClickHandler {
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		private ToggleGroup toggleGroup;
		private bool on;

		public ToggleGroup group {
			get { return toggleGroup; }
			set {
				toggleGroup = value;
				value.toggles.Add(this);
			}
		}

		/// <summary>
		/// Turned on, it turns the others in its group off; a change fires onValueChanged.
		/// </summary>
		public bool isOn {
			get { return on; }
			set {
				if (on != value) {
					on = value;
					if (value && toggleGroup != null) {
						toggleGroup.NotifyToggleOn(this);
					}
					onValueChanged.Invoke(value);
				}
			}
		}

		/// <summary>
		/// A click does not turn off the toggle that is on in a group.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData) {
			if (isActiveAndEnabled && IsInteractable() && !(on && toggleGroup != null)) {
				isOn = !on;
			}
		}
	}

	public class ToggleGroup : Behaviour {
		internal readonly List<Toggle> toggles = new List<Toggle>();

		internal void NotifyToggleOn(Toggle toggle) {
			foreach (Toggle t in toggles) {
				if (t != toggle) {
					t.isOn = false;
				}
			}
		}

		public void SetAllTogglesOff() {
			foreach (Toggle t in toggles) {
				t.isOn = false;
			}
		}
	}

	public class Slider : Selectable {
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();
		private float current;

		/// <summary>
		/// Kept between 0 and 1; a change fires onValueChanged.
		/// </summary>
		public float value {
			get { return current; }
			set {
				float v = Mathf.Clamp(value, 0f, 1f);
				if (current != v) {
					current = v;
					onValueChanged.Invoke(v);
				}
			}
		}
	}

	public class InputField : Selectable {
		public string text = "";
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent {
		private UnityAction calls;

		public void AddListener(UnityAction call) {
			calls += call;
		}

		public void RemoveAllListeners() {
			calls = null;
		}

		public void Invoke() {
			if (calls != null) {
				calls();
			}
		}
	}

	public class UnityEvent<T0> {
		private UnityAction<T0> calls;

		public void AddListener(UnityAction<T0> call) {
			calls += call;
		}

		public void Invoke(T0 arg0) {
			if (calls != null) {
				calls(arg0);
			}
		}
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
	}

	public interface IPointerClickHandler {
		void OnPointerClick(PointerEventData eventData);
	}

	public interface IPointerDownHandler {
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler {
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IPointerExitHandler {
		void OnPointerExit(PointerEventData eventData);
	}
}
