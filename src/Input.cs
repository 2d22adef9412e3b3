/*
 * Records one tick of keyboard input as boolean flags. Update reads keys from the console without
 * echoing them and sets the flag for each recognised key, and Reset clears every flag. A flag only
 * goes from false to true inside Update, so a press stays recorded until Reset runs, and several
 * presses of one key before then count as one.
 */
using System;

namespace Startron
{
    /// <summary>
    /// A single tick of collected user input.
    /// </summary>
    class Input
    {
        /// <summary>
        /// Arrow keys and W, A, S, D set the same four direction flags, so either layout gives the
        /// same movement.
        /// </summary>
        public bool upKey;
        public bool downKey;
        public bool leftKey;
        public bool rightKey;
        public bool enterKey;
        public bool escapeKey;
        public bool bKey;
        public bool cKey;
        public bool gKey;
        public bool hKey;
        public bool iKey;
        public bool mKey;
        public bool oKey;
        public bool pKey;
        public bool qKey;

        /// <summary>
        /// Continually waits and updates flags based on user input. Should be polled as a separate thread.
        /// </summary>
        /// <param name="mode">Current program state</param>
        public void Update(byte mode)
        {
            // loop to absorb any extra input
            while (!Console.KeyAvailable || mode != 0)
            {
                // mode is a copy of the value passed in, so later changes to GameState.mode do not
                // reach this loop, and with any nonzero mode the loop never exits by itself.
                // ReadKey(true) blocks until a key arrives and keeps it off the screen.
                var key = Console.ReadKey(true);
                switch (key.Key)
                {
                    case ConsoleKey.UpArrow:
                    case ConsoleKey.W:
                        upKey = true;
                        break;
                    case ConsoleKey.DownArrow:
                    case ConsoleKey.S:
                        downKey = true;
                        break;
                    case ConsoleKey.LeftArrow:
                    case ConsoleKey.A:
                        leftKey = true;
                        break;
                    case ConsoleKey.RightArrow:
                    case ConsoleKey.D:
                        rightKey = true;
                        break;
                    case ConsoleKey.B:
                        bKey = true;
                        break;
                    case ConsoleKey.C:
                        cKey = true;
                        break;
                    case ConsoleKey.G:
                        gKey = true;
                        break;
                    case ConsoleKey.H:
                        hKey = true;
                        break;
                    case ConsoleKey.I:
                        iKey = true;
                        break;
                    case ConsoleKey.M:
                        mKey = true;
                        break;
                    case ConsoleKey.O:
                        oKey = true;
                        break;
                    case ConsoleKey.P:
                        pKey = true;
                        break;
                    case ConsoleKey.Q:
                        qKey = true;
                        break;
                    case ConsoleKey.Enter:
                        enterKey = true;
                        break;
                    case ConsoleKey.Escape:
                        escapeKey = true;
                        break;
                    default:
                        // Unrecognised keys are ignored unless both Caps Lock and Num Lock are on,
                        // in which case their character is written out on its own line.
                        if (Console.CapsLock && Console.NumberLock) Console.WriteLine(key.KeyChar);
                        break;
                }
            }
        }

        /// <summary>
        /// Resets all flags based on input.
        /// </summary>
        public void Reset()
        {
            // A chained assignment sets all fifteen flags to false in one statement.
            upKey = downKey = leftKey = rightKey = enterKey = escapeKey = bKey = cKey = gKey = hKey = iKey = mKey = oKey = pKey = qKey = false;
        }
    }
}
