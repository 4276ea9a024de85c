/*
 * Defines the shared signal scale and a ShortName property for signal item plugins built on
 * EvaluationPlugin.
 */
namespace CydaRo.SDK.Plugins
{
    using System;
    using System.ComponentModel;

    [Serializable]
    public abstract class SignalItemPlugin : EvaluationPlugin
    {
        /// <summary>
        /// BadSignal sits far below MinSignal, so it cannot be mistaken for a value in the -100 to
        /// 100 range, whose midpoint is DefaultSignal.
        /// </summary>
        public const double BadSignal = double.MinValue;
        public const double DefaultSignal = 0.0;
        public const double MaxSignal = 100.0;
        public const double MinSignal = -100.0;
        public const long SourceStyle = 0L;
        private string m_sShortName = string.Empty;

        public SignalItemPlugin()
        {
        }

        /// <summary>
        /// The field starts empty, matching DefaultValue(""), so component-model tools treat an
        /// unset ShortName as its default.
        /// </summary>
        [DefaultValue("")]
        public override string ShortName
        {
            get
            {
                return this.m_sShortName;
            }
            set
            {
                this.m_sShortName = value;
            }
        }
    }
}
