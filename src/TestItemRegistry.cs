/*
 * Unity component that waits for the combat ItemRegistry to exist, fills it with tagged test
 * spawners, routes and regions, runs a series of type and tag queries while logging what each
 * finds, and then clears it. Update polls every frame and does nothing until
 * BattleTechGame.Combat.ItemRegistry is non-null. hasEverRun then limits the whole sequence to one
 * pass. Each query is a fresh chain of WithType, WithTag and optionally WithoutTag, run once
 * through Search with logged results and once through SearchForGUIDs.
 */
using static BattleTech.UnityGameInstance;
using InControl;
using UnityEngine;

public class TestItemRegistry : MonoBehaviour
{
    private bool hasEverRun = false;

    public void Start()
    {
        // Start only logs; all registry work is left to Update, which can wait until the registry
        // exists.
        Debug.Log("starting Item Registry");
    }

    public void Update()
    {

        if (!hasEverRun)
        {
            // Only ItemRegistry is null-checked. BattleTechGame and its Combat must already exist
            // on every frame until the pass runs, or this access throws.
            if (BattleTechGame.Combat.ItemRegistry != null)
            {
                var itemRegistry = BattleTechGame.Combat.ItemRegistry;

                Debug.Log("testing Item Registry");
                // Set before any item is added, so an exception later in the pass is not retried
                // on the next frame.
                hasEverRun = true;

                var guid = new GUIDFactory();
                // The same factory instance is assigned here and twice more, leaving
                // TestGameObject.GUIDFactory pointing at this one object.
                TestGameObject.GUIDFactory = guid;


                TestGameObject.GUIDFactory = guid;

                TestGameObject.GUIDFactory = guid;

                // adding items for testing

                var itemRegistryTwo = itemRegistry;

                // The named spawners overlap on size tags: pc has small, medium and large, enemy
                // has small and medium, and npc has medium and large. The medium queries below
                // depend on these overlaps.
                itemRegistry.AddItem(new TestSpawner() { 
                    DisplayName = "pc spawner",
                    EncounterTags = { 
                        "pc", 
                        "small",
                        "medium",
                        "large",
                    }
                });

                itemRegistry.AddItem(new TestSpawner() { 
                    DisplayName = "enemy spawner",
                    EncounterTags = { 
                        "enemy", 
                        "small",
                        "medium",
                    }
                });

                itemRegistry.AddItem(new TestSpawner() { 
                    DisplayName = "npc spawner",
                    EncounterTags = { 
                        "npc", 
                        "medium",
                        "large",
                    }
                });


                // Three of the five routes share alerted_patrol and differ only in their size tag.
                itemRegistry.AddItem(new TestRoute() { 
                    DisplayName = "escape route by the mountain",
                    EncounterTags = { 
                        "escape", 
                        "mission_01",
                    }
                });

                itemRegistry.AddItem(new TestRoute() { 
                    DisplayName = "patrol route near the rocks",
                    EncounterTags = { 
                        "normal_patrol", 
                    }
                });

                itemRegistry.AddItem(new TestRoute() { 
                    DisplayName = "patrol route after alert sounded for small mechs",
                    EncounterTags = { 
                        "alerted_patrol", 
                        "small_mechs",
                    }
                });

                itemRegistry.AddItem(new TestRoute() { 
                    DisplayName = "patrol route after alert sounded for medium mechs",
                    EncounterTags = { 
                        "alerted_patrol", 
                        "medium_mechs",
                    }
                });

                itemRegistry.AddItem(new TestRoute() { 
                    DisplayName = "patrol route after alert sounded for large mechs",
                    EncounterTags = { 
                        "alerted_patrol", 
                        "large_mechs",
                    }
                });

                // Every region tag contains base, and only the last one contains secret.
                itemRegistry.AddItem(new TestRegion() { 
                    DisplayName = "region for base defensive perimeter",
                    EncounterTags = { 
                        "base_defensive_perimeter", 
                    }
                });

                itemRegistry.AddItem(new TestRegion() { 
                    DisplayName = "region for base entryway",
                    EncounterTags = { 
                        "base_entry", 
                    }
                });
                itemRegistry.AddItem(new TestRegion() { 
                    DisplayName = "region for base secret exit (shh! don't tell)",
                    EncounterTags = { 
                        "base_secret_exit", 
                    }
                });

                // The D4 format pads i to four digits, so the tags run from gun_loc_0000 to
                // gun_loc_0039.
                for (int i = 0; i < 40; i++)
                {
                    itemRegistry.AddItem(new TestSpawner() { 
                        DisplayName = $"gunspawner #{i}",
                        EncounterTags = { 
                            "gun", 
                            $"gun_loc_{i:D4}",
                        }
                    });
                }

                // ok time to test

                Debug.Log("looking for medium spawners");

                // itemRegistryTwo refers to the same registry, so it sees every item added above.
                // Of the named spawners, pc, enemy and npc carry medium; no gun spawner does.
                foreach (var item in itemRegistryTwo.WithType(TaggedObjectType.UnitSpawner).WithTag("medium").Search())
                {
                    Debug.Log($"Found item ||{item.DisplayName}||");
                }
                
                itemRegistryTwo.WithType(TaggedObjectType.UnitSpawner).WithTag("medium").SearchForGUIDs(); 
                
                Debug.Log("looking for alerted patrol routes");

                foreach (var item in itemRegistryTwo.WithType(TaggedObjectType.Route).WithTag("alerted_patrol").Search())
                {
                    Debug.Log($"Found item ||{item.DisplayName}||");
                }

                itemRegistryTwo.WithType(TaggedObjectType.Route).WithTag("alerted_patrol").SearchForGUIDs(); 
                
                Debug.Log("looking for medium spawners that are not NPC spawners");

                // Excluding npc leaves pc and enemy among the named medium spawners.
                foreach (var item in itemRegistryTwo.WithType(TaggedObjectType.UnitSpawner).WithTag("medium").WithoutTag("npc").Search())
                {
                    Debug.Log($"Found item ||{item.DisplayName}||");
                }
                
                itemRegistryTwo.WithType(TaggedObjectType.UnitSpawner).WithTag("medium").WithoutTag("npc").SearchForGUIDs(); 

                Debug.Log("looking for spawners for PCs or NPCs");

                // The log line treats this as pc or npc; those are the only tags added above that
                // contain the letters pc.
                foreach (var item in itemRegistryTwo.WithType(TaggedObjectType.UnitSpawner).WithTag("*pc*").Search())
                {
                    Debug.Log($"Found item ||{item.DisplayName}||");
                }

                itemRegistryTwo.WithType(TaggedObjectType.UnitSpawner).WithTag("*pc*").SearchForGUIDs(); 

                Debug.Log("looking for base regions that are not secret");

                // All three region tags contain base, and base_secret_exit is the only one
                // containing secret.
                foreach (var item in itemRegistryTwo.WithType(TaggedObjectType.Region).WithTag("*base*").WithoutTag("*secret*").Search())
                {
                    Debug.Log($"Found item ||{item.DisplayName}||");
                }

                itemRegistryTwo.WithType(TaggedObjectType.Region).WithTag("*base*").WithoutTag("*secret*").SearchForGUIDs(); 

                Debug.Log("looking for guns with pattern gun_loc_###7");

                // Of the loop's tags, gun_loc_0007, gun_loc_0017, gun_loc_0027 and gun_loc_0037
                // are the ones ending in 7.
                foreach (var item in itemRegistryTwo.WithType(TaggedObjectType.UnitSpawner).WithTag("gun_loc_###7").Search())
                {
                    Debug.Log($"Found item ||{item.DisplayName}||");
                }

                itemRegistryTwo.WithType(TaggedObjectType.UnitSpawner).WithTag("gun_loc_###7").SearchForGUIDs(); 

                // testing clear

                Debug.Log("Clearing");
                // Clear runs after every query, and the spawner search that follows runs against
                // the cleared registry without logging its result.
                itemRegistryTwo.Clear();

                Debug.Log("looking for spawners");

                itemRegistryTwo.WithType(TaggedObjectType.UnitSpawner).Search();
            };
        }
    }
}
