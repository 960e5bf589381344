/*
 * Makes the BattleRecord.RecordType enum usable from Lua. __Register builds a class table that
 * holds each of the seven values under its name, plus a __CastFrom converter. __CastFrom turns a
 * Lua number or name string into the matching enum value and pushes it back onto the Lua stack.
 * The object-side registration is left empty, so values carry no instance members. Both methods
 * look up the ObjectTranslator by L, so the state must already have one in the pool.
 */
using System;
using XLua;
using LuaAPI = XLua.LuaDLL.Lua;
using RealStatePtr = System.IntPtr;

namespace XLua.CSObjectWrap
{
    public class BattleRecordRecordTypeWrap
    {
		public static void __Register(RealStatePtr L)
		{
			ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			System.Type type = typeof(BattleRecord.RecordType);
			Utils.BeginObjectRegister(type, L, translator, 0, 0, 0, 0, -1);
			
			
			Utils.EndObjectRegister(type, L, translator, null, null, null, null, null);

		    // The count 8 equals the seven values plus __CastFrom registered below. Keep the two
		    // in step when the enum changes.
		    Utils.BeginClassRegister(type, L, null, 8, 0, 0);
			
			
			// -4 is the stack slot of the class table that BeginClassRegister opened, so each call
			// adds one named field to that table.
			Utils.RegisterObject(L, translator, -4, "KillAllMonsters", BattleRecord.RecordType.KillAllMonsters);
			Utils.RegisterObject(L, translator, -4, "WakeTower", BattleRecord.RecordType.WakeTower);
			Utils.RegisterObject(L, translator, -4, "SleepTower", BattleRecord.RecordType.SleepTower);
			Utils.RegisterObject(L, translator, -4, "MoveTower", BattleRecord.RecordType.MoveTower);
			Utils.RegisterObject(L, translator, -4, "SellTower", BattleRecord.RecordType.SellTower);
			Utils.RegisterObject(L, translator, -4, "BuildTower", BattleRecord.RecordType.BuildTower);
			Utils.RegisterObject(L, translator, -4, "ChangeProperty", BattleRecord.RecordType.ChangeProperty);
			
			Utils.RegisterFunc(L, -4, "__CastFrom", __CastFrom);
			
			Utils.EndClassRegister(type, L, translator);
        }

		
		
		[MonoPInvokeCallback(typeof(XLua.LuaDLL.lua_CSFunction))]
        static int __CastFrom(RealStatePtr L)
		{
		    ObjectTranslator translator = ObjectTranslatorPool.Instance.Find(L);
			LuaTypes lua_type = LuaAPI.lua_type(L, 1);
			if (lua_type == LuaTypes.LUA_TNUMBER)
			{
			    // Any integer is cast straight to the enum, so 3 yields whichever member has
			    // underlying value 3, with no check against the declared names.
			    translator.PushBattleRecordRecordType(L, (BattleRecord.RecordType)LuaAPI.xlua_tointeger(L, 1));
			}
            else if(lua_type == LuaTypes.LUA_TSTRING)
			{
				if(LuaAPI.xlua_is_eq_str(L, 1, "KillAllMonsters"))
				{
					translator.PushBattleRecordRecordType(L, BattleRecord.RecordType.KillAllMonsters);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "WakeTower"))
				{
					translator.PushBattleRecordRecordType(L, BattleRecord.RecordType.WakeTower);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "SleepTower"))
				{
					translator.PushBattleRecordRecordType(L, BattleRecord.RecordType.SleepTower);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "MoveTower"))
				{
					translator.PushBattleRecordRecordType(L, BattleRecord.RecordType.MoveTower);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "SellTower"))
				{
					translator.PushBattleRecordRecordType(L, BattleRecord.RecordType.SellTower);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "BuildTower"))
				{
					translator.PushBattleRecordRecordType(L, BattleRecord.RecordType.BuildTower);
				}
				else if(LuaAPI.xlua_is_eq_str(L, 1, "ChangeProperty"))
				{
					translator.PushBattleRecordRecordType(L, BattleRecord.RecordType.ChangeProperty);
				}
				else
				{
					// luaL_error raises a Lua error, so nothing is pushed and the caller sees the
					// message instead of a value.
					return LuaAPI.luaL_error(L, "invalid string for BattleRecord.RecordType!");
				}
			}
			else
            {
                return LuaAPI.luaL_error(L, "invalid lua type for BattleRecord.RecordType! Expect number or string, got + " + lua_type);
            }
			
			// Exactly one result, the pushed enum value, is handed back to Lua.
			return 1;
        }
    }
}
