/*
 * Draws the galaxy map: a scrolling star field, a spiral galaxy at the cosmos origin, link lines
 * between systems, each system's glyph, the ship arrow at screen centre, and the UI. Every
 * position goes through the same mapping, screen = (cosmos coordinate - cosmosPosX/Y) *
 * COSMOS_MULTIPLIER + midScreen, which keeps the point cosmosPosX/Y at screen centre. Links are
 * drawn first by a recursive walk from system 0. System glyphs are drawn afterwards so they sit on
 * top of the line ends.
 */
namespace Startron
{
    internal class CosmosRendering
    {
        private static readonly byte[,] stars = GameUtil.GenerateStarField(GameState.screenWidth, GameState.screenHeight);

        public static void Draw()
        {
            DrawStars();
            DrawSystems();
            DrawEntities();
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
                        // Scrolls with the cosmos camera rather than the system one, and wraps the
                        // same way as the other views.
                        int starX = x - GameState.cosmosPosX;
                        int starY = y - GameState.cosmosPosY;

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

        private static void DrawSystems()
        {
            // This is the cosmos origin mapped to screen, and both galaxy passes are centred on
            // it. The 25-gap pass is drawn first, then the 3-gap pass over it with a larger
            // per-dot angle offset.
            int posX = (0 - GameState.cosmosPosX) * Constant.COSMOS_MULTIPLIER_X + GameState.midScreenX;
            int posY = (0 - GameState.cosmosPosY) * Constant.COSMOS_MULTIPLIER_Y + GameState.midScreenY;

            DrawApi.DrawGalaxy(posX, posY, Constant.GALAXY_RADIUS, 25, 0.1f);
            DrawApi.DrawGalaxy(posX, posY, Constant.GALAXY_RADIUS, 3, 0.7f);

            // Starts the link walk at system 0 with 255 as the excluded direction, so none of the
            // root's links is skipped unless a direction constant equals 255.
            DrawLines(0, 255);

            for (int i = 0; i < GameState.systemCount; i++)
            {
                System system = GameState.systems[i];

                int systemX = (system.x - GameState.cosmosPosX) * Constant.COSMOS_MULTIPLIER_X + GameState.midScreenX;
                int systemY = (system.y - GameState.cosmosPosY) * Constant.COSMOS_MULTIPLIER_Y + GameState.midScreenY;

                // For the current system, a mint connector runs from the ship at screen centre to
                // the system. It is skipped when the system already sits exactly at the centre.
                if (i == GameState.inSystem)
                {
                    if (systemX != GameState.midScreenX || systemY != GameState.midScreenY)
                    {
                        DrawApi.DrawLine(Colour.MINT, GameState.midScreenX, GameState.midScreenY, systemX, systemY);
                    }
                }

                // A type missing from SYSTEM_CHARACTERS leaves systemCharacter as the default char
                // instead of throwing.
                Constant.SYSTEM_CHARACTERS.TryGetValue(system.type, out char systemCharacter);
                DrawApi.DrawCharacter(Colour.WHITE, Colour.BLACK, systemCharacter, systemX, systemY);

                if (i == GameState.inSystem)
                {
                    DrawApi.DrawText(system.name, systemX + 1, systemY + 1);
                }

                // Neighbour links hold -1 when absent, and no loop index equals -1. So only
                // existing neighbours of the current system get an arrow, one per link direction.
                if (i == GameState.systems[GameState.inSystem].n)
                {
                    DrawApi.DrawCharacter(Colour.MINT, '↑', systemX + 1, systemY + 1);
                }
                if (i == GameState.systems[GameState.inSystem].s)
                {
                    DrawApi.DrawCharacter(Colour.MINT, '↓', systemX + 1, systemY + 1);
                }
                if (i == GameState.systems[GameState.inSystem].e)
                {
                    DrawApi.DrawCharacter(Colour.MINT, '→', systemX + 1, systemY + 1);
                }
                if (i == GameState.systems[GameState.inSystem].w)
                {
                    DrawApi.DrawCharacter(Colour.MINT, '←', systemX + 1, systemY + 1);
                }
            }
        }
        /// <summary>
        /// Recursively draws every link reachable from systemIndex. excludeDirection is the reverse
        /// of the link just followed (arriving through N excludes S, through E excludes W), so the
        /// walk never steps straight back to the system it came from. A link is white if either end
        /// is the current system, otherwise dark grey. Each line is drawn with its direction of
        /// travel, which makes DrawLine go vertical-first or horizontal-first.
        /// </summary>
        private static void DrawLines(int systemIndex, byte excludeDirection)
        {
            System currentSystem = GameState.systems[systemIndex];

            short lineColour = systemIndex == GameState.inSystem ? Colour.WHITE : Colour.DARK_GREY;

            int systemX = (currentSystem.x - GameState.cosmosPosX) * Constant.COSMOS_MULTIPLIER_X + GameState.midScreenX;
            int systemY = (currentSystem.y - GameState.cosmosPosY) * Constant.COSMOS_MULTIPLIER_Y + GameState.midScreenY;

            if (excludeDirection != Constant.LINE_DIRECTION_S && currentSystem.n > -1)
            {
                int lineX = (GameState.systems[currentSystem.n].x - GameState.cosmosPosX) * Constant.COSMOS_MULTIPLIER_X + GameState.midScreenX;
                int lineY = (GameState.systems[currentSystem.n].y - GameState.cosmosPosY) * Constant.COSMOS_MULTIPLIER_Y + GameState.midScreenY;

                DrawApi.DrawLine(currentSystem.n == GameState.inSystem ? Colour.WHITE : lineColour,
                                 systemX, systemY, lineX, lineY, Constant.LINE_DIRECTION_N);

                DrawLines(currentSystem.n, Constant.LINE_DIRECTION_N);
            }
            if (excludeDirection != Constant.LINE_DIRECTION_N && currentSystem.s > -1)
            {
                int lineX = (GameState.systems[currentSystem.s].x - GameState.cosmosPosX) * Constant.COSMOS_MULTIPLIER_X + GameState.midScreenX;
                int lineY = (GameState.systems[currentSystem.s].y - GameState.cosmosPosY) * Constant.COSMOS_MULTIPLIER_Y + GameState.midScreenY;

                DrawApi.DrawLine(currentSystem.s == GameState.inSystem ? Colour.WHITE : lineColour,
                                 systemX, systemY, lineX, lineY, Constant.LINE_DIRECTION_S);

                DrawLines(currentSystem.s, Constant.LINE_DIRECTION_S);
            }
            if (excludeDirection != Constant.LINE_DIRECTION_W && currentSystem.e > -1)
            {
                int lineX = (GameState.systems[currentSystem.e].x - GameState.cosmosPosX) * Constant.COSMOS_MULTIPLIER_X + GameState.midScreenX;
                int lineY = (GameState.systems[currentSystem.e].y - GameState.cosmosPosY) * Constant.COSMOS_MULTIPLIER_Y + GameState.midScreenY;

                DrawApi.DrawLine(currentSystem.e == GameState.inSystem ? Colour.WHITE : lineColour,
                                 systemX, systemY, lineX, lineY, Constant.LINE_DIRECTION_E);

                DrawLines(currentSystem.e, Constant.LINE_DIRECTION_E);
            }
            if (excludeDirection != Constant.LINE_DIRECTION_E && currentSystem.w > -1)
            {
                int lineX = (GameState.systems[currentSystem.w].x - GameState.cosmosPosX) * Constant.COSMOS_MULTIPLIER_X + GameState.midScreenX;
                int lineY = (GameState.systems[currentSystem.w].y - GameState.cosmosPosY) * Constant.COSMOS_MULTIPLIER_Y + GameState.midScreenY;

                DrawApi.DrawLine(currentSystem.w == GameState.inSystem ? Colour.WHITE : lineColour,
                                 systemX, systemY, lineX, lineY, Constant.LINE_DIRECTION_W);

                DrawLines(currentSystem.w, Constant.LINE_DIRECTION_W);
            }
        }

        private static void DrawEntities()
        {
            // GetArrow4 maps shipDirection 0 to 3 onto up, right, down and left; any other value
            // shows left.
            DrawApi.DrawCharacter(Colour.WHITE, DrawApi.GetArrow4(GameState.shipDirection), GameState.midScreenX, GameState.midScreenY);
        }

        private static void DrawUi()
        {
            System inSystem = GameState.systems[GameState.inSystem];

            // The box is the name length plus six columns wide and ends one column from the right
            // edge. With width 80 and a three-letter name it spans x 70 to 78 on rows 1 to 3. The
            // right-aligned glyph, space and name then fill x 72 to 76.
            DrawApi.DrawBox(Colour.BLUE, GameState.screenWidth - inSystem.name.Length - 7, 1, GameState.screenWidth - 1, 4);
            Constant.SYSTEM_CHARACTERS.TryGetValue(inSystem.type, out char systemChar);
            DrawApi.DrawRightText(systemChar + " " + inSystem.name, GameState.screenWidth - 4, 2);

            DrawApi.DrawBox(Colour.GOLD, 0, GameState.screenHeight - 9, 16, GameState.screenHeight);

            // The zoom-in label appears only while systemAvailable is set; the music and quit
            // labels always show.
            if (GameState.systemAvailable)
            {
                DrawApi.DrawText(Text.GetText("zoomIn"), 1, GameState.screenHeight - 8, 5);
            }
            DrawApi.DrawText(Text.GetText("music"), 1, GameState.screenHeight - 4, 7);
            DrawApi.DrawText(Text.GetText("quit"), 1, GameState.screenHeight - 2, 0);
            DrawApi.DrawButton(Text.GetText("pan"), Colour.BLUE, 18, GameState.screenHeight - 3);
        }
    }
}
