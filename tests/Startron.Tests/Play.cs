using System.Diagnostics;
using System.Reflection;
using System.Threading;
using WMPLib;
using Xunit;

// GameState and the processing classes are static: the tests take turns
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Startron.Tests
{
    /// <summary>
    /// Plays the game as Program.Main joins it: a Game, an Input a tick, Process, then Draw.
    /// </summary>
    internal static class Play
    {
        /// <summary>
        /// The file name without its extension; FILE_EXTENSION_COSMOS is added wherever the file is
        /// touched.
        /// </summary>
        internal const string COSMOS = "abnab_cluster";

        /// <summary>
        /// Starts a game on the main menu, with the state that a new program has.
        /// </summary>
        internal static Game Start()
        {
            // GameState is static and keeps values from earlier tests, so each game resets it to
            // the state a new program has.
            GameState.mode = 1;
            GameState.perspective = 0;
            GameState.location = 0;
            GameState.shipDirection = 0;
            GameState.cosmosError = false;
            GameState.keyLock = false;
            GameState.lastPlayMusic = false;
            GameState.cosmosPosX = GameState.cosmosPosY = 0;
            GameState.systemPosX = GameState.systemPosY = 0;
            GameState.inSystem = 0;
            GameState.inEntity = GameState.targetEntity = -1;
            GameState.systemAvailable = GameState.bodyAvailable = false;
            // Checks for the file only here, so tests save or delete it before calling Start.
            GameUtil.CheckForCosmos(COSMOS);
            // Row reads 120 columns, and the tests treat 60,30 as the ship's cell, so both sizes
            // must stay 120 x 60.
            Game game = new Game(120, 60);
            DrawApi.CreateScreen(120, 60);
            return game;
        }

        /// <summary>
        /// Saves the systems as the cosmos file, starts a game and plays it from the menu.
        /// </summary>
        internal static Game Enter(System[] systems)
        {
            GameUtil.SaveCosmos(systems, COSMOS);
            Game game = Start();
            Tick(game, input => input.pKey = true);
            // Frees the lock that P set, so the test's first key is not swallowed.
            Tick(game);
            Assert.Equal(2, GameState.mode);
            return game;
        }

        /// <summary>
        /// Enters the system the ship is at from the cosmos.
        /// </summary>
        internal static void EnterSystem(Game game)
        {
            Until(game, () => GameState.systemAvailable);
            Tick(game, input => input.iKey = true);
            Tick(game);
            Assert.Equal(1, GameState.location);
        }

        /// <summary>
        /// One tick, with the keys that press sets held down.
        /// </summary>
        internal static void Tick(Game game, global::System.Action<Input> press = null)
        {
            // Every tick gets a new Input, so a key counts as held only when press sets it again
            // on the next tick.
            Input input = new Input();
            press?.Invoke(input);
            game.Process(input);
        }

        /// <summary>
        /// Ticks with no keys held until the state arrives, for at most the given seconds.
        /// </summary>
        internal static void Until(Game game, global::System.Func<bool> arrived, int seconds = 20)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!arrived())
            {
                // Fails the test instead of ticking forever.
                Assert.True(watch.Elapsed.TotalSeconds < seconds, "the state did not arrive in time");
                Tick(game);
                // Lets time pass between ticks, since movement is timed.
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Ticks with no keys held for the given milliseconds.
        /// </summary>
        internal static void Wait(Game game, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < milliseconds)
            {
                Tick(game);
                Thread.Sleep(1);
            }
        }

        internal static void Draw(Game game)
        {
            // Wiping first stops cells from an earlier draw from passing a check.
            DrawApi.WipeScreen();
            game.Draw();
        }

        internal static ConsoleUtil.ColouredChar Cell(int x, int y)
        {
            return Screen()[x, y];
        }

        internal static string Row(int y)
        {
            // Reads only the first 120 columns, however large the screen was made.
            char[] row = new char[120];
            for (int x = 0; x < 120; x++)
            {
                row[x] = Screen()[x, y].Character;
            }
            return new string(row);
        }

        private static ConsoleUtil.ColouredChar[,] Screen()
        {
            // The screen is a private static field read by reflection; renaming it breaks every
            // drawing check.
            return (ConsoleUtil.ColouredChar[,])typeof(DrawApi).GetField("screen", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        internal static WindowsMediaPlayer Music(Game game)
        {
            // The player is a private instance field on Game, read the same way.
            return (WindowsMediaPlayer)typeof(Game).GetField("music", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
        }

        /// <summary>
        /// A cosmos of three systems: Abnab in the centre with rocks, a gas giant and a moon,
        /// Tredet to its east with nothing, Gahox to its south with a station.
        /// </summary>
        internal static System[] SmallCosmos()
        {
            // Links are kept at both ends: Abnab east 1 and south 2, Tredet west 0, Gahox north 0.
            System abnab = new System("Abnab", Constant.SYS_RED_SUN, 0, 0) { e = 1, s = 2 };
            abnab.entities = new Entity[] {
                new Entity("Rocks", Constant.ENT_ROCKS, 40, 0),
                new Entity("Abnab 1", Constant.ENT_GAS_GIANT, 60, 90),
                new Entity("Abnab Minor 1", Constant.ENT_MOON, 50, 180)
            };
            // Sets map 2,1 but not 1,2, so SaveTests catches swapped axes.
            abnab.entities[0].map[0, 0] = 1;
            abnab.entities[0].map[2, 1] = 1;
            // Tredet has no entities, for the tests of an empty system.
            System tredet = new System("Tredet", Constant.SYS_NEBULA, 5, 0) { w = 0, entities = new Entity[0] };
            System gahox = new System("Gahox", Constant.SYS_BINARY, 0, 4) { n = 0 };
            gahox.entities = new Entity[] { new Entity("Gahox Base", Constant.ENT_STATION, 80, 40) };
            return new System[] { abnab, tredet, gahox };
        }
    }
}
