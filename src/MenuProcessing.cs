/*
 * Runs the main menu: g starts cosmos generation on the shared background task, p loads the saved
 * cosmos and enters the game, and escape or q exits, while a timer scrolls the star backdrop. When
 * the task completes, it is replaced with a fresh unstarted one and the cosmos file is checked
 * again, so g works again after each finished run.
 */
using System.Threading.Tasks;

namespace Startron
{
    /// <summary>
    /// Handles input for the main menu.
    /// </summary>
    class MenuProcessing
    {
        private static long lastStarTime;

        /// <summary>
        /// Check if the cosmos file exists first up.
        /// </summary>
        static MenuProcessing()
        {
            GameUtil.CheckForCosmos("abnab_cluster");
        }

        /// <summary>
        /// Responds to main menu input. 
        /// </summary>
        public static void Process(Input input)
        {
            // process instant-reponse inputs
            if (!GameState.keyLock)
            {
                // Only a task still in the Created state is started, so a running one is not
                // started twice. Clearing cosmosExists blocks p until the file is checked again.
                if (input.gKey && GameUtil.generationThread.Status == TaskStatus.Created)
                {
                    GameState.cosmosExists = false;
                    GameUtil.generationThread.Start();
                }
                if (input.pKey && GameState.cosmosExists)
                {
                    if (GameUtil.LoadCosmos("abnab_cluster"))
                    {
                        GameState.mode = Constant.MODE_GAME;
                    }
                    else
                    {
                        GameState.cosmosError = true;
                    }
                }
                if (input.escapeKey || input.qKey)
                {
                    GameState.mode = Constant.MODE_EXIT;
                }
            }

            // "animate" stars
            long millis = ProgramUtil.GetMillis();
            if (millis >= lastStarTime + Constant.MENU_STAR_SPEED)
            {
                GameState.menuStarsX++;
                lastStarTime = millis;
            }

            // check for cosmos generation
            if (GameUtil.generationThread.IsCompleted)
            {
                GameUtil.generationThread = new Task(() => CosmosGenerator.Generate());
                GameUtil.CheckForCosmos("abnab_cluster");
                GameState.cosmosError = false;
            }
        }
    }
}
