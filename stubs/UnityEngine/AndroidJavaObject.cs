// Stand-in for the Unity engine's bridge to Java: the class named is the stand-in plugin class of
// that full name (stubs/AndroidPlugins), built with the given arguments.
using System;
using System.Reflection;

namespace UnityEngine {
	public class AndroidJavaObject {
		readonly object instance;

		public AndroidJavaObject(string className, params object[] args) {
			instance = Activator.CreateInstance(typeof(AndroidJavaObject).Assembly.GetType(className, true), args);
		}

		public void Call(string methodName, params object[] args) {
			Call<object>(methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args) {
			return (ReturnType)instance.GetType().GetMethod(methodName).Invoke(instance, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}
