using System;
using CydaRo.Client.Objects;

namespace CydaRo.Client.RenderEngine
{
    /// <summary>
    /// Carries the changed parameter and, when known, its previous value. OldValue is null when the
    /// one-argument constructor is used.
    /// </summary>
    public class ParameterChangedEventArgs : EventArgs
    {
        Object               _oOld;
        NamedObject           _object;
        #region Construction
        public ParameterChangedEventArgs(NamedObject o)
		{
            _object = o;
            _oOld = null;
		}
		public ParameterChangedEventArgs(NamedObject o, Object oOld)
		{
            _object = o;
            _oOld = oOld;
		}
        #endregion

        #region Public Methods
        public Object OldValue
        {
            get { return _oOld; }
        }
        public NamedObject Parameter
        {
            get { return _object; }
        }
        #endregion
    }
}
