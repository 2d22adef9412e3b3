namespace Startron
{
    class BodyProcessing
    {
        /// <summary>
        /// Processes input while near an entity.
        /// </summary>
        public static void Process(Input input)
        {
            // process common input
            if (!GameState.keyLock)
            {
                // O leaves the body and returns to the system view.
                if (input.oKey)
                {
                    GameState.location = Constant.LOC_SYSTEM;
                }
            }
        }
    }
}
