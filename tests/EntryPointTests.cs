/*
 * Tests run the plug-in as a host would. The constructor points PluginContext at a recording log
 * and a fake host, and each test then creates EntryPoint and checks what reached the host log and
 * the Sentry SDK. RecordingLog keeps every host-log call in order, so assertions can read the
 * latest entries with Last or TakeLast. HostOperations can be made to throw from GetHostTerminal
 * to force a failed start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin;
using Resto.Front.Api;
using Resto.Front.Api.Data.Organization;
using Sentry;
using Xunit;

/// <summary>
/// Runs the plug-in as the host does. PluginContext, Serilog.Log and the Sentry SDK are static, so
/// every test stays in this one class and runs in turn.
/// </summary>
public sealed class EntryPointTests
{
    private readonly RecordingLog log = new RecordingLog();

    public EntryPointTests()
    {
        PluginContext.Log = log;
        // xUnit builds a new instance for each test, so this resets the healthy host after
        // FailedStartIsLogged... swaps in a failing one.
        PluginContext.Operations = new HostOperations(terminalFails: false);
    }

    [Fact]
    public void StartLogsWarningAndSendsItAsEventThenUnloadEndsWithPluginStopped()
    {
        var plugin = new EntryPoint();

        Assert.Contains(("WARN", "Start project:\"iiko-sailplay\", version:\"10.10.15\", env:\"dev\"", (Exception)null), log.Entries);
        // LastEventId leaves SentryId.Empty only once an event has been captured, so the start
        // warning must have gone to Sentry as an event.
        Assert.NotEqual(SentryId.Empty, SentrySdk.LastEventId);

        plugin.Dispose();

        // Checking the last entry means nothing may log after "Plugin stopped." during unload.
        Assert.Equal(("INFO", "Plugin stopped.", (Exception)null), log.Entries.Last());
    }

    [Fact]
    public void FailedStartIsLoggedAndUnloadStillEndsWithPluginStopped()
    {
        PluginContext.Operations = new HostOperations(terminalFails: true);

        var plugin = new EntryPoint();

        // The EntryPoint constructor must not throw here. The fake terminal's exception message
        // has to reach the host log at ERROR instead.
        Assert.Contains(log.Entries, entry => entry.Level == "ERROR" && entry.Message == "no terminal");
        plugin.Dispose();
        Assert.Equal(("INFO", "Plugin stopped.", (Exception)null), log.Entries.Last());
    }

    [Fact]
    public void SinkMapsLevelsToHostLog()
    {
        using var plugin = new EntryPoint();
        var failure = new InvalidOperationException("failure");

        Serilog.Log.Error(failure, "error with exception");
        Serilog.Log.Error("error");
        Serilog.Log.Information("information");
        Serilog.Log.Warning("warning");
        Serilog.Log.Fatal("fatal");

        // Fatal is expected as ERROR because ILog has no fatal level.
        Assert.Equal(
            new[]
            {
                ("ERROR", "error with exception", (Exception)failure),
                ("ERROR", "error", null),
                ("INFO", "information", null),
                ("WARN", "warning", null),
                ("ERROR", "fatal", null),
            },
            log.Entries.TakeLast(5));
    }

    [Fact]
    public void TrackerCapturesWarningButNotInformationAsEvent()
    {
        using var plugin = new EntryPoint();
        // This baseline comes after construction because the start warning has already captured an
        // event.
        SentryId started = SentrySdk.LastEventId;

        Serilog.Log.Information("information");
        Assert.Equal(started, SentrySdk.LastEventId);

        Serilog.Log.Warning("warning");
        Assert.NotEqual(started, SentrySdk.LastEventId);
    }

    private sealed class RecordingLog : ILog
    {
        public List<(string Level, string Message, Exception Exception)> Entries { get; } = new();

        public void Info(string message) => Entries.Add(("INFO", message, null));

        public void Warn(string message) => Entries.Add(("WARN", message, null));

        public void Error(string message) => Entries.Add(("ERROR", message, null));

        public void Error(string message, Exception exception) => Entries.Add(("ERROR", message, exception));
    }

    private sealed class HostOperations(bool terminalFails) : IOperationService
    {
        public ITerminal GetHostTerminal() =>
            terminalFails ? throw new InvalidOperationException("no terminal") : new Terminal(Guid.NewGuid(), "Касса 1");

        public IRestaurant GetHostRestaurant() => new Restaurant("Зал", "D01");
    }

    private sealed record Terminal(Guid Id, string Name) : ITerminal;

    private sealed record Restaurant(string Name, string DepartmentCode) : IRestaurant;
}
