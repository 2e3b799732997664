using System.IO;
using Core;
using UnityEngine;
using Xunit;

// The program's singletons and its one Lua state are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Runs Lua as the game does, through LuaManager's state: the body becomes a function of a file
    /// under Lua/ and gets the arguments as "...". In it, fails(text, f, ...) asserts that f raises
    /// a Lua error that contains text.
    /// </summary>
    public static class LuaTest
    {
        private const string Helpers = "local function fails(text, f, ...) local ok, err = pcall(f, ...) "
            + "assert(not ok, 'no error for ' .. text) assert(string.find(err, text, 1, true), err) end\n";

        public static void Run(string body, params object[] args)
        {
            WriteFile("Test.lua", "function Test(...)\n" + Helpers + body + "\nend");
            Singleton<LuaManager>.Instance().DoFile("Test.lua");
            Singleton<LuaManager>.Instance().CallFunction("Test", args);
        }

        public static void WriteFile(string fileName, string code)
        {
            Directory.CreateDirectory(Path.Combine(Application.dataPath, "Lua"));
            File.WriteAllText(Path.Combine(Application.dataPath, "Lua", fileName), code);
        }
    }
}
