using System;
using System.ComponentModel;

using CydaRo.SDK.Charting;

namespace CydaRo.Client.Charting
{
    [Serializable]
    public class
    ValueAxisStyle : ChartAxisStyle
    {
        //-====-====
        // Fields
        private bool            m_bRoundScale;

        //-====-====-
        // Operators
        public ValueAxisStyle()
        {
        }

        //-====-====
        // Properties
        [DefaultValue(false)]
        public bool RoundScale
        {
            get
            {
                return m_bRoundScale;
            }
            set
            {
                m_bRoundScale = value;
            }
        }
    }
}
