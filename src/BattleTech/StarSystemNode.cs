using System;
using System.Collections.Generic;
using BattleTech.Serialization;
using ZENVORIA.Math;
using ZENVORIA.Nav;
using UnityEngine;

namespace BattleTech
{
	// Token: 0x02004F2C RID: 20268
	[SerializableContract("StarSystemNode")]
	public class StarSystemNode : IGuid, INavNode
	{
		// Token: 0x17003AC7 RID: 15047
		// (get) Token: 0x06003E6A RID: 15978 RVA: 0x0011CF07 File Offset: 0x0011B307
		// (set) Token: 0x06003E6B RID: 15979 RVA: 0x0011CF0F File Offset: 0x0011B30F
		public StarSystem System { get; private set; }

		// Token: 0x17003AC8 RID: 15048
		// (get) Token: 0x06003E6C RID: 15980 RVA: 0x0011CF18 File Offset: 0x0011B318
		// (set) Token: 0x06003E6D RID: 15981 RVA: 0x0011CF20 File Offset: 0x0011B320
		public string GUID { get; private set; }

		// Token: 0x17003AC9 RID: 15049
		// (get) Token: 0x06003E6E RID: 15982 RVA: 0x0011CF29 File Offset: 0x0011B329
		// (set) Token: 0x06003E6F RID: 15983 RVA: 0x0011CF31 File Offset: 0x0011B331
		public int Index { get; private set; }

		// Token: 0x17003ACA RID: 15050
		// (get) Token: 0x06003E70 RID: 15984 RVA: 0x0011CF3A File Offset: 0x0011B33A
		// (set) Token: 0x06003E71 RID: 15985 RVA: 0x0011CF42 File Offset: 0x0011B342
		public int Cost { get; private set; }

		// Token: 0x17003ACB RID: 15051
		// (get) Token: 0x06003E72 RID: 15986 RVA: 0x0011CF4B File Offset: 0x0011B34B
		public List<StarSystemNode> AdjacentSystems
		{
			get
			{
				// This returns the live list, so edits by callers change the graph.
				return this.adjacentSystems;
			}
		}

		// Token: 0x17003ACC RID: 15052
		// (get) Token: 0x06003E73 RID: 15987 RVA: 0x0011CF53 File Offset: 0x0011B353
		public NvInt3 WorldPosition
		{
			get
			{
				return this.position;
			}
		}

		// Token: 0x17003ACD RID: 15053
		// (get) Token: 0x06003E74 RID: 15988 RVA: 0x0011CF5B File Offset: 0x0011B35B
		public Vector3 Position
		{
			get
			{
				return (Vector3)this.position;
			}
		}

		// Token: 0x17003ACE RID: 15054
		// (get) Token: 0x06003E75 RID: 15989 RVA: 0x0011CF68 File Offset: 0x0011B368
		public Vector2 OffsetPosition
		{
			get
			{
				Vector3 position = this.Position;
				// Map must be set through the constructor or SetMap, or this throws.
				return new Vector2(position.x + this.Map.MapOffset.x, position.y + this.Map.MapOffset.y);
			}
		}

		// Token: 0x17003ACF RID: 15055
		// (get) Token: 0x06003E76 RID: 15990 RVA: 0x0011CFB8 File Offset: 0x0011B3B8
		public Vector2 NormalizedPosition
		{
			get
			{
				Vector3 position = this.Position;
				// Example: x = -100, offset 500 and size 1000 give 0.4. A zero map size yields
				// infinity or NaN.
				return new Vector2((position.x + this.Map.MapOffset.x) / this.Map.MapSize.x, (position.y + this.Map.MapOffset.y) / this.Map.MapSize.y);
			}
		}

		// Token: 0x17003AD0 RID: 15056
		// (get) Token: 0x06003E77 RID: 15991 RVA: 0x0011D028 File Offset: 0x0011B428
		public int ConnectionCount
		{
			get
			{
				return this.AdjacentSystems.Count;
			}
		}

		// Token: 0x17003AD1 RID: 15057
		// (get) Token: 0x06003E78 RID: 15992 RVA: 0x0000350B File Offset: 0x0000190B
		public INavNodeHolder Parent
		{
			get
			{
				// Nodes have no holder, so this is always null.
				return null;
			}
		}

		// Token: 0x06003E79 RID: 15993 RVA: 0x0011D035 File Offset: 0x0011B435
		public void SetGuid(string newGuid)
		{
			this.GUID = newGuid;
		}

		// Token: 0x06003E7A RID: 15994 RVA: 0x0011D03E File Offset: 0x0011B43E
		public StarSystemNode(Starmap map, StarSystem system, int cost, int idx)
		{
			this.Map = map;
			this.System = system;
			this.Cost = cost;
			this.Index = idx;
			// Only x and y of the def are used. z is always 0.
			this.position = new NvInt3(system.Def.Position.x, system.Def.Position.y, 0f);
		}

		// Token: 0x06003E7B RID: 15995 RVA: 0x0000250C File Offset: 0x0000090C
		public StarSystemNode()
		{
		}

		// Token: 0x06003E7C RID: 15996 RVA: 0x0011D080 File Offset: 0x0011B480
		public INavNode GetConnection(int index)
		{
			// Without a map, or with an index outside 0..Count-1, there is no connection.
			if (this.Map == null || index < 0 || index >= this.adjacentSystems.Count)
			{
				return null;
			}
			StarSystemNode starSystemNode = this.adjacentSystems[index];
			if (starSystemNode == null)
			{
				return null;
			}
			return starSystemNode;
		}

		// Token: 0x06003E7D RID: 15997 RVA: 0x0011D0C8 File Offset: 0x0011B4C8
		public INavNode GetConnectionAndCost(int index, out float cost)
		{
			INavNode connection = this.GetConnection(index);
			if (connection == null)
			{
				// This value is int.MaxValue as a float, used as the blocking cost.
				cost = 2.1474836E+09f;
				return null;
			}
			StarSystemNode starSystemNode = (StarSystemNode)connection;
			if (!this.Map.CanTravelToNode(starSystemNode, false))
			{
				// An untravelable neighbour is still returned, carrying the blocking cost, so
				// callers must check the cost and not just null.
				cost = 2.1474836E+09f;
				return connection;
			}
			// The cost is the destination node's own cost, not the cost of this node.
			cost = starSystemNode.Cost;
			return connection;
		}

		// Token: 0x06003E7E RID: 15998 RVA: 0x0011D120 File Offset: 0x0011B520
		public void SetMap(Starmap SimStarMap)
		{
			this.Map = SimStarMap;
			foreach (StarSystemNode starSystemNode in this.AdjacentSystems)
			{
				// Map is assigned before the neighbours are visited, so a cycle back to an already
				// mapped node stops the recursion. Nodes that already hold any map keep it.
				if (!(starSystemNode.Map != null))
				{
					starSystemNode.SetMap(SimStarMap);
				}
			}
		}

		// Token: 0x04031415 RID: 320533
		private Starmap Map;

		// Token: 0x04031416 RID: 320534
		private NvInt3 position;

		// Token: 0x0400141B RID: 320539
		private List<StarSystemNode> adjacentSystems = new List<StarSystemNode>();
	}
}
