/*
 * Empty EventArgs subclass: handlers get no data beyond the event itself.
 */
using System;



namespace CydaRo.SDK.Controls
{
    public class CellEventArgs: EventArgs
    {
        public CellEventArgs()
        {
        }
    }
}
