/*
 * Exposes Game.BombCurve to Lua: an indexed lookup of its animation curves, read and write access
 * to the list that holds them, equality and string conversion. Register must be called on a
 * LuaState before Lua code can use these names. Each callback reads its arguments from Lua stack
 * slots 1 and 2 and returns the number of values it pushes.
 */
using System;
using LuaInterface;

public class Game_BombCurveWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.BombCurve), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("GetCuvelByIndex", new LuaCSFunction(GetCuvelByIndex));
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("m_cuvel", new LuaCSFunction(get_m_cuvel), new LuaCSFunction(set_m_cuvel));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCuvelByIndex(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// A first argument that is not a Game.BombCurve is rejected with a Lua error.
			Game.BombCurve obj = (Game.BombCurve)ToLua.CheckObject<Game.BombCurve>(L, 1);
			// The Lua number is truncated toward zero, so 2.9 becomes index 2 and -0.5 becomes 0.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.AnimationCurve o = obj.GetCuvelByIndex(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Unity's overloaded == applies here, so a destroyed curve object compares equal to
			// null.
			bool o = obj == obj2;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_cuvel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.BombCurve obj = (Game.BombCurve)o;
			System.Collections.Generic.List<UnityEngine.AnimationCurve> ret = obj.m_cuvel;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_cuvel on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_cuvel(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.BombCurve obj = (Game.BombCurve)o;
			// Slot 2 must hold a List<AnimationCurve>, and the setter replaces the whole list in
			// one assignment.
			System.Collections.Generic.List<UnityEngine.AnimationCurve> arg0 = (System.Collections.Generic.List<UnityEngine.AnimationCurve>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<UnityEngine.AnimationCurve>));
			obj.m_cuvel = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_cuvel on a nil value");
		}
	}
}
