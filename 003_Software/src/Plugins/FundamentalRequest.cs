/*
 * Provider request for fundamentals data that keeps its target as the base request's provider
 * child, along with a request type. Process hands the request to that Fundamentals object and
 * marks it processed when ProcessRequest succeeds. Any failure, including an earlier abort or a
 * missing target, is passed to AbortRequest, which also resets the request type to None.
 */
namespace CydaRo.SDK.Plugins
{
    using System;
    using System.Threading;
    using System.Xml.Serialization;

    public class FundamentalRequest : ProviderRequest
    {
        private FundamentalRequestType m_requestType;

        public FundamentalRequest(ProviderRequestManager parent) : base(parent)
        {
        }

        protected override bool CanRetry()
        {
            bool flag = base.CanRetry();
            return flag;
        }

        public override void AbortRequest(Exception exception)
        {
            Fundamentals fundamentals = this.Fundamentals;
            base.AbortRequest(exception);
            this.m_requestType = FundamentalRequestType.None;
        }

        public override bool Process()
        {
            // A request that is already processed returns true at once without touching the
            // target.
            bool current = this.Processed;
            if (!current)
            {
                Fundamentals fundamentals = this.Fundamentals;
                try
                {
                    if (base.Aborted)
                    {
                        throw new PSSDKException(PSSDKExceptionCode.Aborted);
                    }
                    if (fundamentals == null)
                    {
                        throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
                    }
                    Fundamentals fundamentals2;
                    Monitor.Enter(fundamentals2 = fundamentals);
                    try
                    {
                        // The target's previous exception is cleared under its monitor before the
                        // new attempt.
                        fundamentals.Exception = null;
                    }
                    finally
                    {
                        Monitor.Exit(fundamentals2);
                    }
                    // A false result leaves the request unprocessed, so Process returns false and
                    // can be called again.
                    if (fundamentals.ProcessRequest(this))
                    {
                        base.Processed = true;
                        current = true;
                    }
                }
                catch (Exception exception)
                {
                    // The error is not rethrown, and Process then returns false.
                    this.AbortRequest(exception);
                }
            }
            return current;
        }

        public Fundamentals Fundamentals
        {
            get
            {
                // Null when the provider child is not a Fundamentals.
                return (base.ProviderChild as Fundamentals);
            }
            set
            {
                base.ProviderChild = value;
            }
        }

        public FundamentalRequestType RequestType
        {
            get
            {
                return this.m_requestType;
            }
            set
            {
                this.m_requestType = value;
            }
        }
    }
}
