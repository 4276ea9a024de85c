using System;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Drawing;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;

namespace CydaRo.SDK.Plugins
{
	/// <summary>
	/// Summary description for ScreenItemplugin.
	/// </summary>
    [Serializable]
	public abstract class ScreenItemPlugin : EvaluationPlugin
	{
        #region Members
        /// <summary>
        /// The default screen value: 0
        /// </summary>
        public const double DefaultScreen = 0.0;
        /// <summary>
        /// The maximum screen value: 100
        /// </summary>
        public const double MaxScreen = 100.0;
        /// <summary>
        /// The minimum screen value: 0
        /// </summary>
        public const double MinScreen = 0.0;
        #endregion

        #region Fields
		/// <summary>
		/// Empty by default, matching DefaultValue(""), so an empty name is treated as the default.
		/// Screen values are bounded by MinScreen and MaxScreen (0 to 100).
		/// </summary>
		string m_sShortName = String.Empty;
        #endregion

        #region Construction
        /// <summary>
        /// Construct the plugin
        /// </summary>
        public ScreenItemPlugin()
        {}
        #endregion

        #region Properties
        /// <exclude/>
        [System.ComponentModel.DefaultValue("")]
        public override string ShortName
        {
            get
            {
                return m_sShortName;
            }
            set
            {
                m_sShortName = value;
            }

        }
        #endregion
	}//End Class
}//End Namespace
