/*
 * Drives the battle from Unity's frame loop with a fixed-step accumulator: it runs as many
 * battle.Update ticks as elapsed time allows, then passes the view a blend ratio.
 */
using UnityEngine;

namespace TDBattle
{
    public class BattleUpdate : MonoBehaviour
    {
        private float accumilatedTime;
        private float nextGameTime;
        private float frameLen;
        private Battle battle;

        public void Init(Battle battle)
        {
            this.battle = battle;
            frameLen = BattleDefine.FrameLen;
        }

        private void Update()
        {
            if (battle == null)
                return;
            
            accumilatedTime += Time.deltaTime;
            while (accumilatedTime > nextGameTime)
            {
                battle.Update();
                nextGameTime += frameLen;
            }

            // Fraction of the latest step already elapsed: with frameLen 0.1, accumulated 0.25 and
            // nextGameTime 0.3 it is 0.5.
            float lerpRatio = (accumilatedTime + frameLen - nextGameTime) / frameLen;
            battle.UpdateView(lerpRatio);
        }
    }
}
