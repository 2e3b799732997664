/*
 * Exposes Game.GlobalConfig to Lua, declared with Core.Singleton<Game.GlobalConfig> as its base,
 * so scripts can create configs with New and read or write their settings fields. Register maps a
 * constructor stub and ten getter and setter pairs. Each getter reads the instance at stack index
 * 1 and pushes one value; each setter reads the new value at index 2 and assigns it. Ints travel
 * as Lua numbers, the long id as a 64-bit value and the flags as Lua booleans. Any exception,
 * including one caused by a nil instance, is turned into a Lua error by toluaL_exception.
 */
using System;
using UnityEngine;
using LuaInterface;

public class Game_GlobalConfigWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.GlobalConfig), typeof(Core.Singleton<Game.GlobalConfig>));
		// Calling GlobalConfig.New() in Lua reaches _CreateGame_GlobalConfig.
		L.RegFunction("New", new LuaCSFunction(_CreateGame_GlobalConfig));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Every field is registered with both a getter and a setter, so each one is readable and
		// writable from Lua.
		L.RegVar("standord_screen_width", new LuaCSFunction(get_standord_screen_width), new LuaCSFunction(set_standord_screen_width));
		L.RegVar("standord_screen_height", new LuaCSFunction(get_standord_screen_height), new LuaCSFunction(set_standord_screen_height));
		L.RegVar("is_res_mode_debug", new LuaCSFunction(get_is_res_mode_debug), new LuaCSFunction(set_is_res_mode_debug));
		L.RegVar("is_open_zbs_debugger", new LuaCSFunction(get_is_open_zbs_debugger), new LuaCSFunction(set_is_open_zbs_debugger));
		L.RegVar("is_open_luaide_debug", new LuaCSFunction(get_is_open_luaide_debug), new LuaCSFunction(set_is_open_luaide_debug));
		L.RegVar("is_open_net_msg_encrypt", new LuaCSFunction(get_is_open_net_msg_encrypt), new LuaCSFunction(set_is_open_net_msg_encrypt));
		L.RegVar("is_open_lua_file_encrypt", new LuaCSFunction(get_is_open_lua_file_encrypt), new LuaCSFunction(set_is_open_lua_file_encrypt));
		L.RegVar("is_open_lua_socket", new LuaCSFunction(get_is_open_lua_socket), new LuaCSFunction(set_is_open_lua_socket));
		L.RegVar("is_open_res_update", new LuaCSFunction(get_is_open_res_update), new LuaCSFunction(set_is_open_res_update));
		L.RegVar("app_identity_id", new LuaCSFunction(get_app_identity_id), new LuaCSFunction(set_app_identity_id));
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateGame_GlobalConfig(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments on the stack. New takes none, since it is
			// called with dot syntax and no receiver is passed.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				// Each successful call builds a separate object with the parameterless
				// constructor.
				Game.GlobalConfig obj = new Game.GlobalConfig();
				// PushObject wraps the new object as userdata so Lua can index its fields through
				// the stubs below.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any argument, even nil, makes the count nonzero and leads here, where luaL_throw
				// raises the message as a Lua error.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.GlobalConfig.New");
			}
		}
		catch (Exception e) 
		{ 
			return LuaDLL.toluaL_exception(L, e); 
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_standord_screen_width(IntPtr L)
	{
		// o is kept outside the try so the catch can give the receiver to toluaL_exception
		// together with the nil-index message for the case where the receiver was nil.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// A nil receiver casts to null, and the field read on the next line then throws a
			// NullReferenceException that the catch reports.
			Game.GlobalConfig obj = (Game.GlobalConfig)o;
			int ret = obj.standord_screen_width;
			// Every int value fits exactly in a Lua number, so pushing it loses nothing.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index standord_screen_width on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_standord_screen_height(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GlobalConfig obj = (Game.GlobalConfig)o;
			int ret = obj.standord_screen_height;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index standord_screen_height on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_is_res_mode_debug(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GlobalConfig obj = (Game.GlobalConfig)o;
			// Booleans map directly onto Lua true and false, with no conversion from numbers.
			bool ret = obj.is_res_mode_debug;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index is_res_mode_debug on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_is_open_zbs_debugger(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GlobalConfig obj = (Game.GlobalConfig)o;
			bool ret = obj.is_open_zbs_debugger;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index is_open_zbs_debugger on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_is_open_luaide_debug(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GlobalConfig obj = (Game.GlobalConfig)o;
			bool ret = obj.is_open_luaide_debug;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index is_open_luaide_debug on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_is_open_net_msg_encrypt(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GlobalConfig obj = (Game.GlobalConfig)o;
			bool ret = obj.is_open_net_msg_encrypt;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index is_open_net_msg_encrypt on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_is_open_lua_file_encrypt(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GlobalConfig obj = (Game.GlobalConfig)o;
			bool ret = obj.is_open_lua_file_encrypt;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index is_open_lua_file_encrypt on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_is_open_lua_socket(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GlobalConfig obj = (Game.GlobalConfig)o;
			bool ret = obj.is_open_lua_socket;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index is_open_lua_socket on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_is_open_res_update(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GlobalConfig obj = (Game.GlobalConfig)o;
			// This flag follows the same read-and-push pattern as the other boolean getters, so
			// adding a new flag means copying one of these stubs and its RegVar entry.
			bool ret = obj.is_open_res_update;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index is_open_res_update on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_app_identity_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GlobalConfig obj = (Game.GlobalConfig)o;
			// The field is 64-bit, so it cannot go through a plain Lua number without risk. A
			// double is exact only up to 2^53, so 9007199254740993 would read back as
			// 9007199254740992.
			long ret = obj.app_identity_id;
			// tolua_pushint64 keeps all 64 bits of the id.
			LuaDLL.tolua_pushint64(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index app_identity_id on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_standord_screen_width(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GlobalConfig obj = (Game.GlobalConfig)o;
			// luaL_checknumber returns a double, and the cast truncates toward zero: 1920.9 is
			// stored as 1920, and -3.7 as -3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.standord_screen_width = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index standord_screen_width on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_standord_screen_height(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GlobalConfig obj = (Game.GlobalConfig)o;
			// This follows the same truncation as the width setter, so a fractional height from
			// Lua silently loses its fraction.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.standord_screen_height = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index standord_screen_height on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_is_res_mode_debug(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GlobalConfig obj = (Game.GlobalConfig)o;
			// The new value is read from index 2 as a Lua boolean, with the instance at index 1
			// cast first.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.is_res_mode_debug = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index is_res_mode_debug on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_is_open_zbs_debugger(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GlobalConfig obj = (Game.GlobalConfig)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.is_open_zbs_debugger = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index is_open_zbs_debugger on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_is_open_luaide_debug(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GlobalConfig obj = (Game.GlobalConfig)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.is_open_luaide_debug = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index is_open_luaide_debug on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_is_open_net_msg_encrypt(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GlobalConfig obj = (Game.GlobalConfig)o;
			// The value check happens after the cast, so a nil instance with a valid boolean still
			// fails at the assignment and reports the nil-index message.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.is_open_net_msg_encrypt = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index is_open_net_msg_encrypt on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_is_open_lua_file_encrypt(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GlobalConfig obj = (Game.GlobalConfig)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.is_open_lua_file_encrypt = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index is_open_lua_file_encrypt on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_is_open_lua_socket(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GlobalConfig obj = (Game.GlobalConfig)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.is_open_lua_socket = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index is_open_lua_socket on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_is_open_res_update(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GlobalConfig obj = (Game.GlobalConfig)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			// The assignment only stores the flag on this instance; the stub itself starts no
			// update work.
			obj.is_open_res_update = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index is_open_res_update on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_app_identity_id(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GlobalConfig obj = (Game.GlobalConfig)o;
			// tolua_checkint64 reads a 64-bit value from index 2. An id beyond the exact range of
			// a double can therefore be set without rounding when Lua passes it as an int64.
			long arg0 = LuaDLL.tolua_checkint64(L, 2);
			obj.app_identity_id = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index app_identity_id on a nil value");
		}
	}
}
