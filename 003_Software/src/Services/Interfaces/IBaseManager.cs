using System;
using System.Windows.Forms;

namespace CydaRo.SDK
{
	/// <summary>
	/// Declares methods needed by CydaRo.
	/// Classes implementing this interface might include such things as licensing managers,
	/// initialization managers, encryption managers, etc.
	/// </summary>
	public interface IBaseManager
	{
		/// <summary>
		/// Decodes the specified s value.
		/// </summary>
		/// <param name="sValue">The s value.</param>
		/// <returns></returns>
		string Decode(string sValue);

		/// <summary>
		/// Dos the key press.
		/// </summary>
		/// <param name="control">The control.</param>
		/// <param name="key">The key.</param>
		void DoKeyPress(Control control, Keys key);

		/// <summary>
		/// Encodes the specified s value.
		/// </summary>
		/// <param name="sValue">The s value.</param>
		/// <returns></returns>
		string Encode(string sValue);

		/// <summary>
		/// Gets the index of the formatter child.
		/// </summary>
		/// <value>The index of the formatter child.</value>
		int FormatterChildIndex { get; }

		/// <summary>
		/// Gets the clipboard data.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="format">The format.</param>
		/// <param name="sFormatName">Name of the s format.</param>
		/// <param name="version">The version.</param>
		/// <param name="bUseCache">if set to <c>true</c> [B use cache].</param>
		/// <returns></returns>
		/// <exception cref="PSSDKException">Thrown if object fails to Parse.</exception>
		object GetClipboardData(object parent, DataFormats.Format format, string sFormatName, Version version, bool bUseCache);

		/// <summary>
		/// Gets the formatter parent object.
		/// </summary>
		/// <param name="o">The object.</param>
		/// <returns></returns>
		object GetFormatterParentObject(object o);

		/// <summary>
		/// Determines whether the specified format2 has clipboard data.
		/// </summary>
		/// <param name="format">The format.</param>
		/// <returns>
		/// 	<c>true</c> if [has clipboard data] [the specified format2]; otherwise, <c>false</c>.
		/// </returns>
		bool HasClipboardData(DataFormats.Format format);

		/// <summary>
		/// Pumps the message.
		/// </summary>
		/// <param name="control">The control.</param>
		/// <returns></returns>
		bool PumpMessage(Control control);

		/// <summary>
		/// Sets the clipboard data.
		/// </summary>
		/// <param name="o">The object.</param>
		/// <param name="format">The format.</param>
		/// <param name="sFormatName">Name of the s format.</param>
		/// <param name="version">The version.</param>
		void SetClipboardData(object o, DataFormats.Format format, string sFormatName, Version version);
	}
}
