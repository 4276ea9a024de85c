/*
 * A provider request that hands itself to a Quotes object for processing and records a request
 * type. Process does the work only if the request is not yet processed. It clears the quotes'
 * stored exception under the quotes' lock, then marks the request processed when ProcessRequest
 * returns true. An aborted request, a missing Quotes object or any thrown exception goes to
 * AbortRequest, which also resets the request type to None.
 */
using System;
using System.Xml.Serialization;

using CydaRo.SDK.Links;
using CydaRo.SDK.Resources;

namespace CydaRo.SDK.Plugins
{
    public class QuoteRequest : ProviderRequest
    {
        QuoteRequestType m_requestType = QuoteRequestType.None;


        public QuoteRequest(ProviderRequestManager parent) : base(parent)
        {
        }

        public Quotes Quotes
        {
            // Quotes is stored as the base class's provider child. A child of another type reads
            // back as null.
            get { return ProviderChild as Quotes; }
            set { ProviderChild = value; }
        }

        public QuoteRequestType RequestType
        {
            get { return m_requestType; }
            set { m_requestType = value; }
        }

        #region Provider.Request Members

        protected override bool IsValid()
        {
            bool bValid = base.IsValid();
            return bValid;
        }

        //-------------------------------------------------------------------
        public override void AbortRequest(Exception exception)
        {
            base.AbortRequest(exception);
            m_requestType = QuoteRequestType.None;
        }

        public override bool Process()
        {
            // A request already processed returns true without running again.
            bool bProcessed = Processed;

            if (!bProcessed)
            {
                Quotes quotes = Quotes;

                try
                {
                    if(Aborted)
                        throw new PSSDKException(PSSDKExceptionCode.Aborted);
                    if(quotes == null)
                        throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
                    
                    quotes.EnterLock();
                    quotes.Exception = null;
                    quotes.ExitLock();


                    // A false result leaves Processed unset, so a later Process call tries again.
                    if (quotes.ProcessRequest(this))
                    {
                        Processed = true;
                        bProcessed = true;
                    }
                }
                catch (Exception e)
                {
                    AbortRequest(e);
                }
            }

            return bProcessed;
        }
        #endregion
    }
}
