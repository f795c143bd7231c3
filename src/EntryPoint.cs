/*
 * Sets up logging, then starts the plugin's components, and tears them down again on disposal. The
 * constructor installs a global Serilog logger that writes to both Sentry and the host front log.
 * It then calls ViewSession.Initialize and passes a shared subscription stack to
 * SailPlay.Main.Run. A startup failure is logged to the host log and swallowed. Dispose stops
 * SailPlay.Main, drains the stack, shuts down the view session and finally flushes Serilog.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Plugin.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Resto.Front.Api.Data.Organization;
using Serilog;

namespace Plugin
{
    /// <summary>
    ///     Точка входа в плагин
    /// </summary>
	[PluginLicenseModuleId(Consts.PluginLicenseModuleId)]
	public sealed class EntryPoint : IFrontPlugin, IDisposable
	{
		/// <summary>
		/// Filled by SailPlay.Main.Run; popping during Dispose releases subscriptions in reverse
		/// order of registration.
		/// </summary>
		private readonly Stack<IDisposable> subscriptions;

		public EntryPoint()
        {
            // Created before the try block, so Dispose can drain it even when startup fails
            // partway.
            subscriptions = new Stack<IDisposable>();

            try
            {
                // Logging is configured first, so Serilog calls made by the later steps reach the
                // sinks.
                InitializeComponents();
                
                Awesome.Iiko.ViewSession.ViewSession.Initialize();

                SailPlay.Main.Run(
                    subscriptions,
                    Consts.ProjectName,
                    Consts.ReleaseType,
                    Consts.ReleaseVersion
                    );

                // Logged at Warning so it passes Sentry's MinimumEventLevel as a full event and
                // also reaches the host log.
                Serilog.Log.Warning(
                    "Start project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}",
                    Consts.ProjectName,
                    Consts.ReleaseVersion,
                    Consts.ReleaseType
                );
            }
              #pragma warning disable CA1031 // Do not catch general exception types
            catch (Exception ex)
            {
                // Uses the host log directly, because the Serilog logger may not have been set up
                // when the exception occurred.
                PluginContext.Log.Error(ex.Message, ex);
            }
              #pragma warning restore CA1031 // Do not catch general exception types
        }

        private void InitializeComponents()
        {
            InitializeLogger();
            SailPlay.PluginContext.Initialize();
        }

        private static void InitializeLogger()
        {
                     
            // Replaces the global Serilog.Log.Logger, so every Serilog call in the plugin carries
            // these properties and goes to both sinks.
            Serilog.Log.Logger = new Serilog.LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", Consts.ProjectName)
                .Enrich.WithProperty("SourceName", Consts.SourceName)
                .Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion)
                .Enrich.WithProperty("ReleaseType", Consts.ReleaseType)
                .WriteTo.Sentry(
                    item => {
                        item.Dsn = Consts.SentryDsn;
                        item.SendDefaultPii = true;
                        item.StackTraceMode = Sentry.StackTraceMode.Enhanced;
                        item.MaxBreadcrumbs = 100;
                        item.Environment = Consts.ReleaseType;
                        item.Release = Consts.ReleaseVersion;
                        item.MinimumBreadcrumbLevel = Serilog.Events.LogEventLevel.Information;
                        // Information messages only become breadcrumbs attached to
                        // later warnings and errors; Verbose and Debug are not kept at all.
                        item.MinimumEventLevel = Serilog.Events.LogEventLevel.Warning;
                        item.DefaultTags.Add("ProjectName", Consts.ProjectName);
                        item.DefaultTags.Add("SourceName", Consts.SourceName);
                        item.DefaultTags.Add("ReleaseVersion", Consts.ReleaseVersion);
                        item.DefaultTags.Add("ReleaseType", Consts.ReleaseType);
                        
                        // Adds terminal and restaurant tags read from the host, so each Sentry
                        // event can be tied to a specific terminal and restaurant.
                        AddIikoTags(item);
                    }
                )
                .WriteTo.IikoSink()
                .CreateLogger();
           
        }

        private static void AddIikoTags(Sentry.Serilog.SentrySerilogOptions item)
        {
            
            ITerminal terminal = PluginContext.Operations.GetHostTerminal();
            // Tag values are strings, so the terminal Id is converted with ToString.
            item.DefaultTags.Add("TerminalId", terminal.Id.ToString());
            item.DefaultTags.Add("TerminalName", terminal.Name);

            IRestaurant restaurant = PluginContext.Operations.GetHostRestaurant();
            item.DefaultTags.Add("RestaurantName", restaurant.Name);
            item.DefaultTags.Add("DepartmentCode", restaurant.DepartmentCode);
            
        }

        #region IDisposable

        public void Dispose()
        {
            #pragma warning disable CA1031 // Do not catch general exception types
            try { 
                // An InvalidComObjectException is swallowed without logging, while any other
                // exception is logged and teardown continues.
                SailPlay.Main.Stop();
            }
            catch (System.Runtime.InteropServices.InvalidComObjectException) { }
            catch (Exception ex) { 
                PluginContext.Log.Error(ex.Message, ex);
            }
            // Each pop has its own try block, so one failing subscription does not stop the rest
            // from being disposed.
            while (subscriptions.Any()) {
                try {
                    subscriptions.Pop().Dispose();
                }
                catch (System.Runtime.InteropServices.InvalidComObjectException) { }
                catch (Exception ex) {
                    PluginContext.Log.Error(ex.Message, ex);
                }
            }
            try { 
                Awesome.Iiko.ViewSession.ViewSession.Shutdown();
            }   
            catch (Exception ex) { 
                PluginContext.Log.Error(ex.Message, ex);
            }
            #pragma warning restore CA1031 // Do not catch general exception types
            // Flushed after the other teardown steps, so errors logged by those steps still reach
            // Sentry.
            Serilog.Log.CloseAndFlush();

            // Written through the host log, because Serilog is already closed at this point.
            PluginContext.Log.Info("Plugin stopped.");
        }

        #endregion
	}
}
