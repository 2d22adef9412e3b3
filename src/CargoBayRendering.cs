/*
 * Draws the cargo bay screen as a blue 40-by-20 box centred on screen with its title, then the
 * bottom-left panel and a right panel listing the bridge, overview and ship views. Unlike the
 * other game views it draws no star field.
 */
namespace Startron
{
    internal class CargoBayRendering
    {
        public static void Draw()
        {
            DrawCargoBay();
            DrawUi();
        }

        private static void DrawCargoBay()
        {
            DrawApi.DrawBox(Colour.BLUE, GameState.midScreenX - 20, GameState.midScreenY - 10, GameState.midScreenX + 20, GameState.midScreenY + 10);
            DrawApi.DrawText(Text.GetText("cargoBay"), GameState.midScreenX - 19, GameState.midScreenY - 9);
        }

        private static void DrawUi()
        {
            DrawApi.DrawBox(Colour.GOLD, 0, GameState.screenHeight - 9, 16, GameState.screenHeight);
            DrawApi.DrawText(Text.GetText("music"), 1, GameState.screenHeight - 4, 7);
            DrawApi.DrawText(Text.GetText("quit"), 1, GameState.screenHeight - 2, 0);

            // Rows screenHeight - 8, -6 and -2 place the three labels inside the nine-row panel;
            // row -4 stays empty on this side.
            DrawApi.DrawBox(Colour.GOLD, GameState.screenWidth - 16, GameState.screenHeight - 9, GameState.screenWidth, GameState.screenHeight);
            DrawApi.DrawText(Text.GetText("bridge"), GameState.screenWidth - 15, GameState.screenHeight - 8, 0);
            DrawApi.DrawText(Text.GetText("overview"), GameState.screenWidth - 15, GameState.screenHeight - 6, 0);
            DrawApi.DrawText(Text.GetText("ship"), GameState.screenWidth - 15, GameState.screenHeight - 2, 1);
        }
    }
}
