/*
 * Maps the B, C and H key flags to the bridge, cargo bay and ship perspectives in GameState, and
 * does nothing while keyLock is set.
 */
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
                // The checks run in order and are not exclusive, so H overrides C and B when
                // several keys arrive in one tick.
                if (input.bKey)
                {
                    GameState.perspective = Constant.PERS_BRIDGE;
                }
                if (input.cKey)
                {
                    GameState.perspective = Constant.PERS_CARGO_BAY;
                }
                if (input.hKey)
                {
                    GameState.perspective = Constant.PERS_SHIP;
                }
            }
        }
    }
}
