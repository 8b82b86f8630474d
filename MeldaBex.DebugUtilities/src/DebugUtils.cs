/*
 * Static helpers write text and exceptions to the registered System.Diagnostics.Trace listeners
 * and read the current process's private memory. The three-argument overload then hands off to the
 * two-argument one.
 */
using System;
using System.Diagnostics;
using System.Security.Principal;

namespace MeldaBex.DebugUtilities
{
    public class DebugUtils
    {
        public static void WriteLine(string source)
        {
            Trace.WriteLine(source);
        }
        public static void WriteLine(string source, Exception exception)
        {
            Trace.WriteLine(source);
            Trace.WriteLine(exception);
        }

        public static void WriteLine(string source, Exception exception, object sourceObject)
        {
            try
            {
                if (sourceObject != null)
                {
                    sourceObject.ToString();
                }
            }
            catch
            {
            }
            // Runs even if ToString threw, because the empty catch swallows every exception.
            WriteLine(source, exception);
        }
        public static void WriteLine(Exception exception)
        {
            Trace.WriteLine(exception);
        }

        #region Process
        public static long GetCurrentProcessPrivateMemorySize64()
        {
            // Returns the private memory size in bytes.
            return Process.GetCurrentProcess().PrivateMemorySize64;
        }


        #endregion
    }

}
