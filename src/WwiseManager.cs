/*
 * Connects game code to the Wwise sound engine. At startup it waits for the Wwise initializer,
 * then reflects over every enum that carries the managed-enum attribute and builds
 * "TypeName_ValueName" string keys. Each key maps to the numeric id held in a static uint field of
 * a matching id class. Public static wrappers send events, switches, states, RTPCs and triggers
 * through enum, name or id overloads, and every one of them ends in a *ById method that calls
 * AkSoundEngine and does nothing while the application is paused. Enum values become ints through
 * IL-emitted converters cached per type. Separate code keeps a list of bank objects, and focus
 * callbacks suspend and wake the engine.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using System.Runtime.InteropServices; // Marshal
using System.Reflection;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Extensions;
using ZENVORIA.Scripting.Reflection;
using ZENVORIA.Logging;

public class WwiseManager : SceneSingletonBehavior<WwiseManager>
{
   #region Public Vars

   /// <summary>
   /// Stays false until Start has finished the startup sequence, made sure both audio objects exist
   /// and posted the gameplay music.
   /// </summary>
   public bool WwiseReady { get; private set; }
   /// <summary>
   /// Used by the pause, focus and suspend code below; the attributes keep it out of Unity and
   /// fastJSON serialization.
   /// </summary>
   [NonSerialized, fastJSON.JsonIgnore]
   public static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("AudioEvents", LogLevel.Log);

   #region Audio Object Management

   /// <summary>
   /// If this is left unset in the editor, Start creates it as a child of this object.
   /// </summary>
   [SerializeField]
   AkGameObj globalAudioObject; // Wwise object that is never removed (except when game is closed)
   /// <summary>
   /// Returns null when no singleton instance exists, rather than throwing.
   /// </summary>
   public static AkGameObj GlobalAudioObject
   {
      get { return HasInstance ? Instance.globalAudioObject : null; }
   }

   /// <summary>
   /// Start posts the gameplay music on this object, and StopMusicAudio stops everything playing on
   /// its game object.
   /// </summary>
   [SerializeField]
   AkGameObj musicAudioObject;   // Wwise object that carries the music
   public static AkGameObj MusicAudioObject
   {
      get { return HasInstance ? Instance.musicAudioObject : null; }
   }

   #endregion // Audio Object Management

   #endregion // Public Vars

   #region Private Vars

   /// <summary>
   /// One flat table for ids of every kind. Value keys look like
   /// "AudioEventList_MU_MU_Play_GameplayMusic", and group keys look like "AudioSwitchList_X" or
   /// "AudioStateList_X". The *ByName methods look caller strings up here directly, so a name must
   /// be the full key. Only the startup sequence fills it, and a key is missing whenever no
   /// matching public static uint field was found.
   /// </summary>
   private Dictionary<string, uint> guidIdMap = new Dictionary<string, uint>();
   /// <summary>
   /// Maps an enum type to a table from int value to key string. Every managed enum gets an entry,
   /// including one that matches none of the five kind attributes.
   /// </summary>
   private Dictionary<Type, Dictionary<int, string>> enumGuidMap = new Dictionary<Type, Dictionary<int, string>>();
   /// <summary>
   /// Filled lazily by the EnumValueTo*Id methods, one Func&lt;T,int&gt; per enum type. It is
   /// stored as Delegate and cast back to Func&lt;T,int&gt; on each use.
   /// </summary>
   private Dictionary<Type, Delegate> conversionDelegates = new Dictionary<Type, Delegate>();
   /// <summary>
   /// Maps a switch enum type to its group key; only enums with the switch attribute get an entry.
   /// </summary>
   private Dictionary<Type, string> switchGroupGuidMap = new Dictionary<Type, string>();
   /// <summary>
   /// Maps a state enum type to its group key; only enums with the state attribute get an entry.
   /// </summary>
   private Dictionary<Type, string> stateGroupGuidMap = new Dictionary<Type, string>();

   /// <summary>
   /// Bank entries are added here by name. The unload methods look an entry up by name, call
   /// UnloadBank on it and then remove it from the list.
   /// </summary>
   private List<LoadedAudioBank> loadedBanks = new List<LoadedAudioBank>();

   /// <summary>
   /// Names of banks that the unload methods unload and then clear. This class only reads and
   /// clears these lists.
   /// </summary>
   public List<string> voBanks = new List<string>();
   public List<string> audioEventBanks = new List<string>();

   #endregion // Private Vars

   //--------------------------------------------------------
   #region Init/Management

   bool isPaused;

   /// <summary>
   /// Calls the base Awake first, then marks Wwise as not ready until Start completes.
   /// </summary>
   protected override void Awake()
   {
      base.Awake();
      WwiseReady = false;
   }

   /// <summary>
   /// Runs as a coroutine. The startup sequence must finish first, because posting by enum indexes
   /// enumGuidMap by type and would throw before that table is built.
   /// </summary>
   IEnumerator Start()
   {
      if(ScheduledForDestruction) yield break;
      yield return StartCoroutine(StartupSequence());


      // Create Global Audio Object if none has been created in Unity Editor
      if(globalAudioObject == null)
      {
         // The global object is created only when none was assigned. It is not environment-aware
         // and gets listenerMask 1, the same settings as the music object below.
         GameObject goGlobal = new GameObject("GlobalAudioObject");
         goGlobal.transform.parent = this.gameObject.transform;
         globalAudioObject = goGlobal.AddComponent<AkGameObj>();
         globalAudioObject.isEnvironmentAware = false;
         globalAudioObject.listenerMask = 1;
      }

      // Create Music Audio Object if none has been created in Unity Editor
      if(musicAudioObject == null)
      {
         GameObject goMusic = new GameObject("MusicAudioObject");
         goMusic.transform.parent = this.gameObject.transform;
         musicAudioObject = goMusic.AddComponent<AkGameObj>();
         musicAudioObject.isEnvironmentAware = false;
         musicAudioObject.listenerMask = 1;
      }

      // Posted only after musicAudioObject is guaranteed to be non-null.
      PostEvent(AudioEventList_MU.MU_Play_GameplayMusic, MusicAudioObject);

      WwiseReady = true;
   }
   #endregion // Init/Management

   //--------------------------------------------------------
   #region Startup Sequence

   IEnumerator StartupSequence()
   {
      // Polls once per frame with no timeout. If AkInitializer never appears, none of the caches
      // are built and WwiseReady stays false.
      while(!AkInitializer.HasInstance)
      {
         yield return null;
      }

      // Materialised into a list so that the loop below can index it.
      var enumTypes = ReflectionUtil.TypesWithAttributeInAppDomain(typeof(WwiseManagedEnum)).ToList();

      // These are attribute types, checked on each enum with IsDefined and inherit set to true.
      var eventEnumType = typeof(WwiseEventList);
      var switchEnumType = typeof(WwiseSwitchList);
      var stateEnumType = typeof(WwiseStateList);
      var rtpcEnumType = typeof(WwiseRTPCList);
      var triggerEnumType = typeof(WwiseTriggerList);

      for(int i = 0; i < enumTypes.Count; ++i)
      {
         var enumType = enumTypes[i];
         var typeName = enumType.Name;

         // Only switch and state enums have a group. The group key comes from the enum's type
         // name, not from its values.
         if(enumType.IsDefined(switchEnumType, true))
         {
            var switchGroupGuid = GetAndCacheEnumTypeToSwitchGroup(typeName);
            switchGroupGuidMap[enumType] = switchGroupGuid;
         }
         else if(enumType.IsDefined(stateEnumType, true))
         {
            var stateGroupGuid = GetAndCacheEnumTypeToStateGroup(typeName);
            stateGroupGuidMap[enumType] = stateGroupGuid;
         }

         // For each value, the key is the type name, an underscore and the value name. For
         // example, type AudioEventList_MU with value MU_Play_GameplayMusic gives
         // "AudioEventList_MU_MU_Play_GameplayMusic".
         var tempGuidMap = new Dictionary<int, string>();
         var values = Enum.GetValues(enumType);
         for(int j = 0; j < values.Length; ++j)
         {
            var enumValue = values.GetValue(j);
            var valueName = enumValue.ToString();
            var zenvoria_guid = typeName + "_" + valueName;
            // The unboxing cast needs the enum's underlying type to be int. Two names with the
            // same numeric value make Add throw, which stops the coroutine before the banks load.
            tempGuidMap.Add((int)enumValue, zenvoria_guid);

            // In this else-if chain the first matching kind wins. An enum with none of the five
            // attributes still gets its key table but no ids.
            if(enumType.IsDefined(eventEnumType, true))
            {
               ConvertAndCacheEnumValueToEventId(valueName, typeName, zenvoria_guid);
            }
            else if(enumType.IsDefined(switchEnumType, true))
            {
               ConvertAndCacheEnumValueToSwitchId(valueName, typeName, zenvoria_guid);
            }
            else if(enumType.IsDefined(stateEnumType, true))
            {
               ConvertAndCacheEnumValueToStateId(valueName, typeName, zenvoria_guid);
            }
            else if(enumType.IsDefined(rtpcEnumType, true))
            {
               ConvertAndCacheEnumValueToRTPCId(valueName, typeName, zenvoria_guid);
            }
            else if(enumType.IsDefined(triggerEnumType, true))
            {
               ConvertAndCacheEnumValueToTriggerId(valueName, typeName, zenvoria_guid);
            }
         }

         enumGuidMap.Add(enumType, tempGuidMap);
      }

      // load default banks
      LoadDefaultBanks();
   }

   /// <summary>
   /// Adds one entry per persistent bank id and does not check for an existing entry with the same
   /// name.
   /// </summary>
   void LoadDefaultBanks()
   {
      for(int i = 0; i < WwiseDefinitions.PERSISTENT_BANK_IDS.Length; i++)
      {
         loadedBanks.Add(new LoadedAudioBank(WwiseDefinitions.PERSISTENT_BANK_IDS[i], false, false));
      }
   }

   /// <summary>
   /// Unlike LoadBank, this does not check for an existing entry with the same name before adding.
   /// </summary>
   public void LoadCombatBanks()
   {
      if(!HasInstance) return;
      for(int i = 0; i < WwiseDefinitions.COMBAT_BANK_IDS.Length; i++)
      {
         loadedBanks.Add(new LoadedAudioBank(WwiseDefinitions.COMBAT_BANK_IDS[i], false, false));
      }
   }

   /// <summary>
   /// Also unloads every bank named in voBanks and then clears that list. Find returns only the
   /// first match, so each pass removes at most one entry per name.
   /// </summary>
   public void UnloadCombatBanks()
   {
      if(!HasInstance) return;
      LoadedAudioBank bankToRemove;
      for(int i = 0; i < WwiseDefinitions.COMBAT_BANK_IDS.Length; i++)
      {
         bankToRemove = loadedBanks.Find(x => x.name == WwiseDefinitions.COMBAT_BANK_IDS[i]);
         if(bankToRemove != null)
         {
            bankToRemove.UnloadBank();
            loadedBanks.Remove(bankToRemove);
         }
      }

      for(int i = 0; i < voBanks.Count; i++)
      {
         bankToRemove = loadedBanks.Find(x => x.name == voBanks[i]);
         if(bankToRemove != null)
         {
            bankToRemove.UnloadBank();
            loadedBanks.Remove(bankToRemove);
         }
      }
      voBanks.Clear();
   }

   /// <summary>
   /// Unloads each bank named in audioEventBanks and then empties that list.
   /// </summary>
   public void UnloadAudioEventBanks()
   {
      if(!HasInstance) return;
      LoadedAudioBank bankToRemove;
      for(int i = 0; i < audioEventBanks.Count; i++)
      {
         bankToRemove = loadedBanks.Find(x => x.name == audioEventBanks[i]);
         if(bankToRemove != null)
         {
            bankToRemove.UnloadBank();
            loadedBanks.Remove(bankToRemove);
         }
      }
      audioEventBanks.Clear();
   }

   /// <summary>
   /// Takes the names from the caller and leaves audioEventBanks untouched. Names that have no
   /// entry are skipped.
   /// </summary>
   public void UnloadAudioEventBanks(string[] eventBanks)
   {
      if(!HasInstance) return;
      for(int i = 0; i < eventBanks.Length; i++)
      {
         LoadedAudioBank bankToRemove = loadedBanks.Find(x => x.name == eventBanks[i]);
         if(bankToRemove != null)
         {
            bankToRemove.UnloadBank();
            loadedBanks.Remove(bankToRemove);
         }
      }
   }

   /// <summary>
   /// The stop event is posted with a null source object. Music is stopped separately, and only
   /// when stopMusic is true.
   /// </summary>
   public void StopAllAudio(bool stopMusic=false)
   {
      if(!HasInstance) return;
      PostEvent(AudioEventList_MU.MU_Stop_AllAudioExceptMusic, null);
      if(stopMusic) StopMusicAudio();
   }

   /// <summary>
   /// Stops only what plays on the music object's game object; nothing happens if that object was
   /// never set.
   /// </summary>
   public void StopMusicAudio()
   {
      if(!HasInstance) return;
      if(musicAudioObject != null)
      {
         AkSoundEngine.StopAll(musicAudioObject.gameObject);
      }
   }

   /// <summary>
   /// Force all sounds currently playing to stop playing, including SFX, DLG, and Music. This should only be used when switching between game states.
   /// </summary>
   public void ForceStopAllAudio()
   {
      // Unlike StopAllAudio, this calls the engine-wide StopAll with no game object, so music
      // stops as well.
      if(!HasInstance) return;
      Debug.LogWarning("Wwise stopping ALL playing audio!");
      AkSoundEngine.StopAll();
   }

   /// <summary>
   /// The enum's name is used as the bank name. An entry is added only when none with that name
   /// exists, so repeated calls change nothing.
   /// </summary>
   public void LoadBank(AudioBankList bankId)
   {
      if(!HasInstance) return;
      string id = bankId.ToString();
      LoadedAudioBank bank = loadedBanks.Find(x => x.name == id);
      if(bank == null)
      {
         loadedBanks.Add(new LoadedAudioBank(id, false, false));
      }
   }

   #endregion // Startup Sequence

   //--------------------------------------------------------
   #region Audio Events

   public static uint PostEvent<T>(T eventEnumValue, AkGameObj sourceObject = null, AkCallbackManager.EventCallback callback = null, System.Object in_pCookie = null) where T : struct, IConvertible
   {
      // Returns 0 when no instance exists. PostEventById also returns 0 while the application is
      // paused.
      return HasInstance ? Instance.PostEventByEnum(eventEnumValue, sourceObject, callback, in_pCookie) : 0;
   }
   public static uint PostEvent(string eventName, AkGameObj sourceObject = null, AkCallbackManager.EventCallback callback = null, System.Object in_pCookie = null)
   {
      if(!HasInstance) return 0;
      // Unknown names are logged by PostEventByName and return 0 instead of throwing.
      return HasInstance ? Instance.PostEventByName(eventName, sourceObject, callback, in_pCookie) : 0;
   }

   /// <summary>
   /// Goes from enum value to key to id and then posts. It throws if the value's type was never
   /// cached or has no id.
   /// </summary>
   public uint PostEventByEnum<T>(T eventEnumValue, AkGameObj sourceObject, AkCallbackManager.EventCallback callback = null, System.Object in_pCookie = null) where T : struct, IConvertible
   {
      if(!HasInstance) return 0;
      uint eventId = EnumValueToEventId(eventEnumValue);
      return PostEventById(eventId, sourceObject, callback, in_pCookie);
   }

   /// <summary>
   /// The name must be a full key from guidIdMap, for example
   /// "AudioEventList_MU_MU_Play_GameplayMusic". For an unknown name it logs the poster's hierarchy
   /// path and returns 0.
   /// </summary>
   public uint PostEventByName(string eventName, AkGameObj sourceObject, AkCallbackManager.EventCallback callback = null, System.Object in_pCookie = null)
   {
      if(!HasInstance) return 0;
      if(guidIdMap.ContainsKey(eventName))
      {
         var eventId = guidIdMap[eventName];
         return PostEventById(eventId, sourceObject, callback, in_pCookie);
      }
      Debug.LogError("Invalid/unknown audio event Name: " + eventName + " posted by: " + (sourceObject == null ? "(null)" : sourceObject.gameObject.GetAbsolutePath()), sourceObject == null ? null : sourceObject.gameObject);
      return 0;
   }

   /// <summary>
   /// Returns the playing id from AkSoundEngine and always requests the end-of-event callback type
   /// for any callback supplied. While paused it returns 0 and the event is dropped, not queued.
   /// </summary>
   public uint PostEventById(uint eventId, AkGameObj sourceObject, AkCallbackManager.EventCallback callback = null, System.Object in_pCookie = null)
   {
      if(!HasInstance) return 0;
      if(isPaused) return 0;

      GameObject go = sourceObject != null ? sourceObject.gameObject : null;
      var id = AkSoundEngine.PostEvent(eventId, go, (uint)(AkCallbackType.AK_EndOfEvent), callback, in_pCookie);
      return id;
   }

   /// <summary>
   /// Searches every cached id of every kind in a linear scan, so a match does not prove the id
   /// belongs to an event.
   /// </summary>
   protected bool IsValidEventId(uint id)
   {
      return guidIdMap.ContainsValue(id);
   }

   /// <summary>
   /// value is returned as int until Unity supports 64 bit enums
   /// </summary>
   public uint EnumValueToEventId<T>(T value) where T : struct, IConvertible
   {
      // Turns the value into an int with the cached converter, then finds its key in enumGuidMap
      // and its id in guidIdMap. Indexing enumGuidMap throws KeyNotFoundException if T is not a
      // managed enum or startup has not run. It also throws for an int value that is not a named
      // constant.
      if(!HasInstance) return 0;

      Type type = typeof(T);
      if(!conversionDelegates.ContainsKey(type))
      {
         conversionDelegates[type] = CreateFromEnumConverter<T, int>();
      }
      int intValue = ((Func<T, int>)conversionDelegates[type])(value);
      string zenvoria_Guid = enumGuidMap[type][intValue];
      if(guidIdMap.ContainsKey(zenvoria_Guid))
      {
         return guidIdMap[zenvoria_Guid];
      }
      // Reached when the key exists but startup found no matching uint field for it.
      throw new Exception(string.Format("Enum {0} of type {1} has not been cached.", value, type.Name));
   }

   /// <summary>
   /// Derives the id class name from the enum name, and type names containing "RTPC" get the RTPC
   /// replacement. For example, "AudioEventList_MU" becomes "AudioEventIds_MU", and the field named
   /// like the enum value must be a public static uint. If the class or field is missing, nothing
   /// is stored and the failure shows up later as the exception in EnumValueToEventId.
   /// </summary>
   private void ConvertAndCacheEnumValueToEventId(string valueName, string typeName, string zenvoria_guid)
   {
      // The first id stored for a key is kept; later calls for the same key do nothing.
      if(!guidIdMap.ContainsKey(zenvoria_guid))
      {
         Type cachedType = Utilities.GetFirstTypeByAssemblyUnqualifiedName(typeName.Contains("RTPC") ? typeName.Replace("AudioRTPCList", "AudioRTPCIds") : typeName.Replace("AudioEventList", "AudioEventIds"));
         if(cachedType != null)
         {
            FieldInfo field = cachedType.GetField(valueName, BindingFlags.Public | BindingFlags.Static);
            if(field != null && field.FieldType == typeof(uint))
            {
               uint eventId = (uint)field.GetValue(null);
               guidIdMap[zenvoria_guid] = eventId;
            }
         }
      }
   }

   #endregion  // Audio Events

   //--------------------------------------------------------
   #region Audio Switches

   public static void SetSwitch<T>(T switchEnumValue, AkGameObj sourceObject) where T : struct, IConvertible
   {
      // Does nothing when no instance exists; otherwise hands the call to SetSwitchByEnum.
      if(!HasInstance) return;
      if(HasInstance)
         Instance.SetSwitchByEnum(switchEnumValue, sourceObject);
   }
   public static void SetSwitch(string switchGroup, string switchName, AkGameObj sourceObject)
   {
      if(!HasInstance) return;
      if(HasInstance)
         Instance.SetSwitchByName(switchGroup, switchName, sourceObject);
   }

   // Reason for using generics for MonoBehaviors with multiple public methods of the same data type: Unity renders them in alphabetical order in Inspector. If they were in different
   // classes, they would be rendered in alphabetical order of the class they're in, which isn't what we want.
   public void SetSwitchByEnum<T>(T switchEnumValue, AkGameObj sourceObject) where T : struct, IConvertible
   {
      // Both ids come from the enum: the switch value from its value, and the group from its type
      // through switchGroupGuidMap.
      if(!HasInstance) return;
      var switchId = EnumValueToSwitchId(switchEnumValue);
      var switchGroup = EnumTypeToSwitchGroup(switchEnumValue);
      SetSwitchById(switchGroup, switchId, sourceObject);
   }

   /// <summary>
   /// Both strings must be full keys. The group key looks like "AudioSwitchList_X", and the switch
   /// key is the enum type name, an underscore and the value name.
   /// </summary>
   public void SetSwitchByName(string switchGroup, string switchName, AkGameObj sourceObject)
   {
      if(!HasInstance) return;
      if(guidIdMap.ContainsKey(switchGroup) && guidIdMap.ContainsKey(switchName))
      {
         var switchId = guidIdMap[switchName];
         var switchGroupId = guidIdMap[switchGroup];
         SetSwitchById(switchGroupId, switchId, sourceObject);
      }
      else
      {
         Debug.LogError("Invalid/unknown audio switch Name: " + switchName + ", switch group: " + switchGroup + " posted by: " + (sourceObject == null ? "(null)" : sourceObject.gameObject.GetAbsolutePath()), sourceObject == null ? null : sourceObject.gameObject);
      }
   }

   /// <summary>
   /// Does nothing while paused. A null sourceObject passes a null game object to SetSwitch.
   /// </summary>
   public void SetSwitchById(uint switchGroup, uint switchId, AkGameObj sourceObject)
   {
      if(!HasInstance) return;
      if(isPaused) return;
      GameObject go = sourceObject != null ? sourceObject.gameObject : null;
      AkSoundEngine.SetSwitch(switchGroup, switchId, go);
   }

   protected bool IsValidSwitchId(uint id)
   {
      return guidIdMap.ContainsValue(id);
   }

   /// <summary>
   /// value is returned as int until Unity supports 64 bit enums
   /// </summary>
   public uint EnumValueToSwitchId<T>(T value) where T : struct, IConvertible
   {
      // Uses the same lookup chain and the same exceptions as EnumValueToEventId.
      if(!HasInstance) return 0;

      Type type = typeof(T);
      if(!conversionDelegates.ContainsKey(type))
      {
         conversionDelegates[type] = CreateFromEnumConverter<T, int>();
      }
      int intValue = ((Func<T, int>)conversionDelegates[type])(value);
      string zenvoria_Guid = enumGuidMap[type][intValue];
      if(guidIdMap.ContainsKey(zenvoria_Guid))
      {
         return guidIdMap[zenvoria_Guid];
      }
      throw new Exception(string.Format("Enum {0} of type {1} has not been cached.", value, type.Name));
   }

   /// <summary>
   /// Replace changes every occurrence, so "AudioSwitch_Surface" becomes "AudioSwitchIds_Surface".
   /// </summary>
   private void ConvertAndCacheEnumValueToSwitchId(string valueName, string typeName, string zenvoria_guid)
   {
      if(!guidIdMap.ContainsKey(zenvoria_guid))
      {
         Type cachedType = Utilities.GetFirstTypeByAssemblyUnqualifiedName(typeName.Replace("AudioSwitch", "AudioSwitchIds"));
         if(cachedType != null)
         {
            FieldInfo field = cachedType.GetField(valueName, BindingFlags.Public | BindingFlags.Static);
            if(field != null && field.FieldType == typeof(uint))
            {
               uint switchId = (uint)field.GetValue(null);
               guidIdMap[zenvoria_guid] = switchId;
            }
         }
      }
   }

   /// <summary>
   /// this is only necessary to get the switch *group*.
   /// </summary>
   public uint EnumTypeToSwitchGroup<T>(T value) where T : struct, IConvertible
   {
      // The argument is used only for its type T.
      if(!HasInstance) return 0;

      return EnumTypeToSwitchGroup(typeof(T));
   }

   /// <summary>
   /// Indexing switchGroupGuidMap throws KeyNotFoundException for an enum without the switch
   /// attribute.
   /// </summary>
   uint EnumTypeToSwitchGroup(Type enumType)
   {
      if(!enumType.IsEnum) throw new ArgumentException("T must be an enumerated type");
      string zenvoria_Guid = switchGroupGuidMap[enumType];
      if(guidIdMap.ContainsKey(zenvoria_Guid))
      {
         return guidIdMap[zenvoria_Guid];
      }
      throw new Exception(string.Format("Group of type {0} has not been cached.", enumType.Name));
   }

   /// <summary>
   /// For type "AudioSwitch_Surface", the part after the prefix is "Surface". The key is
   /// "AudioSwitchList_Surface", and its id is read from the field Surface on the class
   /// AudioSwitchTypes. The key is returned even when no id was found, so EnumTypeToSwitchGroup
   /// throws later.
   /// </summary>
   private string GetAndCacheEnumTypeToSwitchGroup(string typeName)
   {
      string sg = typeName.Replace("AudioSwitch_", "");
      string zenvoria_guid = "AudioSwitchList_" + sg;

      if(!guidIdMap.ContainsKey(zenvoria_guid))
      {
         Type cachedType = Utilities.GetFirstTypeByAssemblyUnqualifiedName("AudioSwitchTypes");
         if(cachedType != null)
         {
            FieldInfo field = cachedType.GetField(sg, BindingFlags.Public | BindingFlags.Static);
            if(field != null && field.FieldType == typeof(uint))
            {
               uint eventId = (uint)field.GetValue(null);
               guidIdMap[zenvoria_guid] = eventId;
            }
         }
      }

      return zenvoria_guid;
   }
   #endregion  // Audio Switches

   //--------------------------------------------------------
   #region Audio States

   public static void SetState<T>(T stateEnumValue) where T : struct, IConvertible
   {
      // Does nothing when no instance exists; otherwise hands the call to SetStateByEnum.
      if(!HasInstance) return;
      if(HasInstance)
         Instance.SetStateByEnum(stateEnumValue);
   }
   public static void SetState(string stateGroup, string stateName)
   {
      if(!HasInstance) return;
      if(HasInstance)
         Instance.SetStateByName(stateGroup, stateName);
   }

   // Reason for using generics for MonoBehaviors with multiple public methods of the same data type: Unity renders them in alphabetical order in Inspector. If they were in different
   // classes, they would be rendered in alphabetical order of the class they're in, which isn't what we want.
   public void SetStateByEnum<T>(T stateEnumValue) where T : struct, IConvertible
   {
      // The state value id comes from the enum value and the group id from the enum type.
      if(!HasInstance) return;
      var stateId = EnumValueToStateId(stateEnumValue);
      var stateGroup = EnumTypeToStateGroup(stateEnumValue);
      SetStateById(stateGroup, stateId);
   }

   /// <summary>
   /// Both strings must be full keys, for example "AudioStateList_X" for the group. The error log
   /// has no object path because states are not set per object.
   /// </summary>
   public void SetStateByName(string stateGroup, string stateName)
   {
      if(!HasInstance) return;
      if(guidIdMap.ContainsKey(stateGroup) && guidIdMap.ContainsKey(stateName))
      {
         var stateId = guidIdMap[stateName];
         var stateGroupId = guidIdMap[stateGroup];
         SetStateById(stateGroupId, stateId);
      }
      else
      {
         Debug.LogError("Invalid/unknown audio state Name: " + stateName + ", state group: " + stateGroup);
      }
   }

   /// <summary>
   /// States are set engine-wide, with no game object, and nothing is set while paused.
   /// </summary>
   public void SetStateById(uint stateGroup, uint stateId)
   {
      if(!HasInstance) return;
      if(isPaused) return;
      AkSoundEngine.SetState(stateGroup, stateId);
   }

   protected bool IsValidStateId(uint id)
   {
      return guidIdMap.ContainsValue(id);
   }

   /// <summary>
   /// value is returned as int until Unity supports 64 bit enums
   /// </summary>
   public uint EnumValueToStateId<T>(T value) where T : struct, IConvertible
   {
      // Uses the same lookup chain and the same exceptions as EnumValueToEventId.
      if(!HasInstance) return 0;

      Type type = typeof(T);
      if(!conversionDelegates.ContainsKey(type))
      {
         conversionDelegates[type] = CreateFromEnumConverter<T, int>();
      }
      int intValue = ((Func<T, int>)conversionDelegates[type])(value);
      string zenvoria_Guid = enumGuidMap[type][intValue];
      if(guidIdMap.ContainsKey(zenvoria_Guid))
      {
         return guidIdMap[zenvoria_Guid];
      }
      throw new Exception(string.Format("Enum {0} of type {1} has not been cached.", value, type.Name));
   }

   /// <summary>
   /// Replace changes every occurrence, so "AudioState_Phase" becomes "AudioStateIds_Phase"; the
   /// field must be a public static uint named like the enum value.
   /// </summary>
   private void ConvertAndCacheEnumValueToStateId(string valueName, string typeName, string zenvoria_guid)
   {
      if(!guidIdMap.ContainsKey(zenvoria_guid))
      {
         Type cachedType = Utilities.GetFirstTypeByAssemblyUnqualifiedName(typeName.Replace("AudioState", "AudioStateIds"));
         if(cachedType != null)
         {
            FieldInfo field = cachedType.GetField(valueName, BindingFlags.Public | BindingFlags.Static);
            if(field != null && field.FieldType == typeof(uint))
            {
               uint eventId = (uint)field.GetValue(null);
               guidIdMap[zenvoria_guid] = eventId;
            }
         }
      }
   }

   /// <summary>
   /// this is only necessary to get the state *group*.
   /// </summary>
   public uint EnumTypeToStateGroup<T>(T value) where T : struct, IConvertible
   {
      // Indexing stateGroupGuidMap throws KeyNotFoundException for an enum without the state
      // attribute.
      if(!HasInstance) return 0;

      Type type = typeof(T);
      if(!type.IsEnum) throw new ArgumentException("T must be an enumerated type");
      string zenvoria_Guid = stateGroupGuidMap[type];
      if(guidIdMap.ContainsKey(zenvoria_Guid))
      {
         return guidIdMap[zenvoria_Guid];
      }
      throw new Exception(string.Format("Group of type {0} has not been cached.", type.Name));
   }

   /// <summary>
   /// For type "AudioState_Phase", the key is "AudioStateList_Phase", and its id is read from the
   /// field Phase on the class AudioStateTypes. The key is returned even when no id was found.
   /// </summary>
   private string GetAndCacheEnumTypeToStateGroup(string typeName)
   {
      string sg = typeName.Replace("AudioState_", "");
      string zenvoria_guid = "AudioStateList_" + sg;

      if(!guidIdMap.ContainsKey(zenvoria_guid))
      {
         Type cachedType = Utilities.GetFirstTypeByAssemblyUnqualifiedName("AudioStateTypes");
         if(cachedType != null)
         {
            FieldInfo field = cachedType.GetField(sg, BindingFlags.Public | BindingFlags.Static);
            if(field != null && field.FieldType == typeof(uint))
            {
               uint eventId = (uint)field.GetValue(null);
               guidIdMap[zenvoria_guid] = eventId;
            }
         }
      }

      return zenvoria_guid;
   }
   #endregion  // Audio States

   //--------------------------------------------------------
   #region Audio RTPCs

   public static void SetRTPC<T>(T RTPCEnumValue, float val, AkGameObj sourceObject = null) where T : struct, IConvertible
   {
      // sourceObject defaults to null, which sets the value without a game object.
      if(!HasInstance) return;
      if(HasInstance)
         Instance.SetRTPCByEnum(RTPCEnumValue, val, sourceObject);
   }
   public static void SetRTPC(string RTPCName, float val, AkGameObj sourceObject = null)
   {
      if(!HasInstance) return;
      if(HasInstance)
         Instance.SetRTPCByName(RTPCName, val, sourceObject);
   }

   // Reason for using generics for MonoBehaviors with multiple public methods of the same data type: Unity renders them in alphabetical order in Inspector. If they were in different
   // classes, they would be rendered in alphabetical order of the class they're in, which isn't what we want.
   public void SetRTPCByEnum<T>(T RTPCEnumValue, float val, AkGameObj sourceObject) where T : struct, IConvertible
   {
      // An RTPC has no group, so only the value's id is needed.
      if(!HasInstance) return;
      var RTPCId = EnumValueToRTPCId(RTPCEnumValue);
      SetRTPCById(RTPCId, val, sourceObject);
   }

   /// <summary>
   /// The name must be a full key, for example "AudioRTPCList_X_Value". An unknown name is logged
   /// with the poster's path.
   /// </summary>
   public void SetRTPCByName(string RTPCName, float val, AkGameObj sourceObject)
   {
      if(!HasInstance) return;
      if(guidIdMap.ContainsKey(RTPCName))
      {
         var RTPCId = guidIdMap[RTPCName];
         SetRTPCById(RTPCId, val, sourceObject);
      }
      else
      {
         Debug.LogError("Invalid/unknown audio RTPC Name: " + RTPCName + " posted by: " + (sourceObject == null ? "(null)" : sourceObject.gameObject.GetAbsolutePath()), sourceObject == null ? null : sourceObject.gameObject);
      }
   }

   /// <summary>
   /// With a source object the value applies to that game object; without one the overload that
   /// takes no game object is used.
   /// </summary>
   public void SetRTPCById(uint RTPCId, float val, AkGameObj sourceObject)
   {
      if(!HasInstance) return;
      if(isPaused) return;
      if(sourceObject != null)
      {
         AkSoundEngine.SetRTPCValue(RTPCId, val, sourceObject.gameObject);
      }
      else
      {
         AkSoundEngine.SetRTPCValue(RTPCId, val);
      }
   }

   protected bool IsValidRTPCId(uint id)
   {
      return guidIdMap.ContainsValue(id);
   }

   /// <summary>
   /// value is returned as int until Unity supports 64 bit enums
   /// </summary>
   public uint EnumValueToRTPCId<T>(T value) where T : struct, IConvertible
   {
      // Uses the same lookup chain and the same exceptions as EnumValueToEventId.
      if(!HasInstance) return 0;

      Type type = typeof(T);
      if(!conversionDelegates.ContainsKey(type))
      {
         conversionDelegates[type] = CreateFromEnumConverter<T, int>();
      }
      int intValue = ((Func<T, int>)conversionDelegates[type])(value);
      string zenvoria_Guid = enumGuidMap[type][intValue];
      if(guidIdMap.ContainsKey(zenvoria_Guid))
      {
         return guidIdMap[zenvoria_Guid];
      }
      throw new Exception(string.Format("Enum {0} of type {1} has not been cached.", value, type.Name));
   }

   /// <summary>
   /// Uses the same name mapping as the RTPC branch of the event converter: "AudioRTPCList_X"
   /// becomes "AudioRTPCIds_X".
   /// </summary>
   private void ConvertAndCacheEnumValueToRTPCId(string valueName, string typeName, string zenvoria_guid)
   {
      if(!guidIdMap.ContainsKey(zenvoria_guid))
      {
         Type cachedType = Utilities.GetFirstTypeByAssemblyUnqualifiedName(typeName.Replace("AudioRTPCList", "AudioRTPCIds"));
         if(cachedType != null)
         {
            FieldInfo field = cachedType.GetField(valueName, BindingFlags.Public | BindingFlags.Static);
            if(field != null && field.FieldType == typeof(uint))
            {
               uint eventId = (uint)field.GetValue(null);
               guidIdMap[zenvoria_guid] = eventId;
            }
         }
      }
   }
   #endregion  // Audio RTPCs

   //--------------------------------------------------------
   #region Audio Triggers

   public static void PostTrigger<T>(T TriggerEnumValue, AkGameObj sourceObject) where T : struct, IConvertible
   {
      // Does nothing when no instance exists; otherwise hands the call to PostTriggerByEnum.
      if(!HasInstance) return;
      if(HasInstance)
         Instance.PostTriggerByEnum(TriggerEnumValue, sourceObject);
   }

   public static void PostTrigger(string TriggerName, AkGameObj sourceObject)
   {
      if(!HasInstance) return;
      if(HasInstance)
         Instance.PostTriggerByName(TriggerName, sourceObject);
   }

   // Reason for using generics for MonoBehaviors with multiple public methods of the same data type: Unity renders them in alphabetical order in Inspector. If they were in different
   // classes, they would be rendered in alphabetical order of the class they're in, which isn't what we want.
   public void PostTriggerByEnum<T>(T TriggerEnumValue, AkGameObj sourceObject) where T : struct, IConvertible
   {
      // A trigger has no group; the enum value alone gives the id.
      if(!HasInstance) return;
      var TriggerId = EnumValueToTriggerId(TriggerEnumValue);
      PostTriggerById(TriggerId, sourceObject);
   }

   /// <summary>
   /// The name must be a full key from guidIdMap; an unknown name is logged with the poster's path.
   /// </summary>
   public void PostTriggerByName(string TriggerName, AkGameObj sourceObject)
   {
      if(!HasInstance) return;
      if(guidIdMap.ContainsKey(TriggerName))
      {
         var TriggerId = guidIdMap[TriggerName];
         PostTriggerById(TriggerId, sourceObject);
      }
      else
      {
         Debug.LogError("Invalid/unknown audio Trigger Name: " + TriggerName + " posted by: " + (sourceObject == null ? "(null)" : sourceObject.gameObject.GetAbsolutePath()), sourceObject == null ? null : sourceObject.gameObject);
      }
   }

   /// <summary>
   /// Unlike the other *ById methods, this reads sourceObject.gameObject with no null check, so a
   /// source object is required.
   /// </summary>
   public void PostTriggerById(uint TriggerId, AkGameObj sourceObject)
   {
      if(!HasInstance) return;
      if(isPaused) return;
      AkSoundEngine.PostTrigger(TriggerId, sourceObject.gameObject);
   }

   protected bool IsValidTriggerId(uint id)
   {
      return guidIdMap.ContainsValue(id);
   }

   /// <summary>
   /// value is returned as int until Unity supports 64 bit enums
   /// </summary>
   public uint EnumValueToTriggerId<T>(T value) where T : struct, IConvertible
   {
      // Uses the same lookup chain and the same exceptions as EnumValueToEventId.
      if(!HasInstance) return 0;

      Type type = typeof(T);
      if(!conversionDelegates.ContainsKey(type))
      {
         conversionDelegates[type] = CreateFromEnumConverter<T, int>();
      }
      int intValue = ((Func<T, int>)conversionDelegates[type])(value);
      string zenvoria_Guid = enumGuidMap[type][intValue];
      if(guidIdMap.ContainsKey(zenvoria_Guid))
      {
         return guidIdMap[zenvoria_Guid];
      }
      throw new Exception(string.Format("Enum {0} of type {1} has not been cached.", value, type.Name));
   }

   /// <summary>
   /// "AudioTriggerList_X" becomes "AudioTriggerIds_X", and the field must be a public static uint
   /// named like the enum value.
   /// </summary>
   private void ConvertAndCacheEnumValueToTriggerId(string valueName, string typeName, string zenvoria_guid)
   {
      if(!guidIdMap.ContainsKey(zenvoria_guid))
      {
         Type cachedType = Utilities.GetFirstTypeByAssemblyUnqualifiedName(typeName.Replace("AudioTriggerList", "AudioTriggerIds"));
         if(cachedType != null)
         {
            FieldInfo field = cachedType.GetField(valueName, BindingFlags.Public | BindingFlags.Static);
            if(field != null && field.FieldType == typeof(uint))
            {
               uint eventId = (uint)field.GetValue(null);
               guidIdMap[zenvoria_guid] = eventId;
            }
         }
      }
   }
   #endregion  // Audio Triggers

   #region Application Pause/Suspend

   /// <summary>
   /// isPaused gates every *ById method, so all posts, switches, states, RTPCs and triggers are
   /// dropped until Unity reports the resume.
   /// </summary>
   void OnApplicationPause(bool pauseStatus)
   {
      logger.LogDebug("OnApplicationPause: " + pauseStatus);
      isPaused = pauseStatus;
   }

   /// <summary>
   /// Counts partial success as success, so only worse results are logged.
   /// </summary>
   static bool IsMostlySuccessful(AKRESULT result)
   {
      return result == AKRESULT.AK_Success || result == AKRESULT.AK_PartialSuccess;
   }

   /// <summary>
   /// Guards against repeated suspends and wakes when focus callbacks arrive several times in a
   /// row.
   /// </summary>
   private bool audioEngineSuspended = false;

   /// <summary>
   /// On losing focus the engine is suspended with processAudio set to true; on regaining focus it
   /// is woken.
   /// </summary>
   void OnApplicationFocus(bool focus)
   {
      logger.LogDebug("OnApplicationFocus " + focus);
      if(focus)
      {
         WakeupSoundEngine();
      }
      else
      {
         SuspendSoundEngine(true);
      }
   }

   /// <summary>
   /// When true, SuspendSoundEngine returns at once, so the suspended flag stays false and the
   /// matching wake is a logged no-op.
   /// </summary>
   public bool playInBackground;

   /// <summary>
   /// The flag is set before the engine call, so it stays true even when Suspend returns a failure.
   /// </summary>
   public void SuspendSoundEngine(bool processAudio)
   {

      if(playInBackground)
      {
         return;
      }
      if(!HasInstance) return;
      if(audioEngineSuspended)
      {
         logger.LogDebug("Audio Engine Already Suspended!");
         return;
      }
      logger.LogDebug("Suspending Audio Engine. Still proccess? " + processAudio);
      audioEngineSuspended = true;
      var result = AkSoundEngine.Suspend(processAudio);

      if(!IsMostlySuccessful(result)) // sometimes OnApplicationFocus gets called more than twice in a row, causing multiple suspends
         logger.LogError("AkSoundEngine.Suspend = " + result);
   }

   /// <summary>
   /// Wakes the engine and then renders audio. The render result must be exactly AK_Success, while
   /// the wake result may also be a partial success.
   /// </summary>
   public void WakeupSoundEngine()
   {
      if(!HasInstance) return;
      if(!audioEngineSuspended)
      {
         logger.LogDebug("Audio Engine Isn't Suspended!");
         return;
      }
      logger.LogDebug("Waking up Audio Engine.");
      audioEngineSuspended = false;
      var sleepResult = AkSoundEngine.WakeupFromSuspend();
      var renderResult = AkSoundEngine.RenderAudio();

      if(!IsMostlySuccessful(sleepResult) || renderResult != AKRESULT.AK_Success) // sometimes OnApplicationFocus gets called more than twice in a row, causing multiple wakes
         logger.LogError("AkSoundEngine.WakeupFromSuspend = " + sleepResult + " | AkSoundEngine.RenderAudio = " + renderResult);
   }

   /// <summary>
   /// Ignores both playInBackground and the suspended flag and always calls Suspend.
   /// </summary>
   protected void OnZENVORIAApplicationQuit()
   {
      AkSoundEngine.Suspend(); // comment this out and the standalone build will crash when closed while sound is still ringing. Interesting.
   }

   #endregion

   /// <summary>
   /// Builds a dynamic method that loads its single argument, converts it only when the enum's
   /// underlying type and TResult differ in size, and returns it. For an enum backed by byte
   /// converted to int, the sizes 1 and 4 differ, so Conv_I4 is emitted. For an int-backed enum the
   /// value passes through unchanged.
   /// </summary>
   public static Func<TEnum, TResult> CreateFromEnumConverter<TEnum, TResult>()
       where TEnum : struct
       where TResult : struct
   {
      Type sourceType = Enum.GetUnderlyingType(typeof(TEnum));
      DynamicMethod method = new DynamicMethod(
          "__" + typeof(TEnum).Name + "_to_" + typeof(TResult).Name,
          typeof(TResult),
          new Type[] { typeof(TEnum) },
          true);

      ILGenerator il = method.GetILGenerator();

      il.Emit(OpCodes.Ldarg_0, 0);
      // Both sizes come from Marshal.SizeOf, so TResult must be a type that Marshal can size.
      int resultSize = Marshal.SizeOf(typeof(TResult));
      if(resultSize != Marshal.SizeOf(sourceType))
      {
         EmitConversionOpcode(il, resultSize);
      }

      il.Emit(OpCodes.Ret);
      return (Func<TEnum, TResult>)method.CreateDelegate(typeof(Func<TEnum, TResult>));
   }

   /// <summary>
   /// Works in the opposite direction: the input is converted to the size of the enum's underlying
   /// type when the sizes differ. For example, an int going to a byte-backed enum gets Conv_I1.
   /// </summary>
   public static Func<TInput, TEnum> CreateToEnumConverter<TInput, TEnum>()
       where TInput : struct
       where TEnum : struct
   {
      Type sourceType = Enum.GetUnderlyingType(typeof(TEnum));
      DynamicMethod method = new DynamicMethod(
          "__" + typeof(TInput).Name + "_to_" + typeof(TEnum).Name,
          typeof(TEnum),
          new Type[] { typeof(TInput) },
          true);

      ILGenerator il = method.GetILGenerator();

      il.Emit(OpCodes.Ldarg_0, 0);
      int sourceSize = Marshal.SizeOf(sourceType);
      if(sourceSize != Marshal.SizeOf(typeof(TInput)))
      {
         EmitConversionOpcode(il, sourceSize);
      }

      il.Emit(OpCodes.Ret);
      return (Func<TInput, TEnum>)method.CreateDelegate(typeof(Func<TInput, TEnum>));
   }

   /// <summary>
   /// The entry at index i converts to a signed integer of 1 &lt;&lt; i bytes, giving 1, 2, 4 and
   /// 8. Because the conversions are signed, narrowing truncates and widening sign-extends.
   /// </summary>
   static readonly OpCode[] _converterOpCodes = new OpCode[]
   {
        OpCodes.Conv_I1,
        OpCodes.Conv_I2,
        OpCodes.Conv_I4,
        OpCodes.Conv_I8,
   };

   /// <summary>
   /// Finds the first index i where resultSize shifted right by i equals 1. For size 4: 4 &gt;&gt;
   /// 0 is 4, 4 &gt;&gt; 1 is 2, and 4 &gt;&gt; 2 is 1, so Conv_I4 is emitted. Sizes of 16 or more
   /// never reach 1 within four shifts and fall through to the exception at the end.
   /// </summary>
   private static void EmitConversionOpcode(ILGenerator il, int resultSize)
   {
      if(resultSize <= 0)
      {
         throw new ArgumentOutOfRangeException("resultSize", resultSize, "Result size must be a power of 2");
      }

      for(int i = 0; i < _converterOpCodes.Length; ++i)
      {
         if(resultSize >> i == 1)
         {
            il.Emit(_converterOpCodes[i]);
            return;
         }
      }

      throw new ArgumentOutOfRangeException("resultSize", resultSize, "Invalid result size");
   }

}
