// Stand-in for the BepInEx loader: only the members the plugin calls.
namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string guid, string name, string version)
        {
        }
    }
}

namespace BepInEx.Unity.IL2CPP
{
    public abstract class BasePlugin
    {
        public abstract void Load();
    }
}

namespace BepInEx.Unity.IL2CPP.Hook
{
    public interface INativeDetour;
}

namespace BepInEx.Logging
{
    public class ManualLogSource(string sourceName)
    {
        public void LogMessage(object data) => Log("Message", data);

        public void LogDebug(object data) => Log("Debug", data);

        public void LogError(object data) => Log("Error", data);

        // Only a source registered in Logger.Sources reaches the listener, here the console.
        private void Log(string level, object data)
        {
            if (Logger.Sources.Contains(this))
            {
                Console.WriteLine($"[{level}:{sourceName}] {data}");
            }
        }
    }

    public static class Logger
    {
        public static readonly List<ManualLogSource> Sources = new();
    }
}
