/*
 * Presents a quote object that keeps its own daily open, high, low, close, volume, prior close,
 * open interest and an optional last tick. Every lock, request and identity member is passed to a
 * wrapped IQuotes, cast to ILockObject or IProviderChild. The wrapped object comes in through the
 * Quotes setter and must be assigned before any forwarded member, or the LastTick fallback, is
 * read. Reset clears both the local values and the wrapped reference, so after a Reset the wrapped
 * object has to be set again.
 */
namespace CydaRo.Client
{
    using CydaRo.SDK;
    using CydaRo.SDK.Plugins;
    using System;

    internal class AtomQuotes : IQuotes, IProviderChild, ILockObject
    {
        /// <summary>
        /// Daily values start as NaN, so a reader can tell an unset value from a real price of
        /// zero. The setters store whatever they are given, without checks.
        /// </summary>
        private double dailyClose;
        private double dailyHigh;
        private double dailyLow;
        private double dailyOpen;
        private double dailyVolume;
        private double priorDailyClose;
        /// <summary>
        /// Local override for LastTick; while it is null, the getter falls back to the wrapped
        /// object's tick.
        /// </summary>
        private ITick lastTick;
        private int openInterest;
        /// <summary>
        /// Wrapped quote object that receives all forwarded calls; the casts in those members also
        /// require it to implement ILockObject and IProviderChild.
        /// </summary>
        private IQuotes inner_quotes;

        public AtomQuotes()
        {
            // Running Reset here gives a new instance NaN daily values, zero open interest and no
            // wrapped object.
            this.Reset();
        }

        public void Reset()
        {
            this.dailyClose = double.NaN;
            dailyHigh = double.NaN;
            dailyLow = double.NaN;
            dailyOpen = double.NaN;
            dailyVolume = double.NaN;
            priorDailyClose = double.NaN;
            // Dropping the local tick makes LastTick read through to the wrapped object again,
            // once one is set.
            lastTick = null;
            openInterest = 0;
            inner_quotes = null;
        }

        /// <summary>
        /// Lock members pass straight through, so entering this object's lock enters the wrapped
        /// object's lock.
        /// </summary>
        public bool AllowLockTrace
        {
            get
            {
                return ((ILockObject)inner_quotes).AllowLockTrace;
            }
        }

        public void EnterLock()
        {
            ((ILockObject)inner_quotes).EnterLock();
        }

        public void ExitLock()
        {
            ((ILockObject)inner_quotes).ExitLock();
        }

        public string LockName
        {
            get
            {
                return ((ILockObject)inner_quotes).LockName;
            }
        }

        /// <summary>
        /// Request state and identity (provider, symbol, ticker, last-use time) are read from and
        /// written to the wrapped object, not kept here.
        /// </summary>
        public void AbortRequest()
        {
            ((IProviderChild)inner_quotes).AbortRequest();
        }

        public Exception Exception
        {
            get
            {
                return ((IProviderChild)inner_quotes).Exception;
            }
        }

        public bool Historical
        {
            get
            {
                return ((IProviderChild)inner_quotes).Historical;
            }
        }

        public bool IsRequestPending
        {
            get
            {
                return ((IProviderChild)inner_quotes).IsRequestPending;
            }
        }

        public DateTime LastUsedTime
        {
            get
            {
                return ((IProviderChild)inner_quotes).LastUsedTime;
            }
            // Writing the time updates the wrapped object, so this object and the wrapped one
            // report the same last-use time.
            set
            {
                ((IProviderChild)inner_quotes).LastUsedTime = value;
            }
        }

        public IProviderPlugin Provider
        {
            get
            {
                return ((IProviderChild)inner_quotes).Provider;
            }
        }

        public ISymbol Symbol
        {
            get
            {
                return ((IProviderChild)inner_quotes).Symbol;
            }
        }

        public string Ticker
        {
            get
            {
                return ((IProviderChild)inner_quotes).Ticker;
            }
        }

        /// <summary>
        /// Besides Reset clearing it, this setter is the only place the wrapped object is assigned.
        /// </summary>
        public IQuotes Quotes
        {
            get
            {
                return inner_quotes;
            }
            set
            {
                inner_quotes = value;
            }
        }

        public double DailyClose
        {
            get
            {
                return this.dailyClose;
            }
            set
            {
                this.dailyClose = value;
            }
        }

        public double DailyHigh
        {
            get
            {
                return this.dailyHigh;
            }
            set
            {
                this.dailyHigh = value;
            }
        }

        public double DailyLow
        {
            get
            {
                return this.dailyLow;
            }
            set
            {
                this.dailyLow = value;
            }
        }

        public double DailyOpen
        {
            get
            {
                return this.dailyOpen;
            }
            set
            {
                this.dailyOpen = value;
            }
        }

        public double DailyVolume
        {
            get
            {
                return this.dailyVolume;
            }
            set
            {
                this.dailyVolume = value;
            }
        }

        public ITick LastTick
        {
            get
            {
                // A locally set tick wins: once LastTick is assigned, the wrapped object's ticks
                // are no longer seen here until Reset runs or null is assigned.
                if (this.lastTick != null)
                {
                    return this.lastTick;
                }
                return inner_quotes.LastTick;
            }
            set
            {
                this.lastTick = value;
            }
        }

        public int OpenInterest
        {
            get
            {
                return this.openInterest;
            }
            set
            {
                this.openInterest = value;
            }
        }

        public double PriorDailyClose
        {
            get
            {
                return this.priorDailyClose;
            }
            set
            {
                this.priorDailyClose = value;
            }
        }
    }
}
