/*
 * Drives three game classes through their Lua bindings. GlobalConfig is built and changed entirely
 * in Lua. BombCurve gets its curves in C# and is read back from Lua. BatteryBullet is set up in
 * Lua, then receives engine messages sent from C#. C# objects reach each script as its "..."
 * arguments. The bullet test switches between Lua and C# several times and depends on the global
 * hits table surviving from one LuaTest.Run call to the next.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GameClassTests
    {
        [Fact]
        public void GlobalConfigFromLua()
        {
            // Expects the screen width to be stored as an integer, so 1334.9 reads back as 1334.
            // 9007199254740993 is above 2^53 and a double cannot hold it exactly, so the check
            // shows the id keeps integer precision. Calling New with a colon passes the class as
            // an extra argument, which must be rejected.
            LuaTest.Run(@"
                local config = Game.GlobalConfig.New()
                assert(tostring(config) == 'Game.GlobalConfig')
                assert(config.standord_screen_width == 1334 and config.standord_screen_height == 750)
                config.standord_screen_width = 1334.9
                config.standord_screen_height = 720
                assert(math.type(config.standord_screen_width) == 'integer' and config.standord_screen_width == 1334)
                assert(config.standord_screen_height == 720)
                for _, name in ipairs({ 'is_res_mode_debug', 'is_open_zbs_debugger', 'is_open_luaide_debug', 'is_open_net_msg_encrypt',
                        'is_open_lua_file_encrypt', 'is_open_lua_socket', 'is_open_res_update' }) do
                    assert(config[name] == false, name)
                    config[name] = true
                    assert(config[name] == true, name)
                end
                config.app_identity_id = 9007199254740993
                assert(config.app_identity_id == 9007199254740993 and math.type(config.app_identity_id) == 'integer')
                assert(not rawequal(config, Game.GlobalConfig.New()))
                fails('invalid arguments to ctor method: Game.GlobalConfig.New', function() return Game.GlobalConfig:New() end)
            ");
        }

        [Fact]
        public void BombCurveFromLua()
        {
            // Three curves make index 2 the last valid one, so index 3 must raise the out-of-range
            // error.
            BombCurve bomb = new GameObject("Bomb").AddComponent<BombCurve>();
            bomb.m_cuvel.Add(new AnimationCurve());
            bomb.m_cuvel.Add(new AnimationCurve());
            bomb.m_cuvel.Add(new AnimationCurve());

            // The script expects the fractional index 2.7 to reach element 2, the third curve. It
            // also expects m_cuvel to come back as the very list object C# holds.
            LuaTest.Run(@"
                local bomb, list, third = ...
                assert(rawequal(bomb:GetCuvelByIndex(2.7), third))
                assert(rawequal(bomb.m_cuvel, list))
                fails('Game.BombCurve expected, got nil', bomb.GetCuvelByIndex, nil, 0)
                fails('Index was out of range', bomb.GetCuvelByIndex, bomb, 3)
            ", bomb, bomb.m_cuvel, bomb.m_cuvel[2]);
        }

        [Fact]
        public void BatteryBulletFromLuaAndTheEngine()
        {
            GameObject bulletObject = new GameObject("Bullet");
            Rigidbody2D body = bulletObject.AddComponent<Rigidbody2D>();
            BatteryBullet bullet = bulletObject.AddComponent<BatteryBullet>();
            Collider2D enemy = new GameObject("Enemy").AddComponent<Collider2D>();
            // hits is a global on purpose, so the later Run calls and the trigger callback can
            // read it.
            LuaTest.Run(@"
                local bullet = ...
                hits = {}
                bullet.moveSpeed = 4
                bullet.enter = true
                bullet.OnTriggerEnterCallBack = function(name) hits[#hits + 1] = name end
                fails('number expected, got string', function() bullet.moveSpeed = 'fast' end)
            ", bullet);

            // With enter true, the callback gets the collider's GameObject name, "Enemy".
            bulletObject.SendMessage("OnTriggerEnter2D", enemy);
            LuaTest.Run("local bullet = ... assert(#hits == 1 and hits[1] == 'Enemy', #hits) bullet.enter = false", bullet);
            // enter was set to false just above, so this second trigger must not reach the
            // callback.
            bulletObject.SendMessage("OnTriggerEnter2D", enemy);
            LuaTest.Run("assert(#hits == 1, #hits)");
            // The test expects FixedUpdate to set the body's velocity to (0, moveSpeed), which is
            // (0, 4) here.
            bulletObject.SendMessage("FixedUpdate");

            Assert.Same(body, bullet.rigidbody2D);
            Assert.Equal(0f, body.velocity.x);
            Assert.Equal(4f, body.velocity.y);
        }
    }
}
