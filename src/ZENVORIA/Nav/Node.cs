/*
 * Abstract graph node that keeps its outgoing edges in a FastList of Connection<T>. The list is
 * created on the first add and left null while there are none, so ConnectionCount and
 * IndexOfConnection treat null as empty. AddConnection updates an existing edge instead of
 * appending a second one, so it keeps at most one edge per target. Subclasses supply Parent and
 * ClosestPointOnNode, and the parent grouping drives bulk removal by holder.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZENVORIA.Collections.Generic;
using ZENVORIA.Math;

namespace ZENVORIA.Nav {
	public abstract class Node<T> : INavNode where T : INavNode {
		/// <summary>
		/// Connections from this node to other nodes.
		/// May be null.
		/// </summary>
		protected FastList<Connection<T>> connections;

		public abstract INavNodeHolder Parent { get; }

		/// <summary>
		/// Returns the closest point of this node to the specified position.
		/// </summary>
		public abstract Vector3 ClosestPointOnNode(Vector3 fromPos);

		/// <summary>
		/// World position of the node. Varies on type on what this is.
		/// </summary>
		public NvInt3 WorldPosition { get; set; }

		/// <summary>
		/// Remove all connections from this node.
		/// </summary>
		public void ClearConnections () {
			if (connections != null) {
				connections.Clear();
				connections = null;
			}
		}

		/**
		 * Get the index of the connection from this node to the specified node.
		 * @param A The specified node.
		 * @return The index of the connection between this and A or -1 if no connection was found.
		 */
		public int IndexOfConnection (T other) {
			if (connections == null) {
				return -1;
			}
			for (int i = 0,connectionCount = connections.Count; i < connectionCount; i++) {
				// Nodes are compared by reference through object casts, so a different node that
				// merely equals other does not match. The first matching index is returned.
				if ((object)connections[i].node == (object)other) {
					return i;
				}
			}
			return -1;
		}

		/**
		 * Get the number of connections from the node.
		 */
		public int ConnectionCount {
			get {
				if (connections != null) {
					return connections.Count;
				}
				return 0;
			}
		}

		/// <summary>
		/// Valid indexes run from 0 to ConnectionCount minus one.
		/// </summary>
		public INavNode GetConnection(int index) {
			return connections[index].node;
		}

		public INavNode GetConnectionAndCost(int index, out float cost) {
			Connection<T> c = connections[index];
			cost = c.cost;
			return c.node;
		}

		/// <summary>
		/// Adds a connection from this node to the specified node, or updates its cost if the connection already exists.
		/// </summary>
		public void AddConnection(T other, int cost) {
			if (other == null) {
				throw new ArgumentNullException("other");
			}

			// If it is possible to get to the other node, just update the cost
			var index = IndexOfConnection(other);
			// An existing edge keeps its slot and only takes the new cost, so adding the same
			// target with cost 5 and then 8 leaves one edge costing 8.
			if (index >= 0) {
				connections[index].cost = cost;
				return;
			}

			if (connections == null) {
				connections = new FastList<Connection<T>>();
			}
			connections.Add(new Connection<T> {
				node = other,
				cost = cost
			});
		}

		public bool RemoveConnection (T other) {
			if (other == null) {
				throw new ArgumentNullException("other");
			}

			int index = IndexOfConnection(other);
			if (index < 0) {
				return false;
			}
			connections.RemoveAtFast(index);
			return true;
		}

		public bool RemoveConnections (INavNodeHolder otherParent) {
			if (connections == null) {
				return false;
			}

			int originalCount = connections.Count;
			int count = originalCount;
			INavNodeHolder ourParent = Parent;
			// Scans from the last edge backwards and drops edges whose target belongs to
			// otherParent. It stops at the first edge whose target shares this node's parent, so
			// edges before that point are never examined. Example: targets whose parents are [own,
			// X, own, X], with otherParent X, lose only the last edge.
			for (int i = originalCount - 1; i >= 0; i--) {
				INavNodeHolder otherNodeParent = connections[i].node.Parent;
				if (otherNodeParent == otherParent) {
					count--;
					connections.RemoveAtFast(i);
				} else if (otherNodeParent == ourParent) {
					// the leftover are for this parent
					break;
				}
			}
			return count < originalCount;
		}

		public bool RemoveConnections (Predicate<Connection<T>> matcher) {
			if (matcher == null || connections == null) {
				return false;
			}

			int originalCount = connections.Count;
			int count = originalCount;
			int i = 0;
			// After a removal i is not advanced, so whatever edge now sits in slot i is tested
			// next; count tracks the shrinking list length.
			while (i < count) {
				if (matcher(connections[i])) {
					count--;
					connections.RemoveAtFast(i);
				} else {
					i++;
				}
			}
			return count < originalCount;
		}

		public void SetConnections (Connection<T>[] connections) {
			// A null or empty input leaves connections null, the same state ClearConnections
			// produces.
			if (connections == null || connections.Length == 0) {
				if (this.connections != null) {
					this.connections.Clear();
				}
				this.connections = null;
				return;
			}

			this.connections = new FastList<Connection<T>>(connections);
		}

		public void SetConnections (List<Connection<T>> connections) {
			if (connections == null || connections.Count == 0) {
				if (this.connections != null) {
					this.connections.Clear();
				}
				this.connections = null;
				return;
			}
			this.connections = new FastList<Connection<T>>(connections);
		}
	}
}
