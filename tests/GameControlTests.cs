/*
 * Checks GameControl by calling its methods from Lua and then reading engine state or Lua globals
 * back in C#. xUnit makes a new instance for each test, so each test gets its own GameObject and
 * control from the field initializer and constructor. The tests cover Start running Main.lua, the
 * time scale, scene loading, world-to-UI conversion, quit handling, raycast callback routing, and
 * Lua equality of destroyed objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class GameControlTests
    {
        private readonly GameObject controlObject = new GameObject("GameControl");
        private readonly GameControl ctrl;

        public GameControlTests()
        {
            ctrl = controlObject.AddComponent<GameControl>();
        }

        [Fact]
        public void StartRunsMainWithTheControl()
        {
            // Main.lua must exist before Start, because Start is expected to call its Main with
            // the control. Main stores the control in a global so the script below can compare it.
            LuaTest.WriteFile("Main.lua", "function Main(ctrl) started = ctrl end");

            controlObject.SendMessage("Start");

            LuaTest.Run("local ctrl = ... assert(rawequal(started, ctrl))", ctrl);
            // Start is also expected to hand SocketManager a result callback and to parent UiRoot
            // under the control's transform.
            Assert.NotNull(SocketManager.Instance.ResultCallBack);
            Assert.Same(controlObject.transform, ctrl.UiRoot.parent);
        }

        [Fact]
        public void SetGameSpeedSetsTheTimeScale()
        {
            LuaTest.Run("local ctrl = ... ctrl:SetGameSpeed(0.5)", ctrl);

            Assert.Equal(0.5f, Time.timeScale);
        }

        [Fact]
        public void LoadSceneMakesTheSceneActive()
        {
            LuaTest.Run("local ctrl = ... ctrl:LoadScene('Battle')", ctrl);

            Assert.Equal("Battle", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void World2UIPosCallsBackWithTheLocalPoint()
        {
            // An orthographic camera with a known size and pixel resolution makes the conversion
            // deterministic.
            Camera camera = new GameObject("Camera").AddComponent<Camera>();
            camera.transform.position = new Vector3(1, 0, -10);
            camera.orthographicSize = 5;
            camera.pixelWidth = 1000;
            camera.pixelHeight = 500;
            RectTransform rect = new GameObject("Canvas").AddComponent<RectTransform>();
            rect.position = new Vector3(0, 2, 0);

            // The expected local point is the world point minus the rect's position: (3, 1) - (0,
            // 2) = (3, -1). The failing call swaps the camera argument for a RectTransform, so
            // argument type checking is tested too.
            LuaTest.Run(@"
                local ctrl, rect, camera = ...
                local got
                ctrl:World2UIPos({ x = 3, y = 1, z = 0 }, rect, camera, function(x, y) got = { x, y } end)
                assert(got[1] == 3 and got[2] == -1, got[1] .. ', ' .. got[2])
                fails('UnityEngine.Camera expected, got UnityEngine.RectTransform', ctrl.World2UIPos, ctrl, {}, rect, rect, print)
            ", ctrl, rect, camera);
        }

        [Fact]
        public void ApplicationQuitCallsTheHandlerWhenSetAndQuitsOtherwise()
        {
            int quits = 0;
            // Counts real quits, so the assertion at the end can tell handled calls apart from
            // calls that quit.
            Application.quitting += () => quits++;

            // While a handler is set, ApplicationQuit is expected to call it and not quit. Once
            // the handler is nil, the second call must quit instead.
            LuaTest.Run(@"
                local ctrl = ...
                local handled = 0
                Game.GameControl.EditorApplicationQuitHandler = function() handled = handled + 1 end
                ctrl:ApplicationQuit()
                assert(handled == 1)
                Game.GameControl.EditorApplicationQuitHandler = nil
                ctrl:ApplicationQuit()
                assert(handled == 1)
            ", ctrl);

            Assert.Equal(1, quits);
        }

        [Fact]
        public void ARaycastHitReachesTheSlotOfItsNameAndTheCallBacksOfTheOthers()
        {
            // The hit's transform is named Enemy, which matches only the name given to slot 1.
            RaycastHit hit = new RaycastHit { transform = new GameObject("Enemy").transform };

            // The expected order shows the three slots being visited in order. A slot whose name
            // matches runs its func, while a slot whose name does not match runs its callBack.
            // Slot 2 has a nil callBack and adds nothing. Once slot 1's func is nil, that slot
            // adds nothing either.
            LuaTest.Run(@"
                local ctrl, hit = ...
                local calls = {}
                local function record(name) return function(h) assert(h ~= nil) calls[#calls + 1] = name end end
                ctrl:SetRaycastFuncCallBack0(record('func0'), 'Wall', record('callBack0'))
                ctrl:SetRaycastFuncCallBack1(record('func1'), 'Enemy', record('callBack1'))
                ctrl:SetRaycastFuncCallBack2(record('func2'), 'Floor', nil)
                ctrl:RaycastFuncCallBack(hit)
                assert(table.concat(calls, ' ') == 'callBack0 func1', table.concat(calls, ' '))
                ctrl:SetRaycastFuncCallBack1(nil, 'Enemy', record('callBack1'))
                calls = {}
                ctrl:RaycastFuncCallBack(hit)
                assert(table.concat(calls, ' ') == 'callBack0', table.concat(calls, ' '))
            ", ctrl, hit);
        }

        [Fact]
        public void DestroyedObjectsAreEqualThroughEq()
        {
            GameControl other = new GameObject("GameControl").AddComponent<GameControl>();
            // Two live controls must be unequal, while an object must equal itself.
            LuaTest.Run("local a, b = ... assert(a ~= b and a == a)", ctrl, other);

            Object.Destroy(controlObject);
            Object.Destroy(other.gameObject);

            // After both GameObjects are destroyed, the two different controls are expected to
            // compare equal through the __eq metamethod.
            LuaTest.Run("local a, b = ... assert(a == b)", ctrl, other);
        }
    }
}
