using Core;

namespace Game
{
    /// <summary>
    /// Settings of the game that Lua reads and writes through Game_GlobalConfigWrap.
    /// </summary>
    public class GlobalConfig : Singleton<GlobalConfig>
    {
        public int standord_screen_width = 1334;
        public int standord_screen_height = 750;
        public bool is_res_mode_debug;
        public bool is_open_zbs_debugger;
        public bool is_open_luaide_debug;
        public bool is_open_net_msg_encrypt;
        public bool is_open_lua_file_encrypt;
        public bool is_open_lua_socket;
        public bool is_open_res_update;
        public long app_identity_id;
    }
}
