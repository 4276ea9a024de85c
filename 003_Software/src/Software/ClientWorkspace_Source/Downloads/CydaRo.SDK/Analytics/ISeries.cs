using System;

namespace CydaRo.SDK.Analytics
{
	/// <summary>
	/// Series interface.
	/// </summary>
	public interface ISeries : IDisposable
	{
		/// <summary>
		/// Clear one element in the series.
		/// </summary>
		/// <param name="nIndex">offset into the series</param>
		void Clear(int nIndex);

		/// <summary>
		/// Clear all elements in the series.
		/// </summary>
		void ClearAll();

		/// <summary>
		/// Clear a range of elements in the series.
		/// </summary>
		/// <param name="nIndex">offset to start clearing</param>
		/// <param name="nCount">number of elements to clear</param>
		void ClearRange(int nIndex, int nCount);

		/// <summary>
		/// Convert data from source to current series.
		/// </summary>
		/// <param name="nDestIndex">destination starting index</param>
		/// <param name="source">source series to copy from</param>
		/// <param name="nSourceIndex">source starting index</param>
		/// <param name="nLength">number of bars to copy</param>
		/// <param name="nDecimalPlaces">decimal places to use in conversion</param>
		void ConvertFrom(int nDestIndex, ISeries source, int nSourceIndex, int nLength, int nDecimalPlaces);

		/// <summary>
		/// Copy data from source to current series.
		/// </summary>
		/// <param name="nDestIndex">destination starting index</param>
		/// <param name="source">source series to copy from</param>
		/// <param name="nSourceIndex">source starting index</param>
		/// <param name="nLength">number of bars to copy</param>
		void Copy(int nDestIndex, ISeries source, int nSourceIndex, int nLength);

		/// <summary>
		/// Length filled in series.
		/// </summary>
		int Filled { get; set; }

		/// <summary>
		/// Get value as double at a particular offset.
		/// </summary>
		/// <param name="nIndex">offset into series</param>
		/// <returns>double value at offset or double.NaN</returns>
		double GetAsDouble(int nIndex);

		/// <summary>
		/// Get value as double at a particular offset.
		/// </summary>
		/// <param name="dValue">valid double value at offset</param>
		/// <param name="nIndex">offset into series</param>
		/// <returns>true if value is valid</returns>
		bool GetAsDouble(out double dValue, int nIndex);

		/// <summary>
		/// Get value as int at a particular offset.
		/// </summary>
		/// <param name="nIndex">offset into series</param>
		/// <returns>int value at offset or int.MinValue</returns>
		int GetAsInt(int nIndex);

		/// <summary>
		/// Get value as string at a particular offset.
		/// </summary>
		/// <param name="nIndex">offset into series</param>
		/// <param name="nDecimalPlaces">decimal places to use in conversion</param>
		/// <returns></returns>
		string GetAsString(int nIndex, int nDecimalPlaces);

		/// <summary>
		/// Constant value.
		/// </summary>
		bool IsConstant { get; set; }

		/// <summary>
		/// Return true if series value at offset is empty.
		/// </summary>
		/// <param name="nIndex">offset into series</param>
		bool IsEmpty(int nIndex);

		/// <summary>
		/// Last time set in series.
		/// </summary>
		DateTime LastTime { get; set; }

		/// <summary>
		/// Length of series.
		/// </summary>
		int Length { get; set; }

		/// <summary>
		/// Scroll the data to the back.
		/// </summary>
		/// <param name="nItems">number of items to scroll</param>
		void ScrollToBack(int nItems);

		/// <summary>
		/// Scroll the data to the front.
		/// </summary>
		/// <param name="nItems">number of items to scroll</param>
		void ScrollToFront(int nItems);

		/// <summary>
		/// Sort the data in the series.
		/// </summary>
		void Sort();
	}
}
