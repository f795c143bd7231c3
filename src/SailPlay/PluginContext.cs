namespace SailPlay
{
    /// <summary>
    /// Prepares the SailPlay module once the logger exists.
    /// </summary>
    public static class PluginContext
    {
        /// <summary>
        /// Prepares the module; EntryPoint calls it right after the logger is set.
        /// </summary>
        public static void Initialize()
        {
            Serilog.Log.Information("SailPlay module initialized.");
        }
    }
}
