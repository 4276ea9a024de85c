/*
 * Abstract serializable evaluation plugin base whose subclasses must provide a Legend string.
 */
namespace CydaRo.SDK.Plugins
{
    using System;
    using System.Runtime.CompilerServices;

    [Serializable]
    public abstract class SeriesSourcePlugin : EvaluationPlugin
    {
        public SeriesSourcePlugin()
        {
        }

        public abstract string Legend { get; }
    }
}
