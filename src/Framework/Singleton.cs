/*
 * Generic bases that put each new instance into a static dictionary keyed by type and later find
 * it by type; each closed generic type has its own dictionary. A second instance of the same type
 * makes Dictionary.Add throw. CmdASingleton also calls init(true) when it is built and on every
 * get that finds an instance.
 */
using System;
using System.Collections.Generic;

namespace Framework
{
	public class Singleton <T> where T:class
	{
		protected Singleton() : base()
		{
			dict.Add(typeof(T),this as T);
		}

		protected static T	get() {
			return dict.ContainsKey(typeof(T)) ? dict[typeof(T)] : default(T);
		}

		static Dictionary<Type,T>		dict = new Dictionary<Type, T>();
	}

	public class CmdSingleton <T> : Cmd where T:class
	{
		protected CmdSingleton() : base()
		{
			// The key is the runtime type, but get looks up typeof(T), so get finds the instance
			// only when the subclass is T itself.
			dict.Add(GetType(),this as T);
		}

		static Dictionary<Type,T>		dict = new Dictionary<Type, T>();
		public static T	get() {
			return dict.ContainsKey(typeof(T)) ? dict[typeof(T)] : default(T);
		}
	}

	public class CmdASingleton <T> : CmdA where T:class
	{
		protected CmdASingleton() : base()
		{
			init(true);
			dict.Add(typeof(T),this as T);
		}

		protected static T	get()
		{
			T		ret = dict.ContainsKey(typeof(T)) ? dict[typeof(T)] : default(T);
			if(ret!=null)	(ret as CmdA).init(true);
			return ret;
		}
		static Dictionary<Type,T>		dict = new Dictionary<Type, T>();
	}
}
