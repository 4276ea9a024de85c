using System;
using System.ComponentModel;
using System.Globalization;

using A;

namespace CydaRo.SDK
{
    /// <summary>
    /// TypeConverter used with <see cref="Interval"/>. You should never
    /// have to use this class directly.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true)]
    public class IntervalConverter : TypeConverter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IntervalConverter"/> class.
        /// </summary>
        public IntervalConverter()
        {
        }

        /// <summary>
        /// Returns true when you can convert from an unformated
        /// string.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;

            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Parses a string formatted as an interval and returns
        /// the Interval.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
                return Interval.Parse((string) value);

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
                return ((Interval) value).ToString();

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
