namespace A {
    using System;
    using System.Threading;
    using CydaRo.SDK;
    using CydaRo.SDK.MessageLog;
    using CydaRo.SDK.Plugins;
    using GALNENIA.Providers.ASCII;

    /// <summary>
    /// The ASCII provider's request manager: its thread reads the bars from the files.
    /// </summary>
    internal class ASCIIRequestManager : ProviderRequestManager {
        private EventWaitHandle[] waitHandles = new EventWaitHandle[2];
        public ASCIIRequestManager() {
            base.Initialized = true;
            base.FillRequestEvents(ref waitHandles);
            Start();
        }
        public static void OH(Exception exception) {
            PSSDK.AddMessage(exception.Message, PluginNames.ASCIIProvider, MessageStyle.Error | MessageStyle.DataSource);
        }
        public override ConnectionStatus ConnectionStatus {
            get {
                return ConnectionStatus.Connected;
            }
        }
        protected override EventWaitHandle[] ProviderRequestEvents {
            get {
                return waitHandles;
            }
        }
        protected override string ThreadName {
            get {
                return YY.A(700);
            }
        }
        protected override bool IsConnecting(ConnectionInfo connectionInfo) {
            return true;
        }
        protected override bool IsDisconnecting(ConnectionInfo connectionInfo) {
            return true;
        }
        protected override CydaRo.SDK.Plugins.Bars CreateBars(bool fHistory) {
            return new GALNENIA.Providers.ASCII.Bars(fHistory);
        }
        protected override Quotes CreateQuotes() {
            return new ASCIIQuotes();
        }
    }
}
