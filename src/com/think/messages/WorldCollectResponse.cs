/*
 * A plain holder for a province's collect data: its map id, owner, banner, output type and one
 * amount per resource. Only the owner id is tracked as set or not: its setter raises
 * __isset.user_id, so a reader can tell an owner id of 0 that was set from one that was never
 * sent.
 */
namespace com.think.messages {
    // A province's owner and collectable resources, from the server.
    public class WorldCollectResponse {
        private int _mapID;
        private int _user_id;
        private int _banner_icon;
        private int _output_type;
        private int _money;
        private int _food;
        private int _forces;
        private int _exploit;
        private int _technique;
        private int _prestige;
        private int _general_soul;

        public Isset __isset;

        /// <summary>
        /// Held in a field as a struct, so the setter's assignment changes this object's own flag;
        /// nothing here sets it back to false.
        /// </summary>
        public struct Isset {
            public bool user_id;
        }

        public int MapID { get { return _mapID; } set { _mapID = value; } }
        public int User_id { get { return _user_id; } set { __isset.user_id = true; _user_id = value; } }
        public int Banner_icon { get { return _banner_icon; } set { _banner_icon = value; } }
        public int Output_type { get { return _output_type; } set { _output_type = value; } }
        public int Money { get { return _money; } set { _money = value; } }
        public int Food { get { return _food; } set { _food = value; } }
        public int Forces { get { return _forces; } set { _forces = value; } }
        public int Exploit { get { return _exploit; } set { _exploit = value; } }
        public int Technique { get { return _technique; } set { _technique = value; } }
        public int Prestige { get { return _prestige; } set { _prestige = value; } }
        public int General_soul { get { return _general_soul; } set { _general_soul = value; } }
    }
}
