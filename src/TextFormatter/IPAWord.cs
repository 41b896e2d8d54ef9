/*
 * Holds a word as a sequence of segments, built either from an IPA string or by running
 * orthography through a parser, and prints it back as the joined symbols.
 */
using System.Collections.Generic;
using System.Linq;
using TextFormatter.Exceptions;
using TextFormatter.Segments;

namespace TextFormatter
{
    public class IPAWord
    {
        public IEnumerable<Segment> symbols;

        public IPAWord(string IPA)
        {
            symbols = Segment.Parse(IPA);
        }

        public IPAWord(string orthography, Parser parser)
        {
            symbols = parser.Parse(orthography);
        }

        public override string ToString()
        {
            return string.Join("", symbols.Select(x => x.symbol));
        }
    }
}
