/*
 * Abstract base for plugins that evaluate data and report their resource usage. Subclasses
 * implement Evaluate and GetUsage, and the produced series type is DoubleSeries unless overridden.
 */
using System;

using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Controls;

using A;

namespace CydaRo.SDK.Plugins
{
    [Serializable]
    public abstract class EvaluationPlugin : Plugin, IEvaluator
    {
        #region Constructors

        public EvaluationPlugin()
        {
        }

        #endregion

        #region Abstract Functions

        public abstract bool Evaluate(Evaluation evaluation);
        public abstract void GetUsage(Usage usage);

        #endregion

        #region Properties

        public virtual Type SeriesType
        {
            get { return typeof(DoubleSeries); }
        }

        #endregion
     }
}
