// Small working replacement for StrangeIoC: commands and the command binder, written from the game's calls.
using System;
using System.Collections.Generic;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.command.impl;
using strange.extensions.dispatcher.eventdispatcher.api;

namespace strange.extensions.command.api
{
	public interface ICommandBinder
	{
		CommandBinding Bind(object key);
	}
}

namespace strange.extensions.command.impl
{
	/// <summary>Made fresh and injected for each run. Retain() holds a sequence until Release(); Fail() stops it.</summary>
	public abstract class Command
	{
		internal bool retained, failed;
		internal Action next;

		public abstract void Execute();

		public void Retain() => retained = true;

		public void Release()
		{
			if (!retained) return;
			retained = false;
			Action n = next; next = null;
			n?.Invoke();
		}

		public void Fail()
		{
			failed = true; retained = false; next = null;
		}
	}

	/// <summary>Command run by an event: evt is the triggering event, dispatcher the context's dispatcher.</summary>
	public abstract class EventCommand : Command
	{
		[Inject(ContextKeys.CONTEXT_DISPATCHER)] public IEventDispatcher dispatcher { get; set; }
		[Inject] public IEvent evt { get; set; }
	}

	public class CommandBinding
	{
		internal readonly List<Type> commands = new List<Type>();
		internal bool sequence, once;

		public CommandBinding To<T>() where T : Command { commands.Add(typeof(T)); return this; }
		public CommandBinding InSequence() { sequence = true; return this; }
		public CommandBinding InParallel() { sequence = false; return this; }
		public CommandBinding Once() { once = true; return this; }
	}

	/// <summary>Runs the commands bound to an event key when the context's dispatcher delivers that key.</summary>
	public class CommandBinder : strange.extensions.command.api.ICommandBinder
	{
		readonly Dictionary<object, CommandBinding> map = new Dictionary<object, CommandBinding>();
		readonly Context ctx;
		internal CommandBinder(Context ctx) { this.ctx = ctx; }

		public CommandBinding Bind(object key)
		{
			if (!map.TryGetValue(key, out CommandBinding b)) map[key] = b = new CommandBinding();
			return b;
		}

		public void Unbind(object key) { map.Remove(key); }

		internal void Trigger(IEvent e)
		{
			if (!map.TryGetValue(e.type, out CommandBinding b)) return;
			if (b.once) map.Remove(e.type);
			Type[] cmds = b.commands.ToArray();
			if (b.sequence) Run(cmds, 0, e);
			else foreach (Type t in cmds) Make(t, e).Execute();
		}

		void Run(Type[] cmds, int i, IEvent e)
		{
			for (; i < cmds.Length; i++)
			{
				Command c = Make(cmds[i], e);
				c.Execute();
				if (c.failed) return;
				if (c.retained) { int n = i + 1; c.next = () => Run(cmds, n, e); return; }
			}
		}

		Command Make(Type t, IEvent e)
		{
			var c = (Command)Activator.CreateInstance(t, true);
			ctx.injectionBinder.Inject(c, new Dictionary<Type, object> { { typeof(IEvent), e } });
			return c;
		}
	}
}
