/*
 * Tests the binding layer as a whole rather than one class. It checks that static fields, instance
 * fields and delegates can be written from Lua and then read both in Lua and in C#. It checks the
 * error messages Lua receives for wrong types, wrong argument counts, read-only members and a
 * wrong self. It also checks that one C# object stays one userdata, that null arrives as nil, and
 * that a Lua error raised in an engine callback comes out in C# as a LuaException.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LuaRuntimeTests
    {
        [Fact]
        public void FieldsOfTheWrapsReadAndWriteFromLua()
        {
            GameControl ctrl = new GameObject("GameControl").AddComponent<GameControl>();
            GameObject bulletObject = new GameObject("Bullet");
            Rigidbody2D body = bulletObject.AddComponent<Rigidbody2D>();
            BatteryBullet bullet = bulletObject.AddComponent<BatteryBullet>();
            BombCurve bomb = new GameObject("Bomb").AddComponent<BombCurve>();
            List<AnimationCurve> curves = new List<AnimationCurve> { new AnimationCurve() };

            // Covers static bool fields, an instance string field, read-only Transform properties,
            // static and instance delegate fields, a Rigidbody2D reference, and a List field.
            // tostring of a component is expected to give the object name followed by the type in
            // parentheses.
            LuaTest.Run(@"
                local ctrl, bullet, bomb, body, curves = ...
                Game.GameControl.hasUncompress = true
                Game.GameControl.IsGameFirstEntry = false
                assert(Game.GameControl.hasUncompress == true and Game.GameControl.IsGameFirstEntry == false)
                ctrl.layerMaskName = 'Enemy'
                assert(ctrl.layerMaskName == 'Enemy')
                assert(tostring(ctrl.SceneRoot) == 'SceneRoot (UnityEngine.Transform)')
                assert(ctrl.UiRoot ~= nil and ctrl.UiShareRoot ~= nil)
                Game.GameControl.EditorApplicationQuitHandler = function() end
                assert(Game.GameControl.EditorApplicationQuitHandler ~= nil)
                Game.GameControl.EditorApplicationQuitHandler = nil
                assert(rawequal(bullet.rigidbody2D, body))
                bullet.rigidbody2D = nil
                bullet.stay, bullet.exit, bullet.spriteMove = true, true, 1.5
                assert(bullet.stay and bullet.exit and bullet.spriteMove == 1.5)
                bullet.OnTriggerStayCallBack = function() end
                bullet.OnTriggerExitCallBack = function() end
                assert(bullet.OnTriggerStayCallBack ~= nil and bullet.OnTriggerExitCallBack ~= nil)
                bomb.m_cuvel = curves
                assert(rawequal(bomb.m_cuvel, curves))
                assert(tostring(bomb) == 'Bomb (Game.BombCurve)')
            ", ctrl, bullet, bomb, body, curves);

            // Each value written in Lua must be visible from C#, including the nil written to
            // rigidbody2D and to the static handler.
            Assert.True(GameControl.hasUncompress);
            Assert.False(GameControl.IsGameFirstEntry);
            Assert.Null(GameControl.EditorApplicationQuitHandler);
            Assert.Equal("Enemy", ctrl.layerMaskName);
            Assert.Null(bullet.rigidbody2D);
            Assert.NotNull(bullet.OnTriggerStayCallBack);
            Assert.Same(curves, bomb.m_cuvel);
        }

        [Fact]
        public void HarmlessMistakesAreLuaErrors()
        {
            GameControl ctrl = new GameObject("GameControl").AddComponent<GameControl>();
            BatteryBullet bullet = new GameObject("Bullet").AddComponent<BatteryBullet>();

            // Each fails line pairs a mistake with the message the binding must raise. An instance
            // field read on the class table is an index on nil. Calling SetGameSpeed with a bullet
            // as self is a type error. The last loop checks that a thousand caught errors in a row
            // still leave the setter working.
            LuaTest.Run(@"
                local ctrl, bullet = ...
                fails('number expected, got string', function() bullet.moveSpeed = 'fast' end)
                fails('no overload for method takes 0 arguments', function() ctrl.StartGame() end)
                fails('invalid arguments to ctor method: Game.GlobalConfig.New', function() Game.GlobalConfig:New() end)
                fails('attempt to index enter on a nil value', function() return Game.BatteryBullet.enter end)
                fails('UiRoot is read-only', function() ctrl.UiRoot = ctrl.SceneRoot end)
                fails('Game.GameControl expected, got Game.BatteryBullet', ctrl.SetGameSpeed, bullet, 1)
                fails('boolean expected, got nil', function() bullet.enter = nil end)
                for i = 1, 1000 do pcall(function() bullet.moveSpeed = 'fast' end) end
                bullet.moveSpeed = 2
                assert(bullet.moveSpeed == 2)
            ", ctrl, bullet);
        }

        [Fact]
        public void AnObjectIsAlwaysTheSameUserdataAndNullIsNil()
        {
            BombCurve bomb = new GameObject("Bomb").AddComponent<BombCurve>();
            // A null field is expected to come back in Lua as nil.
            bomb.m_cuvel = null;

            // The same object is passed twice, and both arguments must be the identical userdata.
            LuaTest.Run(@"
                local bomb, again = ...
                assert(rawequal(bomb, again))
                assert(bomb.m_cuvel == nil)
            ", bomb, bomb);
            // Once Lua has collected its userdata, the object reaches Lua as a new one.
            LuaTest.Run("collectgarbage() collectgarbage()");
            // After collection the object is pushed again, and it must still resolve to the same
            // named component.
            LuaTest.Run("local bomb = ... assert(tostring(bomb) == 'Bomb (Game.BombCurve)')", bomb);
        }

        [Fact]
        public void AnErrorInALuaCallbackBecomesACSharpException()
        {
            GameObject bulletObject = new GameObject("Bullet");
            BatteryBullet bullet = bulletObject.AddComponent<BatteryBullet>();
            // The callback raises a Lua error that includes the name it was given.
            LuaTest.Run("local bullet = ... bullet.enter = true bullet.OnTriggerEnterCallBack = function(name) error('hit by ' .. name) end", bullet);

            Exception e = Record.Exception(() => bulletObject.SendMessage("OnTriggerEnter2D", new GameObject("Enemy").AddComponent<Collider2D>()));

            // The test expects the Lua error to be the inner exception of what SendMessage throws,
            // with the callback's message intact.
            Assert.Contains("hit by Enemy", Assert.IsType<LuaException>(e.InnerException).Message);
        }
    }
}
