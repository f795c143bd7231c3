// Stands in for iikoFront, the host that loads the plug-in: it sets the host's log and operations,
// creates Plugin.EntryPoint as the host does once its own licence check has passed (this example
// grants and fakes no licence), keeps it loaded until standard input ends a line, and disposes it.
// Arguments: terminal name, restaurant name, department code; with none the host has no terminal.
using System;
using Resto.Front.Api;
using Resto.Front.Api.Data.Organization;

PluginContext.Log = new ConsoleLog();
PluginContext.Operations = new HostOperations(args);

using (new Plugin.EntryPoint())
{
    Console.ReadLine();
}

/// <summary>
/// Writes each entry of the host's log to standard output behind its level.
/// </summary>
sealed class ConsoleLog : ILog
{
    public void Info(string message) => Console.WriteLine($"INFO {message}");

    public void Warn(string message) => Console.WriteLine($"WARN {message}");

    public void Error(string message) => Console.WriteLine($"ERROR {message}");

    public void Error(string message, Exception exception) => Console.WriteLine($"ERROR {message} {exception}");
}

/// <summary>
/// The terminal and restaurant named by the arguments.
/// </summary>
sealed class HostOperations(string[] args) : IOperationService
{
    private readonly Guid terminalId = Guid.NewGuid();

    public ITerminal GetHostTerminal() =>
        args.Length > 0 ? new Terminal(terminalId, args[0]) : throw new InvalidOperationException("The host has no terminal.");

    public IRestaurant GetHostRestaurant() => new Restaurant(args[1], args[2]);
}

record Terminal(Guid Id, string Name) : ITerminal;

record Restaurant(string Name, string DepartmentCode) : IRestaurant;
