/*
 * Builds a self-contained GameContext for tooltip testing, filled with randomized description data
 * and a small in-memory data manager. When Awake runs, every GameContextObjectTagEnum value except
 * DataManager gets its own DescriptionDef, built from independent random picks in the string
 * arrays below. The DataManager tag gets a PretendDataManager, which parses two pilot definitions
 * from JSON and adds one base description def to dictionary stores. The sample descriptions and
 * one pilot's details embed "[[DM.PilotDefs[...], {...}]]" tokens, the same bracket form
 * TooltipUtilities.GetGameContextTooltipString builds, so resolving them depends on the pilot
 * stores registered here. Context is null until Awake has run.
 */
using ZENVORIA.Data;
using UnityEngine;

namespace BattleTech.UI.Tooltips.Test
{
    public class TooltipContext : MonoBehaviour
    {
        /// <summary>
        /// Awake picks one ID uniformly for each context object, so with only five entries several
        /// objects will often share an ID.
        /// </summary>
        readonly string[] IDs =
        {
            "TestID", "TestID1", "TestID2", "AwesomeID", "CoolID"
        };

        /// <summary>
        /// Seven names, each picked independently of the ID and description, so the fields of one
        /// DescriptionDef need not belong together.
        /// </summary>
        readonly string[] Names =
        {
            "Dah Tooltip of Tooltips",
            "Fantastic Tooltip",
            "A wonderful Tooltip",
            "Want Tooltips? We've got'em!",
            "An item on your Steam wishlist is on sale!",
            "Reminder:Sample Bank requests your feedback",
            "Web Credit Card Payment Confirmation"
        };

        /// <summary>
        /// Each of the four descriptions carries a [[object, text]] token pointing at
        /// DM.PilotDefs[tooltip_pilot], so any tooltip showing one of them triggers a lookup into
        /// the pilot store filled by PretendDataManager.
        /// </summary>
        readonly string[] Descriptions =
        {
            "This [[DM.PilotDefs[tooltip_pilot], {DM.PilotDefs[tooltip_pilot].Description.Name}]] is all the info on the object that will fill the main body holy canoly look at all this text, it's just everywhere, I mean jeez who did this",
            "Although [[DM.PilotDefs[tooltip_pilot], {DM.PilotDefs[tooltip_pilot].Description.Name}]] I appreciate the many constraints on your time, your opinion is extremely valuable to us and the information collected from the survey will be reviewed and acted upon at all levels within Sample Bank as part of our ongoing improvement efforts.",
            "I [[DM.PilotDefs[tooltip_pilot], {DM.PilotDefs[tooltip_pilot].Description.Name}]] authorize Automatic Funds Transfer Services to debit the bank account or credit card indicated in this web form for the noted amount. The effective date of this transaction will be the following business day for transactions prior to 3pm and two business days for transactions after 3pm. I understand that because this is an electronic transaction, these funds may be withdrawn from my account as soon as the above noted transaction date.",
            "Specific [[DM.PilotDefs[tooltip_pilot], {DM.PilotDefs[tooltip_pilot].Description.Name}]] pricing and discounts may be subject to change. Please check the Steam store page for details. You're receiving this mail because the item(s) above are on your Steam Wishlist. If you prefer not to receive wishlist notification mails in the future, you can modify your email preferences or unsubscribe."
        };
        /// <summary>
        /// Passed as the fourth constructor argument of each random DescriptionDef.
        /// </summary>
        readonly string[] Icons =
        {
            "Martin Luther King, Jr.", "Neil Armstrong", "Elvis Presley",
            "John Wayne", "Harriet Tubman"
        };

        /// <summary>
        /// Manufacturers, Models and UINames feed the last three constructor arguments, each picked
        /// separately for every object.
        /// </summary>
        readonly string[] Manufacturers =
        {
            "Corwin", "Delphine", "Random"
        };

        readonly string[] Models =
        {
            "Model A", "Model B", "Model C", "Model D"
        };

        readonly string[] UINames =
        {
            "UI NAME A", "UI NAME B", "UI NAME C"
        };

        /// <summary>
        /// Assigned only in Awake and exposed read-only through Context.
        /// </summary>
        GameContext context;
        public GameContext Context => context;

        void Awake()
        {
            // Created fresh here, so everything the context holds comes from this method.
            context = new GameContext();

            // Enum.GetValues returns the values in ascending numeric order, and each one except
            // DataManager gets a separate random def.
            foreach (GameContextObjectTagEnum GCOTE in System.Enum.GetValues(typeof(GameContextObjectTagEnum)))
            {
                // DataManager is skipped because it receives the PretendDataManager below instead
                // of a random description.
                if (GCOTE != GameContextObjectTagEnum.DataManager)
                {
                    // UnityEngine.Random.Range with int bounds excludes the upper bound, so
                    // Names[Random.Range(0, Names.Length)] is always a valid index from 0 to 6.
                    // The float overload over 0f to 100f includes both ends, Random.Range(0, 2) ==
                    // 1 is true about half the time, and the large integer lies in 0 to 99999999.
                    context.SetObject(GCOTE, new DescriptionDef(IDs[Random.Range(0, IDs.Length)],
                                                                Names[Random.Range(0, Names.Length)],
                                                                Descriptions[Random.Range(0, Descriptions.Length)],
                                                                Icons[Random.Range(0, Icons.Length)],
                                                                Random.Range(0, 100000000),
                                                                Random.Range(0f, 100f),
                                                                Random.Range(0, 2) == 1,
                                                                Manufacturers[Random.Range(0, Manufacturers.Length)],
                                                                Models[Random.Range(0, Models.Length)],
                                                                UINames[Random.Range(0, UINames.Length)]));
                }
            }

            PretendDataManager DM = new PretendDataManager();
            // The loop skipped this tag, so the data manager is the only object stored under
            // DataManager.
            context.SetObject(GameContextObjectTagEnum.DataManager, DM);
        }


        /// <summary>
        /// Minimal data manager that exposes two string-keyed stores through IDataItemStore, so
        /// that interpolation lookups such as DM.PilotDefs[tooltip_pilot] can index them.
        /// </summary>
        public class PretendDataManager
        {
            public IDataItemStore<string, PilotDef> PilotDefs => pilotDefs;
            public IDataItemStore<string, BaseDescriptionDef> BaseDescriptionDefs => baseDescriptionDefs;

            /// <summary>
            /// DictionaryStore backing fields behind the interface properties, with the string
            /// argument naming each store.
            /// </summary>
            DictionaryStore<PilotDef> pilotDefs = new DictionaryStore<PilotDef>("PilotDefs");
            DictionaryStore<BaseDescriptionDef> baseDescriptionDefs = new DictionaryStore<BaseDescriptionDef>("BaseDescriptionDefs");

            /// <summary>
            /// Fills both stores during construction, so a new instance can be queried immediately.
            /// </summary>
            public PretendDataManager()
            {
                AddPilotDefs();
                AddBaseDescriptionDefs();
            }
            void AddPilotDefs()
            {
                // PilotDef.FromJSON parses this text. The dictionary key in the Add call below is
                // passed separately and matches the Description Id inside the JSON.
                var hesseJSON = "{\n   \"Description\" : {\n      \"Id\" : \"pilot_kbeta_apex\",\n      \"Name\" : \"Apex\",\n      \"FirstName\" : \"Farida\",\n      \"LastName\" : \"Lamb\",\n      \"Callsign\" : null,\n      \"Gender\" : \"INVALID_UNSET\",\n      \"Faction\" : \"INVALID_UNSET\",\n      \"Age\" : 0,\n      \"Details\" : \"An expert marksman, capable of drilling shot after shot through her enemies' defenses. She favors 'Mech chassis that were designed around single weapon types for devastating long-range precision fire.\\n\\n<u>Preferred BattleMechs</u>: <b>Awesome AWS-8Q/T</b>, <b>Catapult CPLT-C1</b>, <b>JagerMech JM6-S/A</b>\",\n      \"Icon\" : \"Apex\"\n   },\n   \"BaseGunnery\" : 8,\n   \"BonusGunnery\" : 0,\n   \"BasePiloting\" : 3,\n   \"BonusPiloting\" : 0,\n   \"BaseGuts\" : 5,\n   \"BonusGuts\" : 0,\n   \"BaseTactics\" : 4,\n   \"BonusTactics\" : 0,\n   \"ExperienceUnspent\" : 0,\n   \"ExperienceSpent\" : 0,\n   \"Injuries\" : 0,\n   \"Health\" : 3,\n   \"LethalInjury\" : false,\n   \"Incapacitated\" : false,\n   \"Morale\" : 0,\n   \"Voice\" : \"f_pro01\",\n   \"abilityDefNames\" : [\n      \"TraitDefT3\",\n      \"TraitDefT4\",\n      \"AbilityDefG5\",\n      \"AbilityDefG8\",\n      \"TraitDefHealthAddOne\"\n   ],\n   \"AIPersonality\" : \"Undefined\",\n   \"PilotTags\" : {\n      \"items\" : [\n         \"pilot_release_ksbeta\"\n      ],\n      \"tagSetSourceFile\" : \"\"\n   },\n   \"PilotCost\" : 0\n}\n";
                PilotDef hesse = new PilotDef();
                hesse.FromJSON(hesseJSON);
                pilotDefs.Add("pilot_kbeta_apex", hesse);

                // This pilot's Details text contains a token pointing at pilot_kbeta_apex, so
                // resolving tooltip_pilot can lead to a second lookup. Both pilots are stored
                // before the constructor returns, so the order they are added in does not affect
                // that lookup.
                var tooltipJSON = "{\n   \"Description\" : {\n      \"Id\" : \"tooltip_pilot\",\n      \"Name\" : \"Tooltip\",\n      \"FirstName\" : \"Tool\",\n      \"LastName\" : \"Tip\",\n      \"Callsign\" : null,\n      \"Gender\" : \"INVALID_UNSET\",\n      \"Faction\" : \"INVALID_UNSET\",\n      \"Age\" : 0,\n      \"Details\" : \"An expert tooltip, capable of displaying tip after tip through her canvas'. She favors 'Mech tips that were designed around single tooltips for informing long-range precision fire. Her favorite tooltip's [[DM.PilotDefs[pilot_kbeta_apex], {DM.PilotDefs[pilot_kbeta_apex].Description.Name}]]\\n\\n<u>Preferred BattleMechs</u>: <b>Awesome AWS-8Q/T</b>, <b>Catapult CPLT-C1</b>, <b>JagerMech JM6-S/A</b>\",\n      \"Icon\" : \"Apex\"\n   },\n   \"BaseGunnery\" : 8,\n   \"BonusGunnery\" : 0,\n   \"BasePiloting\" : 3,\n   \"BonusPiloting\" : 0,\n   \"BaseGuts\" : 5,\n   \"BonusGuts\" : 0,\n   \"BaseTactics\" : 4,\n   \"BonusTactics\" : 0,\n   \"ExperienceUnspent\" : 0,\n   \"ExperienceSpent\" : 0,\n   \"Injuries\" : 0,\n   \"Health\" : 3,\n   \"LethalInjury\" : false,\n   \"Incapacitated\" : false,\n   \"Morale\" : 0,\n   \"Voice\" : \"f_pro01\",\n   \"abilityDefNames\" : [\n      \"TraitDefT3\",\n      \"TraitDefT4\",\n      \"AbilityDefG5\",\n      \"AbilityDefG8\",\n      \"TraitDefHealthAddOne\"\n   ],\n   \"AIPersonality\" : \"Undefined\",\n   \"PilotTags\" : {\n      \"items\" : [\n         \"pilot_release_ksbeta\"\n      ],\n      \"tagSetSourceFile\" : \"\"\n   },\n   \"PilotCost\" : 0\n}\n";
                PilotDef tooltip = new PilotDef();
                tooltip.FromJSON(tooltipJSON);
                pilotDefs.Add("tooltip_pilot", tooltip);
            }

            void AddBaseDescriptionDefs()
            {
                // All four constructor arguments use the same string, and the def's Id then serves
                // as its store key.
                BaseDescriptionDef templateBaseDescriptionDef = new BaseDescriptionDef("TemplateBaseDescriptionDef", "TemplateBaseDescriptionDef", "TemplateBaseDescriptionDef", "TemplateBaseDescriptionDef");
                baseDescriptionDefs.Add(templateBaseDescriptionDef.Id, templateBaseDescriptionDef);
            }
        }
    }


}
