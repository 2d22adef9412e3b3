namespace Startron
{
    class BridgeProcessing
    {
        /// <summary>
        /// Handles input for the bridge.
        /// </summary>
        public static void Process(Input input)
        {
            if (!GameState.keyLock)
            {
                if (input.cKey)
                {
                    GameState.perspective = 2;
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
