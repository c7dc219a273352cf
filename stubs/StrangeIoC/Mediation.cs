// Small working replacement for StrangeIoC: views, mediators and the mediation binder, written from the game's calls.
using System;
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.mediation.api
{
	public interface IMediationBinder
	{
		MediationBinding Bind<T>() where T : View;
	}
}

namespace strange.extensions.mediation.impl
{
	/// <summary>A MonoBehaviour that, when it starts, is injected by its context and gets its bound mediators.</summary>
	public class View : MonoBehaviour
	{
		internal Context context;
		internal readonly List<Mediator> mediators = new List<Mediator>();

		internal bool injected;

		/// <summary>Injected as it wakes (its dispatcher is ready for its parent's mediator); mediated when it starts.</summary>
		protected virtual void Awake() { Context.Register(this, false); }

		protected virtual void Start()
		{
			if (context == null) Context.Register(this, true);
		}

		protected virtual void OnDestroy()
		{
			context?.mediationBinder.Unmediate(this);
		}
	}

	/// <summary>View with its own local dispatcher (a fresh EventDispatcher injected at registration).</summary>
	public class EventView : View
	{
		[Inject] public IEventDispatcher dispatcher { get; set; }
	}

	public class Mediator : MonoBehaviour
	{
		public virtual void OnRegister() { }
		public virtual void OnRemove() { }
	}

	public class EventMediator : Mediator
	{
		[Inject(ContextKeys.CONTEXT_DISPATCHER)] public IEventDispatcher dispatcher { get; set; }
	}

	public class MediationBinding
	{
		internal readonly List<Type> mediators = new List<Type>();
		public MediationBinding To<T>() where T : Mediator { mediators.Add(typeof(T)); return this; }
	}

	public class MediationBinder : strange.extensions.mediation.api.IMediationBinder
	{
		readonly Dictionary<Type, MediationBinding> map = new Dictionary<Type, MediationBinding>();
		readonly Context ctx;
		internal MediationBinder(Context ctx) { this.ctx = ctx; }

		public MediationBinding Bind<T>() where T : View
		{
			if (!map.TryGetValue(typeof(T), out MediationBinding b)) map[typeof(T)] = b = new MediationBinding();
			return b;
		}

		/// <summary>True when the view's type or one of its base types has a binding.</summary>
		internal bool Has(Type t)
		{
			for (; t != null && t != typeof(View); t = t.BaseType) if (map.ContainsKey(t)) return true;
			return false;
		}

		/// <summary>Injects the view and mediates its active child views not yet mediated (a screen's mediator
		/// talks to its items' mediators), then adds, injects (view by its types) and registers each bound mediator.</summary>
		internal void Mediate(View v)
		{
			v.context = ctx;
			if (!v.injected) ctx.injectionBinder.Inject(v);
			foreach (View child in v.GetComponentsInChildren<View>())
				if (child.context == null) Context.Register(child, true);
			var self = new Dictionary<Type, object>();
			for (Type t = v.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) self[t] = v;
			for (Type t = v.GetType(); t != typeof(View); t = t.BaseType)
			{
				if (!map.TryGetValue(t, out MediationBinding b)) continue;
				foreach (Type mt in b.mediators)
				{
					var m = (Mediator)v.gameObject.AddComponent(mt);
					v.mediators.Add(m);
					ctx.injectionBinder.Inject(m, self);
					m.OnRegister();
				}
			}
		}

		internal void Unmediate(View v)
		{
			Mediator[] ms = v.mediators.ToArray();
			v.mediators.Clear();
			foreach (Mediator m in ms) { m.OnRemove(); UnityEngine.Object.Destroy(m); }
		}
	}
}
