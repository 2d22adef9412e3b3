using WMPLib;
using Xunit;

namespace Startron.Tests
{
    public class ShipTests
    {
        [Fact]
        public void MTogglesTheLoopingMusicAndItsNote()
        {
            Game game = Play.Enter(Play.SmallCosmos());
            WindowsMediaPlayer music = Play.Music(game);
            // Right after entering play, the music is already set up, looping and playing.
            Assert.Equal("res/music.mp3", music.URL);
            Assert.True(music.settings.loop);
            Assert.True(music.controls.playing);

            Play.Tick(game, input => input.mKey = true);
            // The empty tick frees the key lock, so the next M is a fresh press.
            Play.Tick(game);
            Assert.False(GameState.playMusic);
            Assert.False(music.controls.playing);
            Play.Draw(game);
            // The note in the top-right corner, cell 119,0, shows only while music is on.
            Assert.NotEqual('♫', Play.Cell(119, 0).Character);

            Play.Tick(game, input => input.mKey = true);
            Play.Tick(game);
            Assert.True(music.controls.playing);
            Play.Draw(game);
            Assert.Equal('♫', Play.Cell(119, 0).Character);
        }

        [Fact]
        public void BCHAndOMoveBetweenTheShipsSections()
        {
            Game game = Play.Enter(Play.SmallCosmos());
            // Each move writes its from perspective first, so every key is tried from a given
            // section on its own rather than as a chain. Bridge and cargo bay put their title in a
            // centre box on row 21; ship and overview show the cosmos with Abnab's name on row 2.
            var moves = new (byte from, global::System.Action<Input> press, byte to, string shown)[] {
                (Constant.PERS_OVERVIEW, input => input.bKey = true, Constant.PERS_BRIDGE, "Bridge"),
                (Constant.PERS_BRIDGE, input => input.cKey = true, Constant.PERS_CARGO_BAY, "Cargo bay"),
                (Constant.PERS_CARGO_BAY, input => input.bKey = true, Constant.PERS_BRIDGE, "Bridge"),
                (Constant.PERS_BRIDGE, input => input.hKey = true, Constant.PERS_SHIP, "Abnab"),
                (Constant.PERS_BRIDGE, input => input.oKey = true, Constant.PERS_OVERVIEW, "Abnab"),
                (Constant.PERS_OVERVIEW, input => input.cKey = true, Constant.PERS_CARGO_BAY, "Cargo bay"),
                (Constant.PERS_CARGO_BAY, input => input.hKey = true, Constant.PERS_SHIP, "Abnab"),
                (Constant.PERS_CARGO_BAY, input => input.oKey = true, Constant.PERS_OVERVIEW, "Abnab"),
                (Constant.PERS_OVERVIEW, input => input.hKey = true, Constant.PERS_SHIP, "Abnab")
            };
            foreach (var move in moves)
            {
                GameState.perspective = move.from;
                Play.Tick(game, move.press);
                Assert.Equal(move.to, GameState.perspective);
                // Frees the key lock before the next move.
                Play.Tick(game);

                // a section's title in its centre box; the ship and overview show the cosmos
                Play.Draw(game);
                Assert.Contains(move.shown, move.to == Constant.PERS_BRIDGE || move.to == Constant.PERS_CARGO_BAY ? Play.Row(21) : Play.Row(2));
            }
        }
    }
}
