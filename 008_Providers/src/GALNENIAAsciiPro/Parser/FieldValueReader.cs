using System.Globalization;

namespace A
{
  /// <summary>
  /// Reads the dates, times and numbers of the fields of a line: at a
  /// fixed width, or part by part up to a separator.
  /// </summary>
  internal static class FieldValueReader
  {
    private static bool Digits(out int n0, string s0, int i0, int nChars)
    {
      n0 = 0;
      if (s0 == null || i0 < 0 || i0 + nChars > s0.Length)
      {
        return false;
      }  // fi
      for (int i = i0; i < i0 + nChars; i++)
      {
        if (s0[i] < '0' || s0[i] > '9')
        {
          return false;
        }  // fi
        n0 = n0 * 10 + (s0[i] - '0');
      }  // O0
      return true;
    }  // Digits

    private static bool Part(out int n0, string s0, ref int i0, int nMax, char c0)
    {
      n0 = 0;
      int nStart = i0;
      while (i0 < s0.Length && i0 - nStart < nMax && s0[i0] >= '0' && s0[i0] <= '9')
      {
        n0 = n0 * 10 + (s0[i0++] - '0');
      }  // O0
      if (i0 == nStart)
      {
        return false;
      }  // fi
      if (c0 != '\0')
      {
        if (i0 >= s0.Length || s0[i0] != c0)
        {
          return false;
        }  // fi
        i0++;
      }  // fi
      return true;
    }  // Part

    private static bool Parts(out int a0, out int b0, out int c0, string s0, int i0, char cSep, int nA, int nB, int nC)
    {
      a0 = b0 = c0 = 0;
      return s0 != null && i0 >= 0 && Part(out a0, s0, ref i0, nA, cSep)
        && Part(out b0, s0, ref i0, nB, cSep) && Part(out c0, s0, ref i0, nC, '\0');
    }  // Parts

    private static bool Fixed(out int a0, out int b0, out int c0, string s0, int i0, int nA, int nB, int nC)
    {
      b0 = c0 = 0;
      return Digits(out a0, s0, i0, nA) && Digits(out b0, s0, i0 + nA, nB)
        && Digits(out c0, s0, i0 + nA + nB, nC);
    }  // Fixed

    // DDMMYYYY
    public static bool A(out int d, out int m, out int y, string s0, int i0)
    {
      return Fixed(out d, out m, out y, s0, i0, 2, 2, 4);
    }  // A

    // DD.MM.YYYY
    public static bool A(out int d, out int m, out int y, string s0, int i0, char c0)
    {
      return Parts(out d, out m, out y, s0, i0, c0, 2, 2, 4);
    }  // A

    // HHMM
    public static bool A(out int h, out int m, string s0, int i0)
    {
      m = 0;
      return Digits(out h, s0, i0, 2) && Digits(out m, s0, i0 + 2, 2);
    }  // A

    // HH:MM
    public static bool A(out int h, out int m, string s0, int i0, char c0)
    {
      h = m = 0;
      return s0 != null && i0 >= 0 && Part(out h, s0, ref i0, 2, c0) && Part(out m, s0, ref i0, 2, '\0');
    }  // A

    // MMDDYYYY
    public static bool B(out int d, out int m, out int y, string s0, int i0)
    {
      return Fixed(out m, out d, out y, s0, i0, 2, 2, 4);
    }  // B

    // D.M.YYYY
    public static bool B(out int d, out int m, out int y, string s0, int i0, char c0)
    {
      return Parts(out d, out m, out y, s0, i0, c0, 2, 2, 4);
    }  // B

    public static bool B(out int n0, string s0, int i0, int nChars)
    {
      n0 = 0;
      return s0 != null && i0 >= 0 && nChars >= 0 && i0 + nChars <= s0.Length
        && int.TryParse(s0.Substring(i0, nChars), NumberStyles.Integer, CultureInfo.InvariantCulture, out n0);
    }  // B

    // YYYYDDMM
    public static bool C(out int d, out int m, out int y, string s0, int i0)
    {
      return Fixed(out y, out d, out m, s0, i0, 4, 2, 2);
    }  // C

    // M/D/YYYY
    public static bool C(out int d, out int m, out int y, string s0, int i0, char c0)
    {
      return Parts(out m, out d, out y, s0, i0, c0, 2, 2, 4);
    }  // C

    public static bool C(out double d0, string s0, int i0, int nChars, char cDecimal, char cSeparator)
    {
      d0 = 0.0;
      if (s0 == null || i0 < 0 || nChars < 0 || i0 + nChars > s0.Length)
      {
        return false;
      }  // fi
      string s = s0.Substring(i0, nChars);
      if (cSeparator != cDecimal)
      {
        s = s.Replace(cSeparator.ToString(), string.Empty);
      }  // fi
      return double.TryParse(s.Replace(cDecimal, '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d0);
    }  // C

    // YYYYMMDD
    public static bool D(out int d, out int m, out int y, string s0, int i0)
    {
      return Fixed(out y, out m, out d, s0, i0, 4, 2, 2);
    }  // D

    // MM/DD/YYYY
    public static bool D(out int d, out int m, out int y, string s0, int i0, char c0)
    {
      return Parts(out m, out d, out y, s0, i0, c0, 2, 2, 4);
    }  // D

    // HHMMSS
    public static bool E(out int h, out int m, out int s, string s0, int i0)
    {
      return Fixed(out h, out m, out s, s0, i0, 2, 2, 2);
    }  // E

    // YYYY-DD-MM
    public static bool E(out int d, out int m, out int y, string s0, int i0, char c0)
    {
      return Parts(out y, out d, out m, s0, i0, c0, 4, 2, 2);
    }  // E

    // YYYY-MM-DD
    public static bool F(out int d, out int m, out int y, string s0, int i0, char c0)
    {
      return Parts(out y, out m, out d, s0, i0, c0, 4, 2, 2);
    }  // F

    // HH:MM:SS
    public static bool G(out int h, out int m, out int s, string s0, int i0, char c0)
    {
      return Parts(out h, out m, out s, s0, i0, c0, 2, 2, 2);
    }  // G
  }  // C FieldValueReader
}  // ns A
