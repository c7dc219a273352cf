// Small working replacement for StrangeIoC: event dispatchers and the cross-context bridge, written from the game's calls.
using System;
using System.Collections.Generic;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace strange.extensions.dispatcher.api
{
	public interface IDispatcher
	{
		/// <summary>Sends key (with optional data) to listeners; a context dispatcher also runs bound commands and bridges.</summary>
		void Dispatch(object key, object data = null);
	}
}

namespace strange.extensions.dispatcher.eventdispatcher.api
{
	public interface IEvent
	{
		object type { get; set; }
		object target { get; set; }
		object data { get; set; }
	}

	public delegate void EventCallback(IEvent payload);
	public delegate void EmptyCallback();

	public interface IEventDispatcher : strange.extensions.dispatcher.api.IDispatcher
	{
		void AddListener(object key, EventCallback callback);
		void AddListener(object key, EmptyCallback callback);
		void RemoveListener(object key, EventCallback callback);
		void RemoveListener(object key, EmptyCallback callback);
	}
}

namespace strange.extensions.dispatcher.eventdispatcher.impl
{
	class Payload : IEvent
	{
		public object type { get; set; }
		public object target { get; set; }
		public object data { get; set; }
	}

	/// <summary>Listener lists per key. ctx is set for a context's own dispatcher (commands + bridge), null for a view's local one.</summary>
	public class EventDispatcher : IEventDispatcher
	{
		readonly Dictionary<object, List<Delegate>> listeners = new Dictionary<object, List<Delegate>>();
		internal Context ctx;

		public void AddListener(object key, EventCallback callback) => Add(key, callback);
		public void AddListener(object key, EmptyCallback callback) => Add(key, callback);
		public void RemoveListener(object key, EventCallback callback) => Remove(key, callback);
		public void RemoveListener(object key, EmptyCallback callback) => Remove(key, callback);

		void Add(object key, Delegate d)
		{
			if (!listeners.TryGetValue(key, out List<Delegate> l)) listeners[key] = l = new List<Delegate>();
			if (!l.Contains(d)) l.Add(d);
		}

		void Remove(object key, Delegate d)
		{
			if (listeners.TryGetValue(key, out List<Delegate> l)) l.Remove(d);
		}

		public void Dispatch(object key, object data = null)
		{
			var e = new Payload { type = key, target = this, data = data };
			Deliver(e);
			// Bridged keys go once to every other live context's dispatcher (delivered locally there, so no loops).
			if (ctx != null && Context.bridgeKeys.Contains(key))
				foreach (Context c in Context.contexts.ToArray())
					if (c != ctx) c.eventDispatcher.Deliver(e);
		}

		internal void Deliver(IEvent e)
		{
			ctx?.commandBinder.Trigger(e);
			if (!listeners.TryGetValue(e.type, out List<Delegate> l)) return;
			foreach (Delegate d in l.ToArray())
			{
				if (!l.Contains(d)) continue; // removed by an earlier listener of this dispatch
				if (d is EventCallback ec) ec(e); else ((EmptyCallback)d)();
			}
		}
	}
}
