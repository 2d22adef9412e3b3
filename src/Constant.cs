/*
 * Holds the game's shared codes, name fragments, sizes, glyph tables and save-file markers as
 * constants and static readonly fields, with no behaviour of its own. Each commented group is a
 * small run of byte codes; SystemRendering switches on the system and entity codes, and the two
 * glyph dictionaries are keyed by them. The file extension and the two line prefixes at the end
 * fix the cosmos save format that GameUtil reads and writes.
 */
using System;
using System.Collections.Generic;

namespace Startron
{
    class Constant
    {
        // mode
        public const byte MODE_EXIT = 0;
        public const byte MODE_MENU = 1;
        public const byte MODE_GAME = 2;

        // perspective
        public const byte PERS_OVERVIEW = 0;
        public const byte PERS_SHIP = 1;
        public const byte PERS_CARGO_BAY = 2;
        public const byte PERS_SHOP = 3;
        public const byte PERS_BRIDGE = 4;

        // location
        public const byte LOC_COSMOS = 0;
        public const byte LOC_SYSTEM = 1;
        public const byte LOC_BODY = 2;

        // directions
        public const byte NOTHING = 0;
        /// <summary>
        /// Directions run clockwise from 0 to 3, so adding one modulo four steps from north to
        /// east, south, west and back.
        /// </summary>
        public const byte NORTH = 0;
        public const byte EAST = 1;
        public const byte SOUTH = 2;
        public const byte WEST = 3;

        // cosmos link directions
        public const byte LINE_DIRECTION_N = NORTH;
        /// <summary>
        /// Link directions alias the compass values instead of repeating literals, so changing a
        /// direction value moves both sets together.
        /// </summary>
        public const byte LINE_DIRECTION_E = EAST;
        public const byte LINE_DIRECTION_S = SOUTH;
        public const byte LINE_DIRECTION_W = WEST;

        // audio tracks
        public const byte CATTO = 0;
        public const byte BEEP_BOOP = 1;
        public const byte VECTRON = 2;

        // tiles
        public const byte TIL_ROCK = 1;
        public const byte TIL_SOIL = 2;
        public const byte TIL_GRASS = 3;
        public const byte TIL_TREE = 4;
        public const byte TIL_SILITZ = 5;
        /// <summary>
        /// TIL_SILITZ to TIL_CALCYGEN (5 to 18) list the same fourteen materials in the same order
        /// as RES_SILITZ to RES_CALCYGEN (3 to 16), each tile code two above its resource code.
        /// </summary>
        public const byte TIL_NITYGEN = 6;
        public const byte TIL_COBRON = 7;
        public const byte TIL_CHRONC = 8;
        public const byte TIL_GOMIUM = 9;
        public const byte TIL_NIPPER = 10;
        public const byte TIL_SUBALT = 11;
        public const byte TIL_SUSNIC = 12;
        public const byte TIL_RANIUM = 13;
        public const byte TIL_IRD = 14;
        public const byte TIL_LETIN = 15;
        public const byte TIL_POTANIUM = 16;
        public const byte TIL_LITHROGEN = 17;
        public const byte TIL_CALCYGEN = 18;
        public const byte TIL_MINE = 19;
        public const byte TIL_EXTRACTOR = 20;
        public const byte TIL_DWELLING = 21;
        public const byte TIL_ROAD = 22;

        // system types
        public const byte SYS_RED_SUN = 1;
        /// <summary>
        /// SystemRendering.DrawCentre draws any code outside its cases, 0 included, as a red sun.
        /// </summary>
        public const byte SYS_YELLOW_SUN = 2;
        public const byte SYS_BLUE_SUN = 3;
        public const byte SYS_WHITE_SUN = 4;
        public const byte SYS_BROWN_SUN = 5;
        public const byte SYS_BINARY = 6;
        public const byte SYS_NEUTRON = 7;
        public const byte SYS_NEBULA = 8;
        public const byte SYS_BLACK_HOLE = 9;
        public const byte SYS_WORM_HOLE = 10;

        // entities
        public const byte ENT_ROCKS = 1;
        /// <summary>
        /// SystemRendering draws moons, planets and gas giants as spheres, but their glyphs still
        /// appear beside their names in its entity list.
        /// </summary>
        public const byte ENT_MOON = 2;
        public const byte ENT_PLANET = 3;
        public const byte ENT_GAS_GIANT = 4;
        public const byte ENT_MATERIAL = 5;
        public const byte ENT_SHIP = 6;
        public const byte ENT_STATION = 7;

        // resources
        public const byte RES_ORGANICS = 1;
        public const byte RES_OXORINE = 2;
        public const byte RES_SILITZ = 3;
        public const byte RES_NITYGEN = 4;
        public const byte RES_COBRON = 5;
        public const byte RES_CHRONC = 6;
        public const byte RES_GOMIUM = 7;
        public const byte RES_NIPPER = 8;
        public const byte RES_SUBALT = 9;
        public const byte RES_SUSNIC = 10;
        public const byte RES_RANIUM = 11;
        public const byte RES_IRD = 12;
        public const byte RES_LETIN = 13;
        public const byte RES_POTANIUM = 14;
        public const byte RES_LITHROGEN = 15;
        public const byte RES_CALCYGEN = 16;
        public const byte RES_SILIRD = 17;
        public const byte RES_CALRON = 18;

        /// <summary>
        /// Both tables hold fourteen fragments, giving 196 prefix and suffix pairs; readonly stops
        /// the array being replaced, not its elements being changed.
        /// </summary>
        public static readonly string[] PREFIXES = new string[] { "Era", "Tre", "Ga", "Poli", "Una", "Weava", "Bajo", "Ya", "Iko", "Lau", "Ne", "Fu", "Ca", "To" };

        public static readonly string[] SUFFIXES = new string[] { "ton", "ta", "hox", "det", "hu", "ler", "brep", "ya", "wen", "qui", "ga", "hat", "mu", "sche" };

        /// <summary>
        /// Every title ends in a space or a hyphen, so it can be joined straight onto a name.
        /// </summary>
        public static readonly string[] VESSEL_TITLES = new string[] { "U.S.S. ", "S.S. ", "Flying ", "Transport ", "Warbird ", "Warship ", "Rocket ", "Starship ", "X-", "Z-", "V-", "Y-" };

        public static readonly string[] VESSEL_PREFIXES = new string[] { "Tang", "Kra", "Nim", "Bul", "Tec", "Awe", "Cru", "Pli" };

        public static readonly string[] VESSEL_SUFFIXES = new string[] { "ra", "mon", "tron", "star", "gazer", "mil", "gur", "yat" };

        /// <summary>
        /// 120 by 60 is 7200 cells; ConsoleUtil.SetupConsole allocates one buffered cell per
        /// character of whatever size it is given.
        /// </summary>
        public const short SCREEN_WIDTH = 120;
        public const short SCREEN_HEIGHT = 60;
        /// <summary>
        /// Matches the literal four-bit shift ConsoleUtil.RenderScreen applies to a back colour,
        /// which places it in bits 4 to 7 of the console attribute, above the front colour.
        /// </summary>
        public const short BACK_OFFSET = 4;
        public const short HIGHLIGHT = 4;
        public const short MENU_STAR_SPEED = 30;
        public const short COSMOS_MOVEMENT_TICK = 50;
        public const short SYSTEM_MOVEMENT_TICK = 30;
        public const short SYSTEM_PROCESS_TICK = 1000;

        // thing sizes
        public const short GALAXY_RADIUS = 120;
        public const short RED_SUN_RADIUS = 20;
        public const short YELLOW_SUN_RADIUS = 10;
        public const short BLUE_SUN_RADIUS = 18;
        public const short WHITE_SUN_RADIUS = 10;
        public const short BROWN_SUN_RADIUS = 6;
        /// <summary>
        /// DrawCentre offsets the two binary suns by this radius across and by half of it, integer
        /// 5, down.
        /// </summary>
        public const short BINARY_SUN_RADIUS = 10;
        public const short NEUTRON_STAR_RADIUS = 3;
        public const short NEBULA_RADIUS = 150;
        public const short BLACK_HOLE_RADIUS = 10;
        public const short WORM_HOLE_RADIUS = 20;

        public const short MOON_RADIUS = 6;
        public const short PLANET_RADIUS = 8;
        public const short GAS_GIANT_RADIUS = 10;
        public const short GAS_GIANT_RING_RADIUS = 18;

        public const short IN_RANGE_DISTANCE = 9;

        // cosmos grid units to screen characters
        public const short COSMOS_MULTIPLIER_X = 2;
        public const short COSMOS_MULTIPLIER_Y = 1;

        // make cosmos
        public const short SYSTEM_COUNT = 64;
        public const short SYSTEM_DISTANCE_SPREAD = 3;
        public const short SYSTEM_VARIABILITY_SPREAD = 3;
        public const short SYSTEM_SPREAD_GENERATIONS = 3;
        public const short SYSTEM_ENTRY_DISTANCE = 100;

        /// <summary>
        /// The thresholds rise strictly and end at 100; the gaps between them are 20, 20, 20, 20,
        /// 16, 2 and 2.
        /// </summary>
        public const short RANDOM_ENTITY_ROCKS = 20;
        public const short RANDOM_ENTITY_MATERIAL = 40;
        public const short RANDOM_ENTITY_MOON = 60;
        public const short RANDOM_ENTITY_PLANET = 80;
        public const short RANDOM_ENTITY_GAS_GIANT = 96;
        public const short RANDOM_ENTITY_SHIP = 98;
        public const short RANDOM_ENTITY_STATION = 100;

        public const short MAX_ENTITIES = 12;
        public const short MIN_ENTITY_DISTANCE = 40;
        public const short MAX_ENTITY_DISTANCE = 200;
        public const short MIN_ROCKS_DISTANCE = 40;
        public const short MAX_ROCKS_DISTANCE = 120;
        public const short MIN_MOON_DISTANCE = 30;
        public const short MAX_MOON_DISTANCE = 160;
        public const short MIN_PLANET_DISTANCE = 40;
        public const short MAX_PLANET_DISTANCE = 180;
        public const short MIN_STATION_DISTANCE = 80;
        public const short MAX_STATION_DISTANCE = 220;

        public const short MAP_ROCKS_WIDTH = 64;
        public const short MAP_ROCKS_HEIGHT = 32;
        public const short MAP_MOON_WIDTH = 128;
        public const short MAP_MOON_HEIGHT = 32;
        public const short MAP_PLANET_WIDTH = 256;
        public const short MAP_PLANET_HEIGHT = 64;
        public const short MAP_STATION_WIDTH = 32;
        public const short MAP_STATION_HEIGHT = 16;

        /// <summary>
        /// Each half value is a literal half of its map value, not derived from it, so changing a
        /// map size needs its half changed too.
        /// </summary>
        public const short HALF_MAP_ROCKS_WIDTH = 32;
        public const short HALF_MAP_ROCKS_HEIGHT = 16;
        public const short HALF_MAP_MOON_WIDTH = 64;
        public const short HALF_MAP_MOON_HEIGHT = 16;
        public const short HALF_MAP_PLANET_WIDTH = 128;
        public const short HALF_MAP_PLANET_HEIGHT = 32;
        public const short HALF_MAP_STATION_WIDTH = 16;
        public const short HALF_MAP_STATION_HEIGHT = 8;

        /// <summary>
        /// Keys are short while the codes are byte constants, which widen implicitly; all ten
        /// system types have an entry.
        /// </summary>
        public static readonly Dictionary<short, char> SYSTEM_CHARACTERS = new Dictionary<short, char> {
            { SYS_RED_SUN, '☼' },
            { SYS_YELLOW_SUN, '☼' },
            { SYS_BLUE_SUN, '☼' },
            { SYS_WHITE_SUN, '☼' },
            { SYS_BROWN_SUN, '☼' },
            { SYS_BINARY, '∞' },
            { SYS_NEUTRON, 'Φ' },
            { SYS_NEBULA, '§' },
            { SYS_BLACK_HOLE, '•' },
            { SYS_WORM_HOLE, 'Θ' }
        };

        /// <summary>
        /// SystemRendering reads this with TryGetValue, so a type without an entry gives the
        /// default char '\0' instead of throwing.
        /// </summary>
        public static readonly Dictionary<short, char> ENTITY_CHARACTERS = new Dictionary<short, char> {
            { ENT_ROCKS, ';' },
            { ENT_MOON, '•' },
            { ENT_PLANET, '○' },
            { ENT_GAS_GIANT, 'Φ' },
            { ENT_MATERIAL, '■' },
            { ENT_SHIP, '¥' },
            { ENT_STATION, '╬' }
        };

        // Screen position
        public const int SCREEN_X = 400;
        public const int SCREEN_Y = 40;

        /// <summary>
        /// ProgramUtil.ATanFull divides Atan2's radians by this and adds 180, mapping −180..180
        /// onto 0..360; Atan2(0, 1) is 0, giving 180.
        /// </summary>
        public const double ANGLE_TO_RADIANS = Math.PI / 180;

        /// <summary>
        /// GameUtil appends this to the cosmos name on every existence check, save and load, so a
        /// cosmos named Ya uses Ya.cms.
        /// </summary>
        public const string FILE_EXTENSION_COSMOS = ".cms";
        /// <summary>
        /// LoadCosmos sorts lines with a case-sensitive StartsWith: a system line opens the next
        /// system and resets the entity index, an entity line adds the next entity, and any other
        /// line goes to the current entity's SetMap. A map line before any entity throws inside the
        /// try, so LoadCosmos returns false.
        /// </summary>
        public const string SYSTEM_DELIMITER = "system:";
        public const string ENTITY_DELIMITER = "entity:";
    }
}
