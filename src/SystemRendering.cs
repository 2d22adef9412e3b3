/*
 * Draws the view inside one star system in layers: a wrapping star field, the central body, the
 * entities with the ship at the screen centre, then the interface boxes. World positions become
 * screen positions by subtracting GameState.systemPosX/Y and adding the midscreen offsets, so the
 * ship stays centred while the system scrolls. GameState.systems[GameState.inSystem] is read
 * throughout, so it must hold a loaded system before Draw runs.
 */
namespace Startron
{
    class SystemRendering
    {
        /// <summary>
        /// Generated once, on first use of the class, from the screen size GameState holds then;
        /// each cell is 1, 2 or 3 with a 1-in-50 chance each, else 0. DrawStars indexes it with the
        /// current size, which must not grow afterwards.
        /// </summary>
        private static readonly byte[,] stars = GameUtil.GenerateStarField(GameState.screenWidth, GameState.screenHeight);

        public static void Draw()
        {
            DrawStars();
            DrawCentre();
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
                        int starX = x - GameState.systemPosX;
                        int starY = y - GameState.systemPosY;

                        // Stars get no midscreen offset; these loops add or remove whole screen
                        // widths until the value is in range, so with width 120, x 5 and
                        // systemPosX 130, starX goes −125, −5, 115.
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

        private static void DrawCentre()
        {
            // The central body sits at the system origin; with systemPosX 10 and midScreenX 60 it
            // lands on column 50.
            int x = 0 - GameState.systemPosX + GameState.midScreenX;

            int y = 0 - GameState.systemPosY + GameState.midScreenY;

            switch (GameState.systems[GameState.inSystem].type)
            {
                // Red sun shares its branch with default, so unlisted types are drawn as red suns.
                case Constant.SYS_RED_SUN:
                default: DrawApi.DrawCircle(Colour.PINK, Colour.RED, x, y, Constant.RED_SUN_RADIUS, '█'); break;
                case Constant.SYS_YELLOW_SUN: DrawApi.DrawCircle(Colour.BEIGE, Colour.GOLD, x, y, Constant.YELLOW_SUN_RADIUS, '█'); break;
                case Constant.SYS_BLUE_SUN: DrawApi.DrawCircle(Colour.TEAL, Colour.BLUE, x, y, Constant.BLUE_SUN_RADIUS, '█'); break;
                case Constant.SYS_WHITE_SUN: DrawApi.DrawCircle(Colour.WHITE, Colour.LIGHT_GREY, x, y, Constant.WHITE_SUN_RADIUS, '█'); break;
                case Constant.SYS_BROWN_SUN: DrawApi.DrawCircle(Colour.GOLD, Colour.GOLD, x, y, Constant.BROWN_SUN_RADIUS, '█'); break;
                case Constant.SYS_BINARY:
                    {
                        // With radius 10 the two centres are (x−10, y−5) and (x+10, y+5).
                        DrawApi.DrawCircle(Colour.BEIGE, Colour.GOLD, x - Constant.BINARY_SUN_RADIUS, y - Constant.BINARY_SUN_RADIUS / 2, Constant.BINARY_SUN_RADIUS, '█');
                        DrawApi.DrawCircle(Colour.BEIGE, Colour.GOLD, x + Constant.BINARY_SUN_RADIUS, y + Constant.BINARY_SUN_RADIUS / 2, Constant.BINARY_SUN_RADIUS, '█');
                        break;
                    }
                case Constant.SYS_NEUTRON: DrawApi.DrawCircle(Colour.WHITE, Colour.TEAL, x, y, Constant.NEUTRON_STAR_RADIUS, '█'); break;
                // The last argument steps by 0.1 with the system index modulo 10, so systems 3 and
                // 13 both pass about 0.3.
                case Constant.SYS_NEBULA: DrawApi.DrawNebula(x, y, Constant.NEBULA_RADIUS, 2, 0.1f * (GameState.inSystem % 10)); break;
                case Constant.SYS_BLACK_HOLE:
                    {
                        // A dark grey ring of '≡' at full radius comes first, then a black filled
                        // circle one cell smaller.
                        DrawApi.DrawCircle(Colour.DARK_GREY, Colour.DARK_GREY, x, y, Constant.BLACK_HOLE_RADIUS, '≡');
                        DrawApi.DrawCircle(Colour.BLACK, Colour.BLACK, x, y, Constant.BLACK_HOLE_RADIUS - 1, '█');
                        break;
                    }
                case Constant.SYS_WORM_HOLE: DrawApi.DrawWormHole(x, y, Constant.WORM_HOLE_RADIUS, 2, 0.1f * (GameState.inSystem % 10)); break;
            }
        }

        /// <summary>
        /// Entities are drawn in array order with their name labels, and the ship arrow last at the
        /// screen centre.
        /// </summary>
        private static void DrawEntities()
        {
            // draw entities
            if (GameState.systems[GameState.inSystem].entities.Length > 0)
            {
                for (int i = 0; i < GameState.systems[GameState.inSystem].entities.Length; i++)
                {
                    Entity entity = GameState.systems[GameState.inSystem].entities[i];

                    int entityX = entity.x - GameState.systemPosX + GameState.midScreenX;

                    int entityY = entity.y - GameState.systemPosY + GameState.midScreenY;

                    // Only the entity at index GameState.targetEntity gets a guide line from the
                    // ship, skipped when that entity sits on the centre cell.
                    if (i == GameState.targetEntity)
                    {
                        if (entityX != GameState.midScreenX || entityY != GameState.midScreenY)
                            DrawApi.DrawLine(Colour.MINT, GameState.midScreenX, GameState.midScreenY, entityX, entityY);
                    }

                    switch (entity.type)
                    {
                        case Constant.ENT_MOON: DrawApi.DrawSphere(Colour.LIGHT_GREY, Colour.DARK_GREY, entityX, entityY, Constant.MOON_RADIUS, entity.angle); break;
                        case Constant.ENT_PLANET: DrawApi.DrawSphere(Colour.PINK, Colour.RED, entityX, entityY, Constant.PLANET_RADIUS, entity.angle); break;
                        case Constant.ENT_GAS_GIANT: DrawApi.DrawSphere(Colour.MINT, Colour.GREEN, entityX, entityY, Constant.GAS_GIANT_RADIUS, entity.angle); DrawApi.DrawCircle(Colour.WHITE, Colour.BLACK, entityX, entityY, Constant.GAS_GIANT_RING_RADIUS, '≡', false); break;
                        // Rocks, material, ships, stations and unknown types get one glyph; an
                        // unknown type draws '\0'.
                        default:
                            Constant.ENTITY_CHARACTERS.TryGetValue(entity.type, out char entityCharacter);
                            DrawApi.DrawCharacter(Colour.WHITE, Colour.BLACK, entityCharacter, entityX, entityY);
                            break;
                    }

                    DrawApi.DrawText(entity.name, entityX + 1, entityY + 1);
                }

            }

            // draw ship
            DrawApi.DrawCharacter(Colour.WHITE, DrawApi.GetArrow12(GameState.shipDirection), GameState.midScreenX, GameState.midScreenY);

        }

        private static void DrawUi()
        {
            System system = GameState.systems[GameState.inSystem];

            // draw entities list
            if (system.entities.Length > 0)
            {
                // The list width starts at 5 and grows to the longest name, so 'Era' and 'Poliwen'
                // give 7.
                int stringLength = 5;

                foreach (Entity entity in system.entities)
                {
                    if (entity.name.Length > stringLength)
                        stringLength = entity.name.Length;
                }

                // Each entity takes two rows from row 2, so three entities use rows 2, 4 and 6 and
                // the box bottom is 8.
                DrawApi.DrawBox(Colour.GOLD, GameState.screenWidth - 7 - stringLength, 1, GameState.screenWidth - 1, 2 + (system.entities.Length * 2));

                for (int i = 0; i < system.entities.Length; i++)
                {
                    Entity entity = system.entities[i];

                    Constant.ENTITY_CHARACTERS.TryGetValue(entity.type, out char entityChar);

                    DrawApi.DrawRightText(entityChar + " " + entity.name, GameState.screenWidth - 4, 2 + (i * 2));

                    if (GameState.targetEntity == i)
                    {
                        // The targeted row is bracketed by red arrows, one column in from the
                        // box's left edge and two from its right.
                        DrawApi.DrawCharacter(Colour.RED, '→', GameState.screenWidth - 6 - stringLength, 2 + (i * 2));
                        DrawApi.DrawCharacter(Colour.RED, '←', GameState.screenWidth - 3, 2 + (i * 2));
                    }
                }
            }

            // draw system metadata
            switch (system.type)
            {
                // Binary, nebula and wormhole systems get their own label; every other type gets
                // the 'system' text.
                case Constant.SYS_BINARY: DrawApi.DrawText(system.name + " " + Text.GetText("binarySystem"), 0, 0); break;
                case Constant.SYS_NEBULA: DrawApi.DrawText(system.name + " " + Text.GetText("nebula"), 0, 0); break;
                case Constant.SYS_WORM_HOLE: DrawApi.DrawText(system.name + " " + Text.GetText("wormHole"), 0, 0); break;
                default: DrawApi.DrawText(system.name + " " + Text.GetText("system"), 0, 0); break;
            }

            // draw control box
            DrawApi.DrawBox(Colour.GOLD, 0, GameState.screenHeight - 9, 16, GameState.screenHeight);

            if (GameState.bodyAvailable)
            {
                // The control box spans columns 0 to 16; zoom-in appears only when
                // GameState.bodyAvailable is set, otherwise its row stays blank.
                DrawApi.DrawText(Text.GetText("zoomIn"), 1, GameState.screenHeight - 8, 5);
            }

            DrawApi.DrawText(Text.GetText("zoomOut"), 1, GameState.screenHeight - 6, 5);
            DrawApi.DrawText(Text.GetText("music"), 1, GameState.screenHeight - 4, 7);
            DrawApi.DrawText(Text.GetText("quit"), 1, GameState.screenHeight - 2, 0);

            // draw selected entity box
            DrawApi.DrawBox(Colour.BLUE, 18, GameState.screenHeight - 4, 34, GameState.screenHeight);

            // This sits in the blue box spanning columns 18 to 34 over the bottom four rows.
            DrawApi.DrawText(Text.GetText("select"), 19, GameState.screenHeight - 3);

            DrawApi.DrawText(Text.GetText("goToEntity"), 19, GameState.screenHeight - 2, 0);
        }
    }
}
