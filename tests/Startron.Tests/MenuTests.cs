/*
 * Drives the main menu and the key lock shared by every screen. Start puts the game on the menu as
 * mode 1, Enter goes on into play as mode 2, and mode 0 follows Escape on the menu.
 */
using System.IO;
using Xunit;

namespace Startron.Tests
{
    public class MenuTests
    {
        [Fact]
        public void MenuAnimatesItsStarsAndShowsTitleButtonsAndCredits()
        {
            File.Delete(Play.COSMOS + Constant.FILE_EXTENSION_COSMOS);
            Game game = Play.Start();
            int starsX = GameState.menuStarsX;
            // menuStarsX grows as ticks pass, which shows that the stars move.
            Play.Until(game, () => GameState.menuStarsX > starsX);
            Play.Draw(game);

            Assert.Contains("Startron", Play.Row(2));
            // Row 51 holds the three buttons in this order.
            Assert.Matches("Generate cosmos.* Play .*Quit", Play.Row(51));
            Assert.StartsWith("Galnomex Zalreria © 2020", Play.Row(59));
            Assert.EndsWith("Music by Lumen/Quiet Harbor", Play.Row(59));
            // Play is dim while there is no cosmos file
            Assert.Equal(Colour.DARK_GREY, Play.Cell(56, 51).BackColour);

            // a screen of another size is wiped to its far corner
            DrawApi.CreateScreen(130, 70);
            // After CreateScreen at 130 × 70, WipeScreen must reach cell 129,69, the far corner.
            DrawApi.WipeScreen();
            Assert.Equal(' ', Play.Cell(129, 69).Character);
        }

        [Fact]
        public void PlayLoadsTheCosmosFileIntoTheGame()
        {
            // Enter saves SmallCosmos as the cosmos file and loads it with P.
            Play.Enter(Play.SmallCosmos());

            Assert.Equal(3, GameState.systemCount);
            Assert.Equal("Tredet", GameState.systems[1].name);
            Assert.Equal(3, GameState.systems[0].entities.Length);
        }

        [Fact]
        public void PlayWithoutACosmosFileDoesNothing()
        {
            File.Delete(Play.COSMOS + Constant.FILE_EXTENSION_COSMOS);
            Game game = Play.Start();
            // With no file at all, P leaves the menu up and sets no error, unlike a corrupt file
            // in SaveTests.
            Play.Tick(game, input => input.pKey = true);

            Assert.Equal(1, GameState.mode);
            Assert.False(GameState.cosmosError);
        }

        [Fact]
        public void QuitGoesFromTheGameToTheMenuAndFromTheMenuOut()
        {
            Game game = Play.Enter(Play.SmallCosmos());
            // Q in play returns to the menu, the empty tick frees the lock, and Escape on the menu
            // sets mode 0.
            Play.Tick(game, input => input.qKey = true);
            Assert.Equal(1, GameState.mode);
            Play.Tick(game);
            Play.Tick(game, input => input.escapeKey = true);
            Assert.Equal(0, GameState.mode);
        }

        [Fact]
        public void AToggleKeyStillHeldOnTheNextTickActsOnce()
        {
            Game game = Play.Enter(Play.SmallCosmos());

            // every toggle key locks the next tick; a tick without one frees it
            GameState.mode = 0;
            foreach (global::System.Action<Input> press in new global::System.Action<Input>[] {
                input => input.bKey = true, input => input.cKey = true, input => input.gKey = true,
                input => input.hKey = true, input => input.iKey = true, input => input.mKey = true,
                input => input.oKey = true, input => input.pKey = true, input => input.qKey = true })
            {
                Play.Tick(game, press);
                Assert.True(GameState.keyLock);
                Play.Tick(game);
                Assert.False(GameState.keyLock);
            }
            GameState.mode = 2;

            // music flips once
            Play.Tick(game, input => input.mKey = true);
            // The second M, still held on the next tick, is ignored, so music that was on is off
            // once.
            Play.Tick(game, input => input.mKey = true);
            Assert.False(GameState.playMusic);
            Play.Tick(game);

            // into the system, not on to the body
            Play.Until(game, () => GameState.systemAvailable);
            GameState.bodyAvailable = true;
            Play.Tick(game, input => input.iKey = true);
            Play.Tick(game, input => input.iKey = true);
            Assert.Equal(1, GameState.location);
            Play.Tick(game);

            // to the menu, not out of the program
            Play.Tick(game, input => input.qKey = true);
            // A second Q that got through would leave the menu as mode 0; mode stays 1.
            Play.Tick(game, input => input.qKey = true);
            Assert.Equal(1, GameState.mode);
        }
    }
}
