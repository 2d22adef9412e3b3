/*
 * Drives one frame. Process first applies music changes, then sends input to the handler for the
 * current mode, perspective and location, and finally sets the key lock from the toggle keys just
 * read. Draw dispatches the same way to the renderers. All state lives in the static GameState, so
 * handlers act on each other only through its fields, and a change made in Process shows in the
 * Draw that follows it in the main loop. The music player is only started or stopped when the play
 * flag changes.
 */
using System;
using WMPLib;

namespace Startron
{
    /// <summary>
    /// Main game class.
    /// </summary>
    class Game
    {
        /// <summary>
        /// Created in the constructor; after that it is only started or stopped from
        /// ProcessGeneral.
        /// </summary>
        private readonly WindowsMediaPlayer music;

        /// <summary>
        /// Constructs and initialises the Game.
        /// </summary>
        /// <param name="screenWidth">Width of the console in characters.</param>
        /// <param name="screenHeight">Height of the console in characters.</param>
        public Game(short screenWidth, short screenHeight)
        {
            GameState.screenWidth = screenWidth;
            GameState.screenHeight = screenHeight;
            GameState.midScreenX = (short)(GameState.screenWidth / 2);
            GameState.midScreenY = (short)(GameState.screenHeight / 2);
            // lastPlayMusic starts false, so this mismatch makes the first ProcessGeneral start
            // the music.
            GameState.playMusic = true;
            music = new WindowsMediaPlayer() { URL = "res/music.mp3" };
        }

        /// <summary>
        /// Processes user input and all game logic.
        /// </summary>
        /// <param name="input">User input.</param>
        public void Process(Input input)
        {
            // Runs in every mode, so a music toggle is applied wherever the game currently is.
            ProcessGeneral();
            switch (GameState.mode)
            {
                case Constant.MODE_EXIT:
                    break;
                case Constant.MODE_MENU:
                    MenuProcessing.Process(input);
                    break;
                case Constant.MODE_GAME:
                    // Runs before the perspective handlers; if it sets the mode to the menu, the
                    // game handlers below still run this tick.
                    ProcessGeneralGameplay(input);
                    switch (GameState.perspective)
                    {
                        // Overview, ship, shop and any unknown perspective share the location
                        // handlers, with OverviewProcessing run first.
                        case Constant.PERS_OVERVIEW:
                        case Constant.PERS_SHIP:
                        case Constant.PERS_SHOP:
                        default:
                            OverviewProcessing.Process(input);
                            switch (GameState.location)
                            {
                                case Constant.LOC_COSMOS:
                                default:
                                    CosmosProcessing.Process(input);
                                    break;
                                case Constant.LOC_SYSTEM:
                                    SystemProcessing.Process(input);
                                    break;
                                case Constant.LOC_BODY:
                                    BodyProcessing.Process(input);
                                    break;
                            }
                            break;
                        case Constant.PERS_CARGO_BAY:
                            CargoBayProcessing.Process(input);
                            break;
                        case Constant.PERS_BRIDGE:
                            BridgeProcessing.Process(input);
                            break;
                    }
                    break; 
            }
            // Arrow keys are left out so holding them repeats. A toggle key held this tick blocks
            // every !keyLock check next tick, so holding one acts only once. The lock is computed
            // before input.Reset, so it reflects this tick's keys.
            GameState.keyLock = input.bKey || input.cKey || input.gKey || input.hKey || input.iKey || input.mKey || input.oKey || input.pKey || input.qKey || input.enterKey || input.escapeKey;
            input.Reset();
        }

        /// <summary>
        /// Draws stuff.
        /// </summary>
        public void Draw()
        {
            switch (GameState.mode)
            {
                case Constant.MODE_EXIT:
                    break;
                case Constant.MODE_MENU:
                    MenuRendering.Draw();
                    break;
                case Constant.MODE_GAME:
                    switch (GameState.perspective)
                    {
                        case Constant.PERS_OVERVIEW:
                        case Constant.PERS_SHIP:
                        case Constant.PERS_SHOP:
                        default:
                            // The location view is drawn first so OverviewRendering draws over it.
                            switch (GameState.location)
                            {
                                case Constant.LOC_COSMOS:
                                default:
                                    CosmosRendering.Draw();
                                    break;
                                case Constant.LOC_SYSTEM:
                                    SystemRendering.Draw();
                                    break;
                                case Constant.LOC_BODY:
                                    BodyRendering.Draw();
                                    break;
                            }
                            OverviewRendering.Draw();
                            break;
                        case Constant.PERS_CARGO_BAY:
                            CargoBayRendering.Draw();
                            break;
                        case Constant.PERS_BRIDGE:
                            BridgeRendering.Draw();
                            break;
                    }
                    break;
            }
            if (GameState.playMusic)
            {
                // Music indicator in the top-right cell while music is on.
                DrawApi.DrawCharacter(Colour.WHITE, Colour.BLACK, '♫', GameState.screenWidth - 1, 0);
            }
        }

        /// <summary>
        /// Processes all logic that needs to be done on every tick.
        /// </summary>
        private void ProcessGeneral()
        {
            // start/stop music as needed
            if (GameState.playMusic != GameState.lastPlayMusic)
            {
                // Media player failures are swallowed, and lastPlayMusic is still updated below,
                // so a failed start is not retried every tick.
                try
                {
                    if (GameState.playMusic)
                    {
                        music.settings.setMode("loop", true);
                        music.controls.play();
                    }
                    else
                    {
                        music.controls.stop();
                    }
                }
                catch (Exception)
                {
                    // ignore
                }
                GameState.lastPlayMusic = GameState.playMusic;
            }
        }

        /// <summary>
        /// Processes all logic that needs to be done on every in-game tick.
        /// </summary>
        private void ProcessGeneralGameplay(Input input)
        {
            if (!GameState.keyLock)
            {
                if (input.mKey)
                {
                    // Flips the flag only; ProcessGeneral applies it at the start of the next
                    // tick.
                    GameState.playMusic = !GameState.playMusic;
                }
                // The menu treats these same keys as exit, but the lock set at the end of this
                // tick stops that from firing while the key is still held.
                if (input.escapeKey || input.qKey)
                {
                    GameState.mode = Constant.MODE_MENU;
                }
            }
        }
    }
}
