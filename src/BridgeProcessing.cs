/*
 * Switches the shared perspective from bridge keys. It acts only while no toggle key was held on
 * the previous tick, so one press changes it once.
 */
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
                    GameState.perspective = Constant.PERS_CARGO_BAY;
                }
                if (input.hKey)
                {
                    GameState.perspective = Constant.PERS_SHIP;
                }
                // Checked last, so o wins if several keys arrive in the same tick.
                if (input.oKey)
                {
                    GameState.perspective = Constant.PERS_OVERVIEW;
                }
            }
        }
    }
}
