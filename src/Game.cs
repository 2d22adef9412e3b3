using System;
using WMPLib;

namespace Startron
{
    /// <summary>
    /// Main game class.
    /// </summary>
    class Game
    {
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
            GameState.playMusic = true;
            music = new WindowsMediaPlayer() { URL = "res/music.mp3" };
        }

        /// <summary>
        /// Processes user input and all game logic.
        /// </summary>
        /// <param name="input">User input.</param>
        public void Process(Input input)
        {
            ProcessGeneral();
            switch (GameState.mode)
            {
                case 0:
                    break;
                case 1:
                    MenuProcessing.Process(input);
                    break;
                case 2:
                    ProcessGeneralGameplay(input);
                    switch (GameState.perspective)
                    {
                        case 0:
                        case 1:
                        case 3:
                        default:
                            OverviewProcessing.Process(input);
                            switch (GameState.location)
                            {
                                case 0:
                                default:
                                    CosmosProcessing.Process(input);
                                    break;
                                case 1:
                                    SystemProcessing.Process(input);
                                    break;
                                case 2:
                                    BodyProcessing.Process(input);
                                    break;
                            }
                            break;
                        case 2:
                            CargoBayProcessing.Process(input);
                            break;
                        case 4:
                            BridgeProcessing.Process(input);
                            break;
                    }
                    break; 
            }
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
                case 0:
                    break;
                case 1:
                    MenuRendering.Draw();
                    break;
                case 2:
                    switch (GameState.perspective)
                    {
                        case 0:
                        case 1:
                        case 3:
                        default:
                            switch (GameState.location)
                            {
                                case 0:
                                default:
                                    CosmosRendering.Draw();
                                    break;
                                case 1:
                                    SystemRendering.Draw();
                                    break;
                                case 2:
                                    BodyRendering.Draw();
                                    break;
                            }
                            OverviewRendering.Draw();
                            break;
                        case 2:
                            CargoBayRendering.Draw();
                            break;
                        case 4:
                            BridgeRendering.Draw();
                            break;
                    }
                    break;
            }
            if (GameState.playMusic)
            {
                DrawApi.DrawCharacter(15, 0, '♫', GameState.screenWidth - 1, 0);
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
                    GameState.playMusic = !GameState.playMusic;
                }
                if (input.escapeKey || input.qKey)
                {
                    GameState.mode = 1;
                }
            }
        }
    }
}
