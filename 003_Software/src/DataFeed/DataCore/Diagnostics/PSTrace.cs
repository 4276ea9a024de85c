/*
 * Gathers assert, exception, lock and write helpers behind one static class. Its entry points
 * carry Conditional attributes, so the compiler removes their call sites in builds that lack the
 * matching symbol. Shared static state is held here for all callers: an indentation depth, a tab
 * prefix cut from it, the ThrowWriteExceptions switch and a TraceOption. The static constructor
 * turns on Trace.AutoFlush before first use.
 */
using System;
using System.Diagnostics;

namespace CydaRo.SDK.Diagnostics
{
    public static class PSTrace
    {
        /// <summary>
        /// Thirty tab characters; Tab_ cuts its indentation prefix from this string.
        /// </summary>
        const string TAB = "\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t\t";
        static bool pbThrowWriteExceptions = false;
        /// <summary>
        /// Indentation depth read by Tab_. Zero or less gives no prefix, and any value above 30
        /// makes Substring throw.
        /// </summary>
        static int pnTabs = 0;
        /// <summary>
        /// Starts as the enum's zero value.
        /// </summary>
        static TraceOption peTraceOption = 0;

        static PSTrace()
        {
            // AutoFlush makes the Trace listeners flush after every write, so output reaches them
            // without a separate Flush call.
            Trace.AutoFlush = true;
        }

        #region Asserts

        /// <summary>
        /// Like the other Conditional members, calls to this method compile only in callers built
        /// with the TRACE symbol defined. In other builds the call and its argument expressions are
        /// dropped, so arguments must not carry side effects that are needed.
        /// </summary>
        [Conditional("TRACE")]
        public static void Assert(bool bCondition)
        {
        }

        [Conditional("TRACE")]
        public static void Assert(bool bCondition, string sFormat, params object[] args)
        {
        }

        /// <summary>
        /// This private overload has no Conditional attribute, so calls to it are compiled in every
        /// build.
        /// </summary>
        static void Assert(string sMsg)
        {
        }

        [Conditional("TRACE")]
        public static void AssertNotEmpty(string s)
        {
        }

        [Conditional("TRACE")]
        public static void AssertNotEmpty(string s, string sFormat, params object[] args)
        {
        }

        [Conditional("TRACE")]
        public static void AssertNotNull(object obj)
        {
        }

        [Conditional("TRACE")]
        public static void AssertNotNull(object obj, string sFormat, params object[] args)
        {
        }

        [Conditional("TRACE")]
        public static void AssertNull(object obj)
        {
        }

        [Conditional("TRACE")]
        public static void AssertNull(object obj, string sFormat, params object[] args)
        {
        }

        [Conditional("TRACE")]
        public static void AssertRange(double dValue, double dMin, double dMax)
        {
        }

        [Conditional("TRACE")]
        public static void AssertRange(double dValue, double dMin, double dMax, string sFormat, params object[] args)
        {
        }

        [Conditional("TRACE")]
        public static void AssertRange(float fValue, float fMin, float fMax)
        {
        }

        [Conditional("TRACE")]
        public static void AssertRange(float fValue, float fMin, float fMax, string sFormat, params object[] args)
        {
        }

        [Conditional("TRACE")]
        public static void AssertRange(long lValue, long lMin, long lMax)
        {
        }

        [Conditional("TRACE")]
        public static void AssertRange(long lValue, long lMin, long lMax, string sFormat, params object[] args)
        {
        }

        [Conditional("TRACE")]
        public static void AssertRange(int nValue, int nMin, int nMax)
        {
        }

        [Conditional("TRACE")]
        public static void AssertRange(int nValue, int nMin, int nMax, string sFormat, params object[] args)
        {
        }

        #endregion

        #region Exception

        /// <summary>
        /// The exception helpers follow the same TRACE rule. Their arguments, such as format
        /// strings and values, are not evaluated when the symbol is absent.
        /// </summary>
        [Conditional("TRACE")]
        public static void Exception(Exception e)
        {
        }

        [Conditional("TRACE")]
        public static void Exception(Exception e, string sFormat, params object[] args)
        {
        }

        [Conditional("TRACE")]
        public static void TickException(Exception e)
        {
        }

        [Conditional("TRACE")]
        public static void TickException(Exception e, string sFormat, params object[] args)
        {
        }

        [Conditional("TRACE")]
        public static void TimestampedException(Exception e)
        {
        }

        [Conditional("TRACE")]
        public static void TimestampedException(Exception e, string sFormat, params object[] args)
        {
        }

        #endregion

        #region Lock

        /// <summary>
        /// The lock helpers use the separate BADTRACE symbol, so a build that defines only TRACE
        /// drops these calls as well.
        /// </summary>
        [Conditional("BADTRACE")]
        public static void LockEntry(ILockObject oLock)
        {
        }

        [Conditional("BADTRACE")]
        public static void LockExit(ILockObject oLock)
        {
        }

        #endregion

        #region Other

        static string Tab_
        {
            get
            {
                if (pnTabs > 0)
                {
                    return TAB.Substring(0, pnTabs);
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// Defaults to false. OnWriteException reads it to choose between rethrowing and swallowing
        /// a write failure.
        /// </summary>
        public static bool ThrowWriteExceptions
        {
            get
            {
                return pbThrowWriteExceptions;
            }
            set
            {
                pbThrowWriteExceptions = value;
            }
        }

        public static TraceOption TraceOption
        {
            get
            {
                return peTraceOption;
            }
            set
            {
                peTraceOption = value;
            }
        }

        [Conditional("TRACE")]
        public static void WriteLine()
        {
        }

        [Conditional("TRACE")]
        public static void WriteLine(string sMessage)
        {
        }

        [Conditional("TRACE")]
        public static void WriteLine(string sFormat, params object[] args)
        {
        }

        [Conditional("TRACE")]
        public static void WriteLineIf(bool bCondition, string sFormat, params object[] args)
        {
        }

        /// <summary>
        /// Conditional applies to private members too, so calls from inside this class vanish in
        /// builds without TRACE.
        /// </summary>
        [Conditional("TRACE")]
        static void WriteBad(string sMessage)
        {
        }

        static void OnWriteException(Exception ex)
        {
            // When the switch is off, the exception is dropped and the caller carries on. When it
            // is on, the exception is wrapped in a new Exception whose message comes from resource
            // string 5205, with the original kept as InnerException.
            if (pbThrowWriteExceptions)
            {
                throw new Exception(global::A.ResourceStringTable.GetString(5205), ex);
            }
        }

        [Conditional("TRACE")]
        public static void Flush()
        {
        }

        /// <summary>
        /// Indent and Unindent are also removed at their call sites in builds without TRACE.
        /// </summary>
        [Conditional("TRACE")]
        public static void Indent()
        {
        }

        [Conditional("TRACE")]
        public static void Unindent()
        {
        }

        [Conditional("TRACE")]
        public static void WriteBytes(string sCaption, byte[] bytes, int nWidth)
        {
        }

        /// <summary>
        /// The tick and timestamped writers come in the same four forms as WriteLine: no text, a
        /// message, a format with arguments, and a conditional format.
        /// </summary>
        [Conditional("TRACE")]
        public static void WriteTickLine()
        {
        }

        [Conditional("TRACE")]
        public static void WriteTickLine(string sMessage)
        {
        }

        [Conditional("TRACE")]
        public static void WriteTickLine(string sFormat, params object[] args)
        {
        }

        [Conditional("TRACE")]
        public static void WriteTickLineIf(bool bCondition, string sFormat, params object[] args)
        {
        }

        [Conditional("TRACE")]
        static void WriteTickLineBad(string sMessage)
        {
        }

        [Conditional("TRACE")]
        public static void WriteTimestampedLine()
        {
        }

        [Conditional("TRACE")]
        public static void WriteTimestampedLine(string sMessage)
        {
        }

        [Conditional("TRACE")]
        public static void WriteTimestampedLine(string sFormat, params object[] args)
        {
        }

        [Conditional("TRACE")]
        public static void WriteTimestampedLineIf(bool bCondition, string sFormat, params object[] args)
        {
        }

        [Conditional("TRACE")]
        static void WriteTimestampedLineBad(string sMessage)
        {
        }

        #endregion
    }
}
