using System;
using System.Windows.Forms;
using CydaRo.SDK;
using A;

namespace CydaRo.Client
{
	public class UpdateBatcher
	{
		public const int DefaultFlushThreshold = 15;

		public const int DefaultCapacity = 20;

		private int resetTick = Environment.TickCount & 2147483647;

		private bool flushing;

		private bool pendingUpdate;

		private bool refreshAll;

		private object lastItem;

		private NamedLock syncLock;

		private int flushThreshold;

		private int capacity;

		private int count;

		private object[] items;

		private IUpdateBatcherTarget target;

		public UpdateBatcher(IUpdateBatcherTarget target, int capacity, int flushThreshold)
		{
			this.capacity = capacity;
			this.flushThreshold = flushThreshold;
			this.target = target;
			syncLock = new NamedLock(target.JB);
			items = new object[this.capacity];
		}

		public UpdateBatcher(IUpdateBatcherTarget target) : this(target, 20, 15)
		{
		}

		public void Add(object item)
		{
			bool flag = false;
			Control control = null;
			try
			{
				syncLock.EnterLock();
				if (target == null)
				{
					return;
				}
				if (item == null)
				{
					refreshAll = true;
				}
				else
				{
					if (lastItem != null && lastItem == item)
					{
						return;
					}
					int num = Array.IndexOf<object>(items, item);
					if (num >= 0 && num < count)
					{
						return;
					}
					if (count < capacity)
					{
						object[] array = items;
						int num2;
						count = (num2 = count) + 1;
						array[num2] = item;
						lastItem = item;
						if (count < flushThreshold)
						{
							return;
						}
					}
					else
					{
						refreshAll = true;
					}
				}
				control = (target as Control);
				if (control != null && control.InvokeRequired)
				{
					flag = !flushing;
					flushing = true;
				}
				else
				{
					this.Flush();
				}
			}
			finally
			{
				syncLock.ExitLock();
			}
			if (flag)
			{
				control.BeginInvoke(new InvokeGetCallback<bool>(this.Flush));
			}
		}

		public void Reset()
		{
			try
			{
				syncLock.EnterLock();
				for (int i = 0; i < count; i++)
				{
					items[i] = null;
				}
				pendingUpdate = false;
				refreshAll = false;
				lastItem = null;
				count = 0;
				this.resetTick = (Environment.TickCount & 2147483647);
			}
			finally
			{
				syncLock.ExitLock();
			}
		}

		public void Invalidate(object item)
		{
			try
			{
				syncLock.EnterLock();
				if (target == null)
				{
					return;
				}
				if (item == null)
				{
					refreshAll = true;
				}
				else
				{
					pendingUpdate = true;
				}
			}
			finally
			{
				syncLock.ExitLock();
			}
		}

		public bool Flush()
		{
			bool flag = false;
			try
			{
				syncLock.EnterLock();
				flushing = true;
				if (count > 0 || pendingUpdate || refreshAll)
				{
					if (target != null)
					{
						try
						{
							target.PD();
							if (refreshAll)
							{
								if (target.SD())
								{
									flag = true;
								}
							}
							else
							{
								for (int i = 0; i < count; i++)
								{
									if (target.RD(items[i]))
									{
										flag = true;
									}
								}
							}
						}
						catch
						{
						}
						finally
						{
							target.QD();
						}
						this.Reset();
					}
				}
				flushing = false;
			}
			finally
			{
				syncLock.ExitLock();
			}
			return flag;
		}
	}
}
