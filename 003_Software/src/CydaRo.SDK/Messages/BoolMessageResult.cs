/*
 * Wraps one bool result, fixed at construction, as a message result.
 */
namespace CydaRo.SDK.Messages
{
	public class BoolMessageResult : MessageResult
	{
		public BoolMessageResult (bool bResult)
		{
			m_bResult = bResult;
		}

		private bool m_bResult;
		public bool Result
		{
			get { return m_bResult; }
		}
	}
}
