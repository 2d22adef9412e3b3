/*
 * Named colour codes 0 to 15 kept as short constants; each light shade noted in the comments sits
 * eight above its base colour, so CYAN 9 is BLUE 1 plus 8.
 */
namespace Startron
{
    class Colour
    {
        /// <summary>
        /// The codes run without gaps from 0 to 15, so each fits in four bits.
        /// </summary>
        public const short BLACK = 0;
        public const short BLUE = 1;
        public const short GREEN = 2;
        public const short TURQUOISE = 3;
        public const short RED = 4;
        public const short PURPLE = 5;
        public const short GOLD = 6; // dark yellow
        public const short LIGHT_GREY = 7;
        public const short DARK_GREY = 8;
        public const short CYAN = 9; // light blue
        public const short MINT = 10; // light green
        public const short TEAL = 11;
        public const short PINK = 12; // light red
        public const short MAGENTA = 13; // light purple
        public const short BEIGE = 14; // light yellow
        public const short WHITE = 15; // bright white
    }
}
