/*
 * SerialBox specialised to DesignConditional, given its own serialization contract name,
 * DesignConditionalBox.
 */
namespace BattleTech.Framework
{
    using System;
    using BattleTech.Serialization;
    using ZENVORIA.Collections;

    [Serializable]
    [SerializableContract("DesignConditionalBox")]
    public class DesignConditionalBox : SerialBox<DesignConditional>
    {
    }
}
