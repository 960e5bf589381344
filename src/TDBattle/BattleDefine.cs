/*
 * Fixed simulation step: one fifteenth of a second, about 0.067 s.
 */
namespace TDBattle
{
    public static class BattleDefine
    {
        public static float FrameLen = 1f / 15;
    }
}
