/*
 * Holds the id, name, details text and icon key shared by description-style defs, and moves those
 * four strings through three channels: the binary save stream, JSON through
 * JSONSerializationUtility, and an indented editor summary. Size, Save and Load must all cover the
 * same four strings in the same order. InlineInterpolate rewrites Name and Details in place and
 * then clears the cached localized-details state.
 */
using System;
using System.Text;
using ZENVORIA.Util;
using BattleTech.Serialization;

using BattleTech.StringInterpolation;

namespace BattleTech
{
    /// <summary>
    /// This provides a base class for a variety of defs that have a name + icon, and details
    /// </summary>
    [SerializableContract("BaseDescriptionDef")]
    public class BaseDescriptionDef : ISaveable, IJsonTemplated
    {
        /// <summary>
        /// Cache state for localized details. InlineInterpolate resets both fields whenever Details
        /// changes. The base GetLocalizedDetails reads neither of them.
        /// </summary>
        protected bool detailsParsed;
        protected Localize.Text localizedDetails;

        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public string Id { get; protected set; } 

        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public string Name { get; protected set; } 

        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public string Details { get; protected set; } 

        /// <summary>
        /// Wraps the current Details in a new Text on every call, so the result reflects any
        /// interpolation already applied.
        /// </summary>
        public virtual Localize.Text GetLocalizedDetails()
        {
                return new Localize.Text(Details);
        }

        [SerializableMember(SerializationTarget.SaveGameAndMetaData)]
        public string Icon { get; protected set; }


        public BaseDescriptionDef(string Id, string Name, string Details, string Icon)
        {
            this.Id = Id;
            this.Name = Name;
            this.Details = Details;
            this.Icon = Icon;
        }

        public BaseDescriptionDef() { }

        /// <summary>
        /// Copies only the four serialized strings. The detailsParsed and localizedDetails cache
        /// fields keep their defaults in the copy.
        /// </summary>
        public BaseDescriptionDef(BaseDescriptionDef def)
        {
            this.Id = def.Id;
            this.Name = def.Name;
            this.Details = def.Details;
            this.Icon = def.Icon;
        }

        public void SetID(string id)
        {
            this.Id = id;
        }
        
        public void SetName(string name)
        {
            this.Name = name;
        }

        public void SetIcon(string iconID)
        {
            this.Icon = iconID;
        }

        /// <summary>
        /// Details is always interpolated. Name is interpolated only when interpolateName is true,
        /// so callers can keep a name that holds literal text.
        /// </summary>
        public void InlineInterpolate(SimGameContext simGameContext, bool interpolateName = true)
        {
            if (interpolateName)
                Name = Interpolator.Interpolate(Name, simGameContext, true);
            Details = Interpolator.Interpolate(Details, simGameContext, true);

            // Details has just changed, so any cached localized text is stale and must not be
            // reused.
            detailsParsed = false;
            localizedDetails = null;
        }

        public override string ToString()
        {
            return string.Format("[BaseDescriptionDef: Id={0}, Name={1}, Details={2}, Icon={3}]", Id, Name, Details, Icon);
        }

        #region SaveState
        /// <summary>
        /// Must add up the same four strings that Save writes, or the reserved space will not match
        /// what is written.
        /// </summary>
        public virtual int Size()
        {
            return ZENVORIA.Util.Serialization.StorageSpaceString(Id) +
                ZENVORIA.Util.Serialization.StorageSpaceString(Name) +
                ZENVORIA.Util.Serialization.StorageSpaceString(Details) +
                ZENVORIA.Util.Serialization.StorageSpaceString(Icon);
        }

        public virtual bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// The order is Id, Name, Details, Icon. Load reads in the same order, so reordering either
        /// method breaks existing saves.
        /// </summary>
        public virtual void Save(SerializationStream stream)
        {
            stream.PutString(Id);
            stream.PutString(Name);
            stream.PutString(Details);
            stream.PutString(Icon);
        }

        public virtual void Load(SerializationStream stream)
        {
            this.Id = stream.GetString();
            this.Name = stream.GetString();
            this.Details = stream.GetString();
            this.Icon = stream.GetString();
        }

        /// <summary>
        /// Empty hook run after Load. Derived defs can override it.
        /// </summary>
        public virtual void LoadComplete()
        {

        }
        #endregion

        #region JSON I/O
        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<BaseDescriptionDef>(this);

        }

        public void FromJSON(string json)
        {
            // Fills this existing instance in place rather than returning a new object.
            JSONSerializationUtility.FromJSON<BaseDescriptionDef>(this, json);
        }

        public string GenerateJSONTemplate()
        {
            // The template has a fixed id and empty name, details and icon.
            BaseDescriptionDef templateBaseDef = new BaseDescriptionDef("TemplateBaseDescriptionDef", String.Empty, String.Empty, String.Empty);
            return JSONSerializationUtility.ToJSON<BaseDescriptionDef>(templateBaseDef);
        }
        #endregion

        /// <summary>
        /// Appends one line per field under the labels ID, Name, Image and Text. Image shows Icon
        /// and Text shows Details.
        /// </summary>
        public void ToEditorSummaryString(StringBuilder editorSummary, int indentLevel)
        {
            string indentText = SimGameEventDef.GetIndentionText(indentLevel);

            editorSummary.Append(SimGameEventDef.GetFieldLine(indentText, "ID", Id));
            editorSummary.Append(SimGameEventDef.GetFieldLine(indentText, "Name", Name));
            editorSummary.Append(SimGameEventDef.GetFieldLine(indentText, "Image", Icon));
            editorSummary.Append(SimGameEventDef.GetFieldLine(indentText, "Text", Details));
        }
    }
}
