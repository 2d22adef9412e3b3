/*
 * Holds the program's display strings in a static key-to-text dictionary, which the static
 * constructor fills once before first use. GetText looks strings up by key and returns a visible
 * placeholder when a key is missing, rather than failing.
 */
using System.Collections.Generic;

namespace Startron
{
    /// <summary>
    /// A manager for text and (eventually) translations.
    /// </summary>
    class Text
    {
        private static readonly Dictionary<string, string> TEXT;
        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so repeating a key below makes this
        /// initializer fail, and every later use of Text then throws TypeInitializationException.
        /// </summary>
        static Text()
        {
            TEXT = new Dictionary<string, string>();
            TEXT.Add("title", "Startron");
            TEXT.Add("generate", "Generate cosmos");
            TEXT.Add("play", "Play");
            TEXT.Add("credits1", "Galnomex Zalreria © 2020");
            TEXT.Add("credits2", "Music by Lumen/Quiet Harbor");
            TEXT.Add("missingFile", "Missing or corrupt cosmos file");
            TEXT.Add("generating", "Generating cosmos");
            TEXT.Add("invalid", "Invalid");
            TEXT.Add("rocks", "Rocks");
            TEXT.Add("material", "Debris");
            TEXT.Add("minor", "Minor");
            TEXT.Add("nameStation", "Station");
            TEXT.Add("namePlatform", "Platform");
            TEXT.Add("nameOutpost", "Outpost");
            TEXT.Add("nameBase", "Base");
            TEXT.Add("nameArray", "Array");
            TEXT.Add("nameConstruct", "Construct");
            TEXT.Add("interstellar", "INTERSTELLAR");
            TEXT.Add("stellar", "STELLAR");
            TEXT.Add("local", "LOCAL");
            TEXT.Add("system", "system");
            TEXT.Add("binarySystem", "binary system");
            TEXT.Add("nebula", "nebula");
            TEXT.Add("wormHole", "worm hole");
            TEXT.Add("pan", "Pan with ↑←↓→");
            TEXT.Add("select", "Select with ↑↓");
            TEXT.Add("goToEntity", "Go to body");
            TEXT.Add("zoomIn", "Zoom in");
            TEXT.Add("zoomOut", "Zoom out");
            TEXT.Add("music", "Toggle music");
            TEXT.Add("quit", "Quit");
            TEXT.Add("bridge", "Bridge");
            TEXT.Add("cargoBay", "Cargo bay");
            TEXT.Add("ship", "Ship");
            TEXT.Add("overview", "Overview");
        }

        /// <summary>
        /// Gets text for the given key, if it exists. Otherwise, returns an error-ish message.
        /// </summary>
        /// <param name="key">Key for the text.</param>
        /// <returns>Corresponding text, or if not found, returns an error-ish message including the invalid key.</returns>
        public static string GetText(string key)
        {
            // Lookup uses the default case-sensitive string comparison: GetText("play") returns
            // "Play", while GetText("Play") returns "INVALID(Play)". A null key makes TryGetValue
            // throw ArgumentNullException before the fallback is reached.
            if (TEXT.TryGetValue(key, out string text))
            {
                return text;
            }
            // The key is embedded in the result so that a missing entry shows up on screen and can
            // be traced back to its caller.
            return "INVALID(" + key + ")";
        }
    }
}
