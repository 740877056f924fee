// Stand-in for the type-conversion library's TB.ComponentModel.UniversalTypeConverter: only the members that src calls.
using System;
using System.ComponentModel;
using System.Globalization;

namespace TB.ComponentModel
{
    /// <summary>Converts a value to a target type: same type as is, enums by name or number, IConvertible values, then TypeConverters.</summary>
    public static class UniversalTypeConverter
    {
        public static bool CanConvert(object value, Type destinationType, CultureInfo culture)
        {
            object result;
            return TryConvert(value, destinationType, culture, out result);
        }

        public static object Convert(object value, Type destinationType, CultureInfo culture)
        {
            object result;
            if (!TryConvert(value, destinationType, culture, out result))
            {
                throw new InvalidConversionException(value, destinationType);
            }
            return result;
        }

        static bool TryConvert(object value, Type destinationType, CultureInfo culture, out object result)
        {
            result = null;
            Type target = Nullable.GetUnderlyingType(destinationType) ?? destinationType;
            if (value == null)
            {
                return !destinationType.IsValueType || target != destinationType;
            }
            if (target.IsInstanceOfType(value))
            {
                result = value;
                return true;
            }
            try
            {
                string text = value as string;
                if (target.IsEnum && text != null)
                {
                    result = Enum.Parse(target, text.Trim(), true);
                    return true;
                }
                if (target.IsEnum)
                {
                    result = Enum.ToObject(target, value);
                    return true;
                }
                if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
                {
                    result = System.Convert.ChangeType(value, target, culture);
                    return true;
                }
                TypeConverter converter = TypeDescriptor.GetConverter(target);
                if (converter.CanConvertFrom(value.GetType()))
                {
                    result = converter.ConvertFrom(null, culture, value);
                    return true;
                }
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException || e is NotSupportedException)
            {
            }
            return false;
        }
    }

    public class InvalidConversionException : InvalidOperationException
    {
        public InvalidConversionException(object value, Type destinationType)
            : base(string.Format("Cannot convert '{0}' to {1}.", value, destinationType))
        {
        }
    }
}
