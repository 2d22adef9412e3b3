namespace Startron
{
    /// <summary>
    /// Keeps track of externally relevant state.
    /// </summary>
    class GameState
    {
        /// <summary>
        /// The player's species.
        /// </summary>
        /// <remarks>
        /// 0 = human.
        /// 1 = android.
        /// 2 = cyborg.
        /// </remarks>
        public static byte species = 0;

        /// <summary>
        /// Current game mode/state.
        /// </summary>
        /// <remarks>
        /// 0 = closing.
        /// 1 = main menu.
        /// 2 = game.
        /// </remarks>
        public static byte mode = 1;

        /// <summary>
        /// Current player perspective.
        /// </summary>
        /// <remarks>
        /// 0 = overview.
        /// 1 = cockpit.
        /// 2 = cargo bay.
        /// 3 = map.
        /// 4 = bridge.
        /// </remarks>
        public static byte perspective = 0;

        /// <summary>
        /// The player's location.
        /// </summary>
        /// <remarks>
        /// 0 = cosmos.
        /// 1 = system.
        /// 2 = body.
        /// </remarks>
        public static byte location = 0;

        /// <summary>
        /// In-ship direction.
        /// 0 - 11, 30 degree slices going clock-wise, starting at 0 = N.
        /// </summary>
        public static byte shipDirection = 0;

        /// <summary>
        /// Indicates whether a cosmos file exists.
        /// </summary>
        public static bool cosmosExists;

        /// <summary>
        /// Indicates whether there was a problem with the cosmos it's attempting to load.
        /// </summary>
        public static bool cosmosError;

        /// <summary>
        /// Indicates whether to block user input (usually toggles).
        /// </summary>
        public static bool keyLock;

        /// <summary>
        /// Indicates whether the music preference has changed since last tick.
        /// </summary>
        public static bool lastPlayMusic;

        /// <summary>
        /// The total number of systems in the cosmos.
        /// </summary>
        public static int systemCount = 0;

        /// <summary>
        /// Indicates whether music is to play.
        /// </summary>
        public static bool playMusic;

        /// <summary>
        /// Player's x position in the cosmos.
        /// </summary>
        public static int cosmosPosX = 0;

        /// <summary>
        /// Player's y position in the cosmos.
        /// </summary>
        public static int cosmosPosY = 0;

        /// <summary>
        /// Player's x position in a system.
        /// </summary>
        public static int systemPosX = 0;

        /// <summary>
        /// Player's y position in a system.
        /// </summary>
        public static int systemPosY = 0;

        /// <summary>
        /// Player's x position on an body.
        /// </summary>
        public static int bodyPosX = 0;

        /// <summary>
        /// Player's y position on an body.
        /// </summary>
        public static int bodyPosY = 0;

        /// <summary>
        /// The index of the system the player is currently travelling toward or in.
        /// </summary>
        public static int inSystem = 0;

        /// <summary>
        /// The index of the body the player is currently in orbit around, -1 if not.
        /// </summary>
        public static int inEntity = -1;

        /// <summary>
        /// The index of the body the player is currently facing.
        /// </summary>
        public static int targetEntity = -1;

        /// <summary>
        /// Indicates whether the player is in some form of communication with the current system.
        /// </summary>
        public static bool systemAvailable;

        /// <summary>
        /// Indicates whether the player is in some form of communication with the currently targeted body.
        /// </summary>
        public static bool bodyAvailable;
        public static short screenWidth;
        public static short screenHeight;
        public static short midScreenX;
        public static short midScreenY;
        public static int menuStarsX;
        public static System[] systems;
    }
}
