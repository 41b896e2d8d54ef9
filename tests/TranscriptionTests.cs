/*
 * Checks how a Parser turns spelled words into IPA segments and how IPAWord splits IPA text, along
 * with the exceptions for a bad map, unmapped letters and unknown symbols. The file helpers here
 * are shared with WordListTests through a static import.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TextFormatter;
using TextFormatter.Exceptions;
using TextFormatter.Segments;
using Xunit;

namespace TextFormatter.Tests
{
    public class TranscriptionTests
    {
        /// <summary>
        /// Writes the lines to a new temporary file and returns its path, so that a map or word
        /// list is read from disk as it would be in use.
        /// </summary>
        internal static string WriteFile(params string[] lines)
        {
            var path = Path.GetTempFileName();
            File.WriteAllLines(path, lines);
            return path;
        }

        internal static Parser ShipChinParser()
        {
            // Each map line is a spelling, a comma, then its IPA; this map covers ship, chin and
            // pin.
            return new Parser(WriteFile("sh,ʃ", "ch,t͡ʃ", "i,i", "p,p", "n,n"));
        }

        [Fact]
        public void SpelledWordsBecomeSegmentsLongestSpellingFirst()
        {
            var parser = new Parser(WriteFile("th,θ", "y,j", "p,p", "o,o", "n,n"));

            // Division tries the longest spelling first, so th stays one unit; the spelling y is
            // kept here, and only the IPAWord below turns it into j.
            Assert.Equal(new[] { "p", "y", "th", "o", "n" }, parser.DivideWord("python"));
            // The key a. never matches ash, so a falls back to the one-letter spelling.
            Assert.Equal(new[] { "a", "sh" }, new Parser(new Dictionary<string, string> { { "a.", "aː" }, { "sh", "ʃ" }, { "a", "a" } }).DivideWord("ash"));
            Assert.Equal("pjθon", new IPAWord("python", parser).ToString());
            // The second argument sets the column separator of the map file.
            Assert.Equal("pjθon", new IPAWord("python", new Parser(WriteFile("th;θ", "y;j", "p;p", "o;o", "n;n"), ';')).ToString());
        }

        [Fact]
        public void SilentLetterGivesNoSegment()
        {
            var parser = new Parser(new Dictionary<string, string> { { "o", "o" }, { "h", "" } });

            // An empty IPA value makes h silent, so it adds no segment.
            Assert.Equal("o", new IPAWord("oh", parser).ToString());
        }

        [Fact]
        public void LettersMissingFromTheMapAreAllNamed()
        {
            var parser = new Parser(new Dictionary<string, string> { { "a", "a" } });

            // Every unmapped letter goes into the one exception, not only the first.
            var ex = Assert.Throws<SegmentsNotInSpellingException>(() => parser.Parse("xaq"));
            Assert.Contains("x", ex.Message);
            Assert.Contains("q", ex.Message);
        }

        [Fact]
        public void SpellingTwiceInTheMapIsRefused()
        {
            // A spelling listed twice is refused when the map is built, even though its two values
            // differ.
            var ex = Assert.Throws<DuplicateSegmentInMapException>(() => new Parser(WriteFile("zz,z", "b,b", "zz,s")));
            Assert.Contains("zz", ex.Message);
        }

        [Fact]
        public void UnknownIPAValuesAreEachNamed()
        {
            var parser = new Parser(new Dictionary<string, string> { { "a", "a" }, { "b", "ʘ" }, { "c", "ǀ" } });

            // Each unknown IPA value is named in a single exception.
            var ex = Assert.Throws<SegmentNotRecognisedException>(() => parser.Parse("abc"));
            Assert.Contains("ʘ", ex.Message);
            Assert.Contains("ǀ", ex.Message);
        }

        [Fact]
        public void IPAStringSplitsIntoSegments()
        {
            var word = new IPAWord("t͡ʃaːkʰ");

            Assert.Equal(new[] { "t͡ʃ", "aː", "kʰ" }, word.symbols.Select(x => x.symbol));
            Assert.Equal("t͡ʃaːkʰ", word.ToString());
            // For one unknown symbol the message is just that symbol, since the single form passes
            // its text through.
            Assert.Equal("ʘ", Assert.Throws<SegmentNotRecognisedException>(() => new IPAWord("aʘ")).Message);
        }
    }
}
