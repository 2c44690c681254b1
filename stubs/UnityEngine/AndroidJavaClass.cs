// Stand-in for Unity's AndroidJavaClass: finds the Java class by name among the stand-ins in
// stubs/Android (JavaSide.Java.classes); an unknown class throws, as on a device without that plugin.
using System;

namespace UnityEngine
{
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(JavaSide.Java.findClass(className)) { }

		public T CallStatic<T>(string methodName, params object[] args) { return (T)invoke(java, methodName, args); }
	}
}
