// This project's replacement of tolua's runtime, on KeraLua: the stack calls of the registered
// functions. Errors are returned to the Lua side, which raises them (see LuaState).
using System;
using KeraLua;

namespace LuaInterface
{
    public static class LuaDLL
    {
        public static void lua_pushboolean(IntPtr L, bool value)
        {
            Lua.FromIntPtr(L).PushBoolean(value);
        }

        public static void lua_pushnumber(IntPtr L, double value)
        {
            Lua.FromIntPtr(L).PushNumber(value);
        }

        public static void lua_pushinteger(IntPtr L, long value)
        {
            Lua.FromIntPtr(L).PushInteger(value);
        }

        public static void lua_pushstring(IntPtr L, string value)
        {
            Lua.FromIntPtr(L).PushString(value);
        }

        // Lua 5.4 integers are 64-bit, so an int64 is a plain Lua integer.
        public static void tolua_pushint64(IntPtr L, long value)
        {
            Lua.FromIntPtr(L).PushInteger(value);
        }

        public static long tolua_checkint64(IntPtr L, int pos)
        {
            Lua lua = Lua.FromIntPtr(L);
            return lua.IsInteger(pos) ? lua.ToInteger(pos) : (long)luaL_checknumber(L, pos);
        }

        public static bool luaL_checkboolean(IntPtr L, int pos)
        {
            Lua lua = Lua.FromIntPtr(L);
            if (lua.Type(pos) != LuaType.Boolean)
            {
                throw ToLua.ArgumentError(L, pos, "boolean");
            }
            return lua.ToBoolean(pos);
        }

        /// <summary>
        /// Only a value whose Lua type is number passes, so a numeric string such as "3" is an
        /// argument error here, while Lua's luaL_checknumber converts it to 3.
        /// </summary>
        public static double luaL_checknumber(IntPtr L, int pos)
        {
            Lua lua = Lua.FromIntPtr(L);
            if (lua.Type(pos) != LuaType.Number)
            {
                throw ToLua.ArgumentError(L, pos, "number");
            }
            return lua.ToNumber(pos);
        }

        public static int lua_gettop(IntPtr L)
        {
            return Lua.FromIntPtr(L).GetTop();
        }

        public static int luaL_throw(IntPtr L, string message)
        {
            Lua lua = Lua.FromIntPtr(L);
            lua.PushLightUserData(LuaState.Mark);
            lua.PushString(message);
            return 2;
        }

        public static int toluaL_exception(IntPtr L, Exception e)
        {
            return luaL_throw(L, e.Message);
        }

        public static int toluaL_exception(IntPtr L, Exception e, object o, string message)
        {
            return luaL_throw(L, o == null ? message : e.Message);
        }
    }
}
