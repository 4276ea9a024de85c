using System;

using CydaRo.SDK.Diagnostics;

namespace CydaRo.SDK
{
	/// <summary>
	/// Base exception
	/// </summary>
	public abstract class PSException : Exception, IException
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public PSException()
			: base(string.Empty)
		{
			n_sCallingMethod = TraceHelper.GetCallingMethod(3);
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="sParam">param one</param>
		public PSException(string sParam)
			: base(string.Empty)
		{
			n_sCallingMethod = TraceHelper.GetCallingMethod(3);
			n_sParam = sParam;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="sParam">param one</param>
		/// <param name="sParam2">param two</param>
		public PSException(string sParam, string sParam2)
			: base(string.Empty)
		{
			n_sCallingMethod = TraceHelper.GetCallingMethod(3);
			n_sParam = sParam;
			n_sParam2 = sParam2;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="sParam">param one</param>
		/// <param name="sParam2">param two</param>
		/// <param name="sParam3">param three</param>
		public PSException(string sParam, string sParam2, string sParam3)
			: base(string.Empty)
		{
			n_sCallingMethod = TraceHelper.GetCallingMethod(3);
			n_sParam = sParam;
			n_sParam2 = sParam2;
			n_sParam3 = sParam3;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="inner">Inner exception</param>
		public PSException(Exception inner)
			: base(string.Empty, inner)
		{
			n_sCallingMethod = TraceHelper.GetCallingMethod(3);
		}
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="sParam">param one</param>
        /// <param name="inner">Inner exception</param>
		public PSException(string sParam, Exception inner)
			: base(string.Empty, inner)
		{
			n_sCallingMethod = TraceHelper.GetCallingMethod(3);
			n_sParam = sParam;
		}
		/// <summary>
		/// Constructor
		/// </summary>
        /// <param name="inner">Inner exception</param>
		/// <param name="sParam">param one</param>
		/// <param name="sParam2">param two</param>
		public PSException(string sParam, string sParam2, Exception inner)
			: base(string.Empty, inner)
		{
			n_sCallingMethod = TraceHelper.GetCallingMethod(3);
			n_sParam = sParam;
			n_sParam2 = sParam2;
		}
		/// <summary>
		/// Constructor
		/// </summary>
        /// <param name="inner">Inner exception</param>
		/// <param name="sParam">param one</param>
		/// <param name="sParam2">param two</param>
		/// <param name="sParam3">param three</param>
		public PSException(string sParam, string sParam2, string sParam3, Exception inner)
			: base(string.Empty, inner)
		{
			n_sCallingMethod = TraceHelper.GetCallingMethod(3);
			n_sParam = sParam;
			n_sParam2 = sParam2;
			n_sParam3 = sParam3;
		}

		#region Local Variables

		private string n_sCallingMethod = string.Empty;
		private string n_sParam = string.Empty;
		private string n_sParam2 = string.Empty;
		private string n_sParam3 = string.Empty;

		#endregion

		#region IException Members

		/// <summary>
		/// Method Name where exception happened
		/// </summary>
		public string CallingMethod
		{
			get { return n_sCallingMethod; }
		}

		/// <summary>
		/// Sets message, with 1 param
		/// </summary>
		/// <param name="sMessage">message</param>
		/// <returns>Message</returns>
		protected string GetMessage(string sMessage)
		{
			return string.Format(sMessage, n_sParam);
		}
		/// <summary>
		/// Sets message, with 2 params
		/// </summary>
		/// <param name="sMessage">message</param>
		/// <returns>Message</returns>
		protected string GetMessage2(string sMessage)
		{
			return string.Format(sMessage, n_sParam, n_sParam2);
		}
		/// <summary>
		/// Sets message, with 3 params
		/// </summary>
		/// <param name="sMessage">message</param>
		/// <returns>Message</returns>
		protected string GetMessage3(string sMessage)
		{
			return string.Format(sMessage, n_sParam, n_sParam2, n_sParam3);
		}

		/// <summary>
		/// Param 1
		/// </summary>
		public string Param
		{
			get { return n_sParam; }
			protected set { n_sParam = value; }
		}
		/// <summary>
		/// Param 2
		/// </summary>
		public string Param2
		{
			get { return n_sParam2; }
			protected set { n_sParam2 = value; }
		}
		/// <summary>
		/// Param 3
		/// </summary>
		public string Param3
		{
			get { return n_sParam3; }
			protected set { n_sParam3 = value; }
		}

		#endregion
	}
}
