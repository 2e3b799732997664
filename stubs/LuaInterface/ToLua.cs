// This project's replacement of tolua's runtime, on KeraLua: reading the arguments of a
// registered function and pushing its results.
using System;
using KeraLua;
using UnityEngine;

namespace LuaInterface
{
    public static class ToLua
    {
        public static void CheckArgsCount(IntPtr L, int count)
        {
            int top = LuaDLL.lua_gettop(L);
            if (top != count)
            {
                throw new LuaException(string.Format("no overload for method takes {0} arguments, {1} expected", top, count));
            }
        }

        public static object ToObject(IntPtr L, int pos)
        {
            return LuaState.Get(L).ToObject(pos);
        }

        public static object CheckObject<T>(IntPtr L, int pos)
        {
            object obj = ToObject(L, pos);
            if (!(obj is T))
            {
                throw ArgumentError(L, pos, typeof(T).FullName);
            }
            return obj;
        }

        public static object CheckObject(IntPtr L, int pos, Type type)
        {
            if (Lua.FromIntPtr(L).IsNil(pos))
            {
                return null;
            }
            object obj = ToObject(L, pos);
            if (!type.IsInstanceOfType(obj))
            {
                throw ArgumentError(L, pos, type.FullName);
            }
            return obj;
        }

        public static void Push(IntPtr L, object obj)
        {
            LuaState.Get(L).Push(obj);
        }

        public static void PushSealed<T>(IntPtr L, T obj)
        {
            Push(L, obj);
        }

        public static void PushObject(IntPtr L, object obj)
        {
            Push(L, obj);
        }

        public static Delegate CheckDelegate<T>(IntPtr L, int pos)
        {
            LuaFunction func = CheckLuaFunction(L, pos);
            if (func == null)
            {
                return null;
            }
            // Only Action and Action<string> are built here, and any other T throws. tolua instead
            // makes a delegate of any registered type through its DelegateFactory.
            if (typeof(T) == typeof(Action))
            {
                return new Action(() => func.Call());
            }
            if (typeof(T) == typeof(Action<string>))
            {
                return new Action<string>(arg => func.Call(arg));
            }
            throw new LuaException("no delegate of type " + typeof(T).FullName + " can call a Lua function");
        }

        public static string CheckString(IntPtr L, int pos)
        {
            Lua lua = Lua.FromIntPtr(L);
            if (lua.IsNil(pos))
            {
                return null;
            }
            if (!lua.IsStringOrNumber(pos))
            {
                throw ArgumentError(L, pos, "string");
            }
            return lua.ToString(pos, false);
        }

        public static Vector3 ToVector3(IntPtr L, int pos)
        {
            Lua lua = Lua.FromIntPtr(L);
            if (!lua.IsTable(pos))
            {
                throw ArgumentError(L, pos, "Vector3");
            }
            lua.GetField(pos, "x");
            lua.GetField(pos, "y");
            lua.GetField(pos, "z");
            Vector3 v = new Vector3((float)lua.ToNumber(-3), (float)lua.ToNumber(-2), (float)lua.ToNumber(-1));
            lua.Pop(3);
            return v;
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int pos)
        {
            Lua lua = Lua.FromIntPtr(L);
            if (lua.IsNil(pos))
            {
                return null;
            }
            if (!lua.IsFunction(pos))
            {
                throw ArgumentError(L, pos, "function");
            }
            lua.PushCopy(pos);
            LuaState state = LuaState.Get(L);
            return new LuaFunction(state, lua.Ref(LuaRegistry.Index));
        }

        [MonoPInvokeCallback(typeof(LuaCSFunction))]
        public static int op_ToString(IntPtr L)
        {
            object obj = ToObject(L, 1);
            LuaDLL.lua_pushstring(L, obj == null ? "null" : obj.ToString());
            return 1;
        }

        internal static LuaException ArgumentError(IntPtr L, int pos, string expected)
        {
            Lua lua = Lua.FromIntPtr(L);
            object obj = ToObject(L, pos);
            string got = obj == null ? lua.TypeName(lua.Type(pos)) : obj.GetType().FullName;
            return new LuaException(string.Format("bad argument #{0} ({1} expected, got {2})", pos, expected, got));
        }
    }
}
