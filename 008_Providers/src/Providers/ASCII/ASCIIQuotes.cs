namespace A {
    using CydaRo.SDK.Plugins;
    using GALNENIA.Providers.ASCII;

    public class ASCIIQuotes : Quotes {
        public ASCIIQuotes() {
        }
        public override string LockName {
            get {
                return YY.A(1394);
            }
        }
        protected override bool PerformDisposeOperation() {
            bool result = base.PerformDisposeOperation();
            return result;
        }
        public override bool ProcessRequest(QuoteRequest request) {
            QuoteRequestType requestType = request.RequestType;
            return requestType != (QuoteRequestType)1 || true;
        }
    }
}
