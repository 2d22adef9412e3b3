namespace Startron
{
    /// <summary>
    /// A star system in the cosmos.
    /// </summary>
    /// <remarks>
    /// E.g. binary star, wormhole, solitary star, nebula, etc.?
    /// </remarks>
    class System
    {
        /// <summary>
        /// Entities in the system.
        /// </summary>
        /// <remarks>
        /// E.g. stations, rocks, planets, moons, etc.
        /// </remarks>
        public Entity[] entities;

        /// <summary>
        /// Grid X of the system.
        /// </summary>
        public int x;

        /// <summary>
        /// Grid Y of the system.
        /// </summary>
        public int y;

        /// <summary>
        /// Index of the system to the north.
        /// </summary>
        public int n;

        /// <summary>
        /// Index of the system to the south.
        /// </summary>
        public int s;

        /// <summary>
        /// Index of the system to the east.
        /// </summary>
        public int e;

        /// <summary>
        /// Index of the system to the west.
        /// </summary>
        public int w;

        /// <summary>
        /// System name.
        /// </summary>
        public string name;

        /// <summary>
        /// The type of system.
        /// </summary>
        /// <remarks>
        /// 0 = star.
        /// 1 = binary.
        /// 2 = nebula.
        /// 3 = wormhole.
        /// </remarks>
        public byte type;

        /// <summary>
        /// Constructs a System.
        /// </summary>
        public System(string name, byte type, int x, int y)
        {
            this.name = name;
            this.type = type;
            this.x = x;
            this.y = y;
            // -1 marks a missing link. The generator fills sides below 0, and navigation only
            // follows links above -1.
            n = s = e = w = -1;
        }

        /// <summary>
        /// Constructs a System from a serialised system.
        /// </summary>
        /// <param name="serialisedSystem">The serialised system.</param>
        public System(string serialisedSystem)
        {
            // remove identifier
            serialisedSystem = serialisedSystem.Substring(Constant.SYSTEM_DELIMITER.Length);

            // set up structure
            string[] props = serialisedSystem.Split(',');
            // Fields are comma-separated, so a comma in the name would shift every later field.
            name = props[0];
            type = byte.Parse(props[1]);
            x = int.Parse(props[2]);
            y = int.Parse(props[3]);
            n = int.Parse(props[4]);
            s = int.Parse(props[5]);
            e = int.Parse(props[6]);
            w = int.Parse(props[7]);
            int entityCount = int.Parse(props[8]);
            // Only sized here; the slots stay null until the caller reads and stores the entities.
            entities = new Entity[entityCount];
        }

        /// <summary>
        /// Creates a string that stores this system's data in a format which can be stored in a file.
        /// </summary>
        /// <returns>A serialised version of this system.</returns>
        public string Serialise()
        {
            string serialisedEntities = "";
            // Every slot must hold an entity, as each is serialised in turn.
            foreach (var entity in entities)
            {
                serialisedEntities += entity.Serialise();
            }
            // The entity count in the header tells a reader how many entity records follow.
            return Constant.SYSTEM_DELIMITER + name + "," + type + "," + x + "," + y + "," + n + "," + s + "," + e + "," + w + "," + entities.Length + "\n" + serialisedEntities;
        }
    }
}
