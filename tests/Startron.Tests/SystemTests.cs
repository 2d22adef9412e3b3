using System;
using Xunit;

namespace Startron.Tests
{
    public class SystemTests
    {
        [Fact]
        public void GFliesToTheTargetAndILandsOnItWhileEntitiesOrbitTheSun()
        {
            Game game = Play.Enter(Play.SmallCosmos());
            Play.EnterSystem(game);
            // From no target, down picks entity 0, and G makes it inEntity.
            Play.Tick(game, input => input.downKey = true);
            Play.Tick(game, input => input.gKey = true);
            Assert.Equal(0, GameState.inEntity);

            Entity rocks = GameState.systems[0].entities[0];
            int angle = rocks.angle;
            // in orbit: within two of the rocks
            Play.Until(game, () => Math.Abs(GameState.systemPosX - rocks.x) <= 2 && Math.Abs(GameState.systemPosY - rocks.y) <= 2);
            Assert.True(GameState.bodyAvailable);
            // Waits for an orbit tick to move the rocks.
            Play.Until(game, () => rocks.angle != angle);

            // the red sun, the target's line and arrows
            Play.Draw(game);
            // The sun is at the system's origin, so it is drawn at the centre minus the ship's
            // position.
            ConsoleUtil.ColouredChar sun = Play.Cell(60 - GameState.systemPosX, 30 - GameState.systemPosY);
            Assert.Equal('█', sun.Character);
            Assert.Contains(sun.FrontColour, new short[] { Colour.PINK, Colour.RED });
            // Row 2 shows the target between two arrows.
            Assert.Matches("→ +; Rocks←", Play.Row(2));
            Assert.StartsWith("Abnab system", Play.Row(0));

            Play.Tick(game, input => input.iKey = true);
            Assert.Equal(2, GameState.location);
        }

        [Fact]
        public void TheShipPointsTheNearestArrowAtItsTargetOffTheAxes()
        {
            Game game = Play.Enter(Play.SmallCosmos());
            Play.EnterSystem(game);
            Play.Tick(game, input => input.downKey = true);
            Play.Tick(game, input => input.gKey = true);
            Entity rocks = GameState.systems[0].entities[0];

            // the rocks seen from the ship at about 27°, 63°, 117°, 153°, 207°, 243°, 297° and 333° clockwise from north
            int[,] offsets = { { 10, -20 }, { 20, -10 }, { 20, 10 }, { 10, 20 }, { -10, 20 }, { -20, 10 }, { -20, -10 }, { -10, -20 } };
            // Arrow i is the one expected for offset row i.
            string arrows = "▲►►▼▼◄◄▲";
            for (int i = 0; i < arrows.Length; i++)
            {
                GameState.systemPosX = rocks.x - offsets[i, 0];
                GameState.systemPosY = rocks.y - offsets[i, 1];
                // Lets the ship turn toward the rocks before the draw.
                Play.Wait(game, 40);
                Play.Draw(game);
                // The ship is drawn at the screen centre.
                Assert.Equal(arrows[i], Play.Cell(60, 30).Character);
            }
        }

        [Fact]
        public void TheBodyShowsItsMapAndOGoesBackToTheSystem()
        {
            Game game = Play.Enter(Play.SmallCosmos());
            Play.EnterSystem(game);
            Play.Tick(game, input => input.downKey = true);
            Play.Tick(game, input => input.gKey = true);
            // the ship already at the rocks
            Play.Wait(game, 40);
            // Puts the ship on the rocks' position, which the ticks have just computed.
            GameState.systemPosX = GameState.systems[0].entities[0].x;
            GameState.systemPosY = GameState.systems[0].entities[0].y;
            Play.Until(game, () => GameState.bodyAvailable);
            Play.Tick(game, input => input.iKey = true);
            Play.Tick(game);

            // the rocks' 64 x 32 map around the centre of the screen
            Play.Draw(game);
            Assert.StartsWith("Rocks", Play.Row(0));
            // The 64 × 32 map starts at 60 − 32 = 28, 30 − 16 = 14, one cell per character, so map
            // cell 0,0 is at 28,14 and cell 2,1 at 30,15.
            Assert.Equal('█', Play.Cell(28, 14).Character);
            Assert.Equal('█', Play.Cell(30, 15).Character);
            Assert.Equal('▲', Play.Cell(60, 30).Character);

            // O leaves the body for the system.
            Play.Tick(game, input => input.oKey = true);
            Assert.Equal(1, GameState.location);
        }

        [Fact]
        public void TheTargetWrapsAtBothEndsAndInAnEmptySystem()
        {
            Game game = Play.Enter(Play.SmallCosmos());
            Play.EnterSystem(game);
            // From no target, up wraps to the last entity, 2; down from 2 wraps to 0; up from 0
            // returns to 2.
            Play.Tick(game, input => input.upKey = true);
            Assert.Equal(2, GameState.targetEntity);
            Play.Tick(game, input => input.downKey = true);
            Assert.Equal(0, GameState.targetEntity);
            Play.Tick(game, input => input.upKey = true);
            Assert.Equal(2, GameState.targetEntity);

            // O out, east to Tredet, which has no entities
            Play.Tick(game, input => input.oKey = true);
            Assert.Equal(0, GameState.location);
            // Abnab's east link leads to Tredet at cosmos x 5.
            Play.Tick(game, input => input.rightKey = true);
            Play.Until(game, () => GameState.cosmosPosX == 5);
            Play.EnterSystem(game);
            Play.Tick(game, input => input.upKey = true);
            Assert.Equal(-1, GameState.targetEntity);
            Play.Tick(game, input => input.downKey = true);
            Play.Tick(game, input => input.gKey = true);
            Play.Wait(game, 50);
            Play.Tick(game, input => input.iKey = true);
            Assert.Equal(1, GameState.location);
            // Drawing the system with no target must not throw.
            Play.Draw(game);
        }

        [Fact]
        public void IOnlyLandsOnRocksMoonsPlanetsAndStationsInRange()
        {
            System system = new System("Abnab", Constant.SYS_YELLOW_SUN, 0, 0);
            // One entity of each type 1 to 7, all at distance 100, with angles 40° apart from 40°
            // to 280°.
            system.entities = new Entity[7];
            for (byte type = 1; type <= 7; type++)
            {
                system.entities[type - 1] = new Entity("Entity " + type, type, 100, type * 40);
            }
            Game game = Play.Enter(new System[] { system });
            Play.EnterSystem(game);

            for (int i = 0; i < 7; i++)
            {
                // Each down moves the target one on, so pass i aims at entity i.
                Play.Tick(game, input => input.downKey = true);
                Play.Tick(game, input => input.gKey = true);
                Play.Wait(game, 40);
                Entity entity = GameState.systems[0].entities[i];

                // out of range first
                GameState.systemPosX = entity.x + 30;
                GameState.systemPosY = entity.y;
                Play.Wait(game, 40);
                Play.Tick(game, input => input.iKey = true);
                Assert.Equal(1, GameState.location);
                Play.Tick(game);

                GameState.systemPosX = entity.x;
                GameState.systemPosY = entity.y;
                Play.Wait(game, 40);
                Play.Tick(game, input => input.iKey = true);
                // Gas giants, material and ships cannot be landed on.
                bool landable = entity.type != Constant.ENT_GAS_GIANT && entity.type != Constant.ENT_MATERIAL && entity.type != Constant.ENT_SHIP;
                Assert.Equal(landable ? 2 : 1, GameState.location);
                Play.Tick(game);
                if (landable)
                {
                    // O goes back to the system before the next entity.
                    Play.Tick(game, input => input.oKey = true);
                    Play.Tick(game);
                }
            }
        }
    }
}
