// Stand-in for the game's own classes: plain bodies, only the members that are called.
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using GameData;
using Il2CppInterop.Runtime;
using Il2CppInterop.Runtime.Runtime;
using UnityEngine;

namespace AssetShards
{
    public unsafe class AssetShardManager
    {
        public static Il2CppSystem.Collections.Generic.Dictionary<string, UnityEngine.Object> s_loadedAssetsLookup = new();

        private static readonly MethodInfo s_GetLoadedAsset = typeof(AssetShardManager).GetMethod(nameof(GetLoadedAsset));

        static AssetShardManager()
        {
            IL2CPP.s_NativeMethods[s_GetLoadedAsset] = (IntPtr)(delegate* unmanaged<IntPtr, int, Il2CppMethodInfo*, IntPtr>)&NativeGetLoadedAsset;
        }

        public static T GetLoadedAsset<T>(string assetPath, bool forceAssetDatabase)
        {
            var native = (delegate* unmanaged<IntPtr, int, Il2CppMethodInfo*, IntPtr>)IL2CPP.s_NativeMethods[s_GetLoadedAsset];
            var path = Marshal.StringToHGlobalUni(assetPath);
            var result = native(path, forceAssetDatabase ? 1 : 0, null);
            Marshal.FreeHGlobal(path);
            return result == IntPtr.Zero ? default : (T)GCHandle.FromIntPtr(result).Target;
        }

        [UnmanagedCallersOnly]
        private static IntPtr NativeGetLoadedAsset(IntPtr assetPath, int forceAssetDatabase, Il2CppMethodInfo* methodInfo)
        {
            return s_loadedAssetsLookup.TryGetValue(Marshal.PtrToStringUni(assetPath), out var obj) ? obj.Pointer : IntPtr.Zero;
        }
    }
}

namespace GameData
{
    public record ModelData(string ModelFile, string ModelCustomization);

    public record EnemyDataBlock(string name, uint persistentID, ModelData[] ModelDatas);
}

namespace Enemies
{
    public static class EnemyPrefabManager
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void BuildEnemyPrefab(EnemyDataBlock data)
        {
        }
    }
}

public record struct sCB_CustomPrefabDef(string Align, GameObject Prefab, float ScaleTweak);

public class CB_CustomPrefab
{
    public sCB_CustomPrefabDef[] prefabs;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Customize(GameObject go)
    {
    }
}

namespace LevelGeneration
{
    public class ChecksumGenerator_64
    {
        public ulong Checksum { get; private set; } = 14695981039346656037;

        // Each value folds into the running checksum, so the order of inserts matters.
        public void Insert(uint value) => Checksum = (Checksum ^ value) * 1099511628211;
    }

    public record SeedDebugger(uint Seed)
    {
        public void GenerateChecksum(ChecksumGenerator_64 checksum) => checksum.Insert(Seed);
    }

    public record SeededRandom(uint Seed)
    {
        public SeedDebugger SeedDebugger { get; } = new(Seed);
    }

    public static class Builder
    {
        public static SeededRandom BuildSeedRandom, HostIDSeedRandom, SessionSeedRandom;
        public static ChecksumGenerator_64 CombinedCheckSum;
    }

    public class LG_Factory
    {
        public string m_currentBatchName;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetNewJob()
        {
        }
    }
}

namespace XXHashing
{
    public static class XXHash
    {
        public static uint Checksum;
    }
}
