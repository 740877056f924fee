/*
 * Extends the base description with a price, rarity, purchasability, manufacturer, model and
 * display name. The same fields can be filled by the full constructor, by a copy constructor, or
 * by streaming. Save and Load chain to the base class first and then move Cost, Rarity and
 * Purchasable in a fixed order, while Size reports the matching byte count.
 */
using BattleTech.Serialization;
using ZENVORIA.Util;

namespace BattleTech
{
	[SerializableContract("DescriptionDef")]
	public class DescriptionDef : BaseDescriptionDef
	{
		[SerializableMember(SerializationTarget.SaveGame)]
		public int Cost { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public float Rarity { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public bool Purchasable { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public string Manufacturer { get; private set; }

		[SerializableMember(SerializationTarget.SaveGame)]
		public string Model { get; private set; }

		/// <summary>
		/// Unlike the other members, UIName is also marked for metadata serialization.
		/// </summary>
		[SerializableMember(SerializationTarget.SaveGameAndMetaData)]
		public string UIName { get; private set; }

		public DescriptionDef(string Id, string Name, string Details, string Icon, int Cost, float Rarity, bool Purchasable, string Manufacturer, string Model, string UIName) : base(Id, Name, Details, Icon)
		{
			this.Cost = Cost;
			this.Rarity = Rarity;
			this.Purchasable = Purchasable;
			this.Manufacturer = Manufacturer;
			this.Model = Model;
			this.UIName = UIName;
		}

		public DescriptionDef()
			: base()
		{
		}

		/// <summary>
		/// Copies this class's six properties after the base copy constructor runs; a null def
		/// throws.
		/// </summary>
		public DescriptionDef(DescriptionDef def) : base(def)
		{
			Cost = def.Cost;
			Rarity = def.Rarity;
			Purchasable = def.Purchasable;
			Manufacturer = def.Manufacturer;
			Model = def.Model;
			UIName = def.UIName;
		}

		public override string ToString()
		{
			return string.Format("[DescriptionDef: Id={0}, Name={1}, Details={2}, Icon={3}, Cost={4}, Rarity={5}, Purchasable={6}]", Id, Name, Details, Icon, Cost, Rarity, Purchasable);
		}

		public override int Size()
		{
			// Counts exactly the three values Save writes after the base: one int, one float and
			// one bool.
			return base.Size() + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT + ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
		}

		public override bool ShouldSave()
		{
			return base.ShouldSave();
		}

		public override void Save(SerializationStream stream)
		{
			base.Save(stream);
			// This order must match the reads in Load (int, float, bool), or every later value is
			// read from the wrong offset.
			stream.PutInt(Cost);
			stream.PutFloat(Rarity);
			stream.PutBool(Purchasable);
		}

		public override void Load(SerializationStream stream)
		{
			base.Load(stream);
			Cost = stream.GetInt();
			Rarity = stream.GetFloat();
			Purchasable = stream.GetBool();
		}

		/// <summary>
		/// Adds no work of its own beyond the base step.
		/// </summary>
		public override void LoadComplete()
		{
			base.LoadComplete();
		}
	}
}
