/*
 * Record pairing a numeric ID with a class name and its runtime Type.
 */
using System;

namespace BattleTech.Serialization.Models
{
    public class ClassReferenceMapping
    {
        public uint ID { get; set; }
        public string ClassName { get; set; }
        public Type ClassType { get; set; }

    }
}
