/*
 * Draws every system type's centre and every entity type, in the system view and on its own body
 * screen, by building systems of types 1 to 10 and entities of types 1 to 7 and reading cells
 * back. The ship sits at the screen centre, 60,30.
 */
using Xunit;

namespace Startron.Tests
{
    public class DrawTests
    {
        [Fact]
        public void EverySystemTypeDrawsItsCentre()
        {
            // a cell of each centre: the suns east of the ship, the binary's second sun, the nebula's arm
            var centres = new (int x, int y, char character, short backColour)[] {
                (61, 30, '█', Colour.RED), (61, 30, '█', Colour.GOLD), (61, 30, '█', Colour.BLUE),
                (61, 30, '█', Colour.LIGHT_GREY), (61, 30, '█', Colour.GOLD), (70, 35, '█', Colour.GOLD),
                (61, 30, '█', Colour.TEAL), (58, 30, '≡', Colour.BLACK), (61, 30, '█', Colour.BLACK), (62, 30, '░', Colour.BLACK)
            };
            // Type t sits at cosmos x t × 4, so no two of the ten systems share a spot.
            System[] systems = new System[10];
            for (byte type = 1; type <= 10; type++)
            {
                systems[type - 1] = new System("System " + type, type, type * 4, 0) { entities = new Entity[0] };
            }
            Game game = Play.Enter(systems);
            // Location and inSystem are set directly, so each draw shows system i with no ticks in
            // between.
            GameState.location = Constant.LOC_SYSTEM;
            for (int i = 0; i < 10; i++)
            {
                GameState.inSystem = i;
                Play.Draw(game);
                // Row i of centres holds what system type i + 1 must draw.
                ConsoleUtil.ColouredChar cell = Play.Cell(centres[i].x, centres[i].y);
                Assert.Equal(centres[i].character, cell.Character);
                Assert.Equal(centres[i].backColour, cell.BackColour);
            }
        }

        [Fact]
        public void EveryEntityTypeDrawsInTheSystemAndEveryBodyOnItsOwn()
        {
            // Indexed by entity type − 1.
            char[] entities = { ';', '█', '█', '█', '■', '¥', '╬' };
            System system = new System("Abnab", Constant.SYS_WHITE_SUN, 0, 0) { entities = new Entity[0] };
            Game game = Play.Enter(new System[] { system });
            Play.EnterSystem(game);
            for (byte type = 1; type <= 7; type++)
            {
                // The ship goes back to the sun and out of any entity before a new single entity
                // replaces the system's list.
                GameState.systemPosX = GameState.systemPosY = 0;
                GameState.inEntity = -1;
                GameState.systems[0].entities = new Entity[] { new Entity("Body " + type, type, 40, 90) };
                // The ticks in these 40 ms give the new entity its x and y.
                Play.Wait(game, 40);
                Play.Draw(game);
                // where the last movement tick put it: an orbit tick may have moved it a degree
                Entity body = GameState.systems[0].entities[0];
                // With the ship at 0,0 the body's x and y are its offset from the screen centre,
                // and its name is written on the row below it.
                Assert.Equal(entities[type - 1], Play.Cell(60 + body.x, 30 + body.y).Character);
                Assert.Contains("Body " + type, Play.Row(31 + body.y));

                // Only rocks, moons, planets and stations carry a map, so only they get a body
                // screen.
                if (GameState.systems[0].entities[0].map != null)
                {
                    GameState.inEntity = 0;
                    GameState.location = Constant.LOC_BODY;
                    Play.Draw(game);
                    Assert.StartsWith("Body " + type, Play.Row(0));
                    if (type == Constant.ENT_MOON || type == Constant.ENT_PLANET)
                    {
                        // the core, the left half of the map, is centred on the ship
                        body.map[body.map.GetLength(0) / 4 + 1, body.map.GetLength(1) / 2] = 1;
                        Play.Draw(game);
                        Assert.Equal('█', Play.Cell(61, 30).Character);
                    }
                    // Back to the system view for the next type.
                    GameState.location = Constant.LOC_SYSTEM;
                }
            }
        }
    }
}
