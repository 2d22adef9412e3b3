/*
 * Builds a random cluster of star systems linked as a compass-direction graph and saves it through
 * GameUtil.SaveCosmos. Generate places one system at the origin. Then, in each generation,
 * AddLinks gives every existing system a new neighbour in each direction it still lacks, recording
 * the link both ways as array indices. AddSystem offsets each new system from its parent by a
 * distance that shrinks with the generation. GenerateSystem gives it a type, a name and orbiting
 * entities, with a tile map for the types that have one. The static fields systems, systemIndex
 * and gen are shared by all these calls, so one Generate run must finish before another starts.
 */
using System;

namespace Startron
{
    /// <summary>
    /// Generates a cosmos of star systems.
    /// </summary>
    class CosmosGenerator
    {
        // how many systems are in the cosmos so far
        private static int systemIndex;

        // which generation we're currently producing
        private static int gen;

        private static readonly Random random;
        /// <summary>
        /// Filled from index 0 up to systemIndex - 1; the link fields of each system hold indices
        /// into this array.
        /// </summary>
        private static System[] systems;

        static CosmosGenerator()
        {
            random = new Random();
        }

        /// <summary>
        /// Generates a cosmos and saves it in a file.
        /// </summary>
        public static void Generate()
        {
            // Sized once and never grown. With three generations the count goes 1, 5, 17, 53,
            // because each system added in a generation lacks three links, so SYSTEM_COUNT must be
            // at least the final total.
            systems = new System[Constant.SYSTEM_COUNT];
            // Also serves as the next free slot: AddSystem writes there, then increments it.
            systemIndex = 0;

            // create the starting system in the centre
            AddSystem(0, 0, 255);

            // generate the next three generation of systems
            for (gen = 1; gen <= Constant.SYSTEM_SPREAD_GENERATIONS; gen++)
            {
                // generate the however many systems and link them to the existing ones
                AddLinks();
            }

            // save the cosmos
            GameState.systemCount = systemIndex;
            // The file name here is the same one MenuProcessing checks for and loads.
            GameUtil.SaveCosmos(systems, "abnab_cluster");
        }

        /// <summary>
        /// Adds links for all systems missing any.
        /// </summary>
        private static void AddLinks()
        {
            // Snapshot of the count, so systems created during this pass are not visited until the
            // next generation; otherwise the loop would keep reaching systems it has just added.
            int systemsToLink = systemIndex;
            for (int i = 0; i < systemsToLink; i++)
            {
                // System is a class, so setting links through this variable changes the stored
                // element.
                System system = systems[i];
                // -1, the constructor's default, means no neighbour yet. The new system's opposite
                // link is pointed back at i, so every visited system ends with all four directions
                // filled.
                if (system.n < 0)
                {
                    system.n = AddSystem(system.x, system.y, Constant.NORTH);
                    systems[system.n].s = i;
                }
                if (system.s < 0)
                {
                    system.s = AddSystem(system.x, system.y, Constant.SOUTH);
                    systems[system.s].n = i;
                }
                if (system.e < 0)
                {
                    system.e = AddSystem(system.x, system.y, Constant.EAST);
                    systems[system.e].w = i;
                }
                if (system.w < 0)
                {
                    system.w = AddSystem(system.x, system.y, Constant.WEST);
                    systems[system.w].e = i;
                }
            }
        }

        /// <summary>
        /// Adds a new system and links it and the previous system.
        /// </summary>
        /// <returns>Index of added system.</returns>
        private static int AddSystem(int x, int y, short dir)
        {
            int dx, dy;
            // The offset along the chosen direction is 3 * (4 - gen) plus 0 to 3: 9 to 12 in
            // generation 1, 6 to 9 in generation 2 and 3 to 6 in generation 3. The 255 that
            // Generate passes for the first system lands in the default branch, with no offset,
            // unless it equals one of the direction constants.
            switch (dir)
            {
                default:
                    dx = dy = 0;
                    break;
                case Constant.NORTH:
                    dx = random.Next(-3, 4);
                    // Negative, so north lies toward smaller y; CosmosProcessing likewise faces
                    // NORTH when y decreases.
                    dy = -((3 * (4 - gen)) + random.Next(4));
                    // Only generation 3 keeps a sideways jitter of -3 to 3 and halves the main
                    // step. Integer division truncates toward zero, so -3 to -6 becomes -1 to -3.
                    // Other generations stay exactly on the axis.
                    if (gen == 3)
                    {
                        dy /= 2;
                    }
                    else
                    {
                        dx = 0;
                    }
                    break;
                case Constant.SOUTH:
                    dx = random.Next(-3, 4);
                    dy = (3 * (4 - gen)) + random.Next(4);
                    if (gen == 3)
                    {
                        dy /= 2;
                    }
                    else
                    {
                        dx = 0;
                    }
                    break;
                // East and west mirror north and south with the axes swapped.
                case Constant.EAST:
                    dx = (3 * (4 - gen)) + random.Next(4);
                    dy = random.Next(-3, 4);
                    if (gen == 3)
                    {
                        dx /= 2;
                    }
                    else
                    {
                        dy = 0;
                    }
                    break;
                case Constant.WEST:
                    dx = -((3 * (4 - gen)) + random.Next(4));
                    dy = random.Next(-3, 4);
                    if (gen == 3)
                    {
                        dx /= 2;
                    }
                    else
                    {
                        dy = 0;
                    }
                    break;
            }
            // The absolute grid position is the parent's position plus the offset.
            System system = GenerateSystem(x + dx, y + dy);
            systems[systemIndex] = system;
            systemIndex++;
            // The index of the slot just filled, which AddLinks stores as the link.
            return systemIndex - 1;
        }

        /// <summary>
        /// Generates a new random System.
        /// </summary>
        /// <param name="x">System X position.</param>
        /// <param name="y">System Y position.</param>
        /// <returns>The new system.</returns>
        private static System GenerateSystem(int x, int y)
        {
            string name = GenerateSystemName();
            byte type;
            // Even split between the exotic group and the sun group, then a one-in-five pick
            // inside the group, so each of the ten types has a 1 in 10 chance.
            if (random.Next(2) == 0)
            {
                switch (random.Next(5))
                {
                    // The default arm catches 0, the only value from Next(5) without a case.
                    default:
                        type = Constant.SYS_BINARY;
                        break;
                    case 1:
                        type = Constant.SYS_NEUTRON;
                        break;
                    case 2:
                        type = Constant.SYS_NEBULA;
                        break;
                    case 3:
                        type = Constant.SYS_BLACK_HOLE;
                        break;
                    case 4:
                        type = Constant.SYS_WORM_HOLE;
                        break;
                }
            }
            else
            {
                switch (random.Next(5))
                {
                    default:
                        type = Constant.SYS_RED_SUN;
                        break;
                    case 1:
                        type = Constant.SYS_YELLOW_SUN;
                        break;
                    case 2:
                        type = Constant.SYS_BLUE_SUN;
                        break;
                    case 3:
                        type = Constant.SYS_WHITE_SUN;
                        break;
                    case 4:
                        type = Constant.SYS_BROWN_SUN;
                        break;
                }
            }
            System system = new System(name, type, x, y);
            // Entities are generated only after the System exists, because their names are built
            // from system.name.
            GenerateEntities(system);
            return system;
        }

        /// <summary>
        /// Generates a new random System name.
        /// </summary>
        /// <returns>The system name.</returns>
        private static string GenerateSystemName()
        {
            string name = Constant.PREFIXES[random.Next(Constant.PREFIXES.Length)];
            // Next(1, 4) returns 1, 2 or 3, so a name is a prefix plus one to three suffixes.
            int suffixCount = random.Next(1, 4);
            for (int i = 0; i < suffixCount; i++)
            {
                name += Constant.SUFFIXES[random.Next(Constant.SUFFIXES.Length)];
            }
            return name;
        }

        /// <summary>
        /// Generates a set of random Entities to place in the system.
        /// </summary>
        /// <param name="system">The system to generate the set for.</param>
        private static void GenerateEntities(System system)
        {
            // Moons are numbered separately from major bodies: the third moon gets the "minor"
            // text and 3, while planets and gas giants share bodyCount.
            int smallBodyCount = 0, bodyCount = 0;

            // how many entities?
            int entityCount = random.Next(Constant.MAX_ENTITIES);
            // Next(MAX_ENTITIES) yields 0 to MAX_ENTITIES - 1, so a system can have no entities.
            // Slots stay null until the loop reaches them.
            system.entities = new Entity[entityCount];
            for (int i = 0; i < entityCount; i++)
            {
                string name;
                byte type;
                int distance;

                // decide what kind of entity
                int randomEntity = random.Next(Constant.RANDOM_ENTITY_STATION);
                // The roll is compared against the thresholds in order and the first one it falls
                // under picks the type; rolls at or above RANDOM_ENTITY_SHIP give a station.
                if (randomEntity < Constant.RANDOM_ENTITY_ROCKS)
                {
                    name = Text.GetText("rocks");
                    type = Constant.ENT_ROCKS;
                    distance = random.Next(Constant.MIN_ROCKS_DISTANCE, Constant.MAX_ROCKS_DISTANCE);
                }
                else if (randomEntity < Constant.RANDOM_ENTITY_MATERIAL)
                {
                    name = Text.GetText("material");
                    type = Constant.ENT_MATERIAL;
                    distance = random.Next(Constant.MIN_ENTITY_DISTANCE, Constant.MAX_ENTITY_DISTANCE);
                }
                else if (randomEntity < Constant.RANDOM_ENTITY_MOON)
                {
                    smallBodyCount++;
                    name = system.name + " " + Text.GetText("minor") + " " + smallBodyCount;
                    type = Constant.ENT_MOON;
                    distance = random.Next(Constant.MIN_MOON_DISTANCE, Constant.MAX_MOON_DISTANCE);
                }
                else if (randomEntity < Constant.RANDOM_ENTITY_PLANET)
                {
                    bodyCount++;
                    name = system.name + " " + bodyCount;
                    type = Constant.ENT_PLANET;
                    distance = random.Next(Constant.MIN_PLANET_DISTANCE, Constant.MAX_PLANET_DISTANCE);
                }
                else if (randomEntity < Constant.RANDOM_ENTITY_GAS_GIANT)
                {
                    bodyCount++;
                    name = system.name + " " + bodyCount;
                    type = Constant.ENT_GAS_GIANT;
                    distance = random.Next(Constant.MIN_PLANET_DISTANCE, Constant.MAX_PLANET_DISTANCE);
                }
                else if (randomEntity < Constant.RANDOM_ENTITY_SHIP)
                {
                    name = GenerateVesselName();
                    type = Constant.ENT_SHIP;
                    distance = random.Next(Constant.MIN_ENTITY_DISTANCE, Constant.MAX_ENTITY_DISTANCE);
                }
                else
                {
                    name = GenerateStationName(system);
                    type = Constant.ENT_STATION;
                    distance = random.Next(Constant.MIN_STATION_DISTANCE, Constant.MAX_STATION_DISTANCE);
                }

                // where along the orbit does it start?
                int angle = random.Next(36) * 10;
                // Angles are multiples of 10, giving 36 slots. Rerolling until no earlier entity
                // has this angle keeps every angle in a system distinct, so the loop can end only
                // while the system holds at most 36 entities.
                bool isOk = false;
                while (!isOk)
                {
                    isOk = true;
                    foreach (var e in system.entities)
                    {
                        // The null check is needed because slots from i onward are not filled yet.
                        if (e != null && e.angle == angle)
                        {
                            isOk = false;
                            angle = random.Next(36) * 10;
                            break;
                        }
                    }
                }

                // create the entity
                system.entities[i] = new Entity(name, type, distance, angle);

                // populate the entity map with relevant stuff
                switch (system.entities[i].type)
                {
                    // Only rocks, moons, planets and stations get tiles: Entity.CreateEmptyMap
                    // allocates a map only for these four types, so other types keep a null map.
                    case Constant.ENT_ROCKS:
                        GenerateRocksMap(system.entities[i]);
                        break;
                    case Constant.ENT_MOON:
                        GenerateMoonMap(system.entities[i]);
                        break;
                    case Constant.ENT_PLANET:
                        GeneratePlanetMap(system.entities[i]);
                        break;
                    case Constant.ENT_STATION:
                        GenerateStationMap(system.entities[i]);
                        break;
                }
            }

            // sort entities by angle for easy rendering
            system.entities = SortEntitiesByAngle(system.entities);            
        }

        /// <summary>
        /// Sorts entities by angle in their system.
        /// </summary>
        private static Entity[] SortEntitiesByAngle(Entity[] entities)
        {
            // Selection sort. Each pass finds the smallest remaining angle, copies that entity to
            // the next output slot and nulls it in the input, so the passed array is emptied. For
            // example, angles 120, 30, 250 come out as 30, 120, 250.
            int sortedCount = 0;
            Entity[] sortedEntities = new Entity[entities.Length];
            for (int k = 0; k < entities.Length; k++)
            {
                int index = -1;
                // Starting at 360 works because every angle here is 0 to 350; <= means that among
                // equal angles the last index is taken.
                int angle = 360;
                for (int i = 0; i < entities.Length; i++)
                {
                    Entity e = entities[i];
                    if (e != null && e.angle <= angle)
                    {
                        index = i;
                        angle = e.angle;
                    }
                }
                // index stays -1 only when every remaining slot is null, so unused output slots
                // stay null at the end.
                if (index > -1)
                {
                    sortedEntities[sortedCount] = entities[index];
                    entities[index] = null;
                    sortedCount++;
                }
            }
            return sortedEntities;
        }

        /// <summary>
        /// Generates the map for a rocks entity.
        /// </summary>
        private static void GenerateRocksMap(Entity entity)
        {
            // Each tile has a 1 in 25 chance of being rock; the rest keep the 0 the new array
            // started with.
            for (int x = 0; x < Constant.MAP_ROCKS_WIDTH; x++)
            {
                for (int y = 0; y < Constant.MAP_ROCKS_HEIGHT; y++)
                {
                    if (random.Next(25) == 0)
                    {
                        entity.map[x, y] = Constant.TIL_ROCK;
                    }
                }
            }
        }

        /// <summary>
        /// Generates the map for a moon entity.
        /// </summary>
        private static void GenerateMoonMap(Entity entity)
        {
            // Fills a disc of radius 31 around column 32. x spans -31 to 31 and y, scaled by 0.5
            // and truncated, spans -15 to 15, so this copy covers columns 1 to 63 and rows cy - 15
            // to cy + 15.
            int cx = 32;
            int cy = Constant.HALF_MAP_MOON_HEIGHT;

            // core
            for (int a = 0; a < 360; a++)
            {
                for (int d = 1; d < 32; d++)
                {
                    int x = (int)(Math.Sin(a * Constant.ANGLE_TO_RADIANS) * d);
                    int y = (int)(-Math.Cos(a * Constant.ANGLE_TO_RADIANS) * d * 0.5);
                    entity.map[cx + x, cy + y] = Constant.TIL_ROCK;
                }
            }

            // reflection
            cx += Constant.HALF_MAP_MOON_WIDTH;
            // A second, identical disc centred HALF_MAP_MOON_WIDTH further right, so the map must
            // be wider than HALF_MAP_MOON_WIDTH + 63 columns.
            for (int a = 0; a < 360; a++)
            {
                for (int d = 1; d < 32; d++)
                {
                    int x = (int)(Math.Sin(a * Constant.ANGLE_TO_RADIANS) * d);
                    int y = (int)(-Math.Cos(a * Constant.ANGLE_TO_RADIANS) * d * 0.5);
                    entity.map[cx + x, cy + y] = Constant.TIL_ROCK;
                }
            }

            // mark centre
            entity.map[cx, cy] = Constant.TIL_ROCK;
        }

        /// <summary>
        /// Generates the map for a planet entity.
        /// </summary>
        private static void GeneratePlanetMap(Entity entity)
        {
            // Same construction as the moon with radius 63: columns 1 to 127 around column 64, and
            // rows cy - 31 to cy + 31.
            int cx = 64;
            int cy = Constant.HALF_MAP_PLANET_HEIGHT;
            
            // core
            for (int a = 0; a < 360; a++)
            {
                for (int d = 1; d < 64; d++)
                {
                    int x = (int)(Math.Sin(a * Constant.ANGLE_TO_RADIANS) * d);
                    int y = (int)(-Math.Cos(a * Constant.ANGLE_TO_RADIANS) * d * 0.5);
                    entity.map[cx + x, cy + y] = Constant.TIL_ROCK;
                }
            }

            // reflection
            cx += Constant.HALF_MAP_PLANET_WIDTH;
            // The copy sits at 64 + HALF_MAP_PLANET_WIDTH, so the map must be wider than
            // HALF_MAP_PLANET_WIDTH + 127 columns.
            for (int a = 0; a < 360; a++)
            {
                for (int d = 1; d < 64; d++)
                {
                    int x = (int)(Math.Sin(a * Constant.ANGLE_TO_RADIANS) * d);
                    int y = (int)(-Math.Cos(a * Constant.ANGLE_TO_RADIANS) * d * 0.5);
                    entity.map[cx + x, cy + y] = Constant.TIL_ROCK;
                }
            }

            // mark centre
            entity.map[cx, cy] = Constant.TIL_ROCK;
        }

        /// <summary>
        /// Generates the map for a station entity.
        /// </summary>
        private static void GenerateStationMap(Entity entity)
        {

            for (int x = 0; x < Constant.MAP_STATION_WIDTH; x++)
            {
                for (int y = 0; y < Constant.MAP_STATION_HEIGHT; y++)
                {
                    // One tile in three becomes rock, denser than the 1 in 25 used for rocks
                    // entities.
                    if (random.Next(3) == 0)
                    {
                        entity.map[x, y] = Constant.TIL_ROCK;
                    }
                }
            }
        }

        /// <summary>
        /// Generates a new random vessel name.
        /// </summary>
        /// <returns>The vessel name.</returns>
        private static string GenerateVesselName()
        {
            string name = Constant.VESSEL_TITLES[random.Next(Constant.VESSEL_TITLES.Length)];
            name += Constant.VESSEL_PREFIXES[random.Next(Constant.VESSEL_PREFIXES.Length)];
            // Next(1, 2) can only return 1, so a vessel name is always title, prefix and exactly
            // one suffix.
            int suffixCount = random.Next(1, 2);
            for (int i = 0; i < suffixCount; i++)
            {
                name += Constant.VESSEL_SUFFIXES[random.Next(Constant.VESSEL_SUFFIXES.Length)];
            }
            return name;
        }

        /// <summary>
        /// Generates a new random station name.
        /// </summary>
        /// <returns>The station name.</returns>
        private static string GenerateStationName(System system)
        {
            // Next(6) gives 0 to 5 and default handles 0, so each of the six labels is equally
            // likely.
            switch (random.Next(6))
            {
                default:
                    return system.name + " " + Text.GetText("nameStation");
                case 1:
                    return system.name + " " + Text.GetText("namePlatform");
                case 2:
                    return system.name + " " + Text.GetText("nameOutpost");
                case 3:
                    return system.name + " " + Text.GetText("nameBase");
                case 4:
                    return system.name + " " + Text.GetText("nameArray");
                case 5:
                    return system.name + " " + Text.GetText("nameConstruct");
            }
        }
    }
}
