// Stand-in for the Awesome.Iiko.ViewSession library, the terminal's screens, which no registry
// serves; the host's screens are not rebuilt, so both calls do nothing.
namespace Awesome.Iiko.ViewSession
{
    /// <summary>
    /// The plug-in's session with the terminal's screens.
    /// </summary>
    public static class ViewSession
    {
        public static void Initialize()
        {
        }

        public static void Shutdown()
        {
        }
    }
}
