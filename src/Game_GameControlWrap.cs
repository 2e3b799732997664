/*
 * Exposes Game.GameControl to Lua through the ToLua binding. Register declares the class with its
 * MonoSingleton base and maps each Lua-visible name to a static stub. Every stub receives the raw
 * Lua state and reads its arguments from the stack, with the receiver at index 1 for instance
 * members. It then calls into GameControl, pushes any result and returns how many values it
 * pushed. Exceptions are not allowed to unwind into native Lua: each catch hands them to
 * toluaL_exception, which turns them into a Lua error. Register has to run on a LuaState before
 * scripts use these names.
 */
using System;
using UnityEngine;
using LuaInterface;

public class Game_GameControlWrap
{
	public static void Register(LuaState L)
	{
		// Naming the base type as the second argument lets Lua resolve members inherited from
		// MonoSingleton through that base class's own registration.
		L.BeginClass(typeof(Game.GameControl), typeof(Game.MonoSingleton<Game.GameControl>));
		L.RegFunction("StartGame", new LuaCSFunction(StartGame));
		L.RegFunction("LoadScene", new LuaCSFunction(LoadScene));
		L.RegFunction("World2UIPos", new LuaCSFunction(World2UIPos));
		L.RegFunction("SetGameSpeed", new LuaCSFunction(SetGameSpeed));
		L.RegFunction("ApplicationQuit", new LuaCSFunction(ApplicationQuit));
		L.RegFunction("SetRaycastFuncCallBack0", new LuaCSFunction(SetRaycastFuncCallBack0));
		L.RegFunction("SetRaycastFuncCallBack1", new LuaCSFunction(SetRaycastFuncCallBack1));
		L.RegFunction("SetRaycastFuncCallBack2", new LuaCSFunction(SetRaycastFuncCallBack2));
		L.RegFunction("RaycastFuncCallBack", new LuaCSFunction(RaycastFuncCallBack));
		// __eq makes Lua's == on two wrapped objects use Unity's Object equality in op_Equality
		// rather than plain userdata identity.
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter and a setter stub, and Lua field reads and writes on the
		// class are routed to them.
		L.RegVar("hasUncompress", new LuaCSFunction(get_hasUncompress), new LuaCSFunction(set_hasUncompress));
		L.RegVar("IsGameFirstEntry", new LuaCSFunction(get_IsGameFirstEntry), new LuaCSFunction(set_IsGameFirstEntry));
		L.RegVar("layerMaskName", new LuaCSFunction(get_layerMaskName), new LuaCSFunction(set_layerMaskName));
		L.RegVar("EditorApplicationQuitHandler", new LuaCSFunction(get_EditorApplicationQuitHandler), new LuaCSFunction(set_EditorApplicationQuitHandler));
		// With a null setter, SceneRoot, UiRoot and UiShareRoot can only be read from Lua.
		L.RegVar("SceneRoot", new LuaCSFunction(get_SceneRoot), null);
		L.RegVar("UiRoot", new LuaCSFunction(get_UiRoot), null);
		L.RegVar("UiShareRoot", new LuaCSFunction(get_UiShareRoot), null);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets ahead-of-time builds such as IL2CPP marshal this static method as a
	/// native callback, so every stub below carries it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int StartGame(IntPtr L)
	{
		try
		{
			// The count includes the receiver, so Lua calls this with colon syntax, as in
			// ctrl:StartGame(). A missing or extra argument raises a Lua error before GameControl
			// is touched.
			ToLua.CheckArgsCount(L, 1);
			Game.GameControl obj = (Game.GameControl)ToLua.CheckObject<Game.GameControl>(L, 1);
			obj.StartGame();
			// Returning 0 tells Lua that nothing was pushed as a result.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadScene(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.GameControl obj = (Game.GameControl)ToLua.CheckObject<Game.GameControl>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			obj.LoadScene(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int World2UIPos(IntPtr L)
	{
		try
		{
			// Five slots are expected: the receiver, a world position, a RectTransform, a Camera
			// and a Lua callback.
			ToLua.CheckArgsCount(L, 5);
			Game.GameControl obj = (Game.GameControl)ToLua.CheckObject<Game.GameControl>(L, 1);
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			UnityEngine.RectTransform arg1 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 3, typeof(UnityEngine.RectTransform));
			UnityEngine.Camera arg2 = (UnityEngine.Camera)ToLua.CheckObject(L, 4, typeof(UnityEngine.Camera));
			// CheckLuaFunction wraps the Lua function in a LuaFunction reference that GameControl
			// can keep and invoke. This stub itself pushes no value back.
			LuaFunction arg3 = ToLua.CheckLuaFunction(L, 5);
			obj.World2UIPos(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetGameSpeed(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.GameControl obj = (Game.GameControl)ToLua.CheckObject<Game.GameControl>(L, 1);
			// luaL_checknumber yields a double, and the cast to float rounds it. For example, 0.1
			// from Lua arrives as the nearest float, about 0.100000001.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.SetGameSpeed(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ApplicationQuit(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.GameControl obj = (Game.GameControl)ToLua.CheckObject<Game.GameControl>(L, 1);
			obj.ApplicationQuit();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetRaycastFuncCallBack0(IntPtr L)
	{
		try
		{
			// The three numbered variants share this shape: receiver, a Lua function, a string,
			// then a second Lua function, each type-checked in that order.
			ToLua.CheckArgsCount(L, 4);
			Game.GameControl obj = (Game.GameControl)ToLua.CheckObject<Game.GameControl>(L, 1);
			LuaFunction arg0 = ToLua.CheckLuaFunction(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			LuaFunction arg2 = ToLua.CheckLuaFunction(L, 4);
			obj.SetRaycastFuncCallBack0(arg0, arg1, arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetRaycastFuncCallBack1(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			Game.GameControl obj = (Game.GameControl)ToLua.CheckObject<Game.GameControl>(L, 1);
			LuaFunction arg0 = ToLua.CheckLuaFunction(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			LuaFunction arg2 = ToLua.CheckLuaFunction(L, 4);
			obj.SetRaycastFuncCallBack1(arg0, arg1, arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetRaycastFuncCallBack2(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			Game.GameControl obj = (Game.GameControl)ToLua.CheckObject<Game.GameControl>(L, 1);
			LuaFunction arg0 = ToLua.CheckLuaFunction(L, 2);
			string arg1 = ToLua.CheckString(L, 3);
			LuaFunction arg2 = ToLua.CheckLuaFunction(L, 4);
			obj.SetRaycastFuncCallBack2(arg0, arg1, arg2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RaycastFuncCallBack(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.GameControl obj = (Game.GameControl)ToLua.CheckObject<Game.GameControl>(L, 1);
			// StackTraits<RaycastHit>.Check converts slot 2 into the RaycastHit value type and
			// raises a Lua error if the slot holds something unsuitable.
			RaycastHit arg0 = StackTraits<RaycastHit>.Check(L, 2);
			obj.RaycastFuncCallBack(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject, unlike CheckObject, accepts nil, which becomes null here, so either side
			// of the comparison may be nil.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Because both operands are typed as UnityEngine.Object, Unity's overloaded == is
			// used, and under it a destroyed object compares equal to null.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			// One boolean was pushed, so the stub returns 1.
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_hasUncompress(IntPtr L)
	{
		try
		{
			// hasUncompress is a static field, so the receiver at index 1 is never read.
			LuaDLL.lua_pushboolean(L, Game.GameControl.hasUncompress);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_IsGameFirstEntry(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushboolean(L, Game.GameControl.IsGameFirstEntry);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_layerMaskName(IntPtr L)
	{
		// o is declared outside the try so the catch can pass it to toluaL_exception along with
		// the nil-index message for the case where the receiver was nil.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// A nil receiver casts to null, so the member read on the next line throws and control
			// lands in the catch.
			Game.GameControl obj = (Game.GameControl)o;
			string ret = obj.layerMaskName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index layerMaskName on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_EditorApplicationQuitHandler(IntPtr L)
	{
		try
		{
			// ToLua.Push converts the static System.Action delegate into a Lua value.
			ToLua.Push(L, Game.GameControl.EditorApplicationQuitHandler);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SceneRoot(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GameControl obj = (Game.GameControl)o;
			UnityEngine.Transform ret = obj.SceneRoot;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index SceneRoot on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_UiRoot(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GameControl obj = (Game.GameControl)o;
			UnityEngine.Transform ret = obj.UiRoot;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UiRoot on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_UiShareRoot(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GameControl obj = (Game.GameControl)o;
			UnityEngine.Transform ret = obj.UiShareRoot;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index UiShareRoot on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_hasUncompress(IntPtr L)
	{
		try
		{
			// Setters take the new value from index 2 because Lua passes the object or class being
			// assigned at index 1. luaL_checkboolean reads that value as a Lua boolean.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			Game.GameControl.hasUncompress = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_IsGameFirstEntry(IntPtr L)
	{
		try
		{
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			Game.GameControl.IsGameFirstEntry = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_layerMaskName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.GameControl obj = (Game.GameControl)o;
			// The string is checked only after the cast, so a nil receiver with a valid string
			// still fails at the assignment and reports the nil-index message.
			string arg0 = ToLua.CheckString(L, 2);
			obj.layerMaskName = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index layerMaskName on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_EditorApplicationQuitHandler(IntPtr L)
	{
		try
		{
			// CheckDelegate builds a System.Action from the Lua value at index 2, and it replaces
			// whatever handler was stored before.
			Game.GameControl.EditorApplicationQuitHandler = (System.Action)ToLua.CheckDelegate<System.Action>(L, 2);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
