using System;
using System.Runtime.Serialization;
using System.Text;

using CydaRo.SDK;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;

namespace CydaRo.Client.Objects
{
    /// <summary>
    /// The symbol set is changed only by assigning Tickers; the per-item edit methods throw
    /// NotSupported.
    /// </summary>
    [Serializable]
    public sealed class
    SymbolListObject : NamedObject, IObjectRefListParent, ISymbolListObject
    {
        //-====-====
        // Fields
        private bool                m_bSorted;
        private bool                m_bUpdateMarket;
        private ObjectRefList       m_objectRefList;
        private PSList<ISymbol>     m_symbols = new PSList<ISymbol>();

        //-====-====
        // Constants
        private static char[]       s_crTickerSplit = { ' ', '\t', '\r', '\n' };

        //-====-====
        // Statics
        private static readonly ObjectRefListItem[] s_oItems =
        {
            new ObjectRefListItem(ObjectType.Market, TypeStyles.Full, LinkResolution.None),
        };

        //-=x=-=x=-=x=-
        // Operators
        public SymbolListObject()
        {
            m_bUpdateMarket = true;
        }

        //-====-====-
        // Events
        public override MessageResult OnMessage(MessageCode code, MessageArgs m)
        {
            MessageResult result = null;

            switch (code)
            {
                case MessageCode.ObjectRenamed:
                {
                    ObjectRenamedMessageArgs vm = m as ObjectRenamedMessageArgs;
                    INamedObject n = vm.Object as INamedObject;
                    // The object-ref list keeps names of referenced objects, so renames of other
                    // objects are passed on; renaming this list itself is ignored.
                    if (n != null && n != this && m_objectRefList != null)
                    {
                        m_objectRefList.UpdateObjectName(n, vm.OldName);
                    }
                    break;
                }
            }
            return result;
        }
        
        //-====-====
        // Methods
        protected override void _OnDeserialized(StreamingContext context)
        {
            base._OnDeserialized(context);
            // A deserialized list must own its object-ref list; the ObjectRefList setter is what
            // sets that parent link.
            if (m_objectRefList == null || m_objectRefList.Parent != this)
            {
                throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
            }
        }

        public ISymbol CreateObject(ISymbol nextObject)
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }
        public void ForEachObject(Action<ISymbol> action)
        {
            // Symbols get their market object before any caller sees them.
            UpdatePtr();
            m_symbols.ForEach(action);
        }
        public ISymbol GetObject(int nObject)
        {
            // An out-of-range index gives null, so FindSymbol also returns null for an unknown
            // ticker (index -1).
            if (nObject >= 0 && nObject < ObjectCount)
            {
                UpdatePtr();
                return m_symbols[nObject];
            }
            return null;
        }
        public int GetObjectIndex(ISymbol o)
        {
            return m_symbols.IndexOf(o);
        }
        public void InsertObject(ISymbol o, ISymbol nextObject)
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }
        public void MoveObject(ISymbol o, ISymbol oNext)
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }
        public int ObjectCount
        {
            get
            {
                return m_symbols.Count;
            }
        }
        public void RemoveObject(ISymbol o)
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }
        public void ReplaceObject(ISymbol oNew, ISymbol oOld)
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }
        public void SetObjectEnabled(ISymbol o, bool bEnabled)
        {
            throw new PSSDKException(PSSDKExceptionCode.NotSupported);
        }

        //-====-====
        // Properties
        public ObjectRefListItem[] ListItems
        {
            get
            {
                return s_oItems;
            }
        }
        public ObjectRefList ObjectRefList
        {
            get
            {
                return m_objectRefList;
            }
            set
            {
                // Exactly one entry per s_oItems slot is required; slot 0 is the market that
                // GetMarket reads.
                if (value == null || value.Count != s_oItems.Length)
                    throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
                m_objectRefList = value;
                m_objectRefList.Parent = this;
                // The market may have changed, so symbols must be re-pointed on next access.
                m_bUpdateMarket = true;
            }
        }

        public override void Clear()
        {
            // The ref list must exist before the m_objectRefList.Clear() call below.
            if (m_objectRefList == null)
                ObjectRefList = new ObjectRefList(this);
            base.Clear();
            m_bSorted = false;
            // Assigning an empty string removes every symbol.
            Tickers = string.Empty;
            m_objectRefList.Clear();
            m_bUpdateMarket = true;
        }
        public override void Copy(object o, bool bSet, bool bTotal)
        {
            SymbolListObject slo = o as SymbolListObject;
            base.Copy(o, bSet, bTotal);
            if (bTotal)
            {
                // The ref list is cloned before Tickers is set, so new symbols pick up the copied
                // market on the next UpdatePtr.
                ObjectRefList = slo.m_objectRefList.Clone(bSet, true) as
                                ObjectRefList;
                Tickers = slo.Tickers;
            }
        }
        public ISymbol FindSymbol(string sSymbol)
        {
            return GetObject(SymbolIndex(sSymbol));
        }

        public PSList<ISymbol> Symbols
        {
            get
            {
                return m_symbols;
            }
        }
        public string Tickers
        {
            get
            {
                // Sorting is done lazily here, so the output is in sorted order and joined by
                // single spaces. Example: symbols B, A give "A B".
                if (!m_bSorted)
                {
                    m_symbols.Sort();
                    m_bSorted = true;
                }
                int n = m_symbols.Count;
                if (n > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    ISymbol o = m_symbols[0];
                    sb.Append(o.Ticker);
                    for (int i = 1; i < n; i++)
                    {
                        o = m_symbols[i];
                        sb.Append(PSString.Space);
                        sb.Append(o.Ticker);
                    }
                    return sb.ToString();
                }
                return string.Empty;
            }
            set
            {
                // The list is reordered during the merge, so SymbolIndex must do a full scan
                // instead of stopping early.
                m_bSorted = false;
                try
                {
                    // Each ticker is matched against the existing symbols. Matches are moved into
                    // the front part [0, m) and new tickers are inserted at m, so existing Symbol
                    // objects are kept.
                    string[] asSymbols = value.Split(s_crTickerSplit, StringSplitOptions.RemoveEmptyEntries);
                    int n, m = 0;
                    Symbol sym, symP;
                    foreach (string sSymbol in asSymbols)
                    {
                        n = SymbolIndex(sSymbol);
                        if (n < 0)
                        {
                            sym = new Symbol(this, sSymbol);
                            m_symbols.Insert(m, sym);
                            m++;
                        }
                        else
                        if (n >= m)
                        {
                            symP = m_symbols[m] as Symbol;
                            sym = m_symbols[n] as Symbol;
                            m_symbols[n] = symP;
                            m_symbols[m] = sym;
                            m++;
                        }
                    }
                    
                    // Remove excessive symbols
                    {
                        int nO;
                        // Whatever lies past m was not named in the input and is removed. Example:
                        // "A B C" set to "C D" gives C B A, then C D B A, trimmed to C D.
                        if (m < (nO = m_symbols.Count))
                            m_symbols.RemoveRange(m, nO - m);
                        m_symbols.TrimExcess();
                    }
                }
                catch
                {
                }
                m_symbols.Sort();
                m_bSorted = true;
                // New symbols have no market yet, so every symbol is re-pointed.
                m_bUpdateMarket = true;
                UpdatePtr();
            }
        }
        public IMarketObject DefaultMarket
        {
            get
            {
                return GetMarket(false);
            }
        }
        public IMarketObject GetMarket(bool bResolve)
        {
            // Slot 0 of the ref list is the market item declared in s_oItems.
            return m_objectRefList.GetObject(0, bResolve) as IMarketObject;
        }

        public override bool IsObjectUsed(object o, bool bActiveOnly)
        {
            if (m_objectRefList != null && m_objectRefList.IsObjectUsed(o, bActiveOnly))
            {
                return true;
            }
            return false;
        }
        public override string DefaultName
        {
            get
            {
                return global::A.IH.sSymbolList;
            }
        }
        public override ObjectType ObjectType
        {
            get
            {
                return ObjectType.SymbolList;
            }
        }
        public override string ObjectTypeName
        {
            get
            {
                return global::A.IH.sSymbolList;
            }
        }

        //-====-====
        // Internal methods
        public int SymbolIndex(string sTicker)
        {
            int n = m_symbols.Count;
            Symbol sym;
            for (int i = 0; i < n; i++)
            {
                sym = m_symbols[i] as Symbol;
                int nC = string.Compare(sTicker, sym.Ticker, false);
                // When the list is sorted, the first larger ticker ends the search; when it is not
                // sorted, the whole list is scanned.
                if (nC < 0)
                {
                    if (!m_bSorted)
                        continue;
                    break;
                }
                if (nC == 0)
                {
                    return i;
                }
            }
            return -1;
        }
        public static bool SymbolInvalid(string sTicker)
        {
            return sTicker.IndexOfAny(s_crTickerSplit) >= 0;
        }

        //-====-
        // Private
        private void UpdatePtr()
        {
            // Only update if necessary
            if (m_bUpdateMarket)
            {
                IMarketObject mo = GetMarket(true);
                if (mo != null)
                {
                    int n = m_symbols.Count;
                    Symbol sym;
                    for (int i = 0; i < n; i++)
                    {
                        sym = m_symbols[i] as Symbol;
                        sym.MarketObject = mo;
                    }
                    m_bUpdateMarket = false;
                }
            }
        }
    }
}
