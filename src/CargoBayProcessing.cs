/*
 * Switches the shared perspective from cargo bay keys: b goes to the bridge, h to the ship and o
 * to the overview, but only while the key lock is clear.
 */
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
                    GameState.perspective = Constant.PERS_BRIDGE;
                }
                if (input.hKey)
                {
                    GameState.perspective = Constant.PERS_SHIP;
                }
                // Checked last, so o overrides b or h pressed in the same tick.
                if (input.oKey)
                {
                    GameState.perspective = Constant.PERS_OVERVIEW;
                }
            }
        }
    }
}
