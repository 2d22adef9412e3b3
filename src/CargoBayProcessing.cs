namespace Startron
{
    class CargoBayProcessing
    {
        /// <summary>
        /// Handles input for the cargo bay.
        /// </summary>
        public static void Process(Input input)
        {
            if (!GameState.keyLock)
            {
                if (input.bKey)
                {
                    GameState.perspective = 4;
                }
                if (input.hKey)
                {
                    GameState.perspective = 1;
                }
                if (input.oKey)
                {
                    GameState.perspective = 0;
                }
            }
        }
    }
}
