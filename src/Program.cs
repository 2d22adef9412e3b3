using System;
using System.Threading.Tasks;

namespace Startron
{
    /// <summary>
    /// Main program class.
    /// </summary>
    class Program
    {
        // collects user input
        private static Input input; 
        
        // defines the entire game
        private static Game game;        

        /// <summary>
        /// Entry point for application.
        /// </summary>
        static void Main(string[] arguments)
        {
            // set up application window
            ConsoleUtil.SetupConsole(Text.GetText("title"), Constant.SCREEN_WIDTH, Constant.SCREEN_HEIGHT, Constant.SCREEN_X, Constant.SCREEN_Y);

            // set up game
            game = new Game(Constant.SCREEN_WIDTH, Constant.SCREEN_HEIGHT);

            // set up input
            input = new Input();

            // start input thread
            Task inputThread = new Task(() => input.Update(GameState.mode));
            // Input is filled on its own task while the loop below reads it.
            inputThread.Start();

            // start game
            DrawApi.CreateScreen(Constant.SCREEN_WIDTH, Constant.SCREEN_HEIGHT);
            // Each frame runs logic, then wipe, draw and render, so the screen shows the state
            // after this tick's input.
            while (GameState.mode != Constant.MODE_EXIT)
            {
                game.Process(input);                
                DrawApi.WipeScreen();
                game.Draw();
                DrawApi.Render();
            }
            // Ends the whole process, input task included.
            Environment.Exit(0);
        }
    }
}
