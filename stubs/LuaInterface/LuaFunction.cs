// This project's replacement of tolua's runtime, on KeraLua: a Lua function held by C#, and the
// small types that the registered functions use.
using System;
using KeraLua;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr L);

    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    public class LuaException : Exception
    {
        public LuaException(string message) : base(message)
        {
        }
    }

    public class LuaByteBuffer
    {
        public byte[] buffer;

        public LuaByteBuffer(byte[] buffer)
        {
            this.buffer = buffer;
        }
    }

    public static class StackTraits<T>
    {
        public static T Check(IntPtr L, int pos)
        {
            return (T)ToLua.CheckObject<T>(L, pos);
        }
    }

    public class LuaFunction
    {
        private readonly LuaState state;
        private readonly int reference;

        internal LuaFunction(LuaState state, int reference)
        {
            this.state = state;
            this.reference = reference;
        }

        ~LuaFunction()
        {
            state.Release(reference);
        }

        public void Call(params object[] args)
        {
            state.Unref();
            state.lua.RawGetInteger(LuaRegistry.Index, reference);
            foreach (object arg in args)
            {
                state.Push(arg);
            }
            state.Check(state.lua.PCall(args.Length, 0, 0));
        }
    }
}
