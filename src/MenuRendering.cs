/*
 * Draws the title menu over its own star field, which is generated here in the static constructor
 * and drifts sideways as GameState.menuStarsX changes. Draw puts the stars down first and the
 * buttons and texts on top. The menu reflects GameState flags: play is greyed out when no cosmos
 * exists, an error banner shows when cosmosError is set, and a notice shows while the generation
 * task is running.
 */
using System;
using System.Threading.Tasks;

namespace Startron
{
    internal class MenuRendering
    {
        private static readonly int STAR_SUPPRESSION = 200;

        private static readonly byte[,] stars = new byte[GameState.screenWidth, GameState.screenHeight];

        private static readonly Random random = new Random();

        static MenuRendering()
        {
            for (short x = 0; x < GameState.screenWidth; x++)
            {
                for (short y = 0; y < GameState.screenHeight; y++)
                {
                    // Each cell rolls 0 to 49. About one cell in fifty becomes each of types 1, 2
                    // and 3, and one in fifty of the roll-3 cells (one in 2500 overall) becomes
                    // type 4; the rest stay 0.
                    switch (random.Next(50))
                    {
                        case 0:
                            stars[x, y] = 1;
                            break;
                        case 1:
                            stars[x, y] = 2;
                            break;
                        case 2:
                            stars[x, y] = 3;
                            break;
                        case 3:
                            if (random.Next(50) == 0)
                            {
                                stars[x, y] = 4;
                            }
                            break;
                    }
                }
            }
        }

        public static void Draw()
        {
            DrawStars();
            DrawMenu();
        }

        private static void DrawStars()
        {
            // The counter goes up once per star in scan order, so each star gets its own larger
            // divisor. A bigger divisor shrinks the offset 200 * menuStarsX / randomStar, so stars
            // later in the scan drift more slowly.
            int randomStar = 100;
            for (int x = 0; x < GameState.screenWidth; x++)
            {
                for (int y = 0; y < GameState.screenHeight; y++)
                {
                    if (stars[x, y] > 0)
                    {
                        randomStar++;

                        // The offset is taken modulo screenWidth before it is subtracted, and the
                        // loops below wrap what remains. starY is never shifted, so its loops
                        // leave it unchanged.
                        float starX = x - STAR_SUPPRESSION * GameState.menuStarsX / randomStar % GameState.screenWidth;
                        float starY = y;

                        while (starX < 0)
                        {
                            starX += GameState.screenWidth;
                        }
                        while (starX >= GameState.screenWidth)
                        {
                            starX -= GameState.screenWidth;
                        }
                        while (starY < 0)
                        {
                            starY += GameState.screenHeight;
                        }
                        while (starY >= GameState.screenHeight)
                        {
                            starY -= GameState.screenHeight;
                        }

                        switch (stars[x, y])
                        {
                            case 1:
                                DrawApi.DrawCharacter(Colour.WHITE, Colour.BLACK, '.', (int)starX, (int)starY);
                                break;
                            case 2:
                                DrawApi.DrawCharacter(Colour.LIGHT_GREY, Colour.BLACK, '.', (int)starX, (int)starY);
                                break;
                            // Types 3 and 4 ignore the drift and are drawn at their fixed cell,
                            // forming a still layer behind the moving white and light grey stars.
                            case 3:
                                DrawApi.DrawCharacter(Colour.DARK_GREY, Colour.BLACK, '.', x, y);
                                break;
                            case 4:
                                DrawApi.DrawCharacter(Colour.PURPLE, Colour.BLACK, '.', x, y);
                                break;
                        }
                    }
                }
            }
        }

        private static void DrawMenu()
        {
            DrawApi.DrawButton(Text.GetText("title"), Colour.CYAN, GameState.screenWidth - 17, 1, 3);
            DrawApi.DrawText(Text.GetText("credits1"), 0, GameState.screenHeight - 1);
            DrawApi.DrawRightText(Text.GetText("credits2"), GameState.screenWidth - 1, GameState.screenHeight - 1);

            DrawApi.DrawButton(Text.GetText("generate"), Colour.GOLD, 1, GameState.screenHeight - 10, 4, 0);
            // All three buttons share the row ten from the bottom, each with its first character
            // highlighted. Play turns dark grey when no cosmos exists.
            DrawApi.DrawButton(Text.GetText("play"), GameState.cosmosExists ? Colour.GOLD : Colour.DARK_GREY, GameState.midScreenX - 5, GameState.screenHeight - 10, 4, 0);
            DrawApi.DrawButton(Text.GetText("quit"), Colour.PINK, GameState.screenWidth - 15, GameState.screenHeight - 10, 4, 0);

            if (GameState.cosmosError)
            {
                DrawApi.DrawButton(Text.GetText("missingFile"), Colour.RED, GameState.midScreenX - 16, GameState.screenHeight - 20, 4);
            }
            // The generation task is read on every draw, so GameUtil.generationThread has to be
            // assigned before the menu is first shown.
            if (GameUtil.generationThread.Status == TaskStatus.Running)
            {
                DrawApi.DrawButton(Text.GetText("generating"), Colour.BLUE, 1, 1, 4);
            }
        }
    }
}
