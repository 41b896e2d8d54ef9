/*
 * Maps levels 0 to 8 to block-character strings for drawing sparklines; a new dictionary is built
 * on every read of the property.
 */
using System.Collections.Generic;

namespace TextFormatter
{
    public class Sparkline
    {
        public static Dictionary<int, string> intToBlock
        {
            get
            {
                return new Dictionary<int, string>()
                {
                    { 0, "  " },
                    { 1, "▁" },
                    { 2, "▂" },
                    { 3, "▃" },
                    { 4, "▄▄" },
                    { 5, "▅" },
                    { 6, "▆" },
                    { 7, "▇" },
                    { 8, "██" }
                };
            }
        }
    }
}
