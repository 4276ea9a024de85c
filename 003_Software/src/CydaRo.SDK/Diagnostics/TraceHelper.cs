using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace CydaRo.SDK.Diagnostics
{
    /// <summary>
    /// Provides helper methods for outputting useful information to the trace output for debugging
    /// </summary>
    // Definition of the TraceHelper methods
    public static class TraceHelper
    {
        /// <summary>
        /// Writes detailed information about an exception
        /// </summary>
        /// <param name="e">The exception to format</param>
        /// <param name="sFormat">The message</param>
        /// <param name="args">The parameters of the message</param>
        /// <returns></returns>
        public static string BuildDumpException(
            Exception e,
            string sFormat,
            params object[] args)
        {
            StringBuilder sb = new StringBuilder();

            string sNewLine = Environment.NewLine;

            if (!string.IsNullOrEmpty(sFormat))
            {
                // The caller's message is added only when sFormat is non-empty; otherwise args are
                // ignored. A format that refers to more arguments than given throws
                // FormatException.
                sb.AppendFormat(sFormat, args);
                sb.Append(sNewLine);
            }

            string sCallingMethod;
            // A PSException carries its own calling method, which takes precedence over
            // TargetSite.
            PSException psException = e as PSException;

            if (psException != null)
                sCallingMethod = psException.CallingMethod;
            else
            {
                // TargetSite is null for an exception that was never thrown, and the " in ..."
                // part is then left out.
                System.Reflection.MethodBase methodBase = e.TargetSite;

                if (methodBase != null)
                    sCallingMethod = string.Format("{0} ({1})", methodBase, methodBase.ReflectedType.FullName);
                else
                    sCallingMethod = string.Empty;
            }

            sb.Append(e.GetType().Name);

            if (!string.IsNullOrEmpty(sCallingMethod))
                sb.Append(" in ").Append(sCallingMethod);

            sb.Append(sNewLine);
            sb.Append("Message: ").Append(e.Message).Append(sNewLine).Append("Source: ").Append(e.Source).Append(sNewLine);
            sb.Append("Callstack:").Append(sNewLine);

            string stackTrace = e.StackTrace;
            if (!string.IsNullOrEmpty(stackTrace))
                sb.Append(stackTrace).Append(sNewLine);

            // Walks the InnerException chain down to the innermost exception. Each level adds a
            // header, message, source and any stack trace.
            for (Exception innerException = e.InnerException;
                innerException != null;
                innerException = innerException.InnerException)
            {
                sb.Append("----Inner----").Append(innerException.GetType().Name).Append(sNewLine)
                    .Append("Message: ").Append(innerException.Message).Append(sNewLine).Append("Source: ").Append(innerException.Source).Append(sNewLine)
                    .Append("Callstack:").Append(sNewLine);

                stackTrace = innerException.StackTrace;
                if (!string.IsNullOrEmpty(stackTrace))
                    sb.Append(stackTrace).Append(sNewLine);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns the name of the method calling the current code
        /// </summary>
        /// <param name="nLevel">0 for the immediate calling method, 1 for the method before that, 2 for before that</param>
        /// <returns></returns>
        public static string GetCallingMethod(int nLevel)
        {
            // Passing true asks for file and line information. Without symbol files the file name
            // is null, and only the method is returned.
            StackFrame stackFrame = new StackFrame(nLevel, true);
            string strFileName = Path.GetFileName(stackFrame.GetFileName());
            System.Reflection.MethodBase method = stackFrame.GetMethod();

            // GetMethod is null when nLevel is deeper than the current stack.
            if (method == null)
                return "(none)";

            if (strFileName == null || strFileName.Length == 0)
                return method.ToString();

            return string.Format("{0} in {1}: line {2}",
                                 method.ToString(),
                                 strFileName,
                                 stackFrame.GetFileLineNumber());
        }

    }
}
