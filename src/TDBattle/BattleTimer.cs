/*
 * Hierarchical timing wheel that runs callbacks after a whole number of battle ticks. A near wheel
 * of 256 slots holds timers due within the current 256-tick block, and four level wheels of 64
 * slots each hold later ones, bucketed by higher bits of the expiry tick. Update runs the current
 * near slot, advances the tick, moves one level slot back into the wheels whenever the low bits
 * roll over, then runs the new near slot. TimeOut and NextFrame return the node so callers can
 * later cancel it with RemoveTimer, which only clears its callbacks.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TDBattle
{
    public class TimerNode
    {
        /// <summary>
        /// Absolute tick at which the node fires, compared against the timer's running index.
        /// </summary>
        public uint ExpireTick;
        public OnTimeOutWithArgs CallbackWithArgs;
        public OnTimeOut Callback;
        public object[] UserData;
    }

    /// <summary>
    /// 时间轮定时器
    /// </summary>
    public class BattleTimer
    {
        public const int TimeNearShift = 8;
        public const int TimeNearNum = 1 << TimeNearShift;
        public const int TimeNearMask = TimeNearNum - 1;

        public const int TimeLevelShift = 6;
        public const int TimeLevelNum = 1 << TimeLevelShift;
        public const int TimeLevelMask = TimeLevelNum - 1;

        private LinkedList<TimerNode>[] nearTimerNodes;
        private uint index;
        /// <summary>
        /// Level i buckets nodes by the six bits of the expiry tick starting at bit 8 + 6i.
        /// </summary>
        private LinkedList<TimerNode>[][] levelTimerNodes = new LinkedList<TimerNode>[4][];

        public BattleTimer()
        {
            nearTimerNodes = new LinkedList<TimerNode>[TimeNearNum];

            for (var i = 0; i < TimeNearNum; i++)
                nearTimerNodes[i] = new LinkedList<TimerNode>();

            for (var i = 0; i < 4; i++)
                levelTimerNodes[i] = new LinkedList<TimerNode>[TimeLevelNum];
            for (var i = 0; i < levelTimerNodes.Length; i++)
            {
                for (var j = 0; j < TimeLevelNum; j++)
                {
                    levelTimerNodes[i][j] = new LinkedList<TimerNode>();
                }
            }
        }

        private TimerNode AddTimer(uint time, OnTimeOutWithArgs callback, params object[] userData)
        {
            // A zero delay is raised to one tick so the node never lands in the slot already
            // executed this tick.
            if (time == 0)
                time = 1;
            
            uint expireTick = index + time;
            var timerNode = new TimerNode()
            {
                ExpireTick = expireTick,
                CallbackWithArgs = callback,
                UserData = userData,
                Callback = null,
            };
            AddTimerNode(timerNode);
            return timerNode;
        }

        private TimerNode AddTimer(uint time, OnTimeOut callback)
        {
            if (time <= 0)
                time = 1;

            uint expireTick = index + time;
            var timerNode = new TimerNode()
            {
                ExpireTick = expireTick,
                CallbackWithArgs = null,
                UserData = null,
                Callback = callback,
            };
            AddTimerNode(timerNode);
            return timerNode;
        }

        public TimerNode NextFrame(OnTimeOut callback)
        {
            return AddTimer(1, callback);
        }

        public TimerNode TimeOut(float time, OnTimeOutWithArgs callback, params object[] userData)
        {
            // Seconds are converted by truncation, so a delay shorter than one frame becomes zero
            // and then one tick.
            uint ticks = (uint)(time / BattleDefine.FrameLen);
            return AddTimer(ticks, callback, userData);
        }

        public TimerNode TimeOut(float time, OnTimeOut callback)
        {
            uint ticks = (uint)(time / BattleDefine.FrameLen);
            return AddTimer(ticks, callback);
        }

        private void AddTimerNode(TimerNode node)
        {
            // Cancelled nodes are dropped here, including when a cascade re-adds them.
            if (node.Callback == null && node.CallbackWithArgs == null)
                return;

            uint expireTick = node.ExpireTick;
            // Same 256-tick block as the current index: index 10 and expiry 200 both give 255
            // after OR-ing the mask, so the node goes to near slot 200.
            if ((expireTick | TimeNearMask) == (index | TimeNearMask))
            {
                nearTimerNodes[expireTick & TimeNearMask].AddLast(node);
            }
            else
            {
                var shift = TimeNearShift;
                for (var i = 0; i < 4; i++)
                {
                    // The level 0 mask covers 14 bits: index 10 and expiry 300 agree above bit 13,
                    // so the node goes to level 0 slot (300 >> 8) & 63 = 1. When index reaches
                    // 256, TimerShift re-adds it and it moves to near slot 300 & 255 = 44.
                    var mask = (1 << (shift + TimeLevelShift)) - 1;
                    if ((expireTick | mask) == (index | mask))
                    {
                        levelTimerNodes[i][(expireTick >> shift) & TimeLevelMask].AddLast(node);
                        break;
                    }

                    shift += TimeLevelShift;
                }
            }
        }

        private void TimerExecute()
        {
            uint idx = index & TimeNearMask;
            LinkedList<TimerNode> nodes = nearTimerNodes[idx];
            if (nodes.Count == 0)
                return;
            // The slot gets a fresh list before dispatch, so nodes added by callbacks go into the
            // new list and are not enumerated while the old one is run.
            nearTimerNodes[idx] = new LinkedList<TimerNode>();
            DispatchAll(nodes);
        }

        private void TimerShift()
        {
            index++;
            uint tick = index;
            uint idx = tick & TimeNearMask;
            // Cascading only happens when the low 8 bits wrap to zero, once every 256 ticks.
            if (idx != 0)
                return;

            tick >>= TimeNearShift;

            for (var i = 0; i < 4; i++)
            {
                idx = tick & TimeLevelMask;
                // A zero digit at this level means this level wrapped too, so the search moves up;
                // the first non-zero digit picks the slot to redistribute.
                if (idx == 0)
                {
                    tick >>= TimeLevelShift;
                    continue;
                }

                ReAddAll(levelTimerNodes[i], idx);
                break;
            }
        }

        private void ReAddAll(LinkedList<TimerNode>[] nodesArr, long id)
        {
            LinkedList<TimerNode> nodes = nodesArr[id];
            if (nodes.Count == 0)
                return;

            // Re-adding uses the advanced index, so each node drops into the near wheel or a lower
            // level.
            nodesArr[id] = new LinkedList<TimerNode>();
            foreach (var timerNode in nodes)
            {
                AddTimerNode(timerNode);
            }
        }

        public uint Index => index;

        public void Update()
        {
            // The first call runs whatever sits in the current slot; after the shift the second
            // runs the slot of the new index, including nodes the cascade just moved there.
            TimerExecute();
            TimerShift();
            TimerExecute();
        }

        private void DispatchAll(IEnumerable<TimerNode> timerNodes)
        {
            int startCount = timerNodes.Count();
            foreach (var info in timerNodes)
            {
                if (info.Callback != null)
                {
                    info.Callback();
                }
                else if (info.CallbackWithArgs != null)
                {
                    info.CallbackWithArgs.Invoke(info.UserData);
                }

                // Compares the list's count after each callback with the count at the start and
                // logs when they differ.
                if (timerNodes.Count() != startCount)
                {
                    BattleLog.LogError("timer error");
                }
            }
        }

        public void RemoveTimer(TimerNode timerNode)
        {
            // Cancels by clearing the callbacks; the node stays in its wheel list until its slot
            // is dispatched, where it is skipped, or re-added, where it is dropped.
            timerNode.Callback = null;
            timerNode.CallbackWithArgs = null;
            timerNode.UserData = null;
        }
    }
}
