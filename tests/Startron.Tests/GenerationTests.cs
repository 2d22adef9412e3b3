/*
 * Generates one cosmos through the menu's G key in a class fixture that both tests share, so the
 * slow generation, waited on for up to 600 seconds, runs once. The fixture keeps whether the
 * progress text appeared before the cosmos existed and the Play button's colour afterwards. It
 * also copies the file to another name, so that other test classes that rewrite or delete
 * abnab_cluster cannot change what these tests read.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Startron.Tests
{
    /// <summary>
    /// Generates a cosmos once, with G on the menu, and keeps what the menu showed and a copy of the file.
    /// </summary>
    public class GeneratedCosmos
    {
        internal const string COPY = "generated";
        internal readonly bool shownWhileGenerating;
        internal readonly short playColour;

        public GeneratedCosmos()
        {
            // With no file at the start, the cosmos that Play later finds can only come from this
            // generation.
            File.Delete(Play.COSMOS + Constant.FILE_EXTENSION_COSMOS);
            Game game = Play.Start();
            Play.Tick(game, input => input.gKey = true);
            // G again while it runs starts nothing more
            Play.Tick(game);
            Play.Tick(game, input => input.gKey = true);
            // Draws each tick and stops on whichever comes first, the progress text on row 2 or
            // the finished cosmos.
            Play.Until(game, () => { Play.Draw(game); return Play.Row(2).Contains(Text.GetText("generating")) || GameState.cosmosExists; });
            // True only if the text was seen while the cosmos did not yet exist.
            shownWhileGenerating = !GameState.cosmosExists;
            Play.Until(game, () => GameState.cosmosExists, 600);
            Play.Draw(game);
            // Cell 56,51 is the Play button: dark grey without a cosmos file, gold with one.
            playColour = Play.Cell(56, 51).BackColour;
            File.Copy(Play.COSMOS + Constant.FILE_EXTENSION_COSMOS, COPY + Constant.FILE_EXTENSION_COSMOS, true);
        }
    }

    public class GenerationTests : IClassFixture<GeneratedCosmos>
    {
        private readonly GeneratedCosmos generated;

        public GenerationTests(GeneratedCosmos generated)
        {
            this.generated = generated;
        }

        [Fact]
        public void GenerateShowsItsProgressSavesTheCosmosAndEnablesPlay()
        {
            Assert.True(generated.shownWhileGenerating);
            Assert.Equal(Colour.GOLD, generated.playColour);
            // Each system is written as one line that begins with the delimiter, so 53 such lines
            // mean 53 systems.
            Assert.Equal(53, File.ReadLines(GeneratedCosmos.COPY + Constant.FILE_EXTENSION_COSMOS).Count(line => line.StartsWith(Constant.SYSTEM_DELIMITER)));
        }

        [Fact]
        public void GeneratedSystemsAreLinkedBothWaysWithSortedEntitiesAndMapsByType()
        {
            // Loads the copy kept by the fixture, not abnab_cluster.
            Assert.True(GameUtil.LoadCosmos(GeneratedCosmos.COPY));
            Assert.Equal(53, GameState.systemCount);
            System[] systems = GameState.systems;
            int links = 0;
            for (int i = 0; i < GameState.systemCount; i++)
            {
                System system = systems[i];
                // Each link must be matched at the other end: if system i's north is j, j's south
                // is i, and each end adds one to links.
                if (system.n > -1) { links++; Assert.Equal(i, systems[system.n].s); }
                if (system.s > -1) { links++; Assert.Equal(i, systems[system.s].n); }
                if (system.e > -1) { links++; Assert.Equal(i, systems[system.e].w); }
                if (system.w > -1) { links++; Assert.Equal(i, systems[system.w].e); }

                // Strictly increasing angles, so no two entities of a system share an angle.
                for (int j = 1; j < system.entities.Length; j++)
                {
                    Assert.True(system.entities[j - 1].angle < system.entities[j].angle);
                }
                foreach (Entity entity in system.entities)
                {
                    switch (entity.type)
                    {
                        case Constant.ENT_ROCKS: AssertMap(entity, Constant.MAP_ROCKS_WIDTH, Constant.MAP_ROCKS_HEIGHT); break;
                        case Constant.ENT_MOON: AssertMap(entity, Constant.MAP_MOON_WIDTH, Constant.MAP_MOON_HEIGHT); break;
                        case Constant.ENT_PLANET: AssertMap(entity, Constant.MAP_PLANET_WIDTH, Constant.MAP_PLANET_HEIGHT); break;
                        case Constant.ENT_STATION: AssertMap(entity, Constant.MAP_STATION_WIDTH, Constant.MAP_STATION_HEIGHT); break;
                        // Every other entity type has no map.
                        default: Assert.Null(entity.map); break;
                    }
                }
            }
            // a tree of 53 systems has 52 links, each kept at both ends
            Assert.Equal(104, links);
        }

        /// <summary>
        /// GetLength(0) is the width and GetLength(1) the height, and at least one cell must hold
        /// 1, so an all-empty map fails.
        /// </summary>
        private static void AssertMap(Entity entity, int width, int height)
        {
            Assert.Equal(width, entity.map.GetLength(0));
            Assert.Equal(height, entity.map.GetLength(1));
            Assert.Contains((byte)1, entity.map.Cast<byte>());
        }
    }
}
