using System;
using CydaRo.SDK;

namespace A
{
	/// <summary>
	/// Error codes carried by a <see cref="CollectionException"/>.
	/// </summary>
	public enum CollectionExceptionCode
	{
		InvalidIndex_Value,
		NoCurrentItem,
	}

	/// <summary>
	/// Raised by a virtual collection moved to an item it does not hold.
	/// </summary>
	public sealed class CollectionException : PSException
	{
		private readonly CollectionExceptionCode m_code;

		public CollectionException(CollectionExceptionCode code)
		{
			m_code = code;
		}

		public CollectionExceptionCode Code
		{
			get { return m_code; }
		}

		public override string Message
		{
			get
			{
				switch (m_code)
				{
					case CollectionExceptionCode.InvalidIndex_Value:
						return "The index is outside the collection.";
					case CollectionExceptionCode.NoCurrentItem:
						return "The collection has no current item.";
					default:
						return base.Message;
				}
			}
		}
	}
}
