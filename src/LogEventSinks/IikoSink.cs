using System;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.LogEventSinks
{
    /// <summary>
    /// Copies Serilog events into the terminal's own log.
    /// </summary>
    public class IikoSink: ILogEventSink
    {
        readonly IFormatProvider _formatProvider;
        
        public IikoSink(IFormatProvider formatProvider)
        {
            _formatProvider = formatProvider;
        }
        
        public void Emit(LogEvent logEvent)
        {
            string logMessage = logEvent.RenderMessage(_formatProvider);

            // Fatal is written as Error; Debug and Verbose are not matched below and fall through
            // to Warn, as do warnings; exceptions are kept for Error and Fatal.
            if (logEvent.Level>=LogEventLevel.Error && logEvent.Exception != null)
            {
                Resto.Front.Api.PluginContext.Log.Error(logMessage, logEvent.Exception);
                return;
            }

            if (logEvent.Level>=LogEventLevel.Error)
            {
                Resto.Front.Api.PluginContext.Log.Error(logMessage);
                return;
            }

            if (logEvent.Level==LogEventLevel.Information)
            {
                Resto.Front.Api.PluginContext.Log.Info(logMessage);
                return;
            }

            Resto.Front.Api.PluginContext.Log.Warn(logMessage);
        }
    }
}
