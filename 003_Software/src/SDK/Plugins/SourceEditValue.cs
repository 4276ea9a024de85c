using System;

using CydaRo.SDK.Controls;

namespace CydaRo.SDK.Plugins
{
    /// <summary>
    /// A value computed from its sources and one editable whole number (places, periods, ...).
    /// </summary>
    [Serializable]
    public abstract class SourceEditValue : SourceValue
    {
        int m_nEdit;

        #region Abstract Properties

        public abstract string EditName
        {
            get;
        }

        public abstract int MaxEdit
        {
            get;
        }

        public abstract int MinEdit
        {
            get;
        }

        #endregion

        #region Properties

        public int Edit
        {
            get { return m_nEdit; }
            set
            {
                if (value < MinEdit || value > MaxEdit)
                    throw new PSSDKException(PSSDKExceptionCode.PropertyRange);
                m_nEdit = value;
            }
        }

        #endregion

        #region ISettableObject & Related Overrides

        public override void Clear()
        {
            base.Clear();
            m_nEdit = MinEdit;
        }

        public override void Copy(object o, bool bSet, bool bTotal)
        {
            base.Copy(o, bSet, bTotal);
            m_nEdit = (o as SourceEditValue).m_nEdit;
        }

        #endregion

        #region Plugin Overrides

        public override IPluginForm CreateForm()
        {
            return new SourceEditValueForm(this);
        }

        public override string GetText(int nLevel, int nTotalLevels, bool bAllowWrap)
        {
            if (nLevel >= nTotalLevels)
                return PSSDK.Condensed;

            PluginList plugins = ChildPlugins;
            int nCount = plugins.Count;
            object[] args = new object[nCount + 1];
            for (int i = 0; i < nCount; i++)
                args[i] = plugins.GetText(i, nLevel + 1, nTotalLevels, false);
            args[nCount] = m_nEdit;
            return string.Format(TextFormat, args);
        }

        #endregion
    }
}
