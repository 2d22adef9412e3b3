using System;
using System.Threading.Tasks;

namespace Startron
{
    internal class MenuRendering
    {
        private static readonly int STAR_SURPRESSION = 200;

        private static readonly byte[,] stars = new byte[GameState.screenWidth, GameState.screenHeight];

        private static readonly Random random = new Random();

        static MenuRendering()
        {
            for (short x = 0; x < GameState.screenWidth; x++)
            {
                for (short y = 0; y < GameState.screenHeight; y++)
                {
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
            int randomStar = 100;
            for (int x = 0; x < GameState.screenWidth; x++)
            {
                for (int y = 0; y < GameState.screenHeight; y++)
                {
                    if (stars[x, y] > 0)
                    {
                        randomStar++;

                        float starX = x - STAR_SURPRESSION * GameState.menuStarsX / randomStar % GameState.screenWidth;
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
                                DrawApi.DrawCharacter((short)15, (short)0, '.', (int)starX, (int)starY);
                                break;
                            case 2:
                                DrawApi.DrawCharacter((short)7, (short)0, '.', (int)starX, (int)starY);
                                break;
                            case 3:
                                DrawApi.DrawCharacter((short)8, (short)0, '.', x, y);
                                break;
                            case 4:
                                DrawApi.DrawCharacter((short)5, (short)0, '.', x, y);
                                break;
                        }
                    }
                }
            }
        }

        private static void DrawMenu()
        {
            DrawApi.DrawButton(Text.GetText("title"), (short)9, GameState.screenWidth - 17, 1, 3);
            DrawApi.DrawText(Text.GetText("credits1"), 0, GameState.screenHeight - 1);
            DrawApi.DrawRightText(Text.GetText("credits2"), GameState.screenWidth - 1, GameState.screenHeight - 1);

            DrawApi.DrawButton(Text.GetText("generate"), (short)6, 1, GameState.screenHeight - 10, 4, 0);
            DrawApi.DrawButton(Text.GetText("play"), (short)(GameState.cosmosExists ? 6 : 8), GameState.midScreenX - 5, GameState.screenHeight - 10, 4, 0);
            DrawApi.DrawButton(Text.GetText("quit"), (short)12, GameState.screenWidth - 15, GameState.screenHeight - 10, 4, 0);

            if (GameState.cosmosError)
            {
                DrawApi.DrawButton(Text.GetText("missingFile"), (short)4, GameState.midScreenX - 16, GameState.screenHeight - 20, 4);
            }
            if (GameUtil.generationThread.Status == TaskStatus.Running)
            {
                DrawApi.DrawButton(Text.GetText("generating"), (short)1, 1, 1, 4);
            }
        }
    }
}
