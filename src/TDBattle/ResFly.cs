/*
 * Animates reward pickups flying along randomized cubic Bézier arcs, either in the battle scene or
 * on the UI layer. Each public entry starts one coroutine per item on the shared CoroutineRunner.
 * Each coroutine waits a random delay, spawns a random pooled model from the type's resPool row,
 * tweens it to the destination over one second and then despawns it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using DrareRia;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace TDBattle
{
    /// <summary>
    /// Res Fly
    /// </summary>
    public class ResFly
    {
        /// <summary>
        /// Rows are indexed by type - 1, so type must be 1, 2 or 3, matching the ItemId values; any
        /// other value indexes outside the list.
        /// </summary>
        private static readonly List<string[]> resPool = new List<string[]>()
        {
            new[] { "pgem1", "pgem2", "pgem3" },
            new[] { "gold1", "gold2", "gold3" },
            new[] { "ggem1", "ggem2", "ggem3" },
        };
        
        public struct ItemId
        {
            public const int Crystal = 1;
            public const int Gold = 2;
            public const int Gem = 3;
        }

        /// <summary>
        /// 场景无Monster资源飞行
        /// </summary>
        public static void BattleFly(int type, int count, Vector3 from, Vector3 to, Transform root, Action flyComplete)
        {
            for (int i = 0; i < count; i++)
            {
                // Only the coroutine for i == 0 carries flyComplete, so the callback runs once,
                // when that item lands. Because every item has its own random delay, others may
                // still be in flight at that point. With count 0 the callback never runs.
                CoroutineRunner.Instance.StartCoroutine(RealBattleFly(type, count, from, to, root, i == 0 ? flyComplete : null));
            }
        }

        private static IEnumerator RealBattleFly(int type, int count, Vector3 from, Vector3 to, Transform root, Action flyComplete)
        {
            // Staggers the items by up to half a second so they do not all launch together.
            yield return new WaitForSeconds(Random.Range(0f, 0.5f));
            
            string[] coins = resPool[type - 1];

            GameObject go = EzPool.Spawn(coins[Random.Range(0, coins.Length)], root, from);
            
            Vector3 control1 = new Vector3(Random.Range(-4, 4), 0, 0) + from;
            Vector3 control2 = new Vector3(Random.Range(-0.5f, 0.5f), 0, 0) + to;
            
            Vector3[] pathPos = { to, control1, control2 };
            
            go.transform.localEulerAngles = new Vector3(90, 0, 0);
            go.SetChildrenLayer(BattleLayer.battle);
            go.transform.localScale = Vector3.one * 0.7f;
                
            go.transform.DOPath(pathPos,1f, PathType.CubicBezier , PathMode.Full3D, 10).SetEase(Ease.Linear).OnComplete(
                () =>
                {
                    EzPool.Despawn(go);
                    flyComplete?.Invoke();
                });
        }

        /// <summary>
        /// 战斗界面有UI资源飞行
        /// </summary>
        public static void UIFly(int type, int count, float r, Vector3 center, Vector3 to, Transform root, Action flyComplete)
        {
            for (int i = 0; i < count; i++)
            {
                CoroutineRunner.Instance.StartCoroutine(RealUIFly(type, count, r, center, to, root, i == 0 ? flyComplete : null));
            }
        }

        private static IEnumerator RealUIFly(int type, int count, float r, Vector3 center, Vector3 to, Transform root, Action flyComplete)
        {
            // UI items stagger over up to one second.
            yield return new WaitForSeconds(Random.Range(0f, 1f));

            string[] assets = resPool[type - 1];

            // The start point is random inside a square of half-width r around center; for
            // example, r = 1 gives offsets from -1 to 1 on x and y.
            Vector3 from = new Vector3(Random.Range(-r, r), Random.Range(-r, r), 0) + center;
            GameObject go = EzPool.Spawn(assets[Random.Range(0, assets.Length)], root, from);
            
            Vector3 control1 = new Vector3(Random.Range(-4, 4), 0, 0) + from;
            Vector3 control2 = new Vector3(Random.Range(-0.5f, 0.5f), 0, 0) + to;
            
            Vector3[] pathPos = { to, control1, control2 };
            
            // UI items keep zero rotation and go on the UI layer, while the scene version tilts 90
            // degrees on x and uses the battle layer.
            go.transform.localEulerAngles = new Vector3(0, 0, 0);
            go.SetChildrenLayer(BattleLayer.ui);
            go.transform.localScale = Vector3.one * 0.7f;
                
            go.transform.DOPath(pathPos,1f, PathType.CubicBezier , PathMode.Full3D, 10).SetEase(Ease.Linear).OnComplete(
                () =>
                {
                    EzPool.Despawn(go);
                    flyComplete?.Invoke();
                });
        }
    }
}
