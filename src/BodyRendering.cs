/*
 * Renders the view of one body (rocks, moon, planet or station) in the current system into the
 * DrawApi screen buffer. Draw runs the layers in a fixed order: stars first, then the body's tile
 * map over them, then the ship marker at screen centre, and the UI panel last on top. Every layer
 * reads shared GameState: systemPosX/Y scroll the stars, bodyPosX/Y shift the map, and inSystem
 * with inEntity select the entity whose type, map and name are used.
 */
namespace Startron
{
    internal class BodyRendering
    {
        /// <summary>
        /// Built once, at screen size, when the class is first used. A value of 1 draws white, 2
        /// draws light grey, and any other positive value draws dark grey.
        /// </summary>
        private static readonly byte[,] stars = GameUtil.GenerateStarField(GameState.screenWidth, GameState.screenHeight);

        public static void Draw()
        {
            DrawStars();
            DrawBody();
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
                        // The star is shifted by the system scroll offset and then wrapped, so the
                        // field tiles endlessly. With screenWidth 80, x 5 and systemPosX 10, starX
                        // is -5 and wraps to 75. The while loops also handle offsets more than one
                        // screen wide.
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

        private static void DrawBody()
        {
            int bodyWidth = 0;
            int bodyHeight = 0;
            int bodyWidthMid = 0;
            int bodyHeightMid = 0;
            // This first switch only picks the map size and its halves for the entity type. An
            // unknown type leaves all four values at 0, so the second switch draws nothing except
            // the same warning text.
            switch (GameState.systems[GameState.inSystem].entities[GameState.inEntity].type)
            {
                case Constant.ENT_ROCKS:
                    bodyWidth = Constant.MAP_ROCKS_WIDTH;
                    bodyHeight = Constant.MAP_ROCKS_HEIGHT;
                    bodyWidthMid = bodyWidth / 2;
                    bodyHeightMid = bodyHeight / 2;
                    break;
                case Constant.ENT_MOON:
                    bodyWidth = Constant.MAP_MOON_WIDTH;
                    bodyHeight = Constant.MAP_MOON_HEIGHT;
                    bodyWidthMid = bodyWidth / 2;
                    bodyHeightMid = bodyHeight / 2;
                    break;
                case Constant.ENT_PLANET:
                    bodyWidth = Constant.MAP_PLANET_WIDTH;
                    bodyHeight = Constant.MAP_PLANET_HEIGHT;
                    bodyWidthMid = bodyWidth / 2;
                    bodyHeightMid = bodyHeight / 2;
                    break;
                case Constant.ENT_STATION:
                    bodyWidth = Constant.MAP_STATION_WIDTH;
                    bodyHeight = Constant.MAP_STATION_HEIGHT;
                    bodyWidthMid = bodyWidth / 2;
                    bodyHeightMid = bodyHeight / 2;
                    break;
                default:
                    DrawApi.DrawText(Text.GetText("invalid"), GameState.midScreenX, GameState.midScreenY);
                    break;
            }

            switch (GameState.systems[GameState.inSystem].entities[GameState.inEntity].type)
            {
                case Constant.ENT_ROCKS:
                case Constant.ENT_STATION:
                    for (int x = 0; x < bodyWidth; x++)
                    {
                        for (int y = 0; y < bodyHeight; y++)
                        {
                            // Centres the map on screen and moves it opposite to bodyPosX/Y. With
                            // midScreenX 40, bodyPosX 0 and a width of 20, map columns 0 to 19
                            // land on screen x 30 to 49.
                            int renderXStart = 0 - GameState.bodyPosX + GameState.midScreenX - bodyWidthMid;
                            int renderYStart = 0 - GameState.bodyPosY + GameState.midScreenY - bodyHeightMid;

                            DrawApi.DrawTile(GameState.systems[GameState.inSystem].entities[GameState.inEntity].map[x, y], renderXStart + x, renderYStart + y);
                        }
                    }
                    break;
                case Constant.ENT_MOON:
                case Constant.ENT_PLANET:
                    // For moons and planets only the first half of the map's columns is drawn, and
                    // the start is pulled left by a quarter of the width so that half is centred.
                    // A width of 40 draws columns 0 to 19 starting at midScreenX - 10.
                    for (int x = 0; x < bodyWidthMid; x++)
                    {
                        for (int y = 0; y < bodyHeight; y++)
                        {
                            int renderXStart = 0 - GameState.bodyPosX + GameState.midScreenX - bodyWidthMid / 2;
                            int renderYStart = 0 - GameState.bodyPosY + GameState.midScreenY - bodyHeightMid;

                            DrawApi.DrawTile(GameState.systems[GameState.inSystem].entities[GameState.inEntity].map[x, y], renderXStart + x, renderYStart + y);
                        }
                    }
                    break;
                default:
                    DrawApi.DrawText(Text.GetText("invalid"), GameState.midScreenX, GameState.midScreenY);
                    break;
            }
        }

        private static void DrawEntities()
        {
            // The ship marker uses the overload without a background colour, so it keeps whatever
            // background is already in the centre cell.
            DrawApi.DrawCharacter(Colour.WHITE, '▲', GameState.midScreenX, GameState.midScreenY);
        }

        private static void DrawUi()
        {
            DrawApi.DrawText(GameState.systems[GameState.inSystem].entities[GameState.inEntity].name, 0, 0);

            // DrawBox ends are exclusive, so the panel covers columns 0 to 15 and the bottom nine
            // rows. Each label's last argument is the index of the character recoloured as the
            // highlight.
            DrawApi.DrawBox(Colour.GOLD, 0, GameState.screenHeight - 9, 16, GameState.screenHeight);

            DrawApi.DrawText(Text.GetText("zoomOut"), 1, GameState.screenHeight - 6, 5);
            DrawApi.DrawText(Text.GetText("music"), 1, GameState.screenHeight - 4, 7);
            DrawApi.DrawText(Text.GetText("quit"), 1, GameState.screenHeight - 2, 0);
        }
    }
}
