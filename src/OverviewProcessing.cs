namespace Startron
{
    class OverviewProcessing
    {
        /// <summary>
        /// Handles input for the overview.
        /// </summary>
        public static void Process(Input input)
        {
            if (!GameState.keyLock)
            {
                if (input.bKey)
                {
                    GameState.perspective = 4;
                }
                if (input.cKey)
                {
                    GameState.perspective = 2;
                }
                if (input.hKey)
                {
                    GameState.perspective = 1;
                }
            }
        }
    }
}
