-- The game's Lua side for this run of the example: prints what it does and what it gets, and
-- quits once the server has closed, both net messages have come and the bullet's trigger has run.
local ctrl
local received, closed, triggered = 0, false, false

local function quitWhenDone()
    if closed and received == 2 and triggered then
        print("Lua: done, ctrl:ApplicationQuit()")
        ctrl:ApplicationQuit()
    end
end

function Main(control)
    ctrl = control
    print("Lua: Main got " .. tostring(ctrl) .. ", UiRoot " .. tostring(ctrl.UiRoot))
    local config = Game.GlobalConfig.New()
    print(("Lua: GlobalConfig.New() gives %s, screen %dx%d, app_identity_id %d, is_open_lua_socket %s")
        :format(tostring(config), config.standord_screen_width, config.standord_screen_height,
            config.app_identity_id, tostring(config.is_open_lua_socket)))
    config.app_identity_id = 9007199254740993
    print("Lua: app_identity_id set to " .. config.app_identity_id)
    ctrl:SetGameSpeed(0.5)
    print("Lua: SetGameSpeed(0.5)")
    ctrl:LoadScene("Battle")
    print("Lua: LoadScene('Battle')")
    ctrl:SetRaycastFuncCallBack0(function(hit)
        print("Lua: raycast func of slot 0 ('Enemy') got " .. tostring(hit))
    end, "Enemy", nil)
    ctrl:SetRaycastFuncCallBack1(function(hit) end, "Wall", function(hit)
        print("Lua: raycast callBack of slot 1 ('Wall') got a hit on another object")
    end)
end

function OnSpawned(bullet, bomb, secondCurve, camera, rect)
    ctrl:World2UIPos({ x = 2, y = 1, z = 0 }, rect, camera, function(x, y)
        print(("Lua: World2UIPos(2, 1, 0) is (%.2f, %.2f) in %s"):format(x, y, tostring(rect)))
    end)
    print("Lua: bomb:GetCuvelByIndex(1.5) is the second curve: " .. tostring(rawequal(bomb:GetCuvelByIndex(1.5), secondCurve)))
    bullet.moveSpeed = 3
    bullet.enter = true
    bullet.OnTriggerEnterCallBack = function(name)
        print("Lua: bullet's trigger entered by " .. name)
        triggered = true
        quitWhenDone()
    end
    print("Lua: bullet moveSpeed " .. bullet.moveSpeed .. ", enter " .. tostring(bullet.enter))
end

function AnnounceConnectState(code, msg)
    print(("Lua: connect state %d: %s"):format(code, msg))
    closed = code == 3
    quitWhenDone()
end

function ListenToNetMessage(packetLen, headLen, buffer)
    received = received + 1
    print(("Lua: net message of %d bytes, head %d, protocol %d, body '%s'")
        :format(packetLen, headLen, string.unpack(">i4", buffer, 5), buffer:sub(headLen + 1)))
    quitWhenDone()
end
