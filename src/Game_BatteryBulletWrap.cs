/*
 * Exposes the fields of Game.BatteryBullet to Lua scripts as properties that can be read and
 * assigned, plus an equality operator and a string conversion. Register must run on a LuaState
 * before Lua code can use these names, and it maps each Lua-side name to one of the static
 * callbacks below. Each callback receives the raw Lua state pointer and takes the bullet from
 * stack slot 1. Setters also take the new value from slot 2. Each callback returns how many values
 * it pushed back to Lua, and it turns any exception into a Lua error instead of letting it escape
 * into native code.
 */
using System;
using LuaInterface;

public class Game_BatteryBulletWrap
{
	public static void Register(LuaState L)
	{
		// Everything registered between BeginClass and EndClass attaches to this type, with
		// UnityEngine.MonoBehaviour named as its base class.
		L.BeginClass(typeof(Game.BatteryBullet), typeof(UnityEngine.MonoBehaviour), null);
		// __eq is the metamethod Lua consults for the == operator, so comparing two bullets from
		// Lua runs op_Equality instead of a plain identity check.
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, so the name can be both read and assigned from
		// Lua.
		L.RegVar("enter", new LuaCSFunction(get_enter), new LuaCSFunction(set_enter));
		L.RegVar("stay", new LuaCSFunction(get_stay), new LuaCSFunction(set_stay));
		L.RegVar("exit", new LuaCSFunction(get_exit), new LuaCSFunction(set_exit));
		L.RegVar("moveSpeed", new LuaCSFunction(get_moveSpeed), new LuaCSFunction(set_moveSpeed));
		L.RegVar("spriteMove", new LuaCSFunction(get_spriteMove), new LuaCSFunction(set_spriteMove));
		L.RegVar("OnTriggerEnterCallBack", new LuaCSFunction(get_OnTriggerEnterCallBack), new LuaCSFunction(set_OnTriggerEnterCallBack));
		L.RegVar("OnTriggerStayCallBack", new LuaCSFunction(get_OnTriggerStayCallBack), new LuaCSFunction(set_OnTriggerStayCallBack));
		L.RegVar("OnTriggerExitCallBack", new LuaCSFunction(get_OnTriggerExitCallBack), new LuaCSFunction(set_OnTriggerExitCallBack));
		L.RegVar("rigidbody2D", new LuaCSFunction(get_rigidbody2D), new LuaCSFunction(set_rigidbody2D));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			// Throws unless exactly two arguments were passed, and the catch reports that throw as
			// a Lua error.
			ToLua.CheckArgsCount(L, 2);
			// An argument that is not a UnityEngine.Object fails this cast, and the catch reports
			// it.
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object obj2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// This uses UnityEngine.Object's overloaded ==, so a destroyed object compares equal
			// to null rather than only checking references.
			bool o = obj == obj2;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			// The caught exception becomes a Lua error, so failures never cross back as CLR
			// exceptions.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_enter(IntPtr L)
	{
		// Declared outside the try so the catch can still pass the target, possibly null, to
		// toluaL_exception together with the nil-index message.
		object o = null;

		try
		{
			// Slot 1 holds the bullet. A null here passes the cast, but then the field read
			// throws, and the catch reports it with the message below.
			o = ToLua.ToObject(L, 1);
			Game.BatteryBullet obj = (Game.BatteryBullet)o;
			bool ret = obj.enter;
			LuaDLL.lua_pushboolean(L, ret);
			// One value was pushed, so the getter returns 1.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enter on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_stay(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.BatteryBullet obj = (Game.BatteryBullet)o;
			bool ret = obj.stay;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index stay on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_exit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.BatteryBullet obj = (Game.BatteryBullet)o;
			bool ret = obj.exit;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index exit on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_moveSpeed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.BatteryBullet obj = (Game.BatteryBullet)o;
			float ret = obj.moveSpeed;
			// lua_pushnumber takes a double, so the float widens without loss on its way to Lua.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index moveSpeed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_spriteMove(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.BatteryBullet obj = (Game.BatteryBullet)o;
			float ret = obj.spriteMove;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spriteMove on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnTriggerEnterCallBack(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.BatteryBullet obj = (Game.BatteryBullet)o;
			// The delegate is pushed as it stands and is null when nothing has been assigned.
			Action<string> ret = obj.OnTriggerEnterCallBack;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnTriggerEnterCallBack on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnTriggerStayCallBack(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.BatteryBullet obj = (Game.BatteryBullet)o;
			// The stay and exit callbacks are plain Action with no argument, unlike the enter
			// callback's Action<string>.
			Action ret = obj.OnTriggerStayCallBack;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnTriggerStayCallBack on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnTriggerExitCallBack(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.BatteryBullet obj = (Game.BatteryBullet)o;
			Action ret = obj.OnTriggerExitCallBack;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnTriggerExitCallBack on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_rigidbody2D(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.BatteryBullet obj = (Game.BatteryBullet)o;
			UnityEngine.Rigidbody2D ret = obj.rigidbody2D;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rigidbody2D on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_enter(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.BatteryBullet obj = (Game.BatteryBullet)o;
			// luaL_checkboolean raises a Lua error if slot 2 is not a boolean, so a wrong type
			// never reaches the field.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.enter = arg0;
			// Setters push nothing back, so they return 0.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enter on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_stay(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.BatteryBullet obj = (Game.BatteryBullet)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.stay = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index stay on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_exit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.BatteryBullet obj = (Game.BatteryBullet)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.exit = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index exit on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_moveSpeed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.BatteryBullet obj = (Game.BatteryBullet)o;
			// luaL_checknumber yields a double that is narrowed to float. For example, 0.1 from
			// Lua is stored as the nearest float, about 0.100000001.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.moveSpeed = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index moveSpeed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_spriteMove(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.BatteryBullet obj = (Game.BatteryBullet)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.spriteMove = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spriteMove on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnTriggerEnterCallBack(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.BatteryBullet obj = (Game.BatteryBullet)o;
			// CheckDelegate converts the Lua function in slot 2 into an Action<string>, so the
			// stored callback takes one string argument.
			Action<string> arg0 = (Action<string>)ToLua.CheckDelegate<Action<string>>(L, 2);
			obj.OnTriggerEnterCallBack = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnTriggerEnterCallBack on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnTriggerStayCallBack(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.BatteryBullet obj = (Game.BatteryBullet)o;
			// Here the Lua function becomes a parameterless Action, matching the stay field's
			// type.
			Action arg0 = (Action)ToLua.CheckDelegate<Action>(L, 2);
			obj.OnTriggerStayCallBack = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnTriggerStayCallBack on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnTriggerExitCallBack(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.BatteryBullet obj = (Game.BatteryBullet)o;
			Action arg0 = (Action)ToLua.CheckDelegate<Action>(L, 2);
			obj.OnTriggerExitCallBack = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnTriggerExitCallBack on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_rigidbody2D(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.BatteryBullet obj = (Game.BatteryBullet)o;
			// CheckObject verifies that slot 2 holds a Rigidbody2D before the cast and raises a
			// Lua error otherwise.
			UnityEngine.Rigidbody2D arg0 = (UnityEngine.Rigidbody2D)ToLua.CheckObject(L, 2, typeof(UnityEngine.Rigidbody2D));
			obj.rigidbody2D = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rigidbody2D on a nil value");
		}
	}
}
