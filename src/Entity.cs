namespace Startron
{
    /// <summary>
    /// An entity inside a system. 
    /// </summary>
    /// <remarks>
    /// E.g. stations, rocks, planets, moons, etc.
    /// </remarks>
    class Entity
    {
        /// <summary>
        /// Cartesian map of the entity area.
        /// </summary>
        public byte[,] map;

        /// <summary>
        /// Distance to star, pixels.
        /// </summary>
        public int distance;

        /// <summary>
        /// Angle (currently) from star, degrees.
        /// </summary>
        public int angle;

        /// <summary>
        /// Grid X of the entity.
        /// </summary>
        public int x;

        /// <summary>
        /// Grid Y of the entity.
        /// </summary>
        public int y;

        /// <summary>
        /// Entity name.
        /// </summary>
        public string name;

        /// <summary>
        /// Type of entity.
        /// </summary>
        /// <remarks>
        /// 0 = empty.
        /// 1 = rocks.
        /// 2 = moon.
        /// 3 = planet.
        /// 4 = star.
        /// 5 = resources.
        /// 6 = vessel.
        /// 7 = station.
        /// </remarks>
        public byte type;
        /// <summary>
        /// Map size is kept with the entity so SetMap and SerialiseMap walk the same bounds. Both
        /// stay 0 for types without a map.
        /// </summary>
        private int width;
        private int height;

        /// <summary>
        /// Constructs an Entity from scratch.
        /// </summary>
        /// <param name="type">Type of entity.</param>
        public Entity(string name, byte type, int distance, int angle)
        {
            this.name = name;
            this.type = type;
            this.distance = distance;
            this.angle = angle;
            // Leaves map null for types that have no map size.
            CreateEmptyMap(type);
        }

        /// <summary>
        /// Constructs an Entity from a serialised entity.
        /// </summary>
        /// <param name="serialisedEntity">The serialised entity. Does NOT include map data.</param>
        public Entity(string serialisedEntity)
        {
            // remove identifier
            serialisedEntity = serialisedEntity.Substring(Constant.ENTITY_DELIMITER.Length);

            // set up structure
            string[] props = serialisedEntity.Split(',');
            // Fields are comma-separated, so a name containing a comma would shift every later
            // field. x and y are not stored; they are recomputed from angle and distance while in
            // the system.
            name = props[0];
            type = byte.Parse(props[1]);
            distance = int.Parse(props[2]);
            angle = int.Parse(props[3]);
            // The map starts blank, and SetMap fills it separately.
            CreateEmptyMap(type);
        }

        /// <summary>
        /// Sets the map of an entity according to a serialised map.
        /// </summary>
        public void SetMap(string serialisedMap)
        {
            int index = 0;
            string[] numbers = serialisedMap.Split(',');
            // Reads row by row with y outer, matching SerialiseMap, and needs at least width *
            // height numbers. The trailing comma leaves an empty last element that is never read.
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    map[x, y] = byte.Parse(numbers[index]);
                    index++;
                }
            }
        }

        /// <summary>
        /// Creates a string that stores this entity's data in a format which can be stored in a file.
        /// </summary>
        /// <returns>A serialised version of this entity.</returns>
        public string Serialise()
        {
            string serialisedEntity = Constant.ENTITY_DELIMITER + name + "," + type + "," + distance + "," + angle + "\n";
            // The map line is written only when a map exists, so a reader must tell from the type
            // whether one follows.
            if (map != null && width > 0 && height > 0)
            {
                serialisedEntity += SerialiseMap() + "\n";
            }
            return serialisedEntity;
        }

        /// <summary>
        /// Creates a serialised version of the map.
        /// </summary>
        private string SerialiseMap()
        {
            string serialisedMap = "";
            // Every value is followed by a comma, the last one included; a 2x1 map of 0 and 3
            // gives 0,3,
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    serialisedMap += map[x, y] + ",";
                }
            }
            return serialisedMap;
        }

        /// <summary>
        /// Produces a blank map for the given entity type.
        /// </summary>
        private void CreateEmptyMap(byte type)
        {
            // Types without a case keep width and height at 0 and map null.
            switch (type)
            {
                case Constant.ENT_ROCKS:
                    width = Constant.MAP_ROCKS_WIDTH;
                    height = Constant.MAP_ROCKS_HEIGHT;
                    map = new byte[width, height];
                    break;
                case Constant.ENT_MOON:
                    width = Constant.MAP_MOON_WIDTH;
                    height = Constant.MAP_MOON_HEIGHT;
                    map = new byte[width, height];
                    break;
                case Constant.ENT_PLANET:
                    width = Constant.MAP_PLANET_WIDTH;
                    height = Constant.MAP_PLANET_HEIGHT;
                    map = new byte[width, height];
                    break;
                case Constant.ENT_STATION:
                    width = Constant.MAP_STATION_WIDTH;
                    height = Constant.MAP_STATION_HEIGHT;
                    map = new byte[width, height];
                    break;
            }
        }
    }
}
