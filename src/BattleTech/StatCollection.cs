/*
 * Holds a named set of statistics and changes them through recorded history events, so a
 * statistic's value can be rebuilt by resetting it and replaying the events that remain.
 * ModifyStat and ModifyStatistic wrap the operand in a Variant, ask StatHistory to record an event
 * for the named statistic, and apply it. Removing an event resets that statistic with change
 * callbacks muted and replays what is left. PerformOperation maps each StatOperation to a typed
 * helper that checks the statistic's type before combining values. The collection saves to a
 * binary SerializationStream, buffered through the pre and post serialization hooks for save
 * games, and to CSV, and each save layout must stay in step with Size and with the matching load
 * method.
 */
using ZENVORIA.Util;
using BattleTech.Serialization;
using fastJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace BattleTech
{
    /// <summary>
    /// Enumerates as name and statistic pairs taken straight from the backing dictionary, and
    /// serves three save paths: the binary stream, CSV, and the JSON-attributed fields.
    /// </summary>
    [SerializableContract("StatCollection")]
    public class StatCollection : IEnumerable<KeyValuePair<string, Statistic>>, IEnumerable, ISaveable, ICSVTemplated, IGuid
    {
        /// <summary>
        /// Filled only while a SaveGame serialization runs: PreSerialization packs the collection
        /// into it, PostSerialization drops it, and on load PostDeserialization unpacks it and then
        /// clears it.
        /// </summary>
        [JsonIgnore, SerializableMember(SerializationTarget.SaveGame)]
        private byte[] serializationStreamBytes;

        /// <summary>
        /// Read and written by Save, Load and the CSV methods; nothing shown here assigns it
        /// otherwise.
        /// </summary>
        [JsonSerialized]
        private int uid;

        /// <summary>
        /// Counter behind CreateUID. It is saved and loaded with the collection, so ids handed out
        /// after a load continue from the stored count instead of restarting.
        /// </summary>
        [JsonSerialized]
        private int uidTracker;

        /// <summary>
        /// Marked for the SaveGame target only; assigned through SetGuid.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        private string guid;

        /// <summary>
        /// Ordered record of the modifications applied to statistics; RefreshStatistic and
        /// LoadAndApplyHistory rebuild values by replaying it. Load and LoadFromCSV replace it with
        /// a new instance bound to this collection.
        /// </summary>
        [JsonSerialized]
        private StatHistory history;

        /// <summary>
        /// Keyed by statistic name. AddStatistic refuses a duplicate name, while Load and
        /// LoadFromCSV use Dictionary.Add with the loaded name, which throws ArgumentException if
        /// that name is already present.
        /// </summary>
        [JsonSerialized]
        private Dictionary<string, Statistic> stats = new Dictionary<string, Statistic>();

        /// <summary>
        /// Shared by every collection. It is created at Warning level, so the debug messages below
        /// appear only when IsDebugEnabled is true and the caller also passes skipLogging as false.
        /// </summary>
        [NonSerialized, JsonIgnore]
        public static readonly global::ZENVORIA.Logging.ILog attackLogger = global::ZENVORIA.Logging.Logger.GetLogger("CombatLog.StatCollection.Actions", global::ZENVORIA.Logging.LogLevel.Warning);

        public string GUID
        {
            get
            {
                return this.guid;
            }
            private set
            {
                this.guid = value;
            }
        }

        /// <summary>
        /// Returns the dictionary's live key view, so it reflects later adds and removes, and
        /// adding or removing a statistic while enumerating it throws InvalidOperationException.
        /// </summary>
        public Dictionary<string, Statistic>.KeyCollection Items
        {
            get
            {
                return this.stats.Keys;
            }
        }

        public StatHistory History
        {
            get
            {
                return this.history;
            }
        }

        /// <summary>
        /// Returns null for a missing or null name instead of throwing, because it goes through
        /// GetStatistic.
        /// </summary>
        public Statistic this[string statName]
        {
            get
            {
                return this.GetStatistic(statName);
            }
        }

        /// <summary>
        /// The history is bound to this collection from the start, so ModifyStatistic works on a
        /// fresh instance before any load.
        /// </summary>
        public StatCollection()
        {
            this.history = new StatHistory(this);
        }

        public void SetGuid(string newGUID)
        {
            this.GUID = newGUID;
        }

        /// <summary>
        /// Swaps the history object in place without replaying it, so current statistic values stay
        /// as they are until a refresh or LoadAndApplyHistory.
        /// </summary>
        public void OverrideHistoryFromSave(StatHistory historyOverride)
        {
            this.history = historyOverride;
        }

        /// <summary>
        /// History is cleared in both modes. With fullClear the statistics themselves are removed;
        /// otherwise each one is kept and its own Reset is called.
        /// </summary>
        public void Reset(bool fullClear = false)
        {
            this.history.ClearHistory();
            if (fullClear)
            {
                this.stats.Clear();
                return;
            }
            foreach (Statistic current in this.stats.Values)
            {
                current.Reset();
            }
        }

        /// <summary>
        /// Increments before returning, so the first call on a new collection returns 1, then 2, 3
        /// and so on.
        /// </summary>
        public int CreateUID()
        {
            this.uidTracker++;
            return this.uidTracker;
        }

        public bool ContainsStatistic(string statName)
        {
            return this.stats.ContainsKey(statName);
        }

        /// <summary>
        /// -1 signals a missing statistic, the same sentinel ModifyStatistic returns when no event
        /// was recorded.
        /// </summary>
        public int GetUIDForStat(string statName)
        {
            Statistic statistic;
            if (this.stats.TryGetValue(statName, out statistic))
            {
                return statistic.uid;
            }
            return -1;
        }

        /// <summary>
        /// Builds a flat name-to-text map in two passes: first one entry per statistic holding its
        /// current value as text, then one entry per history event, keyed "&lt;stat&gt; History
        /// Event &lt;i&gt;" with i counting from 0 within that statistic.
        /// </summary>
        public Dictionary<string, string> GetStatKeyValues()
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            foreach (KeyValuePair<string, Statistic> entry in this.stats)
            {
                dictionary.Add(entry.Key, entry.Value.CurrentValue.ToString());
            }
            foreach (KeyValuePair<string, Statistic> entry in this.stats)
            {
                List<StatHistory.Event> historyForStatistic = this.history.GetHistoryForStatistic(entry.Key);
                for (int i = 0; i < historyForStatistic.Count; i++)
                {
                    StatHistory.Event @event = historyForStatistic[i];
                    // The source id is cleaned in two independent steps; when a step's conversion
                    // throws, that step is skipped and text keeps its value from before it.
                    string text = @event.sourceUID;
                    try
                    {
                        // A source id that parses entirely as an integer is replaced by the fixed
                        // label. Convert.ToInt32 returns 0 for a null string instead of throwing,
                        // so a null source id also gets the label.
                        Convert.ToInt32(@event.sourceUID);
                        text = "RANDOM INT ID";
                    }
                    catch (Exception)
                    {
                    }
                    // Strips a leading numeric prefix. Example: "Source 12_Weapon_Slot" becomes
                    // "12_Weapon_Slot", splits into "12", "Weapon" and "Slot", the first part
                    // parses, and the later parts are rejoined with underscores as "Weapon_Slot".
                    // If the first part does not parse, text keeps its earlier value, including
                    // any "Source " prefix.
                    try
                    {
                        string stripped = text.Replace("Source ", string.Empty);
                        string[] array = stripped.Split(new char[]
                        {
                            '_'
                        });
                        Convert.ToInt32(array[0]);
                        stripped = string.Empty;
                        for (int j = 1; j < array.Length; j++)
                        {
                            stripped += array[j];
                            if (j + 1 < array.Length)
                            {
                                stripped += "_";
                            }
                        }
                        text = stripped;
                    }
                    catch (Exception)
                    {
                    }
                    // Placeholders are numbered out of order so the source comes first in the text
                    // while the argument array keeps operation, value, index, source order.
                    string value = string.Format("Source {3}, Operation {0}, ModValue {1}, ModIndex {2}", new object[]
                    {
                        @event.operation.ToString(),
                        @event.modValue.ToString(),
                        @event.modIndex.ToString(),
                        text
                    });
                    dictionary.Add(string.Format("{0} History Event {1}", entry.Key, i), value);
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Copies each statistic through Statistic's copy constructor into a new collection. The
        /// clone starts with an empty history of its own, and its uid, uidTracker and guid keep
        /// their defaults, so refreshing a statistic on the clone replays none of the source's
        /// modifications.
        /// </summary>
        public StatCollection MakeClone()
        {
            StatCollection statCollection = new StatCollection();
            foreach (string current in this.stats.Keys)
            {
                Statistic value = new Statistic(this.stats[current]);
                statCollection.stats.Add(current, value);
            }
            return statCollection;
        }

        /// <summary>
        /// Returns null and leaves the existing statistic untouched when the name is taken, so
        /// callers that need the statistic must check for null or use GetStatistic. SetData
        /// receives this collection as the parent.
        /// </summary>
        public Statistic AddStatistic<T>(string statName, T defaultValue, Statistic.Validator<T> validator, Action<Statistic> valueChangeCallback)
        {
            if (this.stats.ContainsKey(statName))
            {
                return null;
            }
            Statistic statistic = new Statistic();
            statistic.SetData<T>(statName, defaultValue, validator, valueChangeCallback, this);
            this.stats.Add(statName, statistic);
            return statistic;
        }

        /// <summary>
        /// These shorter overloads pass null for the omitted validator and callback.
        /// </summary>
        public Statistic AddStatistic<T>(string statName, T defaultValue, Statistic.Validator<T> validator)
        {
            return this.AddStatistic<T>(statName, defaultValue, validator, null);
        }

        public Statistic AddStatistic<T>(string statName, T defaultValue)
        {
            return this.AddStatistic<T>(statName, defaultValue, null, null);
        }

        /// <summary>
        /// Only the dictionary entry is removed; events already recorded under this name in history
        /// are not touched here.
        /// </summary>
        public bool RemoveStatistic(string statName)
        {
            Statistic statistic;
            if (this.stats.TryGetValue(statName, out statistic))
            {
                this.stats.Remove(statName);
                statistic = null;
                return true;
            }
            return false;
        }

        /// <summary>
        /// A missing statistic is logged as an error and ignored instead of throwing.
        /// </summary>
        public void SetValidator<T>(string statName, Statistic.Validator<T> validator)
        {
            Statistic statistic = this.GetStatistic(statName);
            if (statistic == null)
            {
                attackLogger.LogError(string.Format("Can't set validator for {0} cause it does not exisit in the Stat Collection", statName));
                return;
            }
            statistic.SetValidator<T>(validator);
        }

        /// <summary>
        /// Must equal the number of bytes Save writes, since PreSerialization allocates exactly
        /// this many: three ints for uid, uidTracker and the statistic count, then each statistic's
        /// own Size. History is not counted because Save does not write it.
        /// </summary>
        public int Size()
        {
            int size = 0;
            size += global::ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            size += global::ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            size += global::ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            foreach (string current in this.stats.Keys)
            {
                Statistic statistic;
                if (this.stats.TryGetValue(current, out statistic))
                {
                    size += statistic.Size();
                }
            }
            return size;
        }

        /// <summary>
        /// Always true, so save code that consults this never skips the collection.
        /// </summary>
        public bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// Layout is uid, uidTracker, count, then each statistic in dictionary enumeration order;
        /// Load reads in that same order. History is not in this stream; LoadAndApplyHistory reads
        /// it separately.
        /// </summary>
        public void Save(SerializationStream stream)
        {
            stream.PutInt(this.uid);
            stream.PutInt(this.uidTracker);
            stream.PutInt(this.stats.Keys.Count);
            foreach (string current in this.stats.Keys)
            {
                Statistic statistic;
                // The key comes from the same dictionary, so this lookup succeeds and the count
                // written above matches the statistics that follow.
                if (this.stats.TryGetValue(current, out statistic))
                {
                    statistic.Save(stream);
                }
            }
        }

        /// <summary>
        /// Adds to the existing dictionary without clearing it, so loading into a collection that
        /// already holds a statistic of the same name throws. It ends with a fresh, empty history,
        /// so nothing is replayed until LoadAndApplyHistory runs.
        /// </summary>
        public void Load(SerializationStream stream)
        {
            this.uid = stream.GetInt();
            this.uidTracker = stream.GetInt();
            int @int = stream.GetInt();
            for (int i = 0; i < @int; i++)
            {
                Statistic statistic = new Statistic();
                // The parent link is set here because this path does not go through SetData, which
                // is where AddStatistic supplies the collection.
                statistic.ParentCollection = this;
                statistic.Load(stream);
                this.stats.Add(statistic.name, statistic);
            }
            this.history = new StatHistory(this);
        }

        public void LoadComplete()
        {
        }

        /// <summary>
        /// Writes header fields and values for uid and uidTracker, a "stats" marker, one block per
        /// statistic each closed by AdvanceRow, one more AdvanceRow to end the statistics, and then
        /// the history. LoadFromCSV reads these pieces back in the same order.
        /// </summary>
        public void SaveToCSV(CSVWriter writer)
        {
            writer.WriteField("uid", false, true);
            writer.WriteField("uidTracker", true, true);
            writer.WriteField(this.uid.ToString(), false, true);
            writer.WriteField(this.uidTracker.ToString(), true, true);
            writer.WriteField("stats", true, true);
            foreach (Statistic current in this.stats.Values)
            {
                current.SaveToCSV(writer);
                writer.AdvanceRow();
            }
            writer.AdvanceRow();
            this.history.SaveToCSV(writer);
        }

        /// <summary>
        /// Fills uid and uidTracker by reflection, matching header names to fields, private ones
        /// included. Then it reads one row per pass and hands the reader to a new Statistic,
        /// stopping at the first row without values. The row read after the loop is consumed and
        /// discarded before the history is loaded into a new StatHistory.
        /// </summary>
        public void LoadFromCSV(CSVReader reader)
        {
            BindingFlags bindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            List<string> list = reader.ReadRow();
            List<string> values = reader.ReadRow();
            CSVSerializationUtility.SetFieldValues<StatCollection>(list, values, this, bindingFlags);
            for (values = reader.ReadRow(); CSVHelper.HasValues(values); values = reader.ReadRow())
            {
                Statistic statistic = new Statistic();
                statistic.LoadFromCSV(reader);
                this.stats.Add(statistic.name, statistic);
            }
            values = reader.ReadRow();
            this.history = new StatHistory(this);
            this.history.LoadFromCSV(reader);
        }

        /// <summary>
        /// Mirrors SaveToCSV's shape with headers only: two rows are skipped in place of the
        /// values, and one new Statistic supplies the template shared by every statistic row.
        /// </summary>
        public void GenerateCSVTemplate(CSVWriter writer)
        {
            writer.WriteField("uid", false, true);
            writer.WriteField("uidTracker", true, true);
            writer.AdvanceRow(2);
            Statistic statistic = new Statistic();
            statistic.GenerateCSVTemplate(writer);
            writer.AdvanceRow();
            this.history.GenerateCSVTemplate(writer);
        }

        /// <summary>
        /// Hands out the dictionary enumerator directly, so changing the collection during a
        /// foreach throws InvalidOperationException.
        /// </summary>
        public IEnumerator<KeyValuePair<string, Statistic>> GetEnumerator()
        {
            return this.stats.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.stats.GetEnumerator();
        }

        /// <summary>
        /// Runs before the SaveGame serializer reads the byte field. It sizes the buffer with Size
        /// and fills it with Save, so the two must agree byte for byte for the data to fit.
        /// </summary>
        [PreSerialization]
        private void PreSerialization()
        {
            this.serializationStreamBytes = new byte[this.Size()];
            using (SerializationStream serializationStream = new SerializationStream(this.serializationStreamBytes))
            {
                this.Save(serializationStream);
            }
        }

        /// <summary>
        /// Releases the buffer once it has been written out, so it is not kept alive with the
        /// collection.
        /// </summary>
        [PostSerialization]
        private void PostSerialization()
        {
            this.serializationStreamBytes = null;
        }

        /// <summary>
        /// A null or empty buffer means nothing was packed, and loading is skipped. Otherwise Load
        /// runs, adding to the current statistics and resetting history to empty.
        /// </summary>
        [PostDeserialization]
        private void PostDeserialization()
        {
            if (this.serializationStreamBytes == null || this.serializationStreamBytes.Length == 0)
            {
                return;
            }
            using (SerializationStream serializationStream = new SerializationStream(this.serializationStreamBytes))
            {
                this.Load(serializationStream);
            }
            this.serializationStreamBytes = null;
        }

        /// <summary>
        /// A null name returns null before reaching the dictionary, which would throw
        /// ArgumentNullException.
        /// </summary>
        public Statistic GetStatistic(string statName)
        {
            Statistic result;
            if (statName != null && this.stats.TryGetValue(statName, out result))
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// A missing name yields default(T), which is 0, false or null, so it cannot be told apart
        /// from a statistic holding that value. Unlike GetStatistic, a null name throws
        /// ArgumentNullException from the dictionary.
        /// </summary>
        public T GetValue<T>(string statName)
        {
            Statistic statistic;
            if (this.stats.TryGetValue(statName, out statistic))
            {
                return statistic.Value<T>();
            }
            return default(T);
        }

        /// <summary>
        /// Wraps the typed operand in a Variant named after the statistic and forwards it to
        /// ModifyStatistic; returns the new event's uid or -1.
        /// </summary>
        public int ModifyStat<T>(string sourceID, int stackItemUID, string statName, StatCollection.StatOperation op, T modValue, int modIndex = -1, bool skipLogging = true)
        {
            Variant variant = new Variant(statName);
            variant.SetData<T>(modValue);
            return this.ModifyStatistic(sourceID, stackItemUID, statName, op, variant, modIndex, skipLogging);
        }

        /// <summary>
        /// Records the change as a history event before applying it, so the modification can later
        /// be removed and the statistic rebuilt from the remaining events. When no statistic has
        /// this name, nothing is recorded or applied and -1 is returned. skipLogging defaults to
        /// true, so debug output needs an explicit false.
        /// </summary>
        public int ModifyStatistic(string sourceID, int stackItemUID, string statName, StatCollection.StatOperation op, Variant variant, int modIndex = -1, bool skipLogging = true)
        {
            StatHistory.Event @event = this.AddHistoryEvent(statName, sourceID, stackItemUID, op, variant, modIndex);
            if (@event != null)
            {
                if (attackLogger.IsDebugEnabled && !skipLogging)
                {
                    attackLogger.LogDebug(string.Format("[ModifyStatistic] sourceID = {0}, statName = {1}, op = {2}, variant = {3}, modIndex = {4}", new object[]
                    {
                        sourceID,
                        statName,
                        op,
                        variant,
                        modIndex
                    }));
                }
                @event.Apply();
                return @event.uid;
            }
            return -1;
        }

        /// <summary>
        /// Removes every event recorded for the statistic, and each removal refreshes it from the
        /// events left, so afterwards it holds whatever Reset gives with nothing replayed. An
        /// unknown name with no history does nothing; an unknown name that still has events makes
        /// RemoveHistoryEvent throw on the null statistic.
        /// </summary>
        public void ResetStatistic(string sourceID, int stackItemUID, string statName, bool skipLogging = true)
        {
            List<StatHistory.Event> historyForStatistic = this.history.GetHistoryForStatistic(statName);
            Statistic statistic = this.GetStatistic(statName);
            if (attackLogger.IsDebugEnabled && !skipLogging)
            {
                attackLogger.LogDebug("[ResetStatistic]");
            }
            // Walking from the last index keeps the positions of entries not yet visited valid
            // even if the list shrinks as events are removed.
            for (int i = historyForStatistic.Count - 1; i >= 0; i--)
            {
                this.RemoveHistoryEvent(statistic, historyForStatistic[i].uid, skipLogging);
            }
        }

        /// <summary>
        /// Throws on a null statistic before touching history. On success the statistic is rebuilt
        /// by RefreshStatistic; if history reports that nothing was removed, the statistic is left
        /// as is and false is returned.
        /// </summary>
        public bool RemoveHistoryEvent(Statistic stat, int eventUID, bool skipLogging = true)
        {
            if (stat == null)
            {
                throw new ArgumentNullException("RemoveHistoryEvent received a null statistic!");
            }
            StatHistory.Event historyEventByUID = this.history.GetHistoryEventByUID(eventUID);
            if (this.history.RemoveHistoryEvent(historyEventByUID))
            {
                if (attackLogger.IsDebugEnabled && !skipLogging)
                {
                    attackLogger.LogDebug(string.Format("[RemoveHistoryEvent] sourceID = {0}, statName = {1}, op = {2}, variant = {3}, modIndex = {4}", new object[]
                    {
                        historyEventByUID.sourceUID,
                        historyEventByUID.statName,
                        historyEventByUID.operation,
                        historyEventByUID.modValue,
                        historyEventByUID.modIndex
                    }));
                }
                this.RefreshStatistic(stat);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mutes change callbacks while the statistic is reset and its remaining history replayed,
        /// so listeners do not see the intermediate values. The earlier setting is restored
        /// afterwards instead of being forced to true.
        /// </summary>
        public void RefreshStatistic(Statistic stat)
        {
            bool useChangedCallback = stat.useChangedCallback;
            stat.useChangedCallback = false;
            stat.Reset();
            this.history.ApplyHistoryForStatistic(stat);
            stat.useChangedCallback = useChangedCallback;
        }

        /// <summary>
        /// Chooses the helper by operation and reads the operand from the Variant in the type that
        /// helper takes: int for plain Int_ operations, float for the _Float ones and plain Float_
        /// ones, int for the Float_*_Int ones, string for the string ones, and int plus modIndex
        /// for the bitflag ones. Each helper throws ArgumentException if the statistic's own type
        /// does not match.
        /// </summary>
        public void PerformOperation(Statistic stat, StatCollection.StatOperation op, Variant modValue, int modIndex = -1)
        {
            switch (op)
            {
                case StatCollection.StatOperation.Set:
                    // Set goes through a name lookup, so a statistic not held in this collection
                    // is left unchanged, and the bool result is discarded.
                    this.Set(stat.name, modValue);
                    return;
                case StatCollection.StatOperation.Int_Add:
                    this.Int_Add(stat, modValue.Value<int>());
                    return;
                case StatCollection.StatOperation.Int_Subtract:
                    this.Int_Subtract(stat, modValue.Value<int>());
                    return;
                case StatCollection.StatOperation.Int_Multiply:
                    this.Int_Multiply(stat, modValue.Value<int>());
                    return;
                case StatCollection.StatOperation.Int_Divide:
                    this.Int_Divide(stat, modValue.Value<int>());
                    return;
                case StatCollection.StatOperation.Int_Divide_Denom:
                    this.Int_Divide_Denom(stat, modValue.Value<int>());
                    return;
                case StatCollection.StatOperation.Int_Mod:
                    this.Int_Mod(stat, modValue.Value<int>());
                    return;
                case StatCollection.StatOperation.Int_Multiply_Float:
                    this.Int_Multiply_Float(stat, modValue.Value<float>());
                    return;
                case StatCollection.StatOperation.Int_Divide_Float:
                    this.Int_Divide_Float(stat, modValue.Value<float>());
                    return;
                case StatCollection.StatOperation.Int_Divide_Denom_Float:
                    this.Int_Divide_Denom_Float(stat, modValue.Value<float>());
                    return;
                case StatCollection.StatOperation.Float_Add:
                    this.Float_Add(stat, modValue.Value<float>());
                    return;
                case StatCollection.StatOperation.Float_Subtract:
                    this.Float_Subtract(stat, modValue.Value<float>());
                    return;
                case StatCollection.StatOperation.Float_Multiply:
                    this.Float_Multiply(stat, modValue.Value<float>());
                    return;
                case StatCollection.StatOperation.Float_Divide:
                    this.Float_Divide(stat, modValue.Value<float>());
                    return;
                case StatCollection.StatOperation.Float_Divide_Denom:
                    this.Float_Divide_Denom(stat, modValue.Value<float>());
                    return;
                case StatCollection.StatOperation.Float_Multiply_Int:
                    this.Float_Multiply_Int(stat, modValue.Value<int>());
                    return;
                case StatCollection.StatOperation.Float_Divide_Int:
                    this.Float_Divide_Int(stat, modValue.Value<int>());
                    return;
                case StatCollection.StatOperation.Float_Divide_Denom_Int:
                    this.Float_Divide_Denom_Int(stat, modValue.Value<int>());
                    return;
                case StatCollection.StatOperation.String_Append:
                    this.String_Append(stat, modValue.Value<string>());
                    return;
                case StatCollection.StatOperation.String_Prepend:
                    this.String_Prepend(stat, modValue.Value<string>());
                    return;
                case StatCollection.StatOperation.Bitflag_SetBit:
                    this.Bitflag_SetBit(stat, modValue.Value<int>(), modIndex);
                    return;
                case StatCollection.StatOperation.Bitflag_FlipBit:
                    this.Bitflag_FlipBit(stat, modValue.Value<int>(), modIndex);
                    return;
                case StatCollection.StatOperation.Bitflag_Combine:
                    this.Bitflag_CombineBits(stat, modValue.Value<int>(), modIndex);
                    return;
                default:
                    // Any value outside the declared members, such as a cast integer, ends up
                    // here.
                    throw new ArgumentException("PerformOperation received an invalid operation: " + op);
            }
        }

        /// <summary>
        /// Replaces the history with one read from the stream and replays all of it, so the
        /// statistics it refers to should already be present, as after Load.
        /// </summary>
        public void LoadAndApplyHistory(SerializationStream stream)
        {
            this.history = new StatHistory(this);
            this.history.Load(stream);
            this.history.ApplyAllHistory();
        }

        /// <summary>
        /// Returns null instead of throwing for an unknown name; ModifyStatistic turns that into
        /// -1.
        /// </summary>
        private StatHistory.Event AddHistoryEvent(string statName, string sourceID, int stackItemUID, StatCollection.StatOperation operation, Variant modValue, int modIndex = -1)
        {
            Statistic statistic;
            if (this.stats.TryGetValue(statName, out statistic))
            {
                return this.history.CreateHistoryEvent(statistic, sourceID, stackItemUID, operation, modValue, modIndex);
            }
            return null;
        }

        /// <summary>
        /// Int_ helpers share one pattern: reject a statistic that is not of int type with
        /// ArgumentException, read the current value, combine it with the operand, and write the
        /// result back through SetValue.
        /// </summary>
        public void Int_Add(Statistic stat, int val)
        {
            if (stat.ValueType() != Variant.intType)
            {
                throw new ArgumentException("Int_Add " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.GetType().ToString());
            }
            int value = stat.CurrentValue.Value<int>();
            value += val;
            stat.SetValue<int>(value, false);
        }

        public void Int_Subtract(Statistic stat, int val)
        {
            if (stat.ValueType() != Variant.intType)
            {
                throw new ArgumentException("Int_Subtract " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.GetType().ToString());
            }
            int value = stat.CurrentValue.Value<int>();
            value -= val;
            stat.SetValue<int>(value, false);
        }

        public void Int_Multiply(Statistic stat, int val)
        {
            if (stat.ValueType() != Variant.intType)
            {
                throw new ArgumentException("Int_Multiply " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.GetType().ToString());
            }
            int value = stat.CurrentValue.Value<int>();
            value *= val;
            stat.SetValue<int>(value, false);
        }

        /// <summary>
        /// Multiplies in float and truncates toward zero on the cast: 7 * 1.5 = 10.5 gives 10, and
        /// -7 * 1.5 gives -10.
        /// </summary>
        public void Int_Multiply_Float(Statistic stat, float val)
        {
            if (stat.ValueType() != Variant.intType)
            {
                throw new ArgumentException("Int_Multiply_Float " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.GetType().ToString());
            }
            int value = stat.CurrentValue.Value<int>();
            value = (int)(value * val);
            stat.SetValue<int>(value, false);
        }

        /// <summary>
        /// Integer division truncates toward zero: 7 / 2 gives 3 and -7 / 2 gives -3. A zero
        /// operand throws DivideByZeroException.
        /// </summary>
        public void Int_Divide(Statistic stat, int val)
        {
            if (stat.ValueType() != Variant.intType)
            {
                throw new ArgumentException("Int_Divide " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.GetType().ToString());
            }
            int value = stat.CurrentValue.Value<int>();
            value /= val;
            stat.SetValue<int>(value, false);
        }

        /// <summary>
        /// Divides in float, then truncates: 7 / 2.0 = 3.5 is stored as 3.
        /// </summary>
        public void Int_Divide_Float(Statistic stat, float val)
        {
            if (stat.ValueType() != Variant.intType)
            {
                throw new ArgumentException("Int_Divide_Float " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.GetType().ToString());
            }
            int value = stat.CurrentValue.Value<int>();
            value = (int)(value / val);
            stat.SetValue<int>(value, false);
        }

        /// <summary>
        /// Operands are reversed, so the stored value becomes the divisor: with current 4 and
        /// operand 10 the result is 10 / 4 = 2. A current value of 0 throws DivideByZeroException.
        /// </summary>
        public void Int_Divide_Denom(Statistic stat, int val)
        {
            if (stat.ValueType() != Variant.intType)
            {
                throw new ArgumentException("Int_Divide_Denom " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.GetType().ToString());
            }
            int value = stat.CurrentValue.Value<int>();
            value = val / value;
            stat.SetValue<int>(value, false);
        }

        /// <summary>
        /// Same reversal in float, then truncation: operand 10.0 over current 4 is 2.5, stored as
        /// 2.
        /// </summary>
        public void Int_Divide_Denom_Float(Statistic stat, float val)
        {
            if (stat.ValueType() != Variant.intType)
            {
                throw new ArgumentException("Int_Divide_Denom_Float " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.GetType().ToString());
            }
            int value = stat.CurrentValue.Value<int>();
            value = (int)(val / value);
            stat.SetValue<int>(value, false);
        }

        /// <summary>
        /// The sign follows the current value: -7 % 3 gives -1, and 7 % -3 gives 1. A zero operand
        /// throws DivideByZeroException.
        /// </summary>
        public void Int_Mod(Statistic stat, int val)
        {
            if (stat.ValueType() != Variant.intType)
            {
                throw new ArgumentException("Int_Mod " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.GetType().ToString());
            }
            int value = stat.CurrentValue.Value<int>();
            value %= val;
            stat.SetValue<int>(value, false);
        }

        /// <summary>
        /// Float_ helpers require a float statistic. Float division by zero does not throw but
        /// yields infinity or NaN.
        /// </summary>
        public void Float_Add(Statistic stat, float val)
        {
            if (stat.ValueType() != Variant.floatType)
            {
                throw new ArgumentException("Float_Add " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.GetType().ToString());
            }
            float value = stat.CurrentValue.Value<float>();
            value += val;
            stat.SetValue<float>(value, false);
        }

        public void Float_Subtract(Statistic stat, float val)
        {
            if (stat.ValueType() != Variant.floatType)
            {
                throw new ArgumentException("Float_Subtract " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.GetType().ToString());
            }
            float value = stat.CurrentValue.Value<float>();
            value -= val;
            stat.SetValue<float>(value, false);
        }

        public void Float_Multiply(Statistic stat, float val)
        {
            if (stat.ValueType() != Variant.floatType)
            {
                throw new ArgumentException("Float_Multiply " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.GetType().ToString());
            }
            float value = stat.CurrentValue.Value<float>();
            value *= val;
            stat.SetValue<float>(value, false);
        }

        /// <summary>
        /// The int operand is widened to float before multiplying, so the result keeps its
        /// fraction: 2.5 * 3 gives 7.5.
        /// </summary>
        public void Float_Multiply_Int(Statistic stat, int val)
        {
            if (stat.ValueType() != Variant.floatType)
            {
                throw new ArgumentException("Float_Multiply_Int " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.GetType().ToString());
            }
            float value = stat.CurrentValue.Value<float>();
            value *= val;
            stat.SetValue<float>(value, false);
        }

        public void Float_Divide(Statistic stat, float val)
        {
            if (stat.ValueType() != Variant.floatType)
            {
                throw new ArgumentException("Float_Divide " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.GetType().ToString());
            }
            float value = stat.CurrentValue.Value<float>();
            value /= val;
            stat.SetValue<float>(value, false);
        }

        public void Float_Divide_Int(Statistic stat, int val)
        {
            if (stat.ValueType() != Variant.floatType)
            {
                throw new ArgumentException("Float_Divide_Int " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.GetType().ToString());
            }
            float value = stat.CurrentValue.Value<float>();
            value /= val;
            stat.SetValue<float>(value, false);
        }

        /// <summary>
        /// Operands are reversed: operand 10 over current 4 gives 2.5, and a current value of 0
        /// gives infinity instead of an exception.
        /// </summary>
        public void Float_Divide_Denom(Statistic stat, float val)
        {
            if (stat.ValueType() != Variant.floatType)
            {
                throw new ArgumentException("Float_Divide_Denom " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.GetType().ToString());
            }
            float value = stat.CurrentValue.Value<float>();
            value = val / value;
            stat.SetValue<float>(value, false);
        }

        /// <summary>
        /// The int operand is converted to float for the division, so 10 over 4.0 gives 2.5, not an
        /// integer quotient.
        /// </summary>
        public void Float_Divide_Denom_Int(Statistic stat, int val)
        {
            if (stat.ValueType() != Variant.floatType)
            {
                throw new ArgumentException("Float_Divide_Denom_Int " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.GetType().ToString());
            }
            float value = stat.CurrentValue.Value<float>();
            value = val / value;
            stat.SetValue<float>(value, false);
        }

        /// <summary>
        /// String concatenation treats null as empty, so a null current value yields the operand
        /// alone.
        /// </summary>
        public void String_Append(Statistic stat, string val)
        {
            if (stat.ValueType() != Variant.stringType)
            {
                throw new ArgumentException("String_Append " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.GetType().ToString());
            }
            string text = stat.CurrentValue.Value<string>();
            text += val;
            stat.SetValue<string>(text, false);
        }

        /// <summary>
        /// The operand goes in front: current "B" with operand "A" gives "AB".
        /// </summary>
        public void String_Prepend(Statistic stat, string val)
        {
            if (stat.ValueType() != Variant.stringType)
            {
                throw new ArgumentException("String_Prepend " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.GetType().ToString());
            }
            string str = stat.CurrentValue.Value<string>();
            string text = val + str;
            stat.SetValue<string>(text, false);
        }

        /// <summary>
        /// Only an operand of exactly 1 passes true for the bit at index; any other value, 2
        /// included, is passed as false. The bit arithmetic itself is in BitMask.
        /// </summary>
        public void Bitflag_SetBit(Statistic stat, int val, int index)
        {
            if (stat.ValueType() != Variant.intType)
            {
                throw new ArgumentException("Bitflag_SetBit " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.GetType().ToString());
            }
            int maskValue = stat.CurrentValue.Value<int>();
            BitMask bitMask = new BitMask(maskValue);
            bitMask.SetBit(index, val == 1);
            stat.SetValue<int>(bitMask.maskValue, false);
        }

        /// <summary>
        /// The operand is ignored; only index chooses the bit to flip.
        /// </summary>
        public void Bitflag_FlipBit(Statistic stat, int val, int index)
        {
            if (stat.ValueType() != Variant.intType)
            {
                throw new ArgumentException("Bitflag_FlipBit " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.GetType().ToString());
            }
            int maskValue = stat.CurrentValue.Value<int>();
            BitMask bitMask = new BitMask(maskValue);
            bitMask.FlipBit(index);
            stat.SetValue<int>(bitMask.maskValue, false);
        }

        /// <summary>
        /// ORs the operand into the current mask and ignores index: 5 (0101) combined with 3 (0011)
        /// gives 7 (0111). Bits that are already set are never cleared by this operation.
        /// </summary>
        public void Bitflag_CombineBits(Statistic stat, int val, int index)
        {
            if (stat.ValueType() != Variant.intType)
            {
                throw new ArgumentException("Bitflag_CombineBits " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.GetType().ToString());
            }
            int value = stat.CurrentValue.Value<int>();
            value |= val;
            stat.SetValue<int>(value, false);
        }

        /// <summary>
        /// Returns false when no statistic has the name; otherwise the overload below checks the
        /// type and returns SetValue's result.
        /// </summary>
        public bool Set<T>(string statName, T val)
        {
            Statistic stat;
            return this.stats.TryGetValue(statName, out stat) && this.Set<T>(stat, val);
        }

        /// <summary>
        /// Throws ArgumentException when the statistic does not accept T, so a type mismatch is
        /// reported differently from a missing statistic.
        /// </summary>
        public bool Set<T>(Statistic stat, T val)
        {
            if (!stat.CheckType(typeof(T)))
            {
                throw new ArgumentException("Set " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + typeof(T).ToString());
            }
            return stat.SetValue<T>(val, false);
        }

        public bool Set(string statName, Variant val)
        {
            Statistic stat;
            return this.stats.TryGetValue(statName, out stat) && this.Set(stat, val);
        }

        /// <summary>
        /// After the type check, bool, int, float and string go through direct generic calls. Any
        /// other type falls back to reflection: SetValue is looked up by name, closed over the
        /// Variant's runtime type, and invoked with the boxed value and false, which costs more per
        /// call than the direct branches.
        /// </summary>
        public bool Set(Statistic stat, Variant val)
        {
            if (!stat.CheckType(val.type))
            {
                throw new ArgumentException("Set " + stat.name + "(" + stat.ValueType().ToString() + ") is not of type " + val.type.ToString());
            }
            if (val.CheckType(Variant.boolType))
            {
                return stat.SetValue<bool>(val.Value<bool>(), false);
            }
            if (val.CheckType(Variant.intType))
            {
                return stat.SetValue<int>(val.Value<int>(), false);
            }
            if (val.CheckType(Variant.floatType))
            {
                return stat.SetValue<float>(val.Value<float>(), false);
            }
            if (val.CheckType(Variant.stringType))
            {
                return stat.SetValue<string>(val.Value<string>(), false);
            }
            if (stat.CheckType(val.type))
            {
                return (bool)typeof(Statistic).GetMethod("SetValue").MakeGenericMethod(new Type[]
                {
                    val.type
                }).Invoke(stat, new object[]
                {
                    val.objVal,
                    false
                });
            }
            throw new ArgumentException("Set " + stat.name + " could not identify type " + val.type.ToString());
        }

        /// <summary>
        /// Members take implicit values from 0 for Set through 22 for Bitflag_Combine in
        /// declaration order, so inserting or reordering shifts the number of every later member.
        /// Each member needs a case in PerformOperation, whose default throws.
        /// </summary>
        [SerializableEnum("StatOperation")]
        public enum StatOperation
        {
            Set,
            Int_Add,
            Int_Subtract,
            Int_Multiply,
            Int_Divide,
            Int_Divide_Denom,
            Int_Mod,
            Int_Multiply_Float,
            Int_Divide_Float,
            Int_Divide_Denom_Float,
            Float_Add,
            Float_Subtract,
            Float_Multiply,
            Float_Divide,
            Float_Divide_Denom,
            Float_Multiply_Int,
            Float_Divide_Int,
            Float_Divide_Denom_Int,
            String_Append,
            String_Prepend,
            Bitflag_SetBit,
            Bitflag_FlipBit,
            Bitflag_Combine
        }
    }
}
