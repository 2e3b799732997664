// This project's replacement of tolua's runtime, on KeraLua (a real Lua 5.4): the Lua state,
// class registration and the table of C# objects that Lua holds.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using KeraLua;

namespace LuaInterface
{
    public class LuaState
    {
        // Registered functions and the getters and setters never raise a Lua error from C#: they
        // return Mark and a message, and the Lua side raises it, so no longjmp crosses .NET frames.
        private const string Prelude = @"
local MARK, gc, tostr = ...
local function pass(first, ...)
    if first == MARK then error((...), 2) end
    return first, ...
end
local function lift(f) return function(...) return pass(f(...)) end end
local function index(self, key)
    local cls = type(self) == 'userdata' and getmetatable(self) or self
    repeat
        local v = rawget(cls, key)
        if v ~= nil then return v end
        local get = rawget(cls, '.get')[key]
        if get then return pass(get(self)) end
        cls = rawget(cls, '.base')
    until cls == nil
end
local function newindex(self, key, value)
    local cls = type(self) == 'userdata' and getmetatable(self) or self
    repeat
        local set = rawget(cls, '.set')[key]
        if set then return pass(set(self, value)) end
        cls = rawget(cls, '.base')
    until cls == nil
    error('field or property ' .. tostring(key) .. ' is read-only or does not exist', 2)
end
local h = { boxes = setmetatable({}, { __mode = 'v' }), plain = { __gc = gc, __tostring = lift(tostr) } }
function h.newclass(path, base)
    local cls = { ['.get'] = {}, ['.set'] = {}, ['.base'] = base, __index = index, __newindex = newindex, __gc = gc }
    local t = _G
    local ns, name = path:match('^(.-)%.?([^.]+)$')
    for part in ns:gmatch('[^.]+') do
        t[part] = t[part] or {}
        t = t[part]
    end
    t[name] = setmetatable(cls, { __index = index, __newindex = newindex })
    return cls
end
function h.reg(cls, name, f) rawset(cls, name, lift(f)) end
function h.var(cls, name, get, set) cls['.get'][name] = get; cls['.set'][name] = set end
return h
";

        internal static readonly IntPtr Mark = Marshal.AllocHGlobal(1);
        private static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
        private static readonly KeraLua.LuaFunction collect = Collect;
        private static readonly KeraLua.LuaFunction toString = new KeraLua.LuaFunction(ToLua.op_ToString);

        internal readonly Lua lua;
        private readonly int helpers;
        private readonly Dictionary<Type, int> classes = new Dictionary<Type, int>();
        private readonly List<KeraLua.LuaFunction> functions = new List<KeraLua.LuaFunction>();
        // Keyed by reference: UnityEngine.Object overrides == and Equals.
        private readonly Dictionary<object, IntPtr> boxes = new Dictionary<object, IntPtr>(ReferenceEqualityComparer.Instance);
        private readonly Dictionary<IntPtr, object> objects = new Dictionary<IntPtr, object>();
        private readonly ConcurrentQueue<int> released = new ConcurrentQueue<int>();
        private int current;

        public LuaState()
        {
            lua = new Lua(true);
            states[lua.Handle] = this;
            Check(lua.LoadString(Prelude, "tolua"));
            lua.PushLightUserData(Mark);
            lua.PushCFunction(collect);
            lua.PushCFunction(toString);
            Check(lua.PCall(3, 1, 0));
            helpers = lua.Ref(LuaRegistry.Index);
        }

        internal static LuaState Get(IntPtr L)
        {
            return states[Lua.FromIntPtr(L).MainThread.Handle];
        }

        public void BeginClass(Type type, Type baseType, string name = null)
        {
            string className = name ?? type.Name;
            PushHelper("newclass");
            lua.PushString(type.Namespace == null ? className : type.Namespace + "." + className);
            int baseClass;
            if (baseType != null && classes.TryGetValue(baseType, out baseClass))
            {
                lua.RawGetInteger(LuaRegistry.Index, baseClass);
            }
            else
            {
                lua.PushNil();
            }
            Check(lua.PCall(2, 1, 0));
            current = lua.Ref(LuaRegistry.Index);
            classes[type] = current;
        }

        public void RegFunction(string name, LuaCSFunction fn)
        {
            CallHelper("reg", name, fn);
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            CallHelper("var", name, get, set);
        }

        public void EndClass()
        {
            current = 0;
        }

        public void DoFile(string fileName)
        {
            Check(lua.LoadFile(fileName));
            Check(lua.PCall(0, 0, 0));
        }

        /// <summary>
        /// Reads only the global with exactly this name, so "a.b" is not followed into table a as
        /// tolua's GetFunction does. A missing or non-function global gives null, and each call
        /// takes a new registry reference.
        /// </summary>
        public LuaFunction GetFunction(string name)
        {
            if (lua.GetGlobal(name) != LuaType.Function)
            {
                lua.Pop(1);
                return null;
            }
            return new LuaFunction(this, lua.Ref(LuaRegistry.Index));
        }

        private void CallHelper(string helper, string name, params LuaCSFunction[] fns)
        {
            PushHelper(helper);
            lua.RawGetInteger(LuaRegistry.Index, current);
            lua.PushString(name);
            foreach (LuaCSFunction fn in fns)
            {
                if (fn == null)
                {
                    lua.PushNil();
                    continue;
                }
                KeraLua.LuaFunction function = new KeraLua.LuaFunction(fn);
                functions.Add(function);
                lua.PushCFunction(function);
            }
            Check(lua.PCall(2 + fns.Length, 0, 0));
        }

        private void PushHelper(string name)
        {
            lua.RawGetInteger(LuaRegistry.Index, helpers);
            lua.GetField(-1, name);
            lua.Remove(-2);
        }

        internal void Check(LuaStatus status)
        {
            if (status != LuaStatus.OK)
            {
                string message = lua.ToString(-1);
                lua.Pop(1);
                throw new LuaException(message);
            }
        }

        internal void Release(int reference)
        {
            released.Enqueue(reference);
        }

        // Unreferences the functions whose LuaFunction the garbage collector has finalized; runs on
        // the thread that uses the state.
        internal void Unref()
        {
            int reference;
            while (released.TryDequeue(out reference))
            {
                lua.Unref(LuaRegistry.Index, reference);
            }
        }

        internal object ToObject(int pos)
        {
            object obj;
            if (lua.Type(pos) == LuaType.UserData && objects.TryGetValue(lua.ToUserData(pos), out obj))
            {
                return obj;
            }
            return null;
        }

        /// <summary>
        /// A Vector3 or any other struct not listed here goes to PushObject as a userdata box,
        /// whereas tolua pushes a Vector3 as a Lua table.
        /// </summary>
        internal void Push(object obj)
        {
            if (obj == null) lua.PushNil();
            else if (obj is bool) lua.PushBoolean((bool)obj);
            else if (obj is string) lua.PushString((string)obj);
            else if (obj is int || obj is long || obj is short || obj is byte) lua.PushInteger(Convert.ToInt64(obj));
            else if (obj is float || obj is double) lua.PushNumber(Convert.ToDouble(obj));
            else if (obj is LuaByteBuffer) lua.PushBuffer(((LuaByteBuffer)obj).buffer);
            else PushObject(obj);
        }

        // The same object is always the same userdata while Lua holds it; the box table's values
        // are weak, and the userdata's __gc drops the object from the C# side.
        private void PushObject(object obj)
        {
            PushHelper("boxes");
            IntPtr box;
            if (boxes.TryGetValue(obj, out box))
            {
                lua.PushLightUserData(box);
                if (lua.RawGet(-2) != LuaType.Nil)
                {
                    lua.Remove(-2);
                    return;
                }
                lua.Pop(1);
            }
            box = lua.NewUserData(1);
            boxes[obj] = box;
            objects[box] = obj;
            PushMetaTable(obj.GetType());
            lua.SetMetaTable(-2);
            lua.PushLightUserData(box);
            lua.PushCopy(-2);
            lua.RawSet(-4);
            lua.Remove(-2);
        }

        private void PushMetaTable(Type type)
        {
            int cls;
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (classes.TryGetValue(t, out cls))
                {
                    lua.RawGetInteger(LuaRegistry.Index, cls);
                    return;
                }
            }
            PushHelper("plain");
        }

        private static int Collect(IntPtr L)
        {
            LuaState state = Get(L);
            IntPtr box = state.lua.ToUserData(1);
            object obj;
            IntPtr latest;
            if (state.objects.Remove(box, out obj) && state.boxes.TryGetValue(obj, out latest) && latest == box)
            {
                state.boxes.Remove(obj);
            }
            return 0;
        }
    }
}
