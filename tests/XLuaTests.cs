/*
 * Tests xLua glue on a real LuaEnv: the LuaFunction helpers Action, Func, Call, Cast and SetEnv,
 * Util.DumpStack, and enum wrappers reached through __CastFrom. Function runs a chunk and takes
 * its first result as a LuaFunction. Each test instance gets its own LuaEnv, which Dispose
 * releases.
 */
using System;
using UnityEngine;
using XLua;
using Xunit;

namespace Tests
{
    /// <summary>
    /// LuaFunction, Util and the enum wraps, on a real LuaEnv.
    /// </summary>
    public class XLuaTests : IDisposable
    {
        readonly LuaEnv env = new LuaEnv();

        public void Dispose()
        {
            env.Dispose();
        }

        LuaFunction Function(string chunk)
        {
            return (LuaFunction)env.DoString(chunk)[0];
        }

        [Fact]
        public void ActionsAndFuncsPassArgumentsAndResults()
        {
            // A global list that each Action call appends to, so the arguments it passed can be
            // read back in order.
            env.DoString("log = {}");
            Function("return function() log[#log + 1] = 'a' end").Action();
            Function("return function(x) log[#log + 1] = x end").Action("b");
            Function("return function(x, n) log[#log + 1] = x .. n end").Action("c", 3);
            Assert.Equal("a,b,c3", env.DoString("return table.concat(log, ',')")[0]);
            Assert.Equal(7, Function("return function() return 7 end").Func<int>());
            Assert.Equal("x!", Function("return function(s) return s .. '!' end").Func<string, string>("x"));
            // Lua's "/" is float division, so 5 and 2 give 2.5, not 2.
            Assert.Equal(2.5, Function("return function(a, b) return a / b end").Func<int, int, double>(5, 2));
        }

        [Fact]
        public void CallConvertsResultsByDefaultOrByReturnTypes()
        {
            LuaFunction f = Function("return function(a, b) return a + b, a * b, 'x' end");
            // Without return types, Lua integers come back boxed as long.
            Assert.Equal(new object[] { 5L, 6L, "x" }, f.Call(2, 3));
            // Results are converted in order to the given types; the third has no type listed and
            // stays a string.
            Assert.Equal(new object[] { 5, 6.0, "x" }, f.Call(new object[] { 2, 3 }, new[] { typeof(int), typeof(double) }));
        }

        [Fact]
        public void CastBindsDelegatesOnlyAndSetEnvChangesGlobals()
        {
            LuaFunction f = Function("x = 'global' return function(a, b) return x .. (a + b) end");
            Func<int, int, string> add = f.Cast<Func<int, int, string>>();
            Assert.Equal("global5", add(2, 3));
            // Cast only binds delegate types; asking for int throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => f.Cast<int>());

            f.SetEnv((LuaTable)env.DoString("return { x = 'own' }")[0]);
            // The new environment applies even through the delegate bound before SetEnv, while the
            // global x is left unchanged.
            Assert.Equal("own5", add(2, 3));
            Assert.Equal("global", env.DoString("return x")[0]);
        }

        [Fact]
        public void DumpStackPrintsTheStackAndLeavesItAsFound()
        {
            // Replaces print so DumpStack's output is captured in the global printed.
            env.DoString("print = function(...) printed = table.concat({...}, ' ') end");
            env.translator.PushAny(env.L, 1);
            env.translator.PushAny(env.L, "two");
            Util.DumpStack(env.L);
            // The two pushed values are still on the stack after the dump.
            Assert.Equal(2, XLua.LuaDLL.Lua.lua_gettop(env.L));
            Assert.Equal("1 two", env.DoString("return printed")[0]);
        }

        [Fact]
        public void EnumWrapsConvertFromLuaAndRejectUnknownNames()
        {
            object[] values = env.DoString(@"local T = CS.BattleRecord.RecordType
                return T.__CastFrom('SellTower'), T.__CastFrom(4), CS.UnityEngine.TextureFormat.RGBA32, T.__CastFrom(4) == T.SellTower");
            Assert.Equal(new object[] { BattleRecord.RecordType.SellTower, BattleRecord.RecordType.SellTower, TextureFormat.RGBA32, true }, values);

            // An unknown name raises a LuaException whose message starts with the enum's full
            // name.
            LuaException e = Assert.Throws<LuaException>(() => env.DoString("return CS.BattleRecord.RecordType.__CastFrom('nope')"));
            Assert.StartsWith("invalid string for BattleRecord.RecordType!", e.Message);
            Assert.Equal(ChannelType.Android_DY, env.DoString("return CS.ChannelType.__CastFrom('Android_DY')")[0]);
        }
    }
}
