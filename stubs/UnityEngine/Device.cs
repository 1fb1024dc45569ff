// Stand-in for the Unity engine's Android bridge, handheld vibration and ad service: a phone that has
// a vibrator, and an ad that is always ready. Each call is printed.
using System;

namespace UnityEngine {
	public class AndroidJavaObject {
		private readonly string name;

		public AndroidJavaObject(string className) {
			name = className;
		}

		public T GetStatic<T>(string fieldName) {
			return (T)(object)new AndroidJavaObject(fieldName);
		}

		public T Call<T>(string methodName, params object[] args) {
			if (typeof(T) == typeof(bool)) {
				return (T)(object)(methodName == "hasVibrator");
			}
			return (T)(object)new AndroidJavaObject(args.Length > 0 ? args[0].ToString() : methodName);
		}

		public void Call(string methodName, params object[] args) {
			Console.WriteLine(name + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) {
		}
	}

	public static class Handheld {
		public static void Vibrate() {
			Console.WriteLine("Handheld.Vibrate()");
		}
	}
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool IsReady() {
			return true;
		}

		public static void Show() {
			Console.WriteLine("An ad is shown");
		}
	}
}
