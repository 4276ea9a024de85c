using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Messages;
using System.Runtime.Serialization;
using CydaRo.Com.CydaroUI;

namespace CydaRo.Client.Objects
{
    /// <summary>
    /// Combines its enabled signal items into one double series. Each bar is the average of the
    /// item values that are present, limited to -100..100.
    /// </summary>
    [Serializable]
    public sealed class SignalObject : EvaluationObject, ISignalObject, IObjectParent<ISignalItem>
    {
        private PSList<ISignalItem> m_items;

        #region Construction
        public SignalObject()
        {
        }
        #endregion

        #region Evaluation
        /// <summary>
        /// Returns true only when at least one bar was produced. Example: items at 150 and 90 give
        /// 240 / 2 = 120, which is limited to 100. A bar with no contributing item becomes 0.
        /// </summary>
        public override bool Evaluate(Evaluation evaluation)
        {
            const double c_dMax100 = 100d;
            const double c_dMin100 = -100d;
            int nInputLength = evaluation.SeriesLength;
            DoubleSeries signalResult = evaluation.Results as DoubleSeries;
            int nResultLength = 0;
            int nItemCount = m_items.Count;
            int nItemResultLength = nInputLength;
            double dItemResult;
            double dResult;
            double dNResult;

            // Returns before any scratch series is allocated if the result series cannot be sized.
            if (DoubleSeries.CheckLength(ref signalResult, nInputLength) == false)
                return false;

            int nFill = 0;
            DoubleSeries itemResult = null;
            // nItemResult holds, for each bar, how many items were added into it, stored as a
            // double.
            DoubleSeries nItemResult = null;

            try
            {
                // Create memory space only after we know evaluation won't return
                DoubleSeries.CheckLength(ref nItemResult, nInputLength);

                // Clear The results
                for (nFill = 0; nFill < nInputLength; ++nFill)
                {
                    signalResult[nFill] = 0.0;
                    nItemResult[nFill] = 0.0;
                }
                signalResult.Filled = nInputLength;
                nItemResult.Filled = nInputLength;

                // For each item...
                foreach (ISignalItem lItem in m_items)
                    // If the item is not turned off...
                    if (lItem.Enabled == true)
                    {
                        // Evaluate the item and combine it with the other item results.
                        if (DoubleSeries.Fill(ref itemResult, evaluation, ref nItemResultLength, lItem, 0) == false)
                            break;

                        // Fill takes nItemResultLength by ref and may change it. This loop and the
                        // averaging loop use whatever value it last left. When Fill fails, the
                        // remaining items are skipped, but the bars summed so far are still
                        // averaged.
                        for (nFill = 0; nFill < nItemResultLength; ++nFill)
                        {
                            if (signalResult.GetAsDouble(out dNResult, nFill) == true)
                            {
                                // An item value that cannot be read makes the whole bar NaN rather
                                // than being skipped.
                                if (itemResult.GetAsDouble(out dItemResult, nFill) == true)
                                {
                                    // double.MinValue from an item means it has no value at this
                                    // bar. It is neither added nor counted.
                                    if (dItemResult != double.MinValue)
                                    {
                                        signalResult[nFill] = dNResult + dItemResult;
                                        ++(nItemResult[nFill]);
                                    }
                                }
                                else
                                    signalResult[nFill] = double.NaN;
                            }
                        }
                    }

                // Now normalize each value by dividing by the number of items summed...
                for (nResultLength = 0; nResultLength < nItemResultLength; ++nResultLength)
                    if (signalResult.GetAsDouble(out dResult, nResultLength) == true)
                    {
                        double dItemCount = nItemResult[nResultLength];

                        // Only bars with at least one contributing item are averaged and limited.
                        if (dItemCount > 0)
                        {
                            dResult /= dItemCount;

                            if (dResult > c_dMax100)
                                dResult = c_dMax100;
                            else if (dResult < c_dMin100)
                                dResult = c_dMin100;
                        }
                        else
                            dResult = 0;

                        signalResult[nResultLength] = dResult;
                    }

                // Set the memory that wasn't filled to NaN
                for (nFill = nResultLength; nFill < nInputLength; ++nFill)
                    signalResult[nFill] = double.NaN;
            }
            catch
            {
            }
            finally
            {
                if (itemResult != null)
                    itemResult.Dispose();

                if (nItemResult != null)
                    nItemResult.Dispose();

                // Filled is set in finally, so it matches the number of bars averaged even when an
                // exception ends the work early.
                signalResult.Filled = nResultLength;
            }

            return (nResultLength > 0);
        }
        public override void GetUsage(Usage usage)
        {
            // One Usage is reused for every item: it is filled, added to the caller's, then
            // cleared before the next item.
            Usage usageManager = new Usage(usage);

            foreach (ISignalItem item in m_items)
            {
                item.GetUsage(usageManager);

                usage.Add(usageManager);

                usageManager.Clear();
            }

            // Counts the single result series this object produces itself.
            usage.SelfResults = 1;
            usage.AddTotalResults(1);

            base.GetUsage(usage);
        }
        public override Type SeriesType
        {
            get { return typeof(DoubleSeries); }
        }
        #endregion

        #region Message handling
        public override MessageResult OnMessage(MessageCode code, MessageArgs m)
        {
            MessageResult mr = null;

            // The first item that returns a non-null result handles the message. The base sees the
            // message only if no item handles it.
            foreach (ISignalItem osi in m_items)
            {
                if ((mr = osi.OnMessage(code, m)) != null)
                    return mr;
            }

            return base.OnMessage(code, m);
        }
        #endregion

        #region Serialization
        protected override void _OnDeserialized(StreamingContext streamingContext)
        {
            base._OnDeserialized(streamingContext);

            // A deserialized signal must have an Items list.
            if (m_items == null)
                throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
        }
        #endregion

        #region IObjectParent<ISignalItem>
        public ISignalItem CreateObject(ISignalItem nextObject)
        {
            // The new item is inserted before nextObject, parented to this signal, and then
            // announced through OnAddObject.
            SignalItem lObject = new SignalItem(this);

            InsertObject(lObject, nextObject);

            ((NamedObject)this).OnAddObject(lObject);

            return lObject;
        }
        public void ForEachObject(Action<ISignalItem> action)
        {
            m_items.ForEach(action);
        }
        public ISignalItem GetObject(int nObject)
        {
            return m_items[nObject];
        }
        public int GetObjectIndex(ISignalItem o)
        {
            return m_items.IndexOf(o);
        }
        /// <summary>
        /// o must be a SignalItem. Its Parent is set after it joins the list.
        /// </summary>
        public void InsertObject(ISignalItem o, ISignalItem nextObject)
        {
            SignalItem signalItem = o as SignalItem;

            m_items.Insert(o, nextObject);
            signalItem.Parent = this;
        }
        public void MoveObject(ISignalItem o, ISignalItem oNext)
        {
            // A move is a remove followed by an insert, so the item's Parent is null in between.
            RemoveObject(o);
            InsertObject(o, oNext);
        }
        public int  ObjectCount
        {
	        get { return m_items.Count; }
  	    }
        public void RemoveObject(ISignalItem o)
        {
            SignalItem signalItem = o as SignalItem;

            m_items.Remove(o);
            signalItem.Parent = null;
        }
        public void ReplaceObject(ISignalItem oNew, ISignalItem oOld)
        {
            // The new item goes in before the old one, and the old one is then removed, so the new
            // item takes the old position.
            InsertObject(oNew, oOld);
            RemoveObject(oOld);
        }
        public void SetObjectEnabled(ISignalItem o, bool bEnabled)
        {
            o.Enabled = bEnabled;
        }
        #endregion

        #region Overrides
        public override void Clear()
        {
            // The Items setter is used here instead of the field so the new list passes through
            // the setter's checks.
            if (m_items == null)
                Items = new PSList<ISignalItem>();

            base.Clear();

            m_items.SetCapacity(0);

            // Clear ends by inserting one fresh default item.
            InsertObject(new SignalItem(this), null);
        }
        public override void Copy(Object o, bool bSet, bool bTotal)
        {
            SignalObject jObject = o as SignalObject;

            base.Copy(o, bSet, bTotal);

            // A total copy replaces the item list with a clone. The Items setter reparents each
            // cloned item to this signal.
            if (bTotal == true)
                // Copy all items
                Items = jObject.m_items.Clone(bSet, true);
        }
        public override bool IsObjectUsed(Object o, Boolean bActiveOnly)
        {
            if (m_items != null)
            {
                int nCount = m_items.Count;

                for (int n = 0; n < nCount; ++n)
                {
                    SignalItem item = m_items[n] as SignalItem;

                    // Disabled items never count as using o.
                    if (item.Enabled == true && item.IsObjectUsed(o, bActiveOnly))
                        return true;
                }
            }

            return base.IsObjectUsed(o, bActiveOnly);
        }
        public override string DefaultName
        {
            get { return global::A.IH.sSignal; }
        }
        public override long InstanceStyle
        {
            get
            {
                return 2;
            }
        }
        [XmlArray("Items"), XmlArrayItem("Item")]
        public PSList<ISignalItem> Items
        {
            get { return m_items; }
            set 
            {
                // A null list, or any entry that is not a SignalItem, is rejected. Entries checked
                // before a bad one have already been reparented, but m_items itself stays
                // unchanged.
                if (value == null)
                    throw new PSSDKException(PSSDKExceptionCode.InvalidObject);

                int nCount = value.Count;

                for (int n = 0; n < nCount; ++n)
                {
                    SignalItem item = value[n] as SignalItem;

                    if (item == null)
                        throw new PSSDKException(PSSDKExceptionCode.InvalidObject);

                    item.Parent = this;
                }

                m_items = value;
            }
        }
        public override ObjectType ObjectType
        {
            get { return CydaRo.SDK.Objects.ObjectType.Signal; }
        }
        public override string ObjectTypeName
        {
            get { return global::A.IH.sSignal; }
        }
        #endregion
    }
}
