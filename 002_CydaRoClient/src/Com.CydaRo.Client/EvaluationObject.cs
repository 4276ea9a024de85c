using System;
using System.ComponentModel;
using CydaRo.SDK;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Analytics;
using System.Runtime.Serialization;

namespace CydaRo.Client.Objects
{
    /// <summary>
    /// Base for objects that produce a result series through Evaluate. It owns an optional input
    /// manager and releases that manager when the object is disposed or cleared.
    /// </summary>
    [Serializable]
    public abstract class EvaluationObject : NamedObject, IEvaluationObject, IInputManagerParent
    {
        private InputManager m_inputManager;

        public abstract bool Evaluate(Evaluation evaluation);

        #region Construction
        public EvaluationObject()
        {
        }
        #endregion

        #region Overrides
        public virtual void GetUsage(Usage usage)
        {
            if (m_inputManager != null)
            {
                // The inputs' usage is collected into a separate Usage built from the caller's,
                // and that Usage is then added to the caller's.
                Usage usageManager = new Usage(usage);

                m_inputManager.GetUsage(usageManager);

                usage.Add(usageManager);
            }
        }
        #endregion

        #region ISeriesType Implementation
        public virtual Type SeriesType
        {
            get { return null; }
        }
        #endregion

        #region Serialization
        [DefaultValue(null)]
        public IInputManager InputManager
        {
            get
            {
                // An input manager with no objects is reported as null, so with DefaultValue(null)
                // serialization treats it the same as having no manager.
                if (m_inputManager != null && m_inputManager.ObjectCount > 0)
                    return m_inputManager;

                return null;
            }
            set
            {
                // A value that is not an InputManager is stored as null. A value that is kept is
                // reparented to this object.
                m_inputManager = value as InputManager;

                if (m_inputManager != null)
                    m_inputManager.Parent = this;
            }
        }

        protected override void _OnDeserialized(StreamingContext streamingContext)
        {
            base._OnDeserialized(streamingContext);

            // A deserialized manager must point back to this object. One whose Parent is some
            // other object is rejected as invalid.
            if (m_inputManager != null && m_inputManager.Parent != this)
                throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
        }
        #endregion

        #region Implementation
        protected override bool PerformDisposeOperation()
        {
            bool bResult = base.PerformDisposeOperation();

            // Inputs are released only when the base dispose reports that it did its work.
            if (bResult == true)
                ShutdownObject();

            return bResult;
        }
        private void ShutdownObject()
        {
            if (m_inputManager != null)
            {
                m_inputManager.Dispose();
                m_inputManager = null;
            }
        }
        public InputManager GetInputManager(bool bCreate)
        {
            // With bCreate false this returns null when no manager exists yet.
            if (m_inputManager == null)
                if (bCreate == true)
                    m_inputManager = new InputManager(this);

            return m_inputManager;
        }
        public override Boolean IsObjectUsed(Object o, Boolean bActiveOnly)
        {
            if (m_inputManager != null && m_inputManager.IsInputUsed(o, bActiveOnly) == true)
                return true;

            return false;
        }
        public override void Clear()
        {
            base.Clear();
            ShutdownObject();
        }
        public override void Copy(Object o, Boolean bSet, Boolean bTotal)
        {
            EvaluationObject lObject = o as EvaluationObject;

            base.Copy(o, bSet, bTotal);

            // Inputs are cloned only on a total copy. Otherwise this object keeps its own manager
            // unchanged.
            if (bTotal == true)
            {
                if (lObject.m_inputManager != null)
                    this.InputManager = lObject.m_inputManager.Clone(bSet, true) as IInputManager;
                else
                    this.InputManager = null;
            }
        }
        #endregion
    }
}
