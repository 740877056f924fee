/*
 * Represents an order that ends an actor's activation and does nothing else. It is already
 * complete when it is built, spends the actor's firing and activation but not its movement, and
 * marks the actor as completing its activation when it is added.
 */
using BattleTech.Rendering;
using BattleTech.UI;
using Harmony;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using Localize;
using ProtoBuf;
using UnityEngine;

namespace BattleTech
{
	public class DoneWithActorSequence : OrderSequence
	{
		public override bool ConsumesMovement => false;
		public override bool ConsumesFiring => true;
		public override bool ConsumesActivation => true;


		public DoneWithActorSequence(AbstractActor actor) : base(actor)
		{
			// Set in the constructor, so the sequence has no order phase to wait through, and
			// CompleteOrders has nothing to do.
			this.OrdersAreComplete = true;
		}

		public override void CompleteOrders()
		{
		}

		public override void OnUpdate()
		{
			base.OnUpdate();
		}

		public override void OnAdded()
		{
			// Set before base.OnAdded runs, so the actor already counts as completing its
			// activation while the base add logic runs.
			this.owningActor.IsCompletingActivation = true;
			base.OnAdded();
		}

		public override int Size()
		{
			return base.Size();
		}

		public override bool ShouldSave()
		{
			return base.ShouldSave();
		}

		public override void Save(SerializationStream stream)
		{
			base.Save(stream);
		}

		public override void Load(SerializationStream stream)
		{
			base.Load(stream);
		}

		public override void LoadComplete()
		{
			base.LoadComplete();
		}


	}
}
