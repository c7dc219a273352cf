// Small working replacement for StrangeIoC: contexts (MVCSContext, CrossContext), ContextView and keys, written from the game's calls.
using System;
using System.Collections.Generic;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.api
{
	public enum ContextKeys { CONTEXT_VIEW, CONTEXT_DISPATCHER }

	public enum ContextEvent { START }

	/// <summary>AUTOMATIC maps and launches in the constructor; MANUAL_MAPPING waits for Start(), MANUAL_LAUNCH for Launch().</summary>
	[Flags]
	public enum ContextStartupFlags { AUTOMATIC = 0, MANUAL_MAPPING = 1, MANUAL_LAUNCH = 2 }
}

namespace strange.extensions.context.impl
{
	/// <summary>Holds a context; destroying it removes the context (its views keep their mediators).</summary>
	public class ContextView : MonoBehaviour
	{
		public Context context;

		void Update()
		{
			if (context == null || !context.pendingLaunch) return;
			context.pendingLaunch = false;
			context.Launch();
		}

		protected virtual void OnDestroy()
		{
			context?.Remove();
			context = null;
		}
	}

	/// <summary>Keys bound here are dispatched on every context's dispatcher whichever context dispatches them.</summary>
	public class CrossContextBridge
	{
		public CrossContextBridge Bind(object key) { Context.bridgeKeys.Add(key); return this; }
	}

	/// <summary>
	/// A context: its binders and dispatcher. The first one created is the cross-context root; cross-context
	/// bindings and bridged keys are shared by all live contexts.
	/// </summary>
	public class Context
	{
		public static Context firstContext;
		internal static readonly List<Context> contexts = new List<Context>();
		internal static readonly Dictionary<(Type, object), InjectionBinding> crossBindings = new Dictionary<(Type, object), InjectionBinding>();
		internal static readonly HashSet<object> bridgeKeys = new HashSet<object>();

		public MonoBehaviour contextView { get; private set; }
		public InjectionBinder injectionBinder { get; } = new InjectionBinder();
		public CommandBinder commandBinder { get; }
		public MediationBinder mediationBinder { get; }
		public IEventDispatcher dispatcher => eventDispatcher;
		public CrossContextBridge crossContextBridge { get; } = new CrossContextBridge();
		internal readonly EventDispatcher eventDispatcher = new EventDispatcher();
		readonly ContextStartupFlags flags;

		public Context(MonoBehaviour view) : this(view, ContextStartupFlags.AUTOMATIC) { }

		public Context(MonoBehaviour view, ContextStartupFlags flags)
		{
			contextView = view;
			this.flags = flags;
			eventDispatcher.ctx = this;
			commandBinder = new CommandBinder(this);
			mediationBinder = new MediationBinder(this);
			firstContext ??= this;
			contexts.Add(this);
			injectionBinder.Bind(typeof(GameObject), ContextKeys.CONTEXT_VIEW).ToValue(view != null ? view.gameObject : null);
			injectionBinder.Bind(typeof(IEventDispatcher), ContextKeys.CONTEXT_DISPATCHER).ToValue(eventDispatcher);
			injectionBinder.Bind<IEventDispatcher>().To<EventDispatcher>(); // a fresh local dispatcher for each EventView
			if ((flags & ContextStartupFlags.MANUAL_MAPPING) == 0) Start();
		}

		internal bool pendingLaunch;

		/// <summary>
		/// Maps bindings; unless MANUAL_LAUNCH, the context view launches it at its first Update, once the
		/// views of its scene have started (a context without a view launches at once).
		/// </summary>
		public Context Start()
		{
			mapBindings();
			if ((flags & ContextStartupFlags.MANUAL_LAUNCH) != 0) return this;
			if (contextView is ContextView) pendingLaunch = true;
			else Launch();
			return this;
		}

		/// <summary>Dispatches ContextEvent.START, so START commands run after all bindings.</summary>
		public void Launch() => dispatcher.Dispatch(ContextEvent.START);

		protected virtual void mapBindings() { }

		/// <summary>Forgets this context; when none is left, all cross-context state goes too.</summary>
		public void Remove()
		{
			contexts.Remove(this);
			if (firstContext == this) firstContext = contexts.Count > 0 ? contexts[0] : null;
			if (contexts.Count == 0) ResetAll();
		}

		/// <summary>Stand-in only, for hosts and tests: forgets all contexts, cross-context bindings and bridged keys.</summary>
		public static void ResetAll()
		{
			contexts.Clear();
			firstContext = null;
			crossBindings.Clear();
			bridgeKeys.Clear();
		}

		/// <summary>
		/// Picks a started view's context: a ContextView among its parents, else the newest context with a
		/// mediation binding for its type, else the first context; then mediates it there.
		/// </summary>
		internal static void Register(View v, bool mediate)
		{
			Context c = null;
			for (Transform t = v.transform; t != null && c == null; t = t.parent)
			{
				ContextView cv = t.GetComponent<ContextView>();
				if (cv != null) c = cv.context;
			}
			for (int i = contexts.Count - 1; c == null && i >= 0; i--)
				if (contexts[i].mediationBinder.Has(v.GetType())) c = contexts[i];
			c ??= firstContext;
			if (c == null) return;
			if (mediate) { c.mediationBinder.Mediate(v); return; }
			c.injectionBinder.Inject(v);
			v.injected = true;
		}
	}

	public class CrossContext : Context
	{
		public CrossContext(MonoBehaviour view) : base(view) { }
		public CrossContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags) { }
	}

	public class MVCSContext : CrossContext
	{
		public MVCSContext(MonoBehaviour view) : base(view) { }
		public MVCSContext(MonoBehaviour view, ContextStartupFlags flags) : base(view, flags) { }
	}
}
