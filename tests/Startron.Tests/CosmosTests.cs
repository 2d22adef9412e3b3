using System;
using Xunit;

namespace Startron.Tests
{
    public class CosmosTests
    {
        [Fact]
        public void AnArrowFliesTheShipAlongTheLinkToTheNeighbour()
        {
            Game game = Play.Enter(Play.SmallCosmos());
            Play.Until(game, () => GameState.systemAvailable);
            // Abnab's e link is 1, so the right arrow picks Tredet as inSystem at once, before the
            // ship has moved.
            Play.Tick(game, input => input.rightKey = true);
            Assert.Equal(1, GameState.inSystem);
            Play.Until(game, () => GameState.cosmosPosX == 5 && GameState.systemAvailable);
            Assert.Equal(Constant.EAST, GameState.shipDirection);

            // systems 2 x 1 characters a grid unit apart, the link to the target in white
            Play.Draw(game);
            // Abnab, 5 grid units west of the ship, lands at column 60 − 5 × 2 = 50; Gahox, 4
            // units south of Abnab, lands at row 30 + 4 = 34.
            Assert.Equal('☼', Play.Cell(50, 30).Character);
            Assert.Equal('─', Play.Cell(55, 30).Character);
            Assert.Equal(Colour.WHITE, Play.Cell(55, 30).FrontColour);
            Assert.Equal('←', Play.Cell(51, 31).Character);
            Assert.Equal('►', Play.Cell(60, 30).Character);
            Assert.Equal('∞', Play.Cell(50, 34).Character);
            Assert.Equal('│', Play.Cell(50, 32).Character);
        }

        [Fact]
        public void AnArrowWithoutALinkDoesNothingAndIEntersOnlyAtTheSystem()
        {
            Game game = Play.Enter(Play.SmallCosmos());
            Play.Until(game, () => GameState.systemAvailable);
            // Abnab has no north link, so the up arrow leaves inSystem at 0.
            Play.Tick(game, input => input.upKey = true);
            Assert.Equal(0, GameState.inSystem);

            Play.Tick(game, input => input.downKey = true);
            Play.Until(game, () => !GameState.systemAvailable);
            Play.Tick(game, input => input.iKey = true);
            Assert.Equal(0, GameState.location);
            Play.Tick(game);

            Play.EnterSystem(game);
            Assert.Equal(-1, GameState.targetEntity);
            Assert.Equal(-1, GameState.inEntity);
            // the ship arrives 100 from the centre
            double distance = Math.Sqrt(GameState.systemPosX * GameState.systemPosX + GameState.systemPosY * GameState.systemPosY);
            // EnterSystem runs an empty tick after I, which is why the check accepts a little less
            // than 100.
            Assert.InRange(distance, 98, 100);
        }
    }
}
