// Stand-in for Unity's AndroidJavaObject: a call goes by Java method name to the C# object in
// stubs/Android that stands for the Java one; a method it lacks throws, as a missing Java method would.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal object java;

		internal AndroidJavaObject(object _java) { java = _java; }

		public T Call<T>(string methodName, params object[] args) { return (T)invoke(java, methodName, args); }
		public void Call(string methodName, params object[] args) { invoke(java, methodName, args); }
		public void Dispose() { }

		/// A Type stands for a Java class (static methods), any other object for a Java object.
		internal static object invoke(object java, string methodName, object[] args)
		{
			args = args ?? new object[0];
			Type t = java as Type ?? java.GetType();
			BindingFlags flags = BindingFlags.Public | (java is Type ? BindingFlags.Static : BindingFlags.Instance);
			foreach (MethodInfo m in t.GetMethods(flags))
			{
				if (m.Name != methodName || m.GetParameters().Length != args.Length) continue;
				object ret = m.Invoke(java is Type ? null : java, args);
				// A returned Java object reaches C# wrapped, as Unity hands it back.
				return ret == null || ret is string || ret.GetType().IsPrimitive ? ret : new AndroidJavaObject(ret);
			}
			throw new Exception("java.lang.NoSuchMethodError: " + t.Name + "." + methodName);
		}
	}
}
