/*
 * Draws the ship's bridge screen: the scrolling star field shifted by systemPosX/Y, a gold box
 * centred on screen with its title, and UI panels in both bottom corners. Draw layers them in
 * order, so the box and panels overwrite the stars beneath them.
 */
namespace Startron
{
    internal class BridgeRendering
    {
        private static readonly byte[,] stars = GameUtil.GenerateStarField(GameState.screenWidth, GameState.screenHeight);

        public static void Draw()
        {
            DrawStars();
            DrawBridge();
            DrawUi();
        }

        private static void DrawStars()
        {
            for (short x = 0; x < GameState.screenWidth; x++)
            {
                for (short y = 0; y < GameState.screenHeight; y++)
                {
                    if (stars[x, y] > 0)
                    {
                        int starX = x - GameState.systemPosX;
                        int starY = y - GameState.systemPosY;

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

                        DrawApi.DrawCharacter(stars[x, y] == 1 ? Colour.WHITE : stars[x, y] == 2 ? Colour.LIGHT_GREY : Colour.DARK_GREY, Colour.BLACK, '.', starX, starY);
                    }
                }
            }
        }

        private static void DrawBridge()
        {
            // The box spans 40 columns and 20 rows around the screen centre. The title sits one
            // cell inside the top-left corner and shows on the box's gold background, because
            // DrawText sets only the front colour.
            DrawApi.DrawBox(Colour.GOLD, GameState.midScreenX - 20, GameState.midScreenY - 10, GameState.midScreenX + 20, GameState.midScreenY + 10);
            DrawApi.DrawText(Text.GetText("bridge"), GameState.midScreenX - 19, GameState.midScreenY - 9);
        }
        private static void DrawUi()
        {
            DrawApi.DrawBox(Colour.GOLD, 0, GameState.screenHeight - 9, 16, GameState.screenHeight);
            DrawApi.DrawText(Text.GetText("music"), 1, GameState.screenHeight - 4, 7);
            DrawApi.DrawText(Text.GetText("quit"), 1, GameState.screenHeight - 2, 0);

            // The right panel starts 16 columns from the edge and lists the other views. The ship
            // label's highlight index 1 marks its second character; the other labels mark their
            // first.
            DrawApi.DrawBox(Colour.GOLD, GameState.screenWidth - 16, GameState.screenHeight - 9, GameState.screenWidth, GameState.screenHeight);
            DrawApi.DrawText(Text.GetText("overview"), GameState.screenWidth - 15, GameState.screenHeight - 6, 0);
            DrawApi.DrawText(Text.GetText("cargoBay"), GameState.screenWidth - 15, GameState.screenHeight - 4, 0);
            DrawApi.DrawText(Text.GetText("ship"), GameState.screenWidth - 15, GameState.screenHeight - 2, 1);
        }
    }
}
