using System;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace Startron
{
    /// <summary>
    /// Holds the console state as statics. SetupConsole must run before RenderScreen, which
    /// otherwise reads a null buffer, and before GetScreen, which would otherwise return a 0 by 0
    /// screen.
    /// </summary>
    class ConsoleUtil
    {
        /// <summary>
        /// A <see cref="Coord"/> object describing the position of a character on screen
        /// </summary>
        public struct Coord
        {
            /// <summary>
            /// Column and row in character cells. They are kept as shorts so the struct matches the
            /// native coordinate layout passed to WriteConsoleOutputW.
            /// </summary>
            public short X;
            public short Y;

            /// <summary>
            /// Initialises a <see cref="Coord"/> object
            /// </summary>
            public Coord(short X, short Y)
            {
                this.X = X;
                this.Y = Y;
            }
        }

        /// <summary>
        /// A <see cref="WriteRegion"/> object describing the bounds of a rectangular region on screen
        /// </summary>
        public struct WriteRegion
        {
            /// <summary>
            /// All four edges are inclusive, so a region covering a 120-wide screen runs from Left
            /// 0 to Right 119.
            /// </summary>
            public short Left;
            public short Top;
            public short Right;
            public short Bottom;
        }

        /// <summary>
        /// Specifies an ANSI or Unicode character
        /// </summary>
        [StructLayout(LayoutKind.Explicit, CharSet = CharSet.Unicode)]
        public struct UniversalChar
        {
            /// <summary>
            /// A unicode character
            /// </summary>
            [FieldOffset(0)] public char UnicodeChar;
            /// <summary>
            /// An ASCII character
            /// </summary>
            [FieldOffset(0)] public byte AsciiChar;
        }

        /// <summary>
        /// Contains the front and back colour and the character to be displayed in a console character
        /// </summary>
        [StructLayout(LayoutKind.Explicit, CharSet = CharSet.Unicode)]
        public struct BufferedChar
        {
            /// <summary>
            /// The character
            /// </summary>
            [FieldOffset(0)] public UniversalChar Char;
            /// <summary>
            /// Contains the front and back colour
            /// </summary>
            [FieldOffset(2)] public short Attributes;
        }

        /// <summary>
        /// Contains the front and back colour and the character to be displayed in a console character
        /// </summary>
        public struct ColouredChar
        {
            public char Character;
            /// <summary>
            /// Only the low four bits are meant to be used. RenderScreen shifts BackColour up four
            /// bits, so values above 15 spill into other attribute bits.
            /// </summary>
            public short FrontColour;
            public short BackColour;
        }

        private static short screenWidth = 0;
        private static short screenHeight = 0;
        private static BufferedChar[] bufferedChars = null;
        private static WriteRegion writeRegion;
        private static SafeFileHandle fileHandle = null;
        private static Coord screenMax;
        private static Coord screenMin;

        // Disables maximising and resizing
        private const int FLAG_COMMAND = 0x0;
        private const int FLAG_MAXIMIZE = 0xF030;
        private const int FLAG_SIZE = 0xF000;

        // Disables drag text and quick edit mode
        private const uint FLAG_EXTENDED = 0x0080;
        private const uint FLAG_QUICK_EDIT = 0x0040;

        private const uint FILE_ACCESS = 0x40000000;

        private const int STD_INPUT_HANDLE = -10;

        private const int SWP_NOSIZE = 0x0001;
        private const int SWP_NOZORDER = 0x4;
        private const int SWP_NOACTIVATE = 0x0010;

        [DllImport("user32.dll")]
        private static extern int DeleteMenu(IntPtr menuHandle, int position, int flags);

        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr windowHandle, bool revert);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        private static extern IntPtr GetConsoleWindow();

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetConsoleMode(IntPtr consoleHandle, uint mode);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool GetConsoleMode(IntPtr consoleHandle, out uint mode);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr GetStdHandle(int standardHandle);

        [DllImport("Kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern SafeFileHandle CreateFile(String fileName, [MarshalAs(UnmanagedType.U4)] uint fileAccess, [MarshalAs(UnmanagedType.U4)] uint fileShare, IntPtr securityAttributes, [MarshalAs(UnmanagedType.U4)] FileMode creationDisposition, [MarshalAs(UnmanagedType.U4)] int flags, IntPtr template);

        /// <summary>
        /// The W entry point reads each cell as a UTF-16 character. The region is passed by ref
        /// because the call writes back the rectangle it actually filled.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool WriteConsoleOutputW(SafeFileHandle consoleBuffer, BufferedChar[] lpBuffer, Coord bufferSize, Coord bufferCoords, ref WriteRegion writeRegion);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetConsoleOutputCP(uint wCodePageID);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetConsoleCP(uint wCodePageID);

        [DllImport("user32")]
        private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int flags);

        /// <summary>
        /// Sets up the console window and the buffer that screens are rendered through
        /// </summary>
        /// <param name="title">The window title</param>
        /// <param name="width">The width of the console in characters</param>
        /// <param name="height">The height of the console in characters</param>
        /// <param name="x">The window's X position on the desktop</param>
        /// <param name="y">The window's Y position on the desktop</param>
        public static void SetupConsole(string title, short width, short height, int x, int y)
        {
            screenWidth = width;
            screenHeight = height;
            // One cell per screen character in row-major order, e.g. 120 by 60 gives 7200 cells.
            bufferedChars = new BufferedChar[width * height];
            screenMax = new Coord(width, height);
            screenMin = new Coord(0, 0);
            // Right and Bottom are inclusive, hence the minus one.
            writeRegion = new WriteRegion() { Left = 0, Top = 0, Right = (short)(width - 1), Bottom = (short)(height - 1) };
            fileHandle = CreateFile("CONOUT$", FILE_ACCESS, 2, IntPtr.Zero, FileMode.Open, 0, IntPtr.Zero);

            Console.Title = title;
            // Console.SetWindowSize throws if the size exceeds the buffer or the largest window
            // the display allows.
            Console.SetWindowSize(width, height);
            Console.CursorVisible = false;

            // disable maximising and resizing
            IntPtr consoleWindow = GetConsoleWindow();
            IntPtr systemMenu = GetSystemMenu(consoleWindow, false);
            DeleteMenu(systemMenu, FLAG_MAXIMIZE, FLAG_COMMAND);
            DeleteMenu(systemMenu, FLAG_SIZE, FLAG_COMMAND);

            // disable quick edit mode
            IntPtr inputHandle = GetStdHandle(STD_INPUT_HANDLE);
            // Reading the current mode first keeps every other input flag as it is. Only the quick
            // edit bit is cleared.
            GetConsoleMode(inputHandle, out uint mode);
            // The extended flag has to be set alongside, or the change to the quick edit bit is
            // not applied.
            SetConsoleMode(inputHandle, (mode & ~FLAG_QUICK_EDIT) | FLAG_EXTENDED);

            // UTF-8 for the box, star and note characters
            SetConsoleOutputCP(65001);
            // This covers the input side as well, so typed characters use the same code page as
            // the output.
            SetConsoleCP(65001);

            // SWP_NOSIZE makes the zero width and height ignored, keeping the size set above.
            // SWP_NOZORDER makes the null insert-after handle ignored.
            SetWindowPos(consoleWindow, IntPtr.Zero, x, y, 0, 0, SWP_NOSIZE | SWP_NOZORDER | SWP_NOACTIVATE);
        }

        /// <summary>
        /// Renders a screen
        /// </summary>
        /// <param name="screen">The screen to be rendered</param>
        public static void RenderScreen(ColouredChar[,] screen)
        {
            // Index i maps to x = i % width and y = i / width; with width 120, i = 245 is cell (5,
            // 2). The screen array must be at least width by height, as GetScreen returns.
            for (int i = 0; i < bufferedChars.Length; i++)
            {
                short x = (short)(i % screenWidth);
                short y = (short)(i / screenWidth);

                short frontColour = screen[x, y].FrontColour;
                // Background goes in the upper nibble: front 15 and back 1 combine to 0x1F.
                short backColour = (short)(screen[x, y].BackColour << 4);

                bufferedChars[i].Attributes = (short)(frontColour | backColour);
                // AsciiChar shares offset 0 with UnicodeChar, so only this field is set.
                bufferedChars[i].Char.UnicodeChar = screen[x, y].Character;
            }

            // The buffer size is the full screen and the source origin is (0, 0), so the whole
            // buffer is copied into the region in one call.
            WriteConsoleOutputW(fileHandle, bufferedChars, screenMax, screenMin, ref writeRegion);
        }

        /// <summary>
        /// Gets a blank {<see cref="ColouredChar"/>} screen
        /// </summary>
        /// <returns>A blank screen</returns>
        public static ColouredChar[,] GetScreen()
        {
            // Indexed [x, y], matching the lookups in RenderScreen.
            return new ColouredChar[screenWidth, screenHeight];
        }
    }
}
