/*
 * Turns IPA text into Segment objects by greedy longest match against every symbol known to a
 * shared MannerSegmentMap, and attaches each segment's default manner. The map, its symbol set and
 * the longest symbol length are built once in static fields and shared by all calls. Two Segments
 * are equal when their symbols match, and a list extension reuses the diacritic-appending helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TextFormatter.Exceptions;

namespace TextFormatter.Segments
{
    public class Segment
    {
        /// <summary>
        /// These statics initialize in declaration order; allSymbols and longestSymbol both read
        /// from mannerMap.
        /// </summary>
        private static readonly MannerSegmentMap mannerMap = new MannerSegmentMap();
        private static readonly HashSet<string> allSymbols = new HashSet<string>(mannerMap.AllSegments);
        private static readonly int longestSymbol = allSymbols.Max(x => x.Length);

        public readonly string symbol;
        public readonly Manner Manner;

        /// <summary>
        /// Private so that instances come only from Parse, which passes known symbols to
        /// GetDefaultManner.
        /// </summary>
        private Segment(string symbol)
        {
            this.symbol = symbol;
            Manner = mannerMap.GetDefaultManner(symbol);
        }

        /// <summary>
        /// Splits an IPA string into Segments, taking the longest known symbol first, eg "t͡ʃaːkʰ" into "t͡ʃ", "aː", "kʰ".
        /// </summary>
        public static IEnumerable<Segment> Parse(string ipa)
        {
            var segments = new List<Segment>();
            var start = 0;
            while (start < ipa.Length)
            {
                // Tries the longest possible candidate and shrinks one char at a time, e.g. "kʰ"
                // is matched whole before "k" is tried.
                var length = Math.Min(longestSymbol, ipa.Length - start);
                while (length > 0 && !allSymbols.Contains(ipa.Substring(start, length)))
                {
                    length--;
                }
                if (length == 0)
                {
                    // Reports the whole text element at the failing position, base plus combining
                    // marks, not a single char.
                    throw new SegmentNotRecognisedException(System.Globalization.StringInfo.GetNextTextElement(ipa, start));
                }
                segments.Add(new Segment(ipa.Substring(start, length)));
                start += length;
            }
            return segments;
        }

        public static List<String> combineWithDiacritic(List<String> segments, String diacritic)
        {
            return segments.Select(x => x + diacritic).ToList();
        }

        /// <summary>
        /// Equality and hash both use symbol alone; Manner plays no part.
        /// </summary>
        public override bool Equals(object obj)
        {
            var segment = obj as Segment;
            return segment != null && segment.symbol == symbol;
        }

        public override int GetHashCode()
        {
            return symbol.GetHashCode();
        }

        public override string ToString()
        {
            return symbol;
        }
    }

    /// <summary>
    /// Lets PlaceSegmentMap.allVowels call combineWithDiacritic directly on a List&lt;String&gt;.
    /// </summary>
    public static class SegmentListExtensions
    {
        public static List<String> combineWithDiacritic(this List<String> segments, String diacritic)
        {
            return Segment.combineWithDiacritic(segments, diacritic);
        }
    }
}
