// Plays the host: loads the plugin as BepInEx does, then calls the patched game methods.
using AssetShards;
using LevelGeneration;
using UnityEngine;

// Loading first matters: the calls below only show the plugin's behaviour once its patches are in
// place.
new MyCoolPlugin3.EntryPoint().Load();

// The key is stored in upper case, yet the patched lookup still finds it by a mixed-case path from
// args, as the tests expect.
AssetShardManager.s_loadedAssetsLookup["ASSETS/GUN.PREFAB"] = new GameObject("Gun");
foreach (var path in args)
{
    Console.WriteLine($"{path} -> {AssetShardManager.GetLoadedAsset<UnityEngine.Object>(path, false)?.name ?? "null"}");
}

Enemies.EnemyPrefabManager.BuildEnemyPrefab(new("Striker", 13, new[] { new GameData.ModelData("Striker.prefab", "Custom.prefab") }));

var root = new GameObject("Root");
var mount = new GameObject("Mount");
mount.transform.SetParent(root.transform);
var gun = new sCB_CustomPrefabDef("Mount", new GameObject("Gun"), 2f);
// The second entry copies the first but aligns to a name absent under root, so only one gun is
// placed.
new CB_CustomPrefab { prefabs = new[] { gun, gun with { Align = "Missing" } } }.Customize(root);
var placed = mount.transform.GetChild(0);
Console.WriteLine($"Placed {placed.name} under {mount.name}, scale {placed.localScale}");

(Builder.BuildSeedRandom, Builder.HostIDSeedRandom, Builder.SessionSeedRandom) = (new(1), new(2), new(3));
// The three seeds must be set before GetNewJob, which folds them into a checksum.
new LG_Factory { m_currentBatchName = "Batch" }.GetNewJob();
