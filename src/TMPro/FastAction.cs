/*
 * Ordered lists of callbacks with no duplicates, for zero to three arguments. Each class pairs a
 * LinkedList, which keeps call order, with a Dictionary from each delegate to its node. This lets
 * Add reject a repeat and Remove unlink a node without searching. Call walks the list from first
 * to last and invokes each delegate with the given arguments.
 */
using System;
using System.Collections.Generic;

namespace TMPro
{
	public class FastAction
	{
		private LinkedList<Action> delegates = new LinkedList<Action>();

		/// <summary>
		/// Keys use delegate equality, so the same method on the same target counts as already
		/// added.
		/// </summary>
		private Dictionary<Action, LinkedListNode<Action>> lookup = new Dictionary<Action, LinkedListNode<Action>> ();

		public void Add(Action rhs)
		{
			// A repeated Add is ignored, and the delegate keeps its original position.
			if (lookup.ContainsKey (rhs))
				return;
			lookup[rhs] = delegates.AddLast (rhs);
		}

		public void Remove(Action rhs)
		{
			LinkedListNode<Action> node;
			// Removing a delegate that is not present does nothing.
			if(lookup.TryGetValue (rhs, out node))
			{
				lookup.Remove (rhs);
				delegates.Remove (node);
			}
		}

		public void Call()
		{
			var node = delegates.First;
			// Next is read after each call. Delegates added during Call are appended and reached
			// in the same walk. A delegate that removes its own node ends the walk, because a
			// removed node's Next is null.
			while (node != null)
			{
				node.Value ();
				node = node.Next;
			}
		}
	}

	/// <summary>
	/// Same scheme as FastAction, passing one argument to each delegate.
	/// </summary>
	public class FastAction<A>
	{
		private LinkedList<Action<A>> delegates = new LinkedList<Action<A>>();
		
		private Dictionary<Action<A>, LinkedListNode<Action<A>>> lookup = new Dictionary<Action<A>, LinkedListNode<Action<A>>> ();
		
		public void Add(Action<A> rhs)
		{
			if (lookup.ContainsKey (rhs))
				return;
			lookup[rhs] = delegates.AddLast (rhs);
		}
		
		public void Remove(Action<A> rhs)
		{
			LinkedListNode<Action<A>> node;
			if(lookup.TryGetValue (rhs, out node))
			{
				lookup.Remove (rhs);
				delegates.Remove (node);
			}
		}
		
		public void Call(A param)
		{
			var node = delegates.First;
			while (node != null)
			{
				node.Value (param);
				node = node.Next;
			}
		}
	}

	/// <summary>
	/// Same scheme, passing two arguments to each delegate.
	/// </summary>
	public class FastAction<A,B>
	{
		private LinkedList<Action<A,B>> delegates = new LinkedList<Action<A,B>>();
		
		private Dictionary<Action<A,B>, LinkedListNode<Action<A,B>>> lookup = new Dictionary<Action<A,B>, LinkedListNode<Action<A,B>>> ();
		
		public void Add(Action<A,B> rhs)
		{
			if (lookup.ContainsKey (rhs))
				return;
			lookup[rhs] = delegates.AddLast (rhs);
		}
		
		public void Remove(Action<A,B> rhs)
		{
			LinkedListNode<Action<A,B>> node;
			if(lookup.TryGetValue (rhs, out node))
			{
				lookup.Remove (rhs);
				delegates.Remove (node);
			}
		}
		
		public void Call(A param1, B param2)
		{
			var node = delegates.First;
			while (node != null)
			{
				node.Value (param1, param2);
				node = node.Next;
			}
		}
	}

	/// <summary>
	/// Same scheme, passing three arguments to each delegate.
	/// </summary>
	public class FastAction<A,B,C>
	{
		private LinkedList<Action<A,B,C>> delegates = new LinkedList<Action<A,B,C>>();
		
		private Dictionary<Action<A,B,C>, LinkedListNode<Action<A,B,C>>> lookup = new Dictionary<Action<A,B,C>, LinkedListNode<Action<A,B,C>>> ();
		
		public void Add(Action<A,B,C> rhs)
		{
			if (lookup.ContainsKey (rhs))
				return;
			lookup[rhs] = delegates.AddLast (rhs);
		}
		
		public void Remove(Action<A,B,C> rhs)
		{
			LinkedListNode<Action<A,B,C>> node;
			if(lookup.TryGetValue (rhs, out node))
			{
				lookup.Remove (rhs);
				delegates.Remove (node);
			}
		}
		
		public void Call(A param1, B param2, C param3)
		{
			var node = delegates.First;
			while (node != null)
			{
				node.Value (param1, param2, param3);
				node = node.Next;
			}
		}
	}
}
