using System;
using System.Collections.Generic;

namespace SailPlay
{
    /// <summary>
    /// Starts and stops the SailPlay module.
    /// </summary>
    public static class Main
    {
        /// <summary>
        /// Starts the module. The <paramref name="subscriptions"/> stack stays the caller's to dispose.
        /// </summary>
        public static void Run(
            Stack<IDisposable> subscriptions,
            string projectName,
            string releaseType,
            string releaseVersion)
        {
            Serilog.Log.Information(
                "SailPlay module started: project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}",
                projectName,
                releaseVersion,
                releaseType
            );
        }

        /// <summary>
        /// Stops the module; harmless when Run never ran.
        /// </summary>
        public static void Stop()
        {
            Serilog.Log.Information("SailPlay module stopped.");
        }
    }
}
