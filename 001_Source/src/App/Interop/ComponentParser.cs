using System;
using System.Collections.Generic;
using System.Globalization;

namespace App.Interop
{
	/// <summary>
	/// Splits a text into trimmed components (e.g. "r,g,b" or "x,y,w,h") and reads them as numbers.
	/// </summary>
	public class ComponentParser
	{
		private readonly List<string> components;

		public ComponentParser(int capacity)
		{
			this.components = new List<string>(capacity);
		}

		/// <summary>
		/// Splits the text at any of the separators; returns the number of components (0 for a blank text).
		/// </summary>
		public int Tokenize(string text, params char[] separators)
		{
			this.components.Clear();
			if (string.IsNullOrEmpty(text) || text.Trim().Length == 0)
			{
				return 0;
			}
			foreach (string part in text.Split(separators))
			{
				this.components.Add(part.Trim());
			}
			return this.components.Count;
		}

		public string getDecodedString(int index)
		{
			return this.components[index];
		}

		public bool TryGetUInt8(int index, out byte value)
		{
			value = 0;
			return index < this.components.Count && byte.TryParse(this.components[index], NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		}

		public bool TryGetInt32(int index, out int value)
		{
			value = 0;
			return index < this.components.Count && int.TryParse(this.components[index], NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
		}
	}
}
