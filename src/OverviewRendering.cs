/*
 * Draws the overview's controls: a gold box in the screen's bottom-right corner holding three
 * labels read from Text.
 */
namespace Startron
{
    class OverviewRendering
    {
        public static void Draw()
        {
            DrawUi();
        }

        private static void DrawUi()
        {
            // The box ends at the screen size and starts 16 columns left and 9 rows above it;
            // labels sit one column inside.
            DrawApi.DrawBox(Colour.GOLD, GameState.screenWidth - 16, GameState.screenHeight - 9, GameState.screenWidth, GameState.screenHeight);
            DrawApi.DrawText(Text.GetText("bridge"), GameState.screenWidth - 15, GameState.screenHeight - 8, 0);
            DrawApi.DrawText(Text.GetText("cargoBay"), GameState.screenWidth - 15, GameState.screenHeight - 4, 0);
            DrawApi.DrawText(Text.GetText("ship"), GameState.screenWidth - 15, GameState.screenHeight - 2, 1);
        }
    }
}
