/*
 * Round-trips SmallCosmos through SaveCosmos and LoadCosmos, then checks that a cut or edited file
 * fails to load and that Play on the menu then shows the error.
 */
using System.IO;
using Xunit;

namespace Startron.Tests
{
    public class SaveTests
    {
        private const string FILE = Play.COSMOS + Constant.FILE_EXTENSION_COSMOS;

        [Fact]
        public void WhatIsSavedLoadsBackTheSame()
        {
            System[] systems = Play.SmallCosmos();
            GameUtil.SaveCosmos(systems, Play.COSMOS);
            Assert.True(GameUtil.LoadCosmos(Play.COSMOS));

            Assert.Equal(3, GameState.systemCount);
            for (int i = 0; i < 3; i++)
            {
                // Serialise compares each whole system at once; the asserts below pick out single
                // fields.
                Assert.Equal(systems[i].Serialise(), GameState.systems[i].Serialise());
            }
            System abnab = GameState.systems[0];
            // Links in n, s, e, w order, with −1 where there is none.
            Assert.Equal(new[] { -1, 2, 1, -1 }, new[] { abnab.n, abnab.s, abnab.e, abnab.w });
            Assert.Equal(Constant.ENT_GAS_GIANT, abnab.entities[1].type);
            Assert.Equal(60, abnab.entities[1].distance);
            Assert.Equal(90, abnab.entities[1].angle);
            Assert.Equal(1, abnab.entities[0].map[2, 1]);
            // map[2,1] is set and map[1,2] is not, which catches the two indexes being swapped on
            // load.
            Assert.Equal(0, abnab.entities[0].map[1, 2]);
        }

        [Fact]
        public void ACutOrCorruptFileDoesNotLoadAndPlayShowsTheError()
        {
            GameUtil.SaveCosmos(Play.SmallCosmos(), Play.COSMOS);
            string saved = File.ReadAllText(FILE);

            // Drops the last 10 characters.
            File.WriteAllText(FILE, saved.Substring(0, saved.Length - 10));
            Assert.False(GameUtil.LoadCosmos(Play.COSMOS));

            // A word where Tredet's line holds a number makes the file fail to parse.
            File.WriteAllText(FILE, saved.Replace("Tredet,8,", "Tredet,nebula,"));
            Assert.False(GameUtil.LoadCosmos(Play.COSMOS));

            // The file is still corrupt, so P sets cosmosError, keeps the menu up and writes the
            // message on row 41.
            Game game = Play.Start();
            Play.Tick(game, input => input.pKey = true);
            Assert.Equal(1, GameState.mode);
            Assert.True(GameState.cosmosError);
            Play.Draw(game);
            Assert.Contains("Missing or corrupt cosmos file", Play.Row(41));
        }
    }
}
