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
            systems = new System[64];
            systemIndex = 0;

            // create the starting system in the centre
            AddSystem(0, 0, 255);

            // generate the next three generation of systems
            for (gen = 1; gen <= 3; gen++)
            {
                // generate the however many systems and link them to the existing ones
                AddLinks();
            }

            // save the cosmos
            GameState.systemCount = systemIndex;
            GameUtil.SaveCosmos(systems, "abnab_cluster");
        }

        /// <summary>
        /// Adds links for all systems missing any.
        /// </summary>
        private static void AddLinks()
        {
            int systemsToLink = systemIndex;
            for (int i = 0; i < systemsToLink; i++)
            {
                System ls = systems[i];
                if (ls.n < 0)
                {
                    ls.n = AddSystem(ls.x, ls.y, 0);
                    systems[ls.n].s = i;
                }
                if (ls.s < 0)
                {
                    ls.s = AddSystem(ls.x, ls.y, 2);
                    systems[ls.s].n = i;
                }
                if (ls.e < 0)
                {
                    ls.e = AddSystem(ls.x, ls.y, 1);
                    systems[ls.e].w = i;
                }
                if (ls.w < 0)
                {
                    ls.w = AddSystem(ls.x, ls.y, 3);
                    systems[ls.w].e = i;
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
            switch (dir)
            {
                default:
                    dx = dy = 0;
                    break;
                case 0:
                    dx = random.Next(-3, 4);
                    dy = -((3 * (4 - gen)) + random.Next(4));
                    if (gen == 3)
                    {
                        dy /= 2;
                    }
                    else
                    {
                        dx = 0;
                    }
                    break;
                case 2:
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
                case 1:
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
                case 3:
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
            System system = GenerateSystem(x + dx, y + dy);
            systems[systemIndex] = system;
            systemIndex++;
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
            if (random.Next(2) == 0)
            {
                switch (random.Next(5))
                {
                    default:
                        type = 6;
                        break;
                    case 1:
                        type = 7;
                        break;
                    case 2:
                        type = 8;
                        break;
                    case 3:
                        type = 9;
                        break;
                    case 4:
                        type = 10;
                        break;
                }
            }
            else
            {
                switch (random.Next(5))
                {
                    default:
                        type = 1;
                        break;
                    case 1:
                        type = 2;
                        break;
                    case 2:
                        type = 3;
                        break;
                    case 3:
                        type = 4;
                        break;
                    case 4:
                        type = 5;
                        break;
                }
            }
            System system = new System(name, type, x, y);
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
            int smallBodyCount = 0, bodyCount = 0;

            // how many entities?
            int entityCount = random.Next(12);
            system.entities = new Entity[entityCount];
            for (int i = 0; i < entityCount; i++)
            {
                string name;
                byte type;
                int distance;

                // decide what kind of entity
                int ei = random.Next(100);
                if (ei < 20)
                {
                    name = Text.GetText("rocks");
                    type = 1;
                    distance = random.Next(40, 120);
                }
                else if (ei < 40)
                {
                    name = Text.GetText("material");
                    type = 5;
                    distance = random.Next(40, 200);
                }
                else if (ei < 60)
                {
                    smallBodyCount++;
                    name = system.name + " " + Text.GetText("minor") + " " + smallBodyCount;
                    type = 2;
                    distance = random.Next(30, 160);
                }
                else if (ei < 80)
                {
                    bodyCount++;
                    name = system.name + " " + bodyCount;
                    type = 3;
                    distance = random.Next(40, 180);
                }
                else if (ei < 96)
                {
                    bodyCount++;
                    name = system.name + " " + bodyCount;
                    type = 4;
                    distance = random.Next(40, 180);
                }
                else if (ei < 98)
                {
                    name = GenerateVesselName();
                    type = 6;
                    distance = random.Next(40, 200);
                }
                else
                {
                    name = GenerateStationName(system);
                    type = 7;
                    distance = random.Next(80, 220);
                }

                // where along the orbit does it start?
                int angle = random.Next(36) * 10;
                bool isOk = false;
                while (!isOk)
                {
                    isOk = true;
                    foreach (var e in system.entities)
                    {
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
                    case 1:
                        GenerateRocksMap(system.entities[i]);
                        break;
                    case 2:
                        GenerateMoonMap(system.entities[i]);
                        break;
                    case 3:
                        GeneratePlanetMap(system.entities[i]);
                        break;
                    case 7:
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
            int i2 = 0;
            Entity[] entities2 = new Entity[entities.Length];
            for (int k = 0; k < entities.Length; k++)
            {
                int index = -1;
                int angle = 360;
                for (int i1 = 0; i1 < entities.Length; i1++)
                {
                    Entity e = entities[i1];
                    if (e != null && e.angle <= angle)
                    {
                        index = i1;
                        angle = e.angle;
                    }
                }
                if (index > -1)
                {
                    entities2[i2] = entities[index];
                    entities[index] = null;
                    i2++;
                }
            }
            return entities2;
        }

        /// <summary>
        /// Generates the map for a rocks entity.
        /// </summary>
        private static void GenerateRocksMap(Entity entity)
        {
            for (int x = 0; x < 64; x++)
            {
                for (int y = 0; y < 32; y++)
                {
                    if (random.Next(25) == 0)
                    {
                        entity.map[x, y] = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Generates the map for a moon entity.
        /// </summary>
        private static void GenerateMoonMap(Entity entity)
        {
            int cx = 32;
            int cy = 16;

            // core
            for (int a = 0; a < 360; a++)
            {
                for (int d = 1; d < 32; d++)
                {
                    int x = (int)(Math.Sin(a * Constant.ANGLE_TO_RADIANS) * d);
                    int y = (int)(-Math.Cos(a * Constant.ANGLE_TO_RADIANS) * d * 0.5);
                    entity.map[cx + x, cy + y] = 1;
                }
            }

            // reflection
            cx += 64;
            for (int a = 0; a < 360; a++)
            {
                for (int d = 1; d < 32; d++)
                {
                    int x = (int)(Math.Sin(a * Constant.ANGLE_TO_RADIANS) * d);
                    int y = (int)(-Math.Cos(a * Constant.ANGLE_TO_RADIANS) * d * 0.5);
                    entity.map[cx + x, cy + y] = 1;
                }
            }

            // mark centre
            entity.map[cx, cy] = 1;
        }

        /// <summary>
        /// Generates the map for a planet entity.
        /// </summary>
        private static void GeneratePlanetMap(Entity entity)
        {
            int cx = 64;
            int cy = 32;
            
            // core
            for (int a = 0; a < 360; a++)
            {
                for (int d = 1; d < 64; d++)
                {
                    int x = (int)(Math.Sin(a * Constant.ANGLE_TO_RADIANS) * d);
                    int y = (int)(-Math.Cos(a * Constant.ANGLE_TO_RADIANS) * d * 0.5);
                    entity.map[cx + x, cy + y] = 1;
                }
            }

            // reflection
            cx += 128;
            for (int a = 0; a < 360; a++)
            {
                for (int d = 1; d < 64; d++)
                {
                    int x = (int)(Math.Sin(a * Constant.ANGLE_TO_RADIANS) * d);
                    int y = (int)(-Math.Cos(a * Constant.ANGLE_TO_RADIANS) * d * 0.5);
                    entity.map[cx + x, cy + y] = 1;
                }
            }

            // mark centre
            entity.map[cx, cy] = 1;
        }

        /// <summary>
        /// Generates the map for a station entity.
        /// </summary>
        private static void GenerateStationMap(Entity entity)
        {

            for (int x = 0; x < 32; x++)
            {
                for (int y = 0; y < 16; y++)
                {
                    if (random.Next(3) == 0)
                    {
                        entity.map[x, y] = 1;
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
