namespace BattleTech.Formulas
{
    using System.Collections.Generic;

    using ZENVORIA.Formulas;
    using ZENVORIA.Util;

    using UnityEngine;

    /// <summary>
    /// A large amount of the <see cref="Formula"/> system is dependent on code processes, however loading data from
    /// JSON templates is simple and easy.
    /// </summary>
    [System.Serializable]
    public class FormulaHandle : ISaveable, IJsonTemplated
    {
        /// <summary>
        /// The <see cref="ZENVORIA.Formulas.Formula"/> that this handle uses.
        /// </summary>
        public Formula formula;

        /// <summary>
        /// The listed game fields that this formula requires. Can be verified with <see cref="VerifyFormula"/>.
        /// </summary>
        public List<FormulaContext.GameField> fieldTypes = new List<FormulaContext.GameField>();

        /// <summary>
        /// The contents of this formula.
        /// </summary>
        public string formulaContents = "";

        /// <summary>
        /// Default constructor for this class.
        /// </summary>
        public FormulaHandle()
        {
        }

        /// <summary>
        /// An overloaded constructor for this class.
        /// </summary>
        /// <param name="formulaContents">The contents of this formula.</param>
        public FormulaHandle(string formulaContents)
        {
            // Only the text is stored here; no game fields are listed, and the formula itself is
            // not parsed until VerifyFormula runs.
            this.formulaContents = formulaContents;
        }

        /// <summary>
        /// An overloaded constructor for this class.
        /// </summary>
        /// <param name="formulaContents">The contents of this formula.</param>
        /// <param name="fieldZero">The first game field expected of this formula.</param>
        public FormulaHandle(string formulaContents, FormulaContext.GameField fieldZero)
            : this(formulaContents)
        {
            // Clearing first leaves the list holding exactly the given field. VerifyFormula adds
            // one binding per entry, in list order.
            this.fieldTypes.Clear();
            this.fieldTypes.Add(fieldZero);
        }

        /// <summary>
        /// An overloaded constructor for this class.
        /// </summary>
        /// <param name="formulaContents">The contents of this formula.</param>
        /// <param name="fieldZero">The first game field expected of this formula.</param>
        /// <param name="fieldOne">The second game field expected of this formula.</param>
        public FormulaHandle(string formulaContents, FormulaContext.GameField fieldZero, FormulaContext.GameField fieldOne)
            : this(formulaContents)
        {
            this.formulaContents = formulaContents;
            this.fieldTypes.Clear();
            this.fieldTypes.Add(fieldZero);
            this.fieldTypes.Add(fieldOne);
        }

        /// <summary>
        /// Verifies this formula.
        /// </summary>
        /// <returns>Whether or not this formula has contents.</returns>
        public bool VerifyFormula()
        {
            // Load restores only the text and the field list, so a loaded or JSON-built handle may
            // have no Formula object yet.
            if (this.formula == null)
            {
                this.formula = new Formula();
            }

            // Parsing happens once. If the formula already has contents, editing formulaContents
            // later has no effect here. Null or empty text leaves the formula empty.
            if (!this.formula.HasContents && !string.IsNullOrEmpty(this.formulaContents))
            {
                FormulaFactory.CreateFormula(this.formula, this.formulaContents);
                // One binding is added per listed field, in list order. Adding them again would
                // duplicate the bindings, which is why this only runs when the text is first
                // parsed.
                for (int i = 0; i < this.fieldTypes.Count; i++)
                {
                    this.formula.AddBindingPair(new GameFieldBindingPair(this.fieldTypes[i]));
                }
            }

            // False when formulaContents was null or empty and nothing had been parsed before.
            return this.formula.HasContents;
        }

        /// <summary>
        /// An interface method that does nothing in this case.
        /// </summary>
        public void Validate()
        {
        }

        // ISaveable

        /// <summary>
        /// An interface method that cannot be overridden.
        /// </summary>
        /// <returns>Whether or not this <see cref="ISaveable"/> should save. Always returns
        /// <see langword="true"/> in this case.</returns>
        public bool ShouldSave()
        {
            return true;
        }

        /// <summary>
        /// An interface method that cannot be overridden.
        /// </summary>
        /// <returns>The size of this object when serialized.</returns>
        public int Size()
        {
            // Size must match what Save writes: the string, then one int for the count, then one
            // int per field. For example, two fields take the string plus 3 ints.
            int sum = 0;
            sum = sum + Serialization.StorageSpaceString(this.formulaContents) + Serialization.STORAGE_SPACE_INT;
            FormulaContext.GameField[] gamefieldArray = fieldTypes.ToArray();
            return sum + (Serialization.STORAGE_SPACE_INT * gamefieldArray.Length);
        }

        /// <summary>
        /// An interface method that cannot be overridden.
        /// </summary>
        /// <param name="stream">The <see cref="SerializationStream"/> to save to.</param>
        public void Save(SerializationStream stream)
        {
            // The write order here must match the read order in Load exactly.
            stream.PutString(this.formulaContents);
            FormulaContext.GameField[] gamefieldArray = this.fieldTypes.ToArray();
            stream.PutInt(gamefieldArray.Length);
            for (int i = 0; i < gamefieldArray.Length; i++)
            {
                // The enum is stored as its int value, so reordering or inserting GameField
                // members changes what older saved data means.
                stream.PutInt((int)gamefieldArray[i]);
            }
        }

        /// <summary>
        /// An interface method that cannot be overridden.
        /// </summary>
        /// <param name="stream">The <see cref="SerializationStream"/> to load from.</param>
        public void Load(SerializationStream stream)
        {
            // Reads in the same order that Save writes: the string, the count, then that many
            // ints.
            this.formulaContents = stream.GetString();
            int length = stream.GetInt();
            FormulaContext.GameField[] gamefieldArray = new FormulaContext.GameField[length];
            for (int i = 0; i < length; i++)
            {
                gamefieldArray[i] = (FormulaContext.GameField)stream.GetInt();
            }

            // This replaces the list instead of appending to it, so the handle holds only the
            // saved fields. The formula is built afterwards in LoadComplete.
            this.fieldTypes = new List<FormulaContext.GameField>(gamefieldArray);
        }

        /// <summary>
        /// An interface method that cannot be overridden.
        /// </summary>
        public void LoadComplete()
        {
            // Rebuilds the formula and its bindings from the restored text and field list.
            this.VerifyFormula();
        }

        /// <summary>
        /// An interface method that cannot be overridden.
        /// </summary>
        /// <returns>The <see cref="string"/> of JSON representing the template for this custom object.</returns>
        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        /// <summary>
        /// An interface method that cannot be overridden.
        /// </summary>
        /// <param name="json">A <see cref="string"/> of JSON representing how to construct an object of this
        /// type.</param>
        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        /// <summary>
        /// An interface method that cannot be overridden.
        /// </summary>
        /// <returns>A <see cref="string"/> of template for this custom object's JSON.</returns>
        public string GenerateJSONTemplate()
        {
            // Built from a fresh handle, so the template shows the defaults: empty contents and no
            // fields.
            return JSONSerializationUtility.ToJSON(new FormulaHandle());
        }
    }
}
