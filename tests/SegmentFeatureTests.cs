/*
 * Checks the tables that describe segments: the LaTeX conversion table and its reverse lookup, the
 * place and manner maps with their errors for unknown symbols, the sparkline block table and the
 * removal of diacritic combinations. Each test builds or fetches its own table and asserts on it
 * directly.
 */
using System.Collections.Generic;
using System.Linq;
using TextFormatter;
using TextFormatter.Exceptions;
using TextFormatter.Segments;
using Xunit;

namespace TextFormatter.Tests
{
    public class SegmentFeatureTests
    {
        [Fact]
        public void IPAIsWrittenAsLatex()
        {
            var latex = Latex.Instance;
            // Conversion maps LaTeX keys to Unicode values, so its values are the Unicode symbols
            // the replacement looks for.
            var unicode = latex.Conversion.Values.ToList();

            // The tied affricate is replaced as one unit: t͡ʃa becomes the tie macro around t͡ and
            // the ʃ macro, and the trailing a is left as it is.
            Assert.Equal(@"\t{t͡\textipa{S}}a", latex.replaceMultipleUnicodeWithLatex(unicode, "t͡ʃa"));
            Assert.Equal(@"\textipa{S}ip", latex.replaceMultipleUnicodeWithLatex(unicode, "ʃip"));
            Assert.Equal(@"\t{t͡\textipa{S}}in", latex.replaceMultipleUnicodeWithLatex(unicode, "t͡ʃin"));
            Assert.Equal(@"\textsubbridge{t}", latex.replaceMultipleUnicodeWithLatex(unicode, "t̪"));
            // GetByValue is the reverse lookup, from a Unicode symbol back to its LaTeX key.
            Assert.Equal(@"\t{t͡\textipa{\sS}}", latex.Conversion.GetByValue("t͡ʃ̩"));
            Assert.Equal(@"\textrtaill", latex.Conversion.GetByValue("ɭ"));
            Assert.Equal(@"\textturny", latex.Conversion.GetByValue("ʎ"));
            // Only the ending is checked, so the body of this symbol's LaTeX may change without
            // breaking the test.
            Assert.EndsWith(@"\end{IPA}", latex.Conversion.GetByValue("ʟ̟"));
            Assert.Equal("ʃ", latex.Conversion[@"\textipa{S}"]);
            Assert.Equal(@"\textipa{S}", latex.Conversion.GetByValue("ʃ"));
            // A symbol found among no values raises ValueNotFoundInDictionaryException.
            Assert.Throws<ValueNotFoundInDictionaryException>(() => latex.Conversion.GetByValue("ʘ"));
        }

        [Fact]
        public void PlacesAndVowelFeaturesAreKnown()
        {
            var map = new PlaceSegmentMap();

            var places = map.GetDefaultPlace("kʷ");
            // kʷ matches both a velar and a labial place from the default hierarchy, while an
            // alveolar place from the Nasals hierarchy does not match.
            Assert.True(places.containsMatch(new[] { PlaceHierarchy.Default.get(PlaceName.velar) }));
            Assert.True(places.containsMatch(new[] { PlaceHierarchy.Default.get(PlaceName.labial) }));
            Assert.False(places.containsMatch(new[] { PlaceHierarchy.Nasals.get(PlaceName.alveolar) }));
            Assert.Contains("kʷ", map.AllSegments);
            // Vowel tags are four booleans keyed by feature name, and the length mark on aː does
            // not stop the lookup.
            Assert.Equal(new Dictionary<string, bool> { { "round", false }, { "back", true }, { "low", true }, { "high", false } },
                map.getVowelTags("aː"));
            Assert.False(map.getVowelTags("ɯ")["round"]);
            // A symbol the map does not know raises SegmentNotRecognisedException instead of
            // giving a place.
            Assert.Throws<SegmentNotRecognisedException>(() => map.GetDefaultPlace("ʘ"));
        }

        [Fact]
        public void MannersAreKnown()
        {
            var map = new MannerSegmentMap();

            // GetDefaultManner returns the entry of the exhaustive sonority hierarchy, and that
            // entry's ToString gives the enum name.
            Assert.Equal(SonorityHierarchy.Exhaustive.MannerByName[MannerName.affricate], map.GetDefaultManner("t͡ʃ"));
            Assert.Equal("vowel", map.GetDefaultManner("aː").ToString());
            Assert.Contains("kʰ", map.AllSegments);
            Assert.Throws<SegmentNotRecognisedException>(() => map.GetDefaultManner("ʘ"));
        }

        [Fact]
        public void SparklineHasABlockForEachLevel()
        {
            // The keys run from 0 through 8, nine levels, and level 1 is the lowest block
            // character.
            Assert.Equal(Enumerable.Range(0, 9), Sparkline.intToBlock.Keys);
            Assert.Equal("▁", Sparkline.intToBlock[1]);
        }

        [Fact]
        public void DiacriticCombosAreRemoved()
        {
            var segments = new List<string> { "kʷ", "kʷʲ", "kʲ" };

            // RemoveCombos edits the list in place, dropping each segment that holds the whole
            // combination and keeping those with only one of its diacritics.
            Diacritics.RemoveCombos(segments, "ʷʲ");

            Assert.Equal(new[] { "kʷ", "kʲ" }, segments);
            Assert.Contains("ʰ", new Diacritics().PlosiveAndAffricateDiacritics);
            // The manner map's segments leave out that combination too.
            Assert.DoesNotContain("kʷʲ", new MannerSegmentMap().AllSegments);
        }
    }
}
