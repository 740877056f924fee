using System;

namespace BattleTech.Common.Messages.Validation
{
    /// <summary>
    /// Marks a property that a message or profile must carry a value for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class RequiredFieldAttribute : Attribute
    {
    }
}
