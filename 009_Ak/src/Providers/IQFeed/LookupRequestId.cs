using System.Globalization;

namespace A
{
	/// <summary>The request id that leads a lookup request and each line of its answer.</summary>
	internal static class LookupRequestId
	{
		public static string A(int request)
		{
			return request.ToString(CultureInfo.InvariantCulture);
		}

		public static bool A(out int request, string text)
		{
			if (text != null && int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out request))
				return true;
			request = -1;
			return false;
		}
	}
}
