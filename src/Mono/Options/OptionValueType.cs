namespace Mono.Options
{
    /// <summary>Specifies the <see cref="T:Mono.Options.OptionValueType" />.</summary>
    public enum OptionValueType
    {
        /// <summary>The None.</summary>
        None,
        /// <summary>The Optional.</summary>
        Optional,
        /// <summary>The Required.</summary>
        Required,
    }
}
