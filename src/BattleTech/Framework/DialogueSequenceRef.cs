using System;
using BattleTech;
using BattleTech.Serialization;

namespace BattleTech.Framework
{
    /// <summary>
    /// A wrapper class for serialization to show an Encounter Object reference that can be serialized.
    /// </summary>
    [Serializable]
	[SerializableContract("DialogueSequenceRef")]
	public class DialogueSequenceRef : EncounterObjectRef<DialogueSequenceGameLogic>
    {
		/// <summary>
		/// Default constructor.
		/// </summary>
		public DialogueSequenceRef()
		{
		}

		/// <summary>
		/// A convenient constructor to store a GameLogic object in serializable format
		/// </summary>
		/// <param name="dgl"></param>
		public DialogueSequenceRef(DialogueSequenceGameLogic dgl) : base(dgl) { }

		/// <summary>
		/// A convenient copy constructor
		/// </summary>
		/// <param name="dr"></param>
		public DialogueSequenceRef(DialogueSequenceRef dr) : base(dr) { }
    }
}
