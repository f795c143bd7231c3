// Stand-in for iikoFront's plug-in API (Resto.Front.Api), which no registry serves: only the members
// this plug-in calls. The host sets PluginContext's two properties before it creates the plug-in.
using System;
using Resto.Front.Api.Data.Organization;

namespace Resto.Front.Api
{
    /// <summary>
    /// Marks the class that the host creates as a plug-in.
    /// </summary>
    public interface IFrontPlugin
    {
    }

    /// <summary>
    /// The host's own log.
    /// </summary>
    public interface ILog
    {
        void Info(string message);
        void Warn(string message);
        void Error(string message);
        void Error(string message, Exception exception);
    }

    /// <summary>
    /// What the host tells a plug-in about where it runs.
    /// </summary>
    public interface IOperationService
    {
        ITerminal GetHostTerminal();
        IRestaurant GetHostRestaurant();
    }

    /// <summary>
    /// The host's services, set by the host before it creates the plug-in.
    /// </summary>
    public static class PluginContext
    {
        public static ILog Log { get; set; }

        public static IOperationService Operations { get; set; }
    }
}

namespace Resto.Front.Api.Attributes
{
    /// <summary>
    /// Names the licence module under which the host loads the plug-in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
        }
    }
}

namespace Resto.Front.Api.Data.Organization
{
    /// <summary>
    /// The terminal the host runs on.
    /// </summary>
    public interface ITerminal
    {
        Guid Id { get; }
        string Name { get; }
    }

    /// <summary>
    /// The restaurant the host's terminal belongs to.
    /// </summary>
    public interface IRestaurant
    {
        string Name { get; }
        string DepartmentCode { get; }
    }
}
