using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using CydaRo.SDK;
using CydaRo.SDK.Analytics;
using CydaRo.SDK.Messages;
using CydaRo.SDK.Objects;
using CydaRo.SDK.Plugins;

namespace CydaRo.Client.Objects
{
	/// <summary>
	/// A library object that screens symbols: its score on each bar is the mean score of its enabled items.
	/// </summary>
	[Serializable]
	public sealed class ScreenObject : EvaluationObject, IObjectParent<IScreenItem>
	{
		private PSList<IScreenItem> m_items;

		public ScreenObject()
		{
		}

		#region Evaluation

		public override bool Evaluate(Evaluation evaluation)
		{
			int nInputLength = evaluation.SeriesLength;
			DoubleSeries screenResult = evaluation.Results as DoubleSeries;
			if (!DoubleSeries.CheckLength(ref screenResult, nInputLength))
			{
				return false;
			}

			int nResultLength = nInputLength;
			int nItems = 0;
			double dItem;
			DoubleSeries itemResult = null;
			double[] sums = new double[nInputLength];
			try
			{
				foreach (IScreenItem item in m_items)
				{
					if (!item.Enabled)
					{
						continue;
					}
					int nItemLength = nInputLength;
					if (!DoubleSeries.Fill(ref itemResult, evaluation, ref nItemLength, item, 0))
					{
						nResultLength = 0;
						break;
					}
					nResultLength = Math.Min(nResultLength, nItemLength);
					for (int n = 0; n < nItemLength; n++)
					{
						if (itemResult.GetAsDouble(out dItem, n))
						{
							sums[n] += dItem;
						}
						else
						{
							sums[n] = double.NaN;
						}
					}
					nItems++;
				}

				for (int n = 0; n < nResultLength; n++)
				{
					double dResult = (nItems > 0) ? sums[n] / nItems : ScreenItemPlugin.DefaultScreen;
					if (dResult > ScreenItemPlugin.MaxScreen)
					{
						dResult = ScreenItemPlugin.MaxScreen;
					}
					else if (dResult < ScreenItemPlugin.MinScreen)
					{
						dResult = ScreenItemPlugin.MinScreen;
					}
					screenResult[n] = dResult;
				}
				for (int n = nResultLength; n < nInputLength; n++)
				{
					screenResult[n] = double.NaN;
				}
			}
			finally
			{
				if (itemResult != null)
				{
					itemResult.Dispose();
				}
				screenResult.Filled = nResultLength;
			}
			return nResultLength > 0;
		}

		public override void GetUsage(Usage usage)
		{
			Usage usageItem = new Usage(usage);
			foreach (IScreenItem item in m_items)
			{
				item.GetUsage(usageItem);
				usage.Add(usageItem);
				usageItem.Clear();
			}
			usage.SelfResults = 1;
			usage.AddTotalResults(1);
			base.GetUsage(usage);
		}

		public override Type SeriesType
		{
			get { return typeof(DoubleSeries); }
		}

		#endregion

		#region IObjectParent<IScreenItem> Members

		public IScreenItem CreateObject(IScreenItem nextObject)
		{
			ScreenItem item = new ScreenItem(this);
			InsertObject(item, nextObject);
			OnAddObject(item);
			return item;
		}

		public void ForEachObject(Action<IScreenItem> action)
		{
			m_items.ForEach(action);
		}

		public IScreenItem GetObject(int nObject)
		{
			return m_items[nObject];
		}

		public int GetObjectIndex(IScreenItem o)
		{
			return m_items.IndexOf(o);
		}

		public void InsertObject(IScreenItem o, IScreenItem nextObject)
		{
			ScreenItem item = o as ScreenItem;
			m_items.Insert(o, nextObject);
			item.Parent = this;
		}

		public void MoveObject(IScreenItem o, IScreenItem oNext)
		{
			RemoveObject(o);
			InsertObject(o, oNext);
		}

		public int ObjectCount
		{
			get { return m_items.Count; }
		}

		public void RemoveObject(IScreenItem o)
		{
			ScreenItem item = o as ScreenItem;
			m_items.Remove(o);
			item.Parent = null;
		}

		public void ReplaceObject(IScreenItem oNew, IScreenItem oOld)
		{
			InsertObject(oNew, oOld);
			RemoveObject(oOld);
		}

		public void SetObjectEnabled(IScreenItem o, bool bEnabled)
		{
			o.Enabled = bEnabled;
		}

		#endregion

		#region NamedObject Members

		public override MessageResult OnMessage(MessageCode code, MessageArgs m)
		{
			MessageResult result;
			foreach (IScreenItem item in m_items)
			{
				if ((result = item.OnMessage(code, m)) != null)
				{
					return result;
				}
			}
			return base.OnMessage(code, m);
		}

		protected override void _OnDeserialized(StreamingContext context)
		{
			base._OnDeserialized(context);
			if (m_items == null)
			{
				throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
			}
		}

		public override void Clear()
		{
			if (m_items == null)
			{
				Items = new PSList<IScreenItem>();
			}
			base.Clear();
			m_items.SetCapacity(0);
			InsertObject(new ScreenItem(this), null);
		}

		public override void Copy(object o, bool bSet, bool bTotal)
		{
			ScreenObject screen = o as ScreenObject;
			base.Copy(o, bSet, bTotal);
			if (bTotal)
			{
				Items = screen.m_items.Clone(bSet, true);
			}
		}

		public override bool IsObjectUsed(object o, bool bActiveOnly)
		{
			if (m_items != null)
			{
				for (int n = 0, count = m_items.Count; n < count; n++)
				{
					ScreenItem item = m_items[n] as ScreenItem;
					if (item.Enabled && item.IsObjectUsed(o, bActiveOnly))
					{
						return true;
					}
				}
			}
			return base.IsObjectUsed(o, bActiveOnly);
		}

		public override string DefaultName
		{
			get { return global::A.IH.sScreen; }
		}

		public override ObjectType ObjectType
		{
			get { return ObjectType.Screen; }
		}

		public override string ObjectTypeName
		{
			get { return global::A.IH.sScreen; }
		}

		#endregion

		[XmlArray("Items"), XmlArrayItem("Item")]
		public PSList<IScreenItem> Items
		{
			get { return m_items; }
			set
			{
				if (value == null)
				{
					throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
				}
				for (int n = 0, count = value.Count; n < count; n++)
				{
					ScreenItem item = value[n] as ScreenItem;
					if (item == null)
					{
						throw new PSSDKException(PSSDKExceptionCode.InvalidObject);
					}
					item.Parent = this;
				}
				m_items = value;
			}
		}
	}
}
