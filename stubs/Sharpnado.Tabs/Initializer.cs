// Stand-in for the Sharpnado.Tabs library: the start-up call; the stand-in needs no set-up and
// only records the logging flags.
namespace Sharpnado.Tabs;

public static class Initializer
{
    public static bool LoggerEnabled { get; private set; }

    public static bool DebugLogEnabled { get; private set; }

    public static void Initialize(bool loggerEnable, bool debugLogEnable)
    {
        LoggerEnabled = loggerEnable;
        DebugLogEnabled = debugLogEnable;
    }
}
