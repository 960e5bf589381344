/*
 * Static helpers that convert between world positions, grid cells and integer cell addresses, plus
 * direction, clamping and hex color parsing.
 */
using System;
using UnityEngine;

namespace TDBattle
{
    public static class BattleFunc
    {
        public static Vector2Int GetGridPos(float fx, float fy)
        {
            // Rounds half up: 2.5 gives 3, 1.49 gives 1, and -2.5 gives -2.
            return new Vector2Int()
            {
                x = (int)Math.Floor(fx+0.5f),
                y = (int)Math.Floor(fy+0.5f)
            };
        }
        public static Vector2Int GetGridPos(Vector2 pos)
        {
            return new Vector2Int()
            {
                x = (int)Math.Floor(pos.x + 0.5f),
                y = (int)Math.Floor(pos.y + 0.5f)
            };
        }
        public static Vector2Int Address2GridPos(int address)
        {
            // Inverts GridPos2Address for x >= 0 and y from -99 to 0, using truncating division:
            // address -305 gives x = 3 and y = -5.
            return new Vector2Int()
            {
                x = address / -100,
                y = address % -100,
            };
        }
        public static int GridPos2Address(Vector2Int gridPos)
        {
            return gridPos.x * -100 + gridPos.y;
        }
        public static Vector2 ToVector2(this Vector3 v)
        {
            return new Vector2(v.x, v.z);
        }
        public static T Clamp<T>(T value, T min, T max)
        where T : System.IComparable<T>
        {
            if (value.CompareTo(min) < 0) return min;
            if (value.CompareTo(max) > 0) return max;
            return value;
        }

        public static Dir GetDir(Vector2Int from, Vector2Int to)
        {
            // Equal cells give Invalid. Otherwise it returns the direction of `to` as seen from
            // `from`, with larger y being Up, and compares only one axis.
            if (from == to)
            {
                return Dir.Invalid;
            }
            if (from.x == to.x)
            {
                return from.y < to.y ? Dir.Up : Dir.Down;
            }
            else
            {
                return from.x < to.x ? Dir.Right : Dir.Left;
            }
        }
        public static Color ToColor(string strColor)
        {
            // Reads eight hex digits as RRGGBBAA. The 0xff000000 mask is a uint, so that step runs
            // in long and stays correct when the int is negative; FF8000FF gives (1, 0.502, 0, 1).
            // Six digits such as FF8000 are read as 00FF8000, giving red 0 and alpha 0.
            int colorInt = Convert.ToInt32(strColor, 16);
            long r = (colorInt & (0xff000000)) >> 24;
            int g = (colorInt & (0x00ff0000)) >> 16;
            int b = (colorInt & (0x0000ff00)) >> 8;
            int a = (colorInt & (0x000000ff));
            return new Color(r / 255.0f, g / 255.0f, b / 255.0f, a / 255.0f);
        }
    }
}
