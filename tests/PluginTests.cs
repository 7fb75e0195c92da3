/*
 * Checks the plugin's patches in one process. The static constructor sends console output to a
 * shared writer and loads the plugin once. Each test then calls a stubbed game method and checks
 * its result and the log text it left. The log is never cleared, so tests search it with Contains.
 */
using AssetShards;
using Enemies;
using LevelGeneration;
using UnityEngine;
using Xunit;

namespace MyCoolPlugin3.Tests;

public class PluginTests
{
    private static readonly StringWriter s_Log = new();

    // Harmony patches are process-wide: load once, as the loader does.
    static PluginTests()
    {
        // Output must be captured before Load, or the "Applied all patches!" line checked later
        // would be lost.
        Console.SetOut(s_Log);
        new EntryPoint().Load();
    }

    [Fact]
    public void GetLoadedAssetFindsAnyCaseAndAnswersMissingWithNull()
    {
        var asset = new GameObject("Gun");
        AssetShardManager.s_loadedAssetsLookup["ASSETS/GUN.PREFAB"] = asset;

        Assert.Same(asset, AssetShardManager.GetLoadedAsset<UnityEngine.Object>("Assets/Gun.prefab", false));
        Assert.Null(AssetShardManager.GetLoadedAsset<UnityEngine.Object>("Assets/None.prefab", false));
        Assert.Contains("[Debug:MyGTFOPlugin] Applied all patches!", s_Log.ToString());
        Assert.Contains("[Error:MyGTFOPlugin] Vendrel says: \"ASSETS/NONE.PREFAB does not exist", s_Log.ToString());
    }

    [Fact]
    public void BuildEnemyPrefabLogsTheDataBlock()
    {
        EnemyPrefabManager.BuildEnemyPrefab(new("Striker", 13, new[] { new GameData.ModelData("A.prefab", "B.prefab") }));

        Assert.Contains("EnemyDB Striker - 13, EnemyPrefab A.prefab CustomPrefab B.prefab", s_Log.ToString());
    }

    [Fact]
    public void CustomizePlacesOnTheShallowestAlignAndSkipsUnknown()
    {
        var root = new GameObject("Mount");
        // A second transform also named Mount under root makes the align name ambiguous. The test
        // expects the gun under root, the shallowest match, and a duplicate-key log.
        var deep = new GameObject("Mount");
        deep.transform.SetParent(root.transform);
        var gun = new sCB_CustomPrefabDef("Mount", new GameObject("Gun"), 2f);

        new CB_CustomPrefab { prefabs = new[] { gun, gun with { Align = "Nowhere" } } }.Customize(root);

        var placed = root.transform.GetChild(1);
        // A ScaleTweak of 2 times the default scale (1,1,1) gives (2,2,2). Index 1 is used because
        // deep is root's child 0.
        Assert.Equal(("Gun", new Vector3(2f, 2f, 2f), 0), (placed.name, placed.localScale, deep.transform.childCount));
        Assert.Contains("Duplicate transform key! Mount", s_Log.ToString());
        Assert.Contains("ERROR : CB_CustomPrefab : Unable to find Nowhere", s_Log.ToString());
    }

    [Fact]
    public void GetNewJobLogsAFreshChecksumOfTheSeeds()
    {
        var factory = new LG_Factory { m_currentBatchName = "Batch" };
        (Builder.BuildSeedRandom, Builder.HostIDSeedRandom, Builder.SessionSeedRandom) = (new(1), new(2), new(3));
        factory.GetNewJob();
        var first = Builder.CombinedCheckSum.Checksum;
        factory.GetNewJob();

        // The value stays equal after a second run, which shows the checksum is rebuilt from the
        // seeds rather than folded onto the last total. Changing one seed must then change it.
        Assert.Equal(first, Builder.CombinedCheckSum.Checksum);
        Assert.Contains($"Batch :: TOTAL CHECKSUM: {first}", s_Log.ToString());
        Builder.SessionSeedRandom = new(4);
        factory.GetNewJob();
        Assert.NotEqual(first, Builder.CombinedCheckSum.Checksum);
    }
}
