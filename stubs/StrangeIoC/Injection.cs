// Small working replacement for StrangeIoC: injection ([Inject], [PostConstruct], injection binder), written from the game's calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.extensions.context.impl;

/// <summary>Marks a property or field to fill from the context's injection binder, by type and optional name.</summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
public class InjectAttribute : Attribute
{
	public readonly object name;
	public InjectAttribute() { }
	public InjectAttribute(object name) { this.name = name; }
}

/// <summary>Marks a method run once after all injections of an instance.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class PostConstructAttribute : Attribute { }

namespace strange.extensions.injector
{
	/// <summary>One mapping: key type (+ name) to a concrete type, a value or a singleton.</summary>
	public class InjectionBinding
	{
		internal readonly Type key;
		internal readonly object name;
		internal Type type;
		internal object value;
		internal bool singleton;
		internal readonly InjectionBinder owner;

		internal InjectionBinding(Type key, object name, InjectionBinder owner) { this.key = key; this.name = name; this.owner = owner; type = key; }

		public InjectionBinding To<T>() { type = typeof(T); return this; }
		public InjectionBinding ToSingleton() { singleton = true; return this; }
		public InjectionBinding ToValue(object v) { value = v; return this; }

		/// <summary>Moves the binding to the shared cross-context map: visible in every context, one singleton for all.</summary>
		public InjectionBinding CrossContext()
		{
			owner.map.Remove((key, name));
			Context.crossBindings[(key, name)] = this;
			return this;
		}

		internal object Get()
		{
			if (value != null) return value;
			object o = Activator.CreateInstance(type, true);
			if (singleton) value = o; // set before injecting, so cycles resolve to this instance
			owner.Inject(o);
			return o;
		}
	}

	/// <summary>Per-context binder; lookups fall back to the cross-context bindings.</summary>
	public class InjectionBinder
	{
		internal readonly Dictionary<(Type, object), InjectionBinding> map = new Dictionary<(Type, object), InjectionBinding>();
		static readonly Dictionary<Type, (MemberInfo m, Type t, object name)[]> members = new Dictionary<Type, (MemberInfo, Type, object)[]>();
		static readonly Dictionary<Type, MethodInfo[]> posts = new Dictionary<Type, MethodInfo[]>();

		public InjectionBinding Bind<T>() => Bind(typeof(T), null);

		internal InjectionBinding Bind(Type t, object name) => map[(t, name)] = new InjectionBinding(t, name, this);

		public T GetInstance<T>(object name = null) => (T)GetInstance(typeof(T), name);

		public object GetInstance(Type t, object name = null)
		{
			if (!map.TryGetValue((t, name), out InjectionBinding b) && !Context.crossBindings.TryGetValue((t, name), out b))
				throw new InvalidOperationException("StrangeIoC: no injection binding for " + t.FullName + (name == null ? "" : " named " + name));
			return b.Get();
		}

		/// <summary>Fills [Inject] members (extras first: values by exact type, unnamed), then runs [PostConstruct] methods.</summary>
		public void Inject(object o, Dictionary<Type, object> extras = null)
		{
			Type type = o.GetType();
			foreach (var (m, t, name) in Members(type))
			{
				object v = name == null && extras != null && extras.TryGetValue(t, out object x) ? x : GetInstance(t, name);
				if (m is PropertyInfo p) p.SetValue(o, v); else ((FieldInfo)m).SetValue(o, v);
			}
			if (!posts.TryGetValue(type, out MethodInfo[] pc))
				posts[type] = pc = Array.FindAll(type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
					mi => mi.IsDefined(typeof(PostConstructAttribute), true));
			foreach (MethodInfo mi in pc) mi.Invoke(o, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		static (MemberInfo, Type, object)[] Members(Type type)
		{
			if (members.TryGetValue(type, out var r)) return r;
			var list = new List<(MemberInfo, Type, object)>();
			const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (PropertyInfo p in t.GetProperties(f))
					if (p.GetCustomAttribute<InjectAttribute>() is InjectAttribute a) list.Add((p, p.PropertyType, a.name));
				foreach (FieldInfo fi in t.GetFields(f))
					if (fi.GetCustomAttribute<InjectAttribute>() is InjectAttribute a) list.Add((fi, fi.FieldType, a.name));
			}
			return members[type] = list.ToArray();
		}
	}
}
