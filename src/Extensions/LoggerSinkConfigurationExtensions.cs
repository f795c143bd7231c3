/*
 * Adds an IikoSink method to Serilog's WriteTo configuration. It routes every event from Verbose
 * upward to the host front log through IikoSink.
 */
using System;
using Plugin.LogEventSinks;
using Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.Extensions
{
    public static class LoggerSinkConfigurationExtensions
    {
        public static LoggerConfiguration IikoSink(
            this LoggerSinkConfiguration loggerConfiguration,
            IFormatProvider formatProvider = null)
        {
            return loggerConfiguration.Sink(new IikoSink(formatProvider),LogEventLevel.Verbose);
        }
    }
}
