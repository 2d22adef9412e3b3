/*
 * Owns one off-screen buffer of coloured characters and every drawing primitive the views use to
 * write into it. CreateScreen sizes the buffer and must run before any drawing. A frame is built
 * by WipeScreen, then any number of draw calls in which later writes overwrite earlier ones, then
 * Render, which passes the whole buffer to ConsoleUtil.RenderScreen. Nearly every primitive goes
 * through the DrawCharacter overloads, which drop writes outside the buffer, so shapes may be
 * partly or wholly off screen.
 */
using System;
using static Startron.ConsoleUtil;

namespace Startron
{
    internal class DrawApi
    {
        /// <summary>
        /// Kept alongside the buffer for the bounds checks. Both are 0 until CreateScreen runs,
        /// which turns every checked write into a no-op.
        /// </summary>
        private static short screenWidth;
        private static short screenHeight;
        private static ColouredChar[,] screen;

        /// <summary>
        /// Shared by DrawCircle to pick a random front colour for each point.
        /// </summary>
        private static readonly Random random = new Random();

        public static void CreateScreen(short newScreenWidth, short newScreenHeight)
        {
            screen = new ColouredChar[newScreenWidth, newScreenHeight];

            screenWidth = newScreenWidth;
            screenHeight = newScreenHeight;
        }

        public static void WipeScreen()
        {
            for (int x = 0; x < screenWidth; x++)
            {
                for (int y = 0; y < screenHeight; y++)
                {
                    // Resets each cell to a blank, white on black, so the next frame starts from a
                    // known state.
                    screen[x, y].Character = ' ';
                    screen[x, y].FrontColour = Colour.WHITE;
                    screen[x, y].BackColour = Colour.BLACK;
                }
            }
        }

        public static void Render()
        {
            ConsoleUtil.RenderScreen(screen);
        }

        /// <summary>
        /// This overload changes only the glyph and keeps the cell's colours. The next overload
        /// keeps the background, and the third sets glyph, front and back.
        /// </summary>
        public static void DrawCharacter(char character, int x, int y)
        {
            if (x >= 0 && x < screenWidth && y >= 0 && y < screenHeight)
            {
                screen[x, y].Character = character;
            }
        }

        public static void DrawCharacter(Int16 frontColour, char character, int x, int y)
        {
            if (x >= 0 && x < screenWidth && y >= 0 && y < screenHeight)
            {
                screen[x, y].Character = character;
                screen[x, y].FrontColour = frontColour;
            }
        }

        public static void DrawCharacter(Int16 frontColour, Int16 backColour, char character, int x, int y)
        {
            if (x >= 0 && x < screenWidth && y >= 0 && y < screenHeight)
            {
                screen[x, y].Character = character;
                screen[x, y].FrontColour = frontColour;
                screen[x, y].BackColour = backColour;
            }
        }

        public static void DrawButton(string text, Int16 backColour, int xStart, int yStart)
        {
            DrawButton(text, backColour, xStart, yStart, 0);
        }

        public static void DrawButton(string text, Int16 backColour, int xStart, int yStart, int padding)
        {
            // The box is text length + 2 + twice the padding wide and 3 rows tall, and the text
            // sits on the middle row after the corner column and the padding. For "play" with
            // padding 4, the box is 14 columns wide and the text starts at xStart + 5.
            DrawBox(backColour, xStart, yStart, xStart + text.Length + 2 + padding * 2, yStart + 3);
            DrawText(text, xStart + 1 + padding, yStart + 1);
        }

        public static void DrawButton(string text, Int16 backColour, int xStart, int yStart, int padding, int highlightIndex)
        {
            DrawBox(backColour, xStart, yStart, xStart + text.Length + 2 + padding * 2, yStart + 3);
            DrawText(text, xStart + 1 + padding, yStart + 1, highlightIndex);
        }

        public static void DrawText(string text, int xStart, int yStart)
        {
            // Writes white glyphs but keeps each cell's background, so text placed on a box takes
            // on the box colour. Cells past the right edge are skipped here, and other off-screen
            // cells are dropped by DrawCharacter.
            char[] textChars = text.ToCharArray();
            for (int i = 0; i < textChars.Length; i++)
            {
                if (xStart + i < screenWidth)
                {
                    DrawCharacter(Colour.WHITE, textChars[i], xStart + i, yStart);
                }
            }
        }

        public static void DrawRightText(string text, int xStart, int yStart)
        {
            char[] textChars = text.ToCharArray();
            // Moves the start left so the last character lands on xStart: "Sol" at 10 fills 8 to
            // 10.
            xStart -= textChars.Length - 1;
            for (int i = 0; i < textChars.Length; i++)
            {
                if (xStart + i < screenWidth)
                {
                    DrawCharacter(Colour.WHITE, textChars[i], xStart + i, yStart);
                }
            }
        }

        public static void DrawText(string text, int xStart, int yStart, int highlightIndex)
        {
            DrawText(text, xStart, yStart);

            // highlightIndex counts from xStart. After the text is drawn, only the front colour of
            // that one cell becomes Constant.HIGHLIGHT.
            if (xStart + highlightIndex >= 0 && xStart + highlightIndex < screenWidth && yStart >= 0 && yStart < screenHeight)
            {
                screen[xStart + highlightIndex, yStart].FrontColour = Constant.HIGHLIGHT;
            }
        }

        public static void DrawBox(Int16 colour, int xStart, int yStart, int xEnd, int yEnd)
        {
            // xEnd and yEnd are exclusive. The top corners get a lower half block and the bottom
            // corners an upper half block, in the box colour on their old background. Every other
            // cell, edges included, is blanked and given the box colour as its background.
            for (int x = xStart; x < xEnd; x++)
            {
                for (int y = yStart; y < yEnd; y++)
                {
                    if ((x == xStart && y == yStart) || (x == xEnd - 1 && y == yStart))
                    {
                        DrawCharacter(colour, '▄', x, y);
                    }
                    else if ((x == xStart && y == yEnd - 1) || (x == xEnd - 1 && y == yEnd - 1))
                    {
                        DrawCharacter(colour, '▀', x, y);
                    }
                    else if (x >= 0 && x < screenWidth && y >= 0 && y < screenHeight)
                    {
                        screen[x, y].Character = ' ';
                        screen[x, y].BackColour = colour;
                    }
                }
            }
        }

        /// <summary>
        /// Draws an L-shaped connector: one horizontal run, one vertical run, then a corner glyph
        /// where they meet. When startX &lt; endX, the horizontal run is along endY and the
        /// vertical along startX; otherwise the horizontal run is along startY and the vertical
        /// along endX. Equal coordinates take the else branches, so a start equal to the end draws
        /// a single '└'.
        /// </summary>
        public static void DrawLine(Int16 frontColour, int startX, int startY, int endX, int endY)
        {
            if (startX < endX)
            {
                if (startY < endY)
                {
                    for (int x = startX; x <= endX; x++)
                    {
                        DrawCharacter(frontColour, '─', x, endY);
                    }
                    for (int y = startY; y <= endY; y++)
                    {
                        DrawCharacter(frontColour, '│', startX, y);
                    }

                    DrawCharacter(frontColour, '└', startX, endY);
                }
                else
                {
                    for (int x = startX; x <= endX; x++)
                    {
                        DrawCharacter(frontColour, '─', x, endY);
                    }
                    for (int y = endY; y <= startY; y++)
                    {
                        DrawCharacter(frontColour, '│', startX, y);
                    }

                    DrawCharacter(frontColour, '┌', startX, endY);
                }
            }
            else
            {
                if (startY < endY)
                {
                    for (int x = endX; x <= startX; x++)
                    {
                        DrawCharacter(frontColour, '─', x, startY);
                    }
                    for (int y = startY; y <= endY; y++)
                    {
                        DrawCharacter(frontColour, '│', endX, y);
                    }

                    DrawCharacter(frontColour, '┌', endX, startY);
                }
                else
                {
                    for (int x = endX; x <= startX; x++)
                    {
                        DrawCharacter(frontColour, '─', x, startY);
                    }
                    for (int y = endY; y <= startY; y++)
                    {
                        DrawCharacter(frontColour, '│', endX, y);
                    }

                    DrawCharacter(frontColour, '└', endX, startY);
                }
            }
        }

        /// <summary>
        /// Draws the same L shape, but the direction of travel picks the leg order. For N or S the
        /// line leaves vertically along startX and turns onto endY, with the corner at (startX,
        /// endY). Any other direction leaves horizontally along startY and turns down column endX,
        /// with the corner at (endX, startY). Example: N from (10, 5) to (20, 12) fills x 10 on
        /// rows 5 to 12, row 12 from x 10 to 20, and puts '└' at (10, 12).
        /// </summary>
        public static void DrawLine(Int16 frontColour, int startX, int startY, int endX, int endY, byte direction)
        {
            if (direction == Constant.LINE_DIRECTION_N || direction == Constant.LINE_DIRECTION_S)
            {
                if (startY < endY)
                {
                    if (startX < endX)
                    {
                        for (int y = startY; y <= endY; y++)
                        {
                            DrawCharacter(frontColour, '│', startX, y);
                        }
                        for (int x = startX; x <= endX; x++)
                        {
                            DrawCharacter(frontColour, '─', x, endY);
                        }

                        DrawCharacter(frontColour, '└', startX, endY);
                    }
                    else
                    {
                        for (int y = startY; y <= endY; y++)
                        {
                            DrawCharacter(frontColour, '│', startX, y);
                        }
                        for (int x = endX; x <= startX; x++)
                        {
                            DrawCharacter(frontColour, '─', x, endY);
                        }

                        DrawCharacter(frontColour, '┘', startX, endY);
                    }
                }
                else
                {
                    if (startX < endX)
                    {
                        for (int y = endY; y <= startY; y++)
                        {
                            DrawCharacter(frontColour, '│', startX, y);
                        }
                        for (int x = startX; x <= endX; x++)
                        {
                            DrawCharacter(frontColour, '─', x, endY);
                        }

                        DrawCharacter(frontColour, '┌', startX, endY);
                    }
                    else
                    {
                        for (int y = endY; y <= startY; y++)
                        {
                            DrawCharacter(frontColour, '│', startX, y);
                        }
                        for (int x = endX; x <= startX; x++)
                        {
                            DrawCharacter(frontColour, '─', x, endY);
                        }

                        DrawCharacter(frontColour, '┐', startX, endY);
                    }
                }
            }
            else
            {
                if (startX < endX)
                {
                    if (startY < endY)
                    {
                        for (int x = startX; x <= endX; x++)
                        {
                            DrawCharacter(frontColour, '─', x, startY);
                        }
                        for (int y = startY; y <= endY; y++)
                        {
                            DrawCharacter(frontColour, '│', endX, y);
                        }

                        DrawCharacter(frontColour, '┐', endX, startY);
                    }
                    else
                    {
                        for (int x = startX; x <= endX; x++)
                        {
                            DrawCharacter(frontColour, '─', x, startY);
                        }
                        for (int y = endY; y <= startY; y++)
                        {
                            DrawCharacter(frontColour, '│', endX, y);
                        }

                        DrawCharacter(frontColour, '┘', endX, startY);
                    }
                }
                else
                {
                    if (startY < endY)
                    {
                        for (int x = endX; x <= startX; x++)
                        {
                            DrawCharacter(frontColour, '─', x, startY);
                        }
                        for (int y = startY; y <= endY; y++)
                        {
                            DrawCharacter(frontColour, '│', endX, y);
                        }

                        DrawCharacter(frontColour, '┌', endX, startY);
                    }
                    else
                    {
                        for (int x = endX; x <= startX; x++)
                        {
                            DrawCharacter(frontColour, '─', x, startY);
                        }
                        for (int y = endY; y <= startY; y++)
                        {
                            DrawCharacter(frontColour, '│', endX, y);
                        }

                        DrawCharacter(frontColour, '└', endX, startY);
                    }
                }
            }
        }

        public static void DrawCircle(Int16 frontColour, Int16 backColour, int x, int y, int radius, char character, bool filled = true)
        {
            if (filled)
            {
                // Places points every 3 degrees at each radius from 1 to radius. x uses sin and y
                // uses -cos at half scale, so angle 0 is at the top, angles run clockwise, and the
                // disc spans twice as many columns as rows.
                for (int i = 0; i < 360; i += 3)
                {
                    for (int j = 1; j <= radius; j++)
                    {
                        int renderX = (int)(Math.Sin(i * Constant.ANGLE_TO_RADIANS) * j);
                        int renderY = (int)(-Math.Cos(i * Constant.ANGLE_TO_RADIANS) * j * 0.5);

                        // Each point randomly takes the front or back colour, so a filled circle
                        // looks speckled and differs on each call.
                        DrawCharacter(random.Next(2) == 0 ? frontColour : backColour, backColour, character, x + renderX, y + renderY);
                    }
                }

                // The loop starts at radius 1, so the centre is drawn separately.
                DrawCharacter(random.Next(2) == 0 ? frontColour : backColour, backColour, character, x, y);
            }
            else
            {
                // The unfilled case draws only the outer ring, in the front colour.
                for (int i = 0; i < 360; i += 3)
                {
                    int renderX = (int)(Math.Sin(i * Constant.ANGLE_TO_RADIANS) * radius);
                    int renderY = (int)(-Math.Cos(i * Constant.ANGLE_TO_RADIANS) * radius * 0.5);

                    DrawCharacter(frontColour, backColour, character, x + renderX, y + renderY);
                }
            }
        }

        public static void DrawSphere(Int16 litColour, Int16 colour, int x, int y, int radius, int angleFromLight)
        {
            for (int i = 0; i < 360; i += 5)
            {
                for (int j = 1; j <= radius; j++)
                {
                    int renderX = (int)(Math.Sin(i * Constant.ANGLE_TO_RADIANS) * j);
                    int renderY = (int)(-Math.Cos(i * Constant.ANGLE_TO_RADIANS) * j * 0.5);

                    int actualAngleFromLight = angleFromLight;

                    // angleFromLight bounds the window (angleFromLight - 90, angleFromLight + 90).
                    // These two shifts move the window by 360 when it crosses 0. With
                    // angleFromLight 330, the point at i = 30 is compared against -30 and falls
                    // inside; with angleFromLight 20, the point at i = 300 is compared against 380
                    // and also falls inside.
                    if (i < 90 && actualAngleFromLight + 90 > 360)
                    {
                        actualAngleFromLight -= 360;
                    }
                    if (i > 270 && actualAngleFromLight - 90 < 0)
                    {
                        actualAngleFromLight += 360;
                    }

                    // Points inside the window take colour and the rest take litColour. Front and
                    // back are both set, so each cell is a solid block.
                    if (i > actualAngleFromLight - 90 && i < actualAngleFromLight + 90)
                    {
                        DrawCharacter(colour, colour, '█', x + renderX, y + renderY);
                    }
                    else
                    {
                        DrawCharacter(litColour, litColour, '█', x + renderX, y + renderY);
                    }
                }
            }

            DrawCharacter(colour, colour, '█', x, y);
        }

        /// <summary>
        /// Reduces the angle by whole turns into 0 to 360, keeping 360 itself: 725 becomes 5 and
        /// -30 becomes 330.
        /// </summary>
        public static int WrapValue(int angle)
        {
            while (angle > 360)
            {
                angle -= 360;
            }
            while (angle < 0)
            {
                angle += 360;
            }
            return angle;
        }

        public static void DrawGalaxy(int x, int y, int radius, int gapSize, float masterAngleOffset)
        {
            if (masterAngleOffset <= 0)
            {
                masterAngleOffset = 0.1f;
            }

            // Colour bands are set by thirds of the radius. With radius 20 the limits are 6 and
            // 12, so rings below 6 are white, below 12 purple, and the rest blue.
            int colourChangeRadius = radius / 3;
            int colourChangeRadius2 = 2 * colourChangeRadius;
            short colour;
            float masterAngle = 0;

            // Each pass j redraws rings at radii stepping by j: every ring on pass 1, every second
            // ring on pass 2, and so on. gapSize 3 gives passes 1 and 2, and a gapSize of 1 or
            // less draws nothing.
            for (int j = 1; j < gapSize; j++)
            {
                for (int j2 = 1; j2 <= radius; j2 += j)
                {
                    int thisMasterAngle = (int)masterAngle;

                    if (j2 < colourChangeRadius)
                    {
                        colour = Colour.WHITE;
                    }
                    else if (j2 < colourChangeRadius2)
                    {
                        colour = Colour.PURPLE;
                    }
                    else
                    {
                        colour = Colour.BLUE;
                    }

                    // Dots sit radius + j degrees apart, starting from the truncated running
                    // angle. That angle grows by masterAngleOffset per dot, so each ring starts
                    // turned from the one before and the rings twist into a spiral. At radius 20
                    // on pass 1 there are 18 dots 21 degrees apart, which turns the next ring by
                    // 1.8 degrees at offset 0.1.
                    for (int i = thisMasterAngle; i < 360 + thisMasterAngle; i += radius + j)
                    {
                        int renderX = (int)(Math.Sin(i * Constant.ANGLE_TO_RADIANS) * j2);
                        int renderY = (int)(-Math.Cos(i * Constant.ANGLE_TO_RADIANS) * j2 * 0.5);

                        DrawCharacter(colour, '≡', x + renderX, y + renderY);

                        masterAngle += masterAngleOffset;
                    }
                }
            }
        }
        public static void DrawNebula(int x, int y, int radius, int gapSize, float masterAngleOffset)
        {
            if (masterAngleOffset <= 0)
            {
                masterAngleOffset = 0.1f;
            }

            int colourChangeRadius = radius / 3;
            int colourChangeRadius2 = 2 * colourChangeRadius;
            short colour;
            float masterAngle = 0;

            // Draws a single set of rings gapSize apart. The angular step radius + 1 - j shrinks
            // outward, so outer rings get more dots, down to a 1-degree step at j = radius. Bands
            // run blue, red, then purple going outward.
            for (int j = 1; j <= radius; j += gapSize)
            {
                int thisMasterAngle = (int)masterAngle;

                if (j < colourChangeRadius)
                {
                    colour = Colour.BLUE;
                }
                else if (j < colourChangeRadius2)
                {
                    colour = Colour.RED;
                }
                else
                {
                    colour = Colour.PURPLE;
                }

                for (int i = thisMasterAngle; i < 360 + thisMasterAngle; i += radius + 1 - j)
                {
                    int renderX = (int)(Math.Sin(i * Constant.ANGLE_TO_RADIANS) * j);
                    int renderY = (int)(-Math.Cos(i * Constant.ANGLE_TO_RADIANS) * j * 0.5);

                    DrawCharacter(colour, '≡', x + renderX, y + renderY);

                    masterAngle += masterAngleOffset;
                }
            }
        }
        public static void DrawWormHole(int x, int y, int radius, int gapSize, float masterAngleOffset)
        {
            if (masterAngleOffset <= 0)
            {
                masterAngleOffset = 0.1f;
            }

            int colourChangeRadius = radius / 3;
            int colourChangeRadius2 = 2 * colourChangeRadius;
            char character;
            short colour;
            float masterAngle = 0;

            for (int j = 1; j <= radius; j += gapSize)
            {
                int thisMasterAngle = (int)masterAngle;

                if (j < colourChangeRadius)
                {
                    character = '░';
                    colour = Colour.BLUE;
                }
                else if (j < colourChangeRadius2)
                {
                    character = '▒';
                    colour = Colour.RED;
                }
                else
                {
                    character = '▓';
                    colour = Colour.PURPLE;
                }
                // Works like DrawNebula, but each band also sets its glyph, going from light to
                // dark shade outward. The rings at the last two radii switch to '≡' whatever their
                // band.
                if (j >= radius - 1)
                {
                    character = '≡';
                }

                for (int i = thisMasterAngle; i < 360 + thisMasterAngle; i += radius + 1 - j)
                {
                    int renderX = (int)(Math.Sin(i * Constant.ANGLE_TO_RADIANS) * j);
                    int renderY = (int)(-Math.Cos(i * Constant.ANGLE_TO_RADIANS) * j * 0.5);

                    DrawCharacter(colour, character, x + renderX, y + renderY);

                    masterAngle += masterAngleOffset;
                }
            }
        }

        public static void DrawTile(byte tile, int x, int y)
        {
            // Only TIL_ROCK tiles draw anything: a full block that keeps the cell's colours. Other
            // tile values leave the cell as it was.
            if (tile == Constant.TIL_ROCK)
            {
                DrawCharacter('█', x, y);
            }
        }

        public static char GetArrow12(byte direction)
        {
            // Maps a twelve-way direction to one of four arrows: 2 to 4 right, 5 to 7 down, 8 to
            // 10 left, and 0, 1, 11 or any other value up.
            switch (direction)
            {
                case 8:
                case 9:
                case 10:
                    return '◄';
                case 5:
                case 6:
                case 7:
                    return '▼';
                case 2:
                case 3:
                case 4:
                    return '►';
                default:
                    return '▲';
            }
        }
        public static char GetArrow4(byte direction)
        {
            switch (direction)
            {
                case 0:
                    return '▲';
                case 1:
                    return '►';
                case 2:
                    return '▼';
                default:
                    return '◄';
            }
        }
    }
}
