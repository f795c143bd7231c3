// Small replacement for Sentry.Serilog, which no registry serves: a Serilog sink that hands events
// on to the Sentry SDK.
using System;
using Sentry;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog
{
    /// <summary>
    /// Sentry SDK options plus the levels at which Serilog events become breadcrumbs or events.
    /// </summary>
    public class SentrySerilogOptions : SentryOptions
    {
        public LogEventLevel MinimumBreadcrumbLevel { get; set; } = LogEventLevel.Information;

        public LogEventLevel MinimumEventLevel { get; set; } = LogEventLevel.Error;
    }

    /// <summary>
    /// Captures events at or above MinimumEventLevel, keeps those at or above MinimumBreadcrumbLevel
    /// as breadcrumbs and drops the rest. Disposing it flushes and closes the SDK.
    /// </summary>
    internal sealed class SentrySink : ILogEventSink, IDisposable
    {
        private readonly SentrySerilogOptions options;
        private readonly IDisposable sdk;

        public SentrySink(SentrySerilogOptions options)
        {
            this.options = options;
            sdk = SentrySdk.Init(options);
        }

        public void Emit(LogEvent logEvent)
        {
            string message = logEvent.RenderMessage();
            if (logEvent.Level >= options.MinimumEventLevel)
            {
                SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception)
                {
                    Message = message,
                    Level = ToSentryLevel(logEvent.Level),
                });
            }
            else if (logEvent.Level >= options.MinimumBreadcrumbLevel)
            {
                SentrySdk.AddBreadcrumb(message);
            }
        }

        public void Dispose()
        {
            sdk.Dispose();
        }

        private static SentryLevel ToSentryLevel(LogEventLevel level)
        {
            switch (level)
            {
                case LogEventLevel.Fatal: return SentryLevel.Fatal;
                case LogEventLevel.Error: return SentryLevel.Error;
                case LogEventLevel.Warning: return SentryLevel.Warning;
                case LogEventLevel.Information: return SentryLevel.Info;
                default: return SentryLevel.Debug;
            }
        }
    }
}

namespace Serilog
{
    /// <summary>
    /// Adds the Sentry sink to a logger configuration.
    /// </summary>
    public static class SentrySinkExtensions
    {
        /// <summary>
        /// Runs <paramref name="configure"/> at once, initialises the Sentry SDK with the options and
        /// writes Serilog events to it.
        /// </summary>
        public static LoggerConfiguration Sentry(
            this LoggerSinkConfiguration loggerConfiguration,
            Action<Sentry.Serilog.SentrySerilogOptions> configure)
        {
            var options = new Sentry.Serilog.SentrySerilogOptions();
            configure(options);
            return loggerConfiguration.Sink(new Sentry.Serilog.SentrySink(options));
        }
    }
}
