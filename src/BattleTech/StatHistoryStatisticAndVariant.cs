/*
 * Records and replays changes to the statistics of a StatCollection, and holds each value in a
 * loosely typed Variant. A Statistic keeps a current and a default Variant, plus an optional
 * validator and change callback. StatHistory keeps an ordered list of Events; each names a stat,
 * an operation and a Variant operand, and Apply passes them to the collection's PerformOperation.
 * All three classes share three storage paths that must stay in step: binary streams (Save, Load,
 * Size), CSV rows, and attribute-driven serialization, which needs Dehydrate before saving and
 * Hydrate after loading.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ZENVORIA;
using ZENVORIA.Util;
using fastJSON;
using UnityEngine;
using BattleTech.Serialization;
using System.Linq;
using BattleTech.Framework;

#pragma warning disable CS0618

namespace BattleTech
{
    /// <summary>
    /// Owns the event log for one StatCollection. Events are only appended, removed or cleared and
    /// never reordered, so list order is the replay order.
    /// </summary>
    [SerializableContract("StatHistory")]
    public class StatHistory : ISaveable, ICSVTemplated
    {
        /// <summary>
        /// Not serialized; after loading it is set again by Hydrate. Every lookup in this class and
        /// in Event.Apply goes through it.
        /// </summary>
        [JsonIgnore]
        StatCollection parentCollection;

        /// <summary>
        /// Insertion order matters. Taking Set and Add as documented on Event.modValue, replaying
        /// Set 10 then Add 5 ends at 15, while Add 5 then Set 10 ends at 10.
        /// </summary>
        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        List<Event> historyList = new List<Event>();

        /// <summary>
        /// Leaves parentCollection null, so such an instance needs Hydrate before any lookup.
        /// </summary>
        StatHistory() { }

        public StatHistory(StatCollection parent)
        {
            this.parentCollection = parent;
        }

        /// <summary>
        /// A negative UID from GetUIDForStat means the collection has no such stat, which returns
        /// false before the linear scan.
        /// </summary>
        public bool HasHistory(string statName)
        {
            int statUID = this.parentCollection.GetUIDForStat(statName);
            if (statUID < 0)
            {
                return false;
            }

            for(int i = 0; i < this.historyList.Count; ++i)
            {
                if(this.historyList[i].statUID == statUID)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns a new, possibly empty list that the caller may change freely. An unknown name
        /// gives an empty list rather than null.
        /// </summary>
        public List<Event> GetHistoryForStatistic(string statName)
        {
            List<Event> statEvents = new List<Event>();
            int statUID = this.parentCollection.GetUIDForStat(statName);
            if (statUID < 0)
            {
                return statEvents;
            }

            return GetHistoryForStatistic(statUID);
        }

        /// <summary>
        /// Matches on statUID, not on name, and keeps the events in recorded order, so applying the
        /// result in sequence reproduces that stat's history.
        /// </summary>
        public List<Event> GetHistoryForStatistic(int statUID)
        {
            List<Event> statEvents = new List<Event>();
            for (int i = 0; i < this.historyList.Count; ++i)
            {
                StatHistory.Event histEvent = this.historyList[i];
                if (histEvent.statUID == statUID)
                {
                    statEvents.Add(histEvent);
                }
            }

            return statEvents;
        }

        /// <summary>
        /// Linear search on the event's own uid, not the stat's uid; returns null when nothing
        /// matches.
        /// </summary>
        public Event GetHistoryEventByUID(int uid)
        {
            for (int i = 0; i < this.historyList.Count; ++i)
            {
                StatHistory.Event histEvent = this.historyList[i];
                if (histEvent.uid == uid)
                {
                    return histEvent;
                }
            }

            return null;
        }

        /// <summary>
        /// Only records the change; the operation is not performed here, and it takes effect when
        /// Apply runs on the returned event or during a replay. The event UID comes from the same
        /// CreateUID source that gives a Statistic its uid.
        /// </summary>
        public Event CreateHistoryEvent(Statistic stat, string sourceID, int stackItemUID, StatCollection.StatOperation operation, Variant newValue, int modIndex = -1)
        {
            Event newEvent = new Event(this);
            newEvent.SetData(this.parentCollection.CreateUID(), stat, sourceID, stackItemUID, operation, newValue, modIndex);
            this.historyList.Add(newEvent);
            return newEvent;
        }

        /// <summary>
        /// Removal is by reference, since Event does not override Equals. It drops the record only
        /// and does not undo its effect on the stat. Returns false for null or for an event not in
        /// this history.
        /// </summary>
        public bool RemoveHistoryEvent(Event historyEvent)
        {
            if (historyEvent == null)
            {
                return false;
            }
            return this.historyList.Remove(historyEvent);
        }

        /// <summary>
        /// Replays every event in recorded order on top of the current stat values. Stats are not
        /// reset first, so each call performs every operation again.
        /// </summary>
        public void ApplyAllHistory()
        {
            for(int i = 0; i < this.historyList.Count; ++i)
            {
                this.historyList[i].Apply();
            }
        }

        /// <summary>
        /// Throws on a null stat instead of returning, then replays only that stat's events,
        /// matched by stat.uid, in recorded order.
        /// </summary>
        public void ApplyHistoryForStatistic(Statistic stat)
        {
            if (stat == null)
            {
                throw new ArgumentNullException("ApplyHistoryForStatistic received a null stat!");
            }

            List<Event> statEvents = this.GetHistoryForStatistic(stat.uid);
            for (int i = 0; i < statEvents.Count; ++i)
            {
                statEvents[i].Apply();
            }
        }

        /// <summary>
        /// Drops all records without touching any stat value.
        /// </summary>
        public void ClearHistory()
        {
            this.historyList.Clear();
        }

        /// <summary>
        /// Byte count of what Save writes: one int for the event count plus each event's own Size.
        /// Example: two events sized 40 and 52 give STORAGE_SPACE_INT + 92.
        /// </summary>
        public int Size()
        {
            int val = ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            for (int i = 0; i < this.historyList.Count; ++i)
            {
                val += this.historyList[i].Size();
            }

            return val;
        }

        public bool ShouldSave()
        {
            return true;
        }

        public void Save(SerializationStream stream)
        {
            // The count goes first so Load knows how many event blocks follow.
            stream.PutInt(this.historyList.Count);
            for (int i = 0; i < this.historyList.Count; ++i)
            {
                this.historyList[i].Save(stream);
            }
        }

        /// <summary>
        /// Appends to historyList without clearing it, so loading into a non-empty history keeps
        /// the older events ahead of the loaded ones. parentCollection is left as it is until
        /// Hydrate.
        /// </summary>
        public void Load(SerializationStream stream)
        {
            int val = stream.GetInt();
            for (int i = 0; i < val; ++i)
            {
                // Each event gets this history as its parent before reading, so Apply can reach
                // parentCollection later.
                Event newEvent = new Event(this);
                newEvent.Load(stream);
                historyList.Add(newEvent);
            }
        }

        /// <summary>
        /// Runs after attribute-driven loading. It restores the parent links, which are not
        /// serialized, and lets each event resolve its stat and Variant value from the saved
        /// fields.
        /// </summary>
        public void Hydrate(StatCollection parent)
        {
            this.parentCollection = parent;
            foreach (Event statHistoryEvent in this.historyList)
            {
                statHistoryEvent.Hydrate(this, this.parentCollection);
            }
        }

        /// <summary>
        /// Runs before attribute-driven saving, so that each event copies its stat name and value
        /// into the serialized fields.
        /// </summary>
        public void Dehydrate()
        {
            foreach (Event statHistoryEvent in this.historyList)
            {
                statHistoryEvent.Dehydrate();
            }
        }

        public void LoadComplete()
        {
        }

        /// <summary>
        /// Writes a historyList label row, then each event's block followed by a row advance.
        /// </summary>
        public void SaveToCSV(CSVWriter writer)
        {
            writer.WriteField("historyList", true);
            foreach (Event statEvent in this.historyList)
            {
                statEvent.SaveToCSV(writer);
                writer.AdvanceRow();
            }
        }

        /// <summary>
        /// The first row read is the historyList label. After each event another row is read, and
        /// reading stops once CSVHelper.HasValues reports a row without values.
        /// </summary>
        public void LoadFromCSV(CSVReader reader)
        {
            List<string> row = reader.ReadRow();
            while (CSVHelper.HasValues(row))
            {
                Event newEvent = new Event(this);
                newEvent.LoadFromCSV(reader);
                historyList.Add(newEvent);
                row = reader.ReadRow();
            }
        }

        /// <summary>
        /// Lays out one empty event block under the historyList label, in the row shape SaveToCSV
        /// uses.
        /// </summary>
        public void GenerateCSVTemplate(CSVWriter writer)
        {
            writer.WriteField("historyList", true);
            Event emptyEvent = new Event(this);
            emptyEvent.GenerateCSVTemplate(writer);
            writer.AdvanceRow();
        }

        /// <summary>
        /// One recorded stat operation. It holds enough to find the stat again by UID or name and
        /// to rerun the operation through the collection.
        /// </summary>
        [SerializableContract("StatEvent")]
        public class Event : ISaveable, ICSVTemplated
        {
            /// <summary>
            /// Cached live reference that is not serialized. Apply fills it lazily by name, and
            /// Hydrate fills it by serStatName.
            /// </summary>
            [JsonIgnore]
            Statistic stat;

            /// <summary>
            /// Copy of stat.name made by Dehydrate for attribute-driven saves and read back by
            /// Hydrate.
            /// </summary>
            [SerializableMember(SerializationTarget.SaveGame)]
            string serStatName;

            /// <summary>
            /// Parent link used to reach the StatCollection. It is set by the constructor, by
            /// setParentFromLoad or by Hydrate.
            /// </summary>
            [JsonIgnore]
            StatHistory parentHistory;

            /// <summary>
            /// A Unique UID to identify this historyEvent with.
            /// </summary>
            [SerializableMember(SerializationTarget.SaveGame)]
            public int uid { get; private set; }

            /// <summary>
            /// String representation of the associated Effect UID.
            /// </summary>
            [SerializableMember(SerializationTarget.SaveGame)]
            public string sourceUID { get; private set; }

            /// <summary>
            /// Index of the stackItem in the parent effect this stat modification originated from.
            /// </summary>
            [SerializableMember(SerializationTarget.SaveGame)]
            public int stackItemUID { get; private set; }

            /// <summary>
            /// Name of stat we're modifying.
            /// </summary>
            [SerializableMember(SerializationTarget.SaveGame)]
            public string statName { get; private set; }

            /// <summary>
            /// UID of stat we're modifying.
            /// </summary>
            [SerializableMember(SerializationTarget.SaveGame)]
            public int statUID { get; private set; }

            /// <summary>
            /// Statistic operation performed.
            /// </summary>
            [SerializableMember(SerializationTarget.SaveGame)]
            public StatCollection.StatOperation operation { get; private set; }

            /// <summary>
            /// Varaiant value to be used for the stat.  Value stored based on operation:
            /// * Set = The absolute value to set
            /// * Add = The value to add
            /// * Subtract = The value to subtract
            /// * Remove = The value to remove.  Only used on sets.
            /// </summary>
            [SerializableMember(SerializationTarget.SaveGame)]
            public Variant modValue { get; private set; }

            /// <summary>
            /// Mod index of the subStat where the operation took place.  Only for Sets.
            /// </summary>
            [SerializableMember(SerializationTarget.SaveGame)]
            public int modIndex { get; private set; }

            /// <summary>
            /// Leaves parentHistory null until setParentFromLoad or Hydrate sets it.
            /// </summary>
            private Event() { }

            public Event(StatHistory parent)
            {
                this.parentHistory = parent;
            }

            /// <summary>
            /// Sets only the parent link; unlike Hydrate, it leaves stat and modValue as they are.
            /// </summary>
            public void setParentFromLoad(StatHistory parent)
            {
                this.parentHistory = parent;
            }

            /// <summary>
            /// stat must be non-null, because its uid and name are read straight away. modIndex
            /// defaults to -1 for operations not tied to a set entry.
            /// </summary>
            public void SetData(int uid, Statistic stat, string sourceID, int stackItemUID, StatCollection.StatOperation operation, Variant newValue, int modIndex = -1)
            {
                this.uid = uid;
                this.sourceUID = sourceID;
                this.stackItemUID = stackItemUID;
                this.operation = operation;
                this.statUID = stat.uid;
                this.statName = stat.name;
                this.stat = stat;
                this.modValue = newValue;
                this.modIndex = modIndex;
            }

            /// <summary>
            /// Resolves the stat by name on first use when nothing is cached, as after binary or
            /// CSV loading, and logs a missing stat or a UID mismatch without stopping. The
            /// operation itself goes to the collection's PerformOperation with the stored operand
            /// and modIndex.
            /// </summary>
            public void Apply()
            {
                if (this.stat == null)
                {
                    if(this.parentHistory.parentCollection == null)
                    {
                        Debug.LogError(string.Format("Unable to get Parent Collection for stat historyStatName {0} with ID {1}", this.statName, this.statUID));
                    }
                    Statistic newStat = this.parentHistory.parentCollection.GetStatistic(this.statName);
                    if(newStat == null)
                    {
                        Debug.LogError(string.Format("Could not get stat from parentCollection with name {0}", this.statName));
                    }
                    else if(newStat.uid != this.statUID)
                    {
                        Debug.LogError(string.Format("Received Stat UID  {0} doesn't match stored UID {1}", newStat.uid, this.statUID));
                    }
                    this.stat = newStat;
                }

                this.parentHistory.parentCollection.PerformOperation(this.stat, this.operation, this.modValue, this.modIndex);
            }

            /// <summary>
            /// Must add up to exactly what Save writes: four ints (uid, stackItemUID, statUID,
            /// modIndex), three strings (sourceUID, statName, the operation name) and the Variant.
            /// Any field added to Save needs a matching term here.
            /// </summary>
            public int Size()
            {
                return ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +
                       ZENVORIA.Util.Serialization.StorageSpaceString(this.sourceUID) +
                       ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +
                       ZENVORIA.Util.Serialization.StorageSpaceString(this.statName) +
                       ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +
                       ZENVORIA.Util.Serialization.StorageSpaceString(this.operation.ToString()) +
                       this.modValue.Size() +
                       ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            }

            public bool ShouldSave()
            {
                return true;
            }

            /// <summary>
            /// The operation is written by name, not by number, so Load's Enum.Parse needs the same
            /// enum member names; renaming a member makes older streams fail to load.
            /// </summary>
            public void Save(SerializationStream stream)
            {
                stream.PutInt(uid);
                stream.PutString(sourceUID);
                stream.PutInt(stackItemUID);
                stream.PutString(statName);
                stream.PutInt(statUID);
                stream.PutString(operation.ToString());
                this.modValue.Save(stream);
                stream.PutInt(this.modIndex);
            }

            /// <summary>
            /// Reads the fields in exactly Save's order. The Variant is created with statName so
            /// its error messages carry the stat's name. stat stays null here, and Apply resolves
            /// it later.
            /// </summary>
            public void Load(SerializationStream stream)
            {
                this.uid = stream.GetInt();
                this.sourceUID = stream.GetString();
                this.stackItemUID = stream.GetInt();
                this.statName = stream.GetString();
                this.statUID = stream.GetInt();
                this.operation = (StatCollection.StatOperation)System.Enum.Parse(typeof(StatCollection.StatOperation), stream.GetString());
                this.modValue = new Variant(statName);
                this.modValue.Load(stream);
                this.modIndex = stream.GetInt();
            }

            public void LoadComplete()
            {
            }

            /// <summary>
            /// Writes four rows: a header of six scalar names, their values, an operation header
            /// and value, then the Variant's own header and value rows.
            /// </summary>
            public void SaveToCSV(CSVWriter writer)
            {
                writer.WriteField("uid");
                writer.WriteField("sourceUID");
                writer.WriteField("stackItemUID");
                writer.WriteField("statName");
                writer.WriteField("statUID");
                writer.WriteField("modIndex", true);
                writer.WriteField(this.uid.ToString());
                writer.WriteField(this.sourceUID.ToString());
                writer.WriteField(this.stackItemUID.ToString());
                writer.WriteField(this.statName);
                writer.WriteField(this.statUID.ToString());
                writer.WriteField(this.modIndex.ToString(), true);

                writer.WriteField("operation");
                writer.WriteField(this.operation.ToString(), true);

                this.modValue.SaveToCSV(writer);
            }

            /// <summary>
            /// Mirrors SaveToCSV row for row. The reflective setter gets NonPublic flags because
            /// these properties have private setters.
            /// </summary>
            public void LoadFromCSV(CSVReader reader)
            {
                const BindingFlags loadFlags = BindingFlags.Public |
                                               BindingFlags.NonPublic |
                                               BindingFlags.Instance;

                List<string> header = reader.ReadRow();
                List<string> row = reader.ReadRow();
                CSVSerializationUtility.SetPropertyValues<Event>(header, row, this, null, loadFlags);

                // Skips the operation header row; the first cell of the next row holds the
                // operation name.
                reader.ReadRow();
                row = reader.ReadRow();
                operation = (StatCollection.StatOperation)Enum.Parse(typeof(StatCollection.StatOperation), row[0]);

                // Created after statName is filled from the first value row, so the Variant
                // carries that name.
                modValue = new Variant(statName);
                modValue.LoadFromCSV(reader);
            }

            /// <summary>
            /// Writes the same header rows as SaveToCSV, advancing a row after each header where
            /// the values would go.
            /// </summary>
            public void GenerateCSVTemplate(CSVWriter writer)
            {
                writer.WriteField("uid");
                writer.WriteField("sourceUID");
                writer.WriteField("stackItemUID");
                writer.WriteField("statName");
                writer.WriteField("statUID");
                writer.WriteField("modIndex", true);

                writer.AdvanceRow();

                writer.WriteField("operation", true);

                writer.AdvanceRow();

                modValue.GenerateCSVTemplate(writer);
            }

            /// <summary>
            /// Looks up the stat by serStatName, the name Dehydrate saved, and rebuilds modValue's
            /// live value from its typed fields.
            /// </summary>
            public void Hydrate(StatHistory parentHistory, StatCollection parentCollection)
            {
                this.parentHistory = parentHistory;
                stat = parentCollection.GetStatistic(serStatName);
                modValue.Hydrate();
            }

            /// <summary>
            /// Needs stat to be resolved, as it is after SetData, Apply or Hydrate, because the
            /// name is read from the live stat.
            /// </summary>
            public void Dehydrate()
            {
                serStatName = stat.name;
                modValue.Dehydrate();
            }
        }
    }

    /// <summary>
    /// A named value with a default, owned by a StatCollection that assigns its uid. Reads and
    /// writes go through generic accessors whose T must match the stored type exactly.
    /// </summary>
    public class Statistic : ISaveable, ICSVTemplated
    {
        /// <summary>
        /// Validator funciton that every stat should have tied to it, called when SetValue() is called, and only sets if it 
        /// is within the acceptable value range.
        /// </summary>
        public delegate bool Validator<T>(ref T newValue);

        /// <summary>
        /// Name of the stat
        /// </summary>
        [JsonSerialized]
        public string name { get; private set; }

        /// <summary>
        /// A unique identifier for this stat.  Should be unique to the MechDef.
        /// </summary>
        [JsonSerialized]
        public int uid { get; private set; }

        /// <summary>
        /// Current value; Reset replaces it with a copy of defaultValue.
        /// </summary>
        [JsonSerialized]
        Variant value;

        /// <summary>
        /// Base value set by SetData; SetValue never changes it.
        /// </summary>
        [JsonSerialized]
        Variant defaultValue;

        /// <summary>
        /// Stored as object because its Validator&lt;T&gt; type depends on the T used when it was
        /// set. GetValidator casts it back, which throws InvalidCastException when asked with a
        /// different T.
        /// </summary>
        object validator;

        public Variant CurrentValue
        {
            get { return value; }
        }

        public Variant DefaultVariant
        {
            get { return defaultValue; }
        }

        /// <summary>
        /// Private event, so only this class raises it; outside code subscribes through
        /// AddValueChangeListener.
        /// </summary>
        private event Action<Statistic> OnStatValueChanged;

        [JsonIgnore]
        public StatCollection ParentCollection { get; set; }

        /// <summary>
        /// These flags let callers skip validation or the change notification for this stat without
        /// removing the validator or the callbacks.
        /// </summary>
        public bool useValidator = true;
        public bool useChangedCallback = true;

        public Statistic() { }

        /// <summary>
        /// Sets data for this stat.
        /// </summary>
        /// <param name="name">Name of the stat.  Generally used for debug purposes.</param>
        /// <param name="baseVal">Base value of the stat.  Will be set as base, and replace the value if Reset() is called.</param>
        /// <param name="validator">Validator used when SetValue() is called.</param>
        /// <param name="valueChangeCallback">Callback that gets called when the value is successfully changed.</param>
        /// <param name="parent">Collection that owns this stat.</param>
        public void SetData<T>(string name, T baseVal, Validator<T> validator, Action<Statistic> valueChangeCallback, StatCollection parent)
        {
            // Both checks run before any field is written, so a failed call leaves the stat
            // unchanged.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("Statistic name not set");
            }
            if (parent == null)
            {
                throw new ArgumentNullException("Statistic parentCollection not set");
            }

            this.name = name;
            SetValidator(validator);

            // Callbacks accumulate: calling SetData again adds another subscriber instead of
            // replacing the first.
            if (valueChangeCallback != null)
            {
                OnStatValueChanged += valueChangeCallback;
            }

            // Two separate Variants built from the same base value, so later SetValue calls change
            // value but leave defaultValue for Reset.
            defaultValue = new Variant(name);
            defaultValue.SetData(baseVal);
            value = new Variant(name);
            value.SetData(baseVal);

            this.ParentCollection = parent;
            // Each SetData call draws a fresh uid from the parent. Reinitialising a stat therefore
            // changes its uid, and history events keyed on the old uid no longer match it.
            this.uid = this.ParentCollection.CreateUID();
        }

        public void SetValidator<T>(Validator<T> validator)
        {
            // Replaces any earlier validator; passing null turns validation off, because SetValue
            // skips a null validator.
            this.validator = validator;
        }

        /// <summary>
        /// Add a new callback to OnStatValueChanged.
        /// </summary>
        /// <param name="callback">Callback to add to OnStatValueChanged</param>
        public void AddValueChangeListener(string statName, Action<Statistic> callback)
        {
            OnStatValueChanged += callback;
        }

        /// <summary>
        /// Remove a callback from OnStatValueChanged.
        /// </summary>
        /// <param name="callback">Callback to remove from OnStatValueChanged</param>
        public void RemoveValueChangeListener(string statName, Action<Statistic> callback)
        {
            OnStatValueChanged -= callback;
        }

        /// <summary>
        /// Copy constructor, used to create individual copies of our stats for use in Mechs.
        /// </summary>
        /// <param name="other">The Statistic to copy.</param>
        public Statistic(Statistic other)
        {
            name = other.name;
            // Value and default become new Variant objects, so setting or resetting the copy does
            // not alter the original's Variants. The uid and the parent collection are shared.
            value = new Variant(other.value);
            defaultValue = new Variant(other.defaultValue);
            uid = other.uid;
            validator = other.validator;
            ParentCollection = other.ParentCollection;
            // Delegates are immutable, so the copy starts with the same subscribers, and later
            // subscriptions on either instance stay separate.
            OnStatValueChanged = other.OnStatValueChanged;
        }

        /// <summary>
        /// Return the type of the current value.
        /// </summary>
        public Type ValueType()
        {
            return value.type;
        }

        public bool CheckType(Type t)
        {
            return value.CheckType(t);
        }

        /// <summary>
        /// Returns the current value as the given type.
        /// </summary>
        /// <typeparam name="T">The type of the stat to return.</typeparam>
        public T Value<T>()
        {
            return value.Value<T>();
        }

        public T DefaultValue<T>()
        {
            return defaultValue.Value<T>();
        }

        /// <summary>
        /// Returns null when no validator is set; otherwise T must match the type the validator was
        /// stored with.
        /// </summary>
        public Validator<T> GetValidator<T>()
        {
            if (validator != null)
                return (Validator<T>)validator;
            return null;
        }

        /// <summary>
        /// Sets the current value, send invalidated values to the stat's validating range.
        /// </summary>
        /// <param name="newVal">The value to set.</param>
        /// <returns>If the set was successful or not.</returns>
        public bool SetValue<T>(T newVal, bool allowEqual = false)
        {
            // Value<T> throws ArgumentException if T differs from the stored type. Example: on an
            // int stat holding 5, SetValue(5) returns false with no validation or callback, while
            // SetValue(5, true) goes on to validate and notify.
            T existing = this.Value<T>();
            if (existing.Equals(newVal) && !allowEqual)
            {
                return false;
            }

            // The validator receives newVal by reference, so it can adjust the value before it is
            // stored. Returning false rejects the change: value stays as it was and no callback
            // fires.
            Validator<T> valido = this.GetValidator<T>();
            if (useValidator && valido != null)
            {
                if (valido(ref newVal))
                {
                    value.SetValue(newVal);
                    if (useChangedCallback && OnStatValueChanged != null)
                    {
                        OnStatValueChanged(this);
                    }

                    return true;

                }
                else
                {
                    return false;

                }
            }

            // Reached when validation is switched off or no validator is set; the value is stored
            // as given.
            value.SetValue(newVal);
            if (useChangedCallback && OnStatValueChanged != null)
            {
                OnStatValueChanged(this);
            }
            return true;
        }

        /// <summary>
        /// Checks the current value against a given bit.  Only for bitflags. 
        /// </summary>
        /// <param name="index">Index of the Bit to check against.</param>
        /// <returns>If the bit is true or false.</returns>
        public bool CheckBitflag(int index)
        {
            // Non-int stats report false instead of throwing, so callers can probe any stat. For
            // int stats the current value is wrapped in a BitMask and asked about the bit at
            // index.
            if (!CheckType(Variant.intType))
            {
                return false;
            }

            BitMask bm = new BitMask(this.value.Value<int>());
            return bm.HasBit(index);
        }

        /// <summary>
        /// Checks a bit mask against the current value.  Only for bitflags.
        /// </summary>
        /// <param name="checkMask">The bit mask to compare against.</param>
        /// <returns>true if any matching bits are both true allowed in the mask.</returns>
        public bool CheckBitMask(int checkMask)
        {
            // Same int-only guard as CheckBitflag; BitMask.MatchMask then tests the whole mask
            // against the value.
            if (!CheckType(Variant.intType))
            {
                return false;
            }

            BitMask bm = new BitMask(this.value.Value<int>());
            return bm.MatchMask(checkMask);
        }

        /// <summary>
        ///  Reset the value to the default value.
        /// </summary>
        public void Reset()
        {
            // Builds a fresh copy of defaultValue instead of sharing it, so later sets do not
            // alter the default. No change callback is raised.
            value = new Variant(this.defaultValue);
        }

        /// <summary>
        /// Mirrors Save: the name string, one int for uid, then both Variants.
        /// </summary>
        public int Size()
        {
            return ZENVORIA.Util.Serialization.StorageSpaceString(name) +
                    ZENVORIA.Util.Serialization.STORAGE_SPACE_INT +
                    value.Size() +
                    defaultValue.Size();
        }

        public bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// Load reads these back in the same sequence. Validator, callbacks and ParentCollection
        /// are not written.
        /// </summary>
        public void Save(SerializationStream stream)
        {
            stream.PutString(name);
            stream.PutInt(uid);
            value.Save(stream);
            defaultValue.Save(stream);
        }

        /// <summary>
        /// The Variants are created with the freshly read name so their error messages carry it.
        /// Validator, callbacks and ParentCollection are left as they were.
        /// </summary>
        public void Load(SerializationStream stream)
        {
            name = stream.GetString();
            uid = stream.GetInt();
            value = new Variant(name);
            value.Load(stream);
            defaultValue = new Variant(name);
            defaultValue.Load(stream);
        }

        public void LoadComplete()
        {
        }

        /// <summary>
        /// Writes a name/uid header row and its values row, then the current value block, a row
        /// advance, and the default value block.
        /// </summary>
        public void SaveToCSV(CSVWriter writer)
        {
            writer.WriteField("name");
            writer.WriteField("uid", true);

            writer.WriteField(name);
            writer.WriteField(uid.ToString(), true);

            value.SaveToCSV(writer);
            writer.AdvanceRow();
            defaultValue.SaveToCSV(writer);
        }

        /// <summary>
        /// The NonPublic flag is needed because name and uid have private setters, and they are
        /// filled by reflection.
        /// </summary>
        public void LoadFromCSV(CSVReader reader)
        {
            const BindingFlags loadFlags = BindingFlags.Public |
                                               BindingFlags.NonPublic |
                                               BindingFlags.Instance;

            List<string> header = reader.ReadRow();
            List<string> row = reader.ReadRow();
            CSVSerializationUtility.SetPropertyValues<Statistic>(header, row, this, null, loadFlags);

            value = new Variant(name);
            value.LoadFromCSV(reader);
            // Consumes the row that SaveToCSV advanced between the two Variant blocks.
            row = reader.ReadRow();

            defaultValue = new Variant(name);
            defaultValue.LoadFromCSV(reader);
        }

        public void GenerateCSVTemplate(CSVWriter writer)
        {
            writer.WriteField("name");
            writer.WriteField("uid", true);

            // Skips past where SaveToCSV writes the name and uid values.
            writer.AdvanceRow(2);

            value.GenerateCSVTemplate(writer);
            writer.AdvanceRow();

            defaultValue.GenerateCSVTemplate(writer);
        }
    }

    /// <summary>
    /// A boxed value with an explicit runtime Type. Only bool, int, float, string and enum types
    /// can be sized, saved, loaded, printed or hydrated, and every typed read or write requires an
    /// exact type match.
    /// </summary>
    [SerializableContract("Variant")]
    public class Variant : ISaveable, ICSVTemplated
    {
        /// <summary>
        /// Shared Type handles used by the type dispatch in the methods below.
        /// </summary>
        [JsonIgnore]
        public static Type boolType = typeof(bool);
        [JsonIgnore]
        public static Type intType = typeof(int);
        [JsonIgnore]
        public static Type floatType = typeof(float);
        [JsonIgnore]
        public static Type stringType = typeof(string);

        /// <summary>
        /// Used to label error messages and copied by the copy constructor.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        public string statName;

        /// <summary>
        /// The ser fields hold the value only for attribute-driven saving. Dehydrate fills the one
        /// that matches the type, with enums stored by name in serStringVal, and Hydrate reads it
        /// back into objVal.
        /// </summary>
        [SerializableMember(SerializationTarget.SaveGame)]
        bool serBoolVal;

        [SerializableMember(SerializationTarget.SaveGame)]
        int serIntVal;

        [SerializableMember(SerializationTarget.SaveGame)]
        float serFloatVal;

        [SerializableMember(SerializationTarget.SaveGame)]
        string serStringVal;

        /// <summary>
        /// Not serialized; rebuilt from typeString by Load, LoadFromCSV, Hydrate and SetType.
        /// </summary>
        [JsonIgnore]
        public Type type { get; private set; }

        [JsonSerialized]
        [SerializableMember(SerializationTarget.SaveGame)]
        public string typeString { get; private set; }

        /// <summary>
        /// Holds the value boxed. The SetValue overloads replace the reference instead of changing
        /// it, so Variants that share an object after copying diverge on their next set.
        /// </summary>
        [JsonSerialized]
        public object objVal { get; private set; }

        /// <summary>
        /// Exact equality: int does not match long or float, and a null type matches only a null
        /// argument.
        /// </summary>
        public bool CheckType(Type t)
        {
            return this.type == t;
        }

        /// <summary>
        /// type stays null until SetType, SetData or a load fills it, so typed access before then
        /// throws.
        /// </summary>
        public Variant()
        {
            statName = "";
            objVal = null;
        }

        public Variant(string statName)
        {
            this.statName = statName;
            objVal = null;
        }

        /// <summary>
        /// Typed but empty: objVal is null until a value is set.
        /// </summary>
        public Variant(Type t)
        {
            type = t;
            typeString = type.ToString();
            objVal = null;
        }

        /// <summary>
        /// Shallow copy: objVal is shared until either Variant is set again.
        /// </summary>
        public Variant(Variant other)
        {
            this.statName = other.statName;
            this.type = other.type;
            this.typeString = other.typeString;
            this.objVal = other.objVal;
        }

        /// <summary>
        /// Resolves the name with Type.GetType, which returns null for names it cannot find, such
        /// as names that are not assembly-qualified for types outside the core library or the
        /// calling assembly.
        /// </summary>
        public void SetType(string typeString)
        {
            this.typeString = typeString;
            this.type = Type.GetType(typeString);
        }

        /// <summary>
        /// The type is taken from the argument's runtime type, and then SetValue&lt;T&gt; checks it
        /// against T. When T is a base type of the value, the two differ and the call throws.
        /// </summary>
        public void SetData<T>(T val)
        {
            type = val.GetType();
            typeString = type.ToString();
            SetValue(val);
        }

        /// <summary>
        /// Converts the text into the type already set, using invariant culture so the machine's
        /// locale does not affect parsing. Text that cannot be converted throws
        /// InvalidOperationException.
        /// </summary>
        public void SetValue(string stringVal)
        {
            if(TB.ComponentModel.UniversalTypeConverter.CanConvert(stringVal, this.type, System.Globalization.CultureInfo.InvariantCulture))
            {
                this.objVal = TB.ComponentModel.UniversalTypeConverter.Convert(stringVal, this.type, System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                throw new InvalidOperationException("Variant " + this.statName + " SetValue(string convert) could not convert string " + stringVal + " to type " + typeString);
            }
        }

        /// <summary>
        /// Copies only the value, not the type, and only when the types match exactly; otherwise it
        /// throws ArgumentException.
        /// </summary>
        public void SetValue(Variant other)
        {
            if(this.CheckType(other.type))
            {
                this.objVal = other.objVal;
            }
            else
            {
                throw new ArgumentException("Variant " + this.statName + " SetValue does not match type " + other.type.ToString() + ", Variant's type " + this.type.ToString());
            }
        }

        public void SetValue<T>(T val)
        {
            if (CheckType(typeof(T)))
            {
                this.objVal = val;
            }
            else
            {
                throw new System.ArgumentException("Variant " + this.statName + " SetValue does not match type " + typeof(T).ToString() + ", Variant's type " + this.type.ToString());
            }
        }

        /// <summary>
        /// Checks the type exactly before unboxing, so reading an int Variant as float throws
        /// ArgumentException instead of converting.
        /// </summary>
        public T Value<T>()
        {
            if (CheckType(typeof(T)))
            {
                return (T)this.objVal;
            }
            else
            {
                throw new System.ArgumentException("Variant " + this.statName + " GetValue does not match type " + typeof(T).ToString() + ", Variant's type " + this.type.ToString());
            }
        }

        /// <summary>
        /// Gives the enum member name, which is the form Save writes and Load parses back.
        /// </summary>
        private string EnumValueToString()
        {
            if (!this.type.IsEnum)
            {
                throw new System.ArgumentException("EnumValueToString: Variant " + this.statName + " Variant's type " + this.type.ToString() + "is not an enum");
            }
            else
            {
                return this.objVal.ToString();
            }
        }

        /// <summary>
        /// Types must match first, so int 1 and float 1 compare unequal; matching types then
        /// compare their boxed values by value.
        /// </summary>
        public bool Equals(Variant other)
        {
            if (this.CheckType(other.type))
            {
                return object.Equals(this.objVal, other.objVal);
            }

            return false;
        }

        /// <summary>
        /// Must agree with Save branch for branch: the type string, then one fixed-size slot for
        /// bool, int or float, or a string for string values and enum names.
        /// </summary>
        public int Size()
        {
            int val = ZENVORIA.Util.Serialization.StorageSpaceString(this.typeString);
            if (this.CheckType(boolType))
            {
                val += ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
            }
            else if (this.CheckType(intType))
            {
                val += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            }
            else if (this.CheckType(floatType))
            {
                val += ZENVORIA.Util.Serialization.STORAGE_SPACE_FLOAT;
            }
            else if (this.CheckType(stringType))
            {
                val += ZENVORIA.Util.Serialization.StorageSpaceString(this.Value<string>());
            }
            else if (type.IsEnum)
            {
                val += ZENVORIA.Util.Serialization.StorageSpaceString(EnumValueToString());
            }
            else
            {
                throw new System.ArgumentException("Variant " + this.statName + " could not find size for type " + this.type.ToString());
            }

            return val;
        }

        public bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// typeString goes first so that Load can pick the branch before reading the value.
        /// </summary>
        public void Save(SerializationStream stream)
        {
            stream.PutString(this.typeString);
            if (this.CheckType(boolType))
            {
                stream.PutBool(this.Value<bool>());
            }
            else if (this.CheckType(intType))
            {
                stream.PutInt(this.Value<int>());
            }
            else if (this.CheckType(floatType))
            {
                stream.PutFloat(this.Value<float>());
            }
            else if (this.CheckType(stringType))
            {
                stream.PutString(this.Value<string>());
            }
            else if (this.type.IsEnum)
            {
                stream.PutString(this.EnumValueToString());
            }
            else
            {
                throw new System.ArgumentException("Variant " + this.statName + " could not save generic object of type " + this.type.ToString());
            }
        }

        /// <summary>
        /// Enum values are parsed by member name, so a renamed member makes older data fail here.
        /// </summary>
        public void Load(SerializationStream stream)
        {
            typeString = stream.GetString();
            type = Type.GetType(typeString);
            if (CheckType(boolType))
            {
                this.objVal = stream.GetBool();
            }
            else if (CheckType(intType))
            {
                this.objVal = stream.GetInt();
            }
            else if (CheckType(floatType))
            {
                this.objVal = stream.GetFloat();
            }
            else if (CheckType(stringType))
            {
                this.objVal = stream.GetString();
            }
            else if (type.IsEnum)
            {
                this.objVal = Enum.Parse(type, stream.GetString());
            }
            else
            {
                throw new System.ArgumentException("Variant " + this.statName + " could not save generic object of type " + this.type.ToString());
            }
        }

        public void LoadComplete()
        {
        }

        /// <summary>
        /// Two rows: a type/objVal header, then the type name and the value's text.
        /// </summary>
        public void SaveToCSV(CSVWriter writer)
        {
            writer.WriteField("type");
            writer.WriteField("objVal", true);

            writer.WriteField(type.ToString());
            writer.WriteField(objVal.ToString(), true);
        }

        /// <summary>
        /// The header row is read and ignored. The type name comes from the first cell and the
        /// value text from the second; enums parse by name, and other types go through
        /// Convert.ChangeType.
        /// </summary>
        public void LoadFromCSV(CSVReader reader)
        {
            List<string> header = reader.ReadRow();
            List<string> row = reader.ReadRow();

            typeString = row[0];
            type = Type.GetType(typeString);

            if (type.IsEnum)
            {
                objVal = Enum.Parse(type, row[1]);
            }
            else
            {
                objVal = Convert.ChangeType(row[1], type);
            }
        }

        public void GenerateCSVTemplate(CSVWriter writer)
        {
            writer.WriteField("type");
            writer.WriteField("value", true);

            writer.AdvanceRow();
        }

        /// <summary>
        /// Floats use invariant culture so that the decimal separator is always a dot. Unsupported
        /// types throw.
        /// </summary>
        public override string ToString()
        {
            if (CheckType(boolType))
            {
                return this.Value<bool>().ToString();
            }
            if (CheckType(intType))
            {
                return this.Value<int>().ToString();
            }
            if (CheckType(floatType))
            {
                return this.Value<float>().ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            if (CheckType(stringType))
            {
                return this.Value<string>().ToString();
            }
            if (this.type.IsEnum)
            {
                return this.objVal.ToString();
            }

            throw new System.ArgumentException("Variant " + this.statName + " could not get correct type for ToString(): " + this.type.ToString());
        }

        /// <summary>
        /// Needs typeString already filled by the serializer, because the type is rebuilt from it
        /// before choosing which ser field to read.
        /// </summary>
        public void Hydrate()
        {
            this.type = Type.GetType(this.typeString);
            if (CheckType(boolType))
            {
                this.objVal = this.serBoolVal;
            }
            else if (CheckType(intType))
            {
                this.objVal = this.serIntVal;
            }
            else if (CheckType(floatType))
            {
                this.objVal = this.serFloatVal;
            }
            else if (CheckType(stringType))
            {
                this.objVal = this.serStringVal;
            }
            else if (this.type.IsEnum)
            {
                this.objVal = Enum.Parse(this.type, this.serStringVal);
            }
            else
            {
                throw new System.ArgumentException("Variant " + this.statName + " could not get correct type for ToString(): " + this.type.ToString());
            }
        }

        /// <summary>
        /// Copies the live value into the ser field for its type before attribute-driven saving;
        /// the other ser fields keep whatever they held.
        /// </summary>
        public void Dehydrate()
        {
            if (CheckType(boolType))
            {
                this.serBoolVal = this.Value<bool>();
            }
            else if (CheckType(intType))
            {
                this.serIntVal = this.Value<int>();
            }
            else if (CheckType(floatType))
            {
                this.serFloatVal = this.Value<float>();
            }
            else if (CheckType(stringType))
            {
                this.serStringVal = this.Value<string>();
            }
            else if (this.type.IsEnum)
            {
                this.serStringVal = this.objVal.ToString();
            }
            else
            {
                throw new System.ArgumentException("Variant " + this.statName + " could not get correct type for ToString(): " + this.type.ToString());
            }
        }
    }

    public static class BattleTechEnumExtensions
    {
        /// <summary>
        /// Extension on any string. Enum.Parse here is case-sensitive and throws ArgumentException
        /// for a name that is not a BattleTechResourceType member.
        /// </summary>
        public static BattleTechResourceType FromString(this string value)
        {
            return (BattleTechResourceType)Enum.Parse(typeof(BattleTechResourceType), value);
        }
    }
}
