/*
 * Sets up a BepInEx IL2CPP plugin that applies this assembly's Harmony patches and replaces the
 * native AssetShardManager.GetLoadedAsset<UnityEngine.Object> with a managed lookup, using Logger2
 * for its output. After Load has run, calls to that generic instance go to Patch_GetLoadedAsset
 * instead of the game's code.
 */
using BepInEx;
using BepInEx.Unity.IL2CPP;
using BepInEx.Unity.IL2CPP.Hook;
using Il2CppInterop.Runtime;
using Il2CppInterop.Runtime.Runtime;
using System;
using HarmonyLib;
using GTFO;
using GTFO.API;
using AssetShards;
using UnityEngine;

namespace MyCoolPlugin3;

[BepInPlugin("com.MyName.MyGTFOPlugin", "MyGTFOPlugin", "0.0.00001")]
public class EntryPoint : BasePlugin
{
    public override void Load()
    {
        m_Harmony = new Harmony("com.MyName.MyGTFOPlugin");
        // PatchAll applies every [HarmonyPatch] class in this assembly, including Patch.
        m_Harmony.PatchAll();
        Logger2.Verbose("Applied all patches!");

        // Only the GetLoadedAsset(string, bool) instance with T bound to UnityEngine.Object is
        // detoured; s_Original receives the previous entry point, but Patch_GetLoadedAsset never
        // calls it.
        s_Detour = Il2CppAPI.CreateGenericDetour<AssetShardManager, d_GetLoadedAsset>("GetLoadedAsset", "T", new string[] { "string", "bool" }, new Type[] { typeof(UnityEngine.Object) }, s_Patch, out s_Original);
    }

    private unsafe delegate IntPtr d_GetLoadedAsset(IntPtr assetPath, bool forceAssetDatabase, Il2CppMethodInfo* methodInfo);
    private static unsafe d_GetLoadedAsset s_Original;
    /// <summary>
    /// The delegate is held in a static field so that it stays reachable while native code calls
    /// into it.
    /// </summary>
    private static unsafe d_GetLoadedAsset s_Patch = Patch_GetLoadedAsset;

    private static INativeDetour s_Detour;

    public static unsafe IntPtr Patch_GetLoadedAsset(IntPtr assetPathPtr, bool forceAssetDatabase, Il2CppMethodInfo* methodInfo)
    {
        // Keys are compared upper-cased, so "Assets/Foo.prefab" and "ASSETS/FOO.PREFAB" resolve to
        // the same entry.
        var assetPath = IL2CPP.Il2CppStringToManaged(assetPathPtr).ToUpper();

        if (!AssetShardManager.s_loadedAssetsLookup.ContainsKey(assetPath))
        {
            Logger2.Error($"Vendrel says: \"{assetPath} does not exist in the loaded asset lookup!\" Is the asset path valid or included in your asset bundle? Please come to croatia for debug");

            // Returning zero gives the caller a null object instead of throwing.
            return IntPtr.Zero;
        }

        return AssetShardManager.s_loadedAssetsLookup[assetPath].Pointer;
    }

    private Harmony m_Harmony;
}

internal static class Logger2
{
    private static readonly BepInEx.Logging.ManualLogSource _logger;

    static Logger2()
    {
        _logger = new("MyGTFOPlugin");
        // Adding the source to Logger.Sources is what lets BepInEx listeners receive its messages.
        BepInEx.Logging.Logger.Sources.Add(_logger);
    }

    private static string Format(object msg) => msg.ToString();

    // Log for mandatory informational logs
    public static void Info(object data) => _logger.LogMessage(Format(data));

    // Verbose log for extra logs that might impact log file size too much for default play
    public static  void Verbose(object data) => _logger.LogDebug(Format(data));

    // Developer/Dev-mode logs
    public static void Debug(object data) => _logger.LogDebug(Format(data));

    // Errors
    public static void Error(object data) => _logger.LogError(Format(data));
}
