using System;
using System.IO;
using System.Threading.Tasks;

namespace Startron
{
    class GameUtil
    {
        public static Task generationThread = new Task(() => {
            CosmosGenerator.Generate();
        });

        private static readonly Random random = new Random();

        /// <summary>
        /// Creates a randomly populated star field
        /// </summary>
        /// <param name="screenWidth">The width of the array</param>
        /// <param name="screenHeight">The height of the array</param>
        public static byte[,] GenerateStarField(int screenWidth, int screenHeight)
        {
            byte[,] cosmos = new byte[screenWidth, screenHeight];
            for (short x = 0; x < screenWidth; x++)
            {
                for (short y = 0; y < screenHeight; y++)
                {
                    switch (random.Next(50))
                    {
                        case 0: cosmos[x, y] = 1; break;
                        case 1: cosmos[x, y] = 2; break;
                        case 2: cosmos[x, y] = 3; break;
                    }
                }
            }
            return cosmos;
        }

        /// <summary>
        /// Checks if a cosmos save file exists
        /// </summary>
        /// <param name="cosmosName">The name of the cosmos</param>
        public static void CheckForCosmos(String cosmosName)
        {
            GameState.cosmosExists = File.Exists(cosmosName + Constant.FILE_EXTENSION_COSMOS);
        }

        /// <summary>
        /// Saves a cosmos to the specified text file
        /// </summary>
        /// <param name="systems">The cosmos' systems</param>
        /// <param name="name">The cosmos' name</param>
        public static void SaveCosmos(System[] systems, String name)
        {
            using (StreamWriter writer = new StreamWriter(name + Constant.FILE_EXTENSION_COSMOS))
            {
                foreach (System system in systems)
                {
                    if (system != null) writer.Write(system.Serialise());
                }
            }
        }

        /// <summary>
        /// Loads a cosmos from the specified text file
        /// </summary>
        /// <param name="cosmosName">The cosmos' name</param>
        /// <returns>True if the cosmos was successfully loaded, otherwise false</returns>
        public static bool LoadCosmos(String cosmosName)
        {
            try
            {
                String[] lines = File.ReadAllLines(cosmosName + Constant.FILE_EXTENSION_COSMOS);
                GameState.systemCount = -1;
                int entityCount = -1;
                GameState.systems = new System[Constant.SYSTEM_COUNT];

                foreach (String line in lines)
                {
                    if (line.StartsWith(Constant.SYSTEM_DELIMITER))
                    {
                        GameState.systemCount++;
                        GameState.systems[GameState.systemCount] = new System(line);
                        entityCount = -1;
                    }
                    else if (line.StartsWith(Constant.ENTITY_DELIMITER))
                    {
                        entityCount++;
                        GameState.systems[GameState.systemCount].entities[entityCount] = new Entity(line);
                    }
                    else
                    {
                        GameState.systems[GameState.systemCount].entities[entityCount].SetMap(line);
                    }
                }
                GameState.systemCount++;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
