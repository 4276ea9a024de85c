/*
 * Abstract evaluation plugin for value-producing plugins. It adds tests of fixed bits in the
 * instance style and static TypeStyles presets, and builds offset text from resource strings.
 */
using System;

using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;

using A;

namespace CydaRo.SDK.Plugins
{
    [Serializable]
    public abstract class ValuePlugin : EvaluationPlugin, IValuePlugin, IConstant
    {
        #region Constructors

        public ValuePlugin()
        {
        }

        #endregion

        #region Properties

        public bool IsConstant
        {
            // True only when every bit of the mask is set in InstanceStyle.
            get { return IsInstanceStyle(0x2000000000000000L); }
        }

        public bool IsLength
        {
            get { return IsInstanceStyle(0x0100000000000000L); }
        }

        public bool IsNumeric
        {
            // A partial test: any one of the four low instance bits makes the value numeric.
            get { return IsPartialInstanceStyle(0xFL); }
        }

        #endregion

        #region Static Functions

        /// <summary>
        /// An offset of 0 gives an empty string. Any other offset is placed between two resource
        /// strings, and a negative offset keeps its minus sign.
        /// </summary>
        public static string GetOffsetText(int nOffset)
        {
            if (nOffset != 0)
                return ResourceStringTable.GetString(1139) + nOffset + ResourceStringTable.GetString(1142);
            return string.Empty;
        }

        #endregion

        #region Static Properties

        /// <summary>
        /// Each of these getters builds a new TypeStyles on every call, so callers can change the
        /// result without affecting other callers.
        /// </summary>
        public static TypeStyles BoolTypes
        {
            get { return new TypeStyles(0x08000000L, 0L, 0x08000000L); }
        }

        public static TypeStyles ColorTypes
        {
            get { return new TypeStyles(0x40000000L, 0L, 0x40000000L); }
        }

        public static TypeStyles LengthTypes
        {
            get { return new TypeStyles(0x0100000000000001L, 0L, 0x0100000000000001L); }
        }

        public static TypeStyles NumericConstantTypes
        {
            get { return new TypeStyles(0xFL, 0L, 0x2000000000000000L); }
        }

        #endregion
    }
}
