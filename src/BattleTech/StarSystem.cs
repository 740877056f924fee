using System.Collections.Generic;
using UnityEngine;
using ZENVORIA.Collections;

namespace BattleTech
{
    /// <summary>
    /// A star system as the campaign sees it: its def plus the live state (tags, stats, shops,
    /// pilots for hire, contracts on offer).
    /// </summary>
    public class StarSystem : IGuid
    {
        /// <summary>
        /// Price modifiers of the system; Shop is added to the base cost (0.1 is 10% dearer).
        /// </summary>
        public class SystemDiscount
        {
            public float Shop;
        }

        public StarSystemDef Def { get; private set; }
        public SimGameState Sim { get; private set; }
        public TagSet Tags { get; private set; }
        public StatCollection Stats { get; private set; }
        public List<PilotDef> AvailablePilots { get; private set; }
        public List<Contract> SystemContracts { get; private set; }
        public List<Contract> SystemBreadcrumbs { get; private set; }
        public SystemDiscount Discount { get; private set; }
        public Shop SystemShop { get; private set; }
        public Shop FactionShop { get; private set; }
        public Shop BlackMarketShop { get; private set; }
        public int LastRefreshDay { get; set; }
        public int MissionsCompleted { get; set; }
        public bool InitialContractsFetched { get; private set; }
        public string GUID { get; private set; }

        public void SetGuid(string newGuid)
        {
            GUID = newGuid;
        }

        public string ID { get { return Def.Description.Id; } }
        public string Name { get { return Def.Description.Name; } }
        public int JumpDistance { get { return Def.JumpDistance; } }
        public FactionValue OwnerValue { get { return Def.OwnerValue; } }
        public FactionDef OwnerDef { get { return Sim != null ? Sim.GetFactionDef(OwnerValue.Name) : null; } }
        public Vector3 Position { get { return new Vector3(Def.Position.x, Def.Position.y, Def.Position.z); } }

        /// <summary>
        /// Spectral class derived from the system id, so a system always shows the same star.
        /// </summary>
        public SimGameSpaceController.StarType StarType
        {
            get
            {
                int count = System.Enum.GetValues(typeof(SimGameSpaceController.StarType)).Length;
                return (SimGameSpaceController.StarType)(Mathf.Abs(ID.GetHashCode()) % count);
            }
        }

        public StarSystem(StarSystemDef def, SimGameState sim)
        {
            Def = def;
            Sim = sim;
            GUID = System.Guid.NewGuid().ToString();
            Tags = new TagSet(def.Tags);
            Stats = new StatCollection();
            AvailablePilots = new List<PilotDef>();
            SystemContracts = new List<Contract>();
            SystemBreadcrumbs = new List<Contract>();
            Discount = new SystemDiscount();
            SystemShop = new Shop(sim, this, def.SystemShopItems, Shop.RefreshType.RefreshIfEmpty, Shop.ShopType.System);
            FactionShop = new Shop(sim, this, def.FactionShopItems, Shop.RefreshType.None, Shop.ShopType.Faction);
            BlackMarketShop = new Shop(sim, this, def.BlackMarketShopItems, Shop.RefreshType.None, Shop.ShopType.BlackMarket);
            foreach (string pilotID in def.AvailablePilots)
            {
                if (sim != null && sim.DataManager.PilotDefs.Exists(pilotID))
                {
                    AddAvailablePilot(sim.DataManager.PilotDefs.Get(pilotID), false);
                }
            }
        }

        public bool HasFactionStore()
        {
            return Def.FactionShopItems.Count > 0 && Sim != null && Sim.IsSystemFactionStore(this, Def.FactionShopOwnerValue);
        }

        public bool HasBlackMarketStore()
        {
            return Def.BlackMarketShopItems.Count > 0 && Sim != null && Sim.IsSystemBlackMarket(this);
        }

        public bool CanUseSystemStore()
        {
            return Sim == null || Sim.GetReputation(OwnerValue) > SimGameReputation.LOATHED;
        }

        /// <summary>
        /// Only allies of the shop's owner may buy from a faction store.
        /// </summary>
        public bool CanUseFactionStore()
        {
            return HasFactionStore() && Sim.IsFactionAlly(Def.FactionShopOwnerValue, null);
        }

        /// <summary>
        /// The black market needs the company to hold the pirates' access tag.
        /// </summary>
        public bool CanUseBlackMarketStore()
        {
            return HasBlackMarketStore() && Sim.CompanyTags.Contains(SimGameState.BLACK_MARKET_ACCESS_TAG);
        }

        /// <summary>
        /// Scales a price by the owner's opinion of the company: liked owners give a discount.
        /// </summary>
        public int GetPurchaseCostAfterReputationModifier(int baseCost)
        {
            if (Sim == null)
            {
                return baseCost;
            }
            float adjustment = Sim.GetReputationShopAdjustment(OwnerValue);
            return Mathf.CeilToInt(baseCost + baseCost * adjustment);
        }

        public void AddAvailablePilot(PilotDef pilot, bool isRonin)
        {
            if (!AvailablePilots.Contains(pilot))
            {
                AvailablePilots.Add(pilot);
            }
        }

        /// <summary>
        /// Fills the hiring hall with newly generated pilots (and, by chance, ronin).
        /// </summary>
        public void GeneratePilots(int count)
        {
            if (Sim == null || Sim.PilotGenerator == null)
            {
                return;
            }
            List<PilotDef> ronin;
            AvailablePilots.AddRange(Sim.PilotGenerator.GeneratePilots(count, Def.Difficulty, Sim.Constants.Story.DefaultRoninHiringChance, out ronin));
            if (ronin != null)
            {
                AvailablePilots.AddRange(ronin);
            }
        }

        public void GenerateInitialContracts(System.Action onComplete)
        {
            InitialContractsFetched = true;
            Sim.GeneratePotentialContracts(true, onComplete, this, false);
        }

        public void DeleteContracts()
        {
            ResetContracts();
        }

        public void ResetContracts()
        {
            SystemContracts.Clear();
            SystemBreadcrumbs.Clear();
        }
    }
}
