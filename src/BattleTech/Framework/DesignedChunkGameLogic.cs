using ZENVORIA.Util;
using BattleTech.Serialization;
using BattleTech.Data;

namespace BattleTech.Framework
{
	/// <summary>
	/// The game logic for our chunk objects.
	/// </summary>
	[SerializableContract("DesignedChunkGameLogic")]
	public abstract class DesignedChunkGameLogic : EncounterChunkGameLogic
	{
		/// <summary>
		/// A brief description of the chunk.
		/// </summary>
		public string description;

		/// <summary>
		/// A key:value reference to the winning response(s) for this chunk.
		/// </summary>
		public DesignedRegistry registry = new DesignedRegistry();

		/// <summary>
		/// Constructor.
		/// </summary>
		public DesignedChunkGameLogic() { }

		/// <summary>
		/// Gets the type of this EncounterObject for VOIP tagging.
		/// </summary>
		public override TaggedObjectType Type => TaggedObjectType.Chunk;

		/// <summary>
		/// Should this object be cached/saved to disk?
		/// </summary>
		/// <returns></returns>
		public override bool ShouldSave()
		{
			return true;
		}

		/// <summary>
		/// How much size does this object take up?
		/// </summary>
		/// <returns></returns>
		public override int Size()
		{
			// The registry's size is added after the base size, matching the order in which Save
			// writes them.
			return base.Size() + registry.Size();
		}

		/// <summary>
		///Prepares the object to be cached to disk.
		/// </summary>
		/// <param name="stream"></param>
		public override void Save(SerializationStream stream)
		{
			base.Save(stream);
			// Registry data follows base data in the stream, and Load reads it back in the same
			// order.
			registry.Save(stream);
		}

		/// <summary>
		/// Used to load from the cache.
		/// </summary>
		/// <param name="stream"></param>
		public override void Load(SerializationStream stream)
		{
			base.Load(stream);
			registry.Load(stream);
		}
	}
}
