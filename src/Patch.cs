/*
 * Adds Harmony hooks for enemy and level building. Before BuildEnemyPrefab, it logs the enemy's
 * model info. CB_CustomPrefab.Customize is fully replaced: the new version maps the target's
 * transforms by name and attaches each configured prefab to its named align point. After
 * LG_Factory.GetNewJob, it rebuilds and logs a combined checksum from the builder's seed randoms.
 */
using System;
using System.Collections.Generic;
using HarmonyLib;
using GameData;
using UnityEngine;
using Enemies;
using LevelGeneration;
using Il2CppSystem.Collections.Generic;

namespace MyCoolPlugin3;

[HarmonyPatch]
public class Patch
{
    [HarmonyPrefix]
    [HarmonyPatch(typeof(EnemyPrefabManager), nameof(EnemyPrefabManager.BuildEnemyPrefab))]
    public static void Pre_BuildEnemyPrefab(EnemyDataBlock data)
    {
        // Only the first ModelDatas entry is read, so at least one entry is expected.
        Logger2.Debug($"EnemyDB {data.name} - {data.persistentID}, EnemyPrefab {data.ModelDatas[0].ModelFile} CustomPrefab {data.ModelDatas[0].ModelCustomization} ");
    }

    [HarmonyPrefix]
    [HarmonyPatch(typeof(CB_CustomPrefab), nameof(CB_CustomPrefab.Customize))]
    public static bool Replace_Customize(CB_CustomPrefab __instance, GameObject go)
    {
        System.Collections.Generic.Dictionary<string, Transform> map = new(); // Maps every transform in the copy with its name.
        // The queue gives a breadth-first walk, so parents are mapped before their children.
        System.Collections.Generic.Queue<Transform> TransformQueue = new();
        
        TransformQueue.Enqueue(go.transform);

        while (TransformQueue.Count > 0)
        {
            Transform t = TransformQueue.Dequeue();
            // When names repeat, the first and shallowest transform wins; a deeper duplicate is
            // logged and ignored, but its children are still walked.
            if (!map.ContainsKey(t.name))
            {
                map.Add(t.name, t);
            }
            else
            {

                Logger2.Error($"Duplicate transform key! {t.name}\n Skipping this transform...");
            }
            
            int childCount = t.childCount;
            for (int i = 0; i < childCount; i++)
            {
                TransformQueue.Enqueue(t.GetChild(i));
            }
        }

        // Instantiate all custom prefabs
        for (int i = 0; i < __instance.prefabs.Length; i++)
        {
            sCB_CustomPrefabDef cPrefabDef = __instance.prefabs[i];

            // A missing align name is reported to Unity's own log, and only that prefab is
            // skipped.
            if (!map.ContainsKey(cPrefabDef.Align))
            {
                Debug.LogError("ERROR : CB_CustomPrefab : Unable to find " + cPrefabDef.Align);
            }
            else
            {
                // Passing false for worldPositionStays keeps the prefab's local pose relative to
                // the align transform.
                var go2 = UnityEngine.Object.Instantiate(cPrefabDef.Prefab, map[cPrefabDef.Align], false);
                // This overwrites the instance's scale; for example, a ScaleTweak of 1.5 gives
                // (1.5, 1.5, 1.5).
                go2.transform.localScale = Vector3.one * cPrefabDef.ScaleTweak;
            }
        }
        // Clear map dictionary.
        map.Clear();

        // Returning false makes Harmony skip the original Customize.
        return false;
    }

    [HarmonyPatch(typeof(LG_Factory), nameof(LG_Factory.GetNewJob))]
    [HarmonyPostfix]
    public static void LG_Factory_GetNewJob(LG_Factory __instance)
    {
        // A fresh generator for each job keeps earlier jobs' data out of the total.
        Builder.CombinedCheckSum = new ChecksumGenerator_64();

        Builder.BuildSeedRandom.SeedDebugger.GenerateChecksum(Builder.CombinedCheckSum);
        Builder.HostIDSeedRandom.SeedDebugger.GenerateChecksum(Builder.CombinedCheckSum);
        Builder.SessionSeedRandom.SeedDebugger.GenerateChecksum(Builder.CombinedCheckSum);

        // The XXHash checksum is folded in after the three seed checksums.
        Builder.CombinedCheckSum.Insert(XXHashing.XXHash.Checksum);
        Logger2.Debug($"{__instance.m_currentBatchName} :: TOTAL CHECKSUM: {Builder.CombinedCheckSum.Checksum}");
    }
}
