/*
 * Defines the record that carries a message type and its param into UIMsgReceive's queue, a static
 * int-keyed cache of server data, and the message type numbers. UIMsgReceive takes four of its
 * panel constants from these numbers and switches on several others. A new or changed value must
 * therefore not collide with a constant in the same switch, since duplicate case labels do not
 * compile.
 */
using System.Collections.Generic;

namespace InterMsg
{
    public class InterSource
    {
        public class Msgparam
        {
            public int msgType;
            public object param;
        }

        /// <summary>The static data cached from the server.</summary>
        public static class StaticData
        {
            public static readonly Dictionary<int, object> mData = new Dictionary<int, object>();

            public static void ClearAll()
            {
                mData.Clear();
            }
        }
    }

    public class Msghead
    {
        public enum MessageType
        {
            CREATE_CHAR = 0,
            SELECT_CHAR = 9,
            CONNECT_AGAIN_TIPS = 10,
            NO_NETWORKTIPS = 11,
            REINESTABLISH = 5139,
            RED_FIRE_BAG = 5150,
            UI_GAMESCENE_GO = 6657,
            CONNECTAGAIN = 6658,
            NETWORK_LOST = 6660,
            SESSION_CHECK = 6661,
            BACK_SELECT_CHAR = 6662,
            SESSION_CLOSED = 6663,
            NEWPLAYER_DESTROY = 12545,
        }
    }
}
