/*
 * Checks word lists read from files: frequency lists are transcribed through the ship and chin
 * parser, bad frequencies and wrong column counts are refused, plain lists keep their lines, and
 * inventories built from the words count segments and report mismatches.
 */
using System;
using System.Linq;
using TextFormatter;
using TextFormatter.Exceptions;
using TextFormatter.Segments;
using Xunit;
using static TextFormatter.Tests.TranscriptionTests;

namespace TextFormatter.Tests
{
    public class WordListTests
    {
        private static WordListWithFrequency shipChin()
        {
            // Frequencies may be whole or decimal, here 3 and 0.75.
            return WordListWithFrequency.ParseFile(WriteFile("ship,3", "chin,0.75"), ShipChinParser(), ',');
        }

        [Fact]
        public void WordListWithFrequenciesIsTranscribed()
        {
            var list = shipChin();

            // ToLines writes the IPA form in place of the spelling and leaves the frequency text
            // unchanged.
            Assert.Equal(new[] { "ʃip,3", "t͡ʃin,0.75" }, list.ToLines);
            // The output is tab-separated: the IPA form, the frequency, then a third column that
            // is 0 for this word.
            Assert.Equal("ʃip\t3\t0", list.Words.First().ToStringWithFrequencies());
        }

        [Fact]
        public void EveryBadFrequencyIsListed()
        {
            var file = WriteFile("ship,three", "chin,0.75", "pin,x");

            // All bad frequency lines are collected before the throw, and the valid chin line
            // stays out of the message.
            var ex = Assert.Throws<DecimalNotFormattedCorrectlyException>(() => WordListWithFrequency.ParseFile(file, ShipChinParser(), ','));
            Assert.Contains("ship,three", ex.Message);
            Assert.Contains("pin,x", ex.Message);
            Assert.DoesNotContain("chin", ex.Message);
        }

        [Fact]
        public void LineWithoutTwoColumnsIsRefused()
        {
            var file = WriteFile("ship,3,1");

            // A line with three columns is refused with a plain Exception, the exact type
            // Assert.Throws needs.
            var ex = Assert.Throws<Exception>(() => WordListWithFrequency.ParseFile(file, ShipChinParser(), ','));
            Assert.Contains("Word list format not recognised", ex.Message);
        }

        [Fact]
        public void PlainWordListKeepsLinesAndParser()
        {
            var parser = ShipChinParser();

            var list = new OrthographicWordList(WriteFile("ship", "chin"), parser);

            Assert.Equal(new[] { "ship", "chin" }, list.orthographicForms);
            // The list keeps the very parser instance it was given.
            Assert.Same(parser, list.parser);
        }

        [Fact]
        public void InventoryCountsAndSortsSegments()
        {
            var inventory = Inventory.constructInventory(shipChin().Words);

            // i appears once in each of ʃip and t͡ʃin, so its count is 2.
            Assert.Equal(2, inventory.SegmentsInWords[Segment.Parse("i").Single()]);
            Assert.Equal(new[] { "i" }, inventory.Vowels.Select(x => x.symbol));
            // The expected order is the order in which the consonants first appear across ʃip and
            // t͡ʃin.
            Assert.Equal(new[] { "ʃ", "p", "t͡ʃ", "n" }, inventory.Consonants.Select(x => x.symbol));
            // A single word holding the same five segments yields a matching inventory.
            Assert.True(inventory.Matches(Inventory.constructInventory(new[] { new IPAWord("pint͡ʃiʃ") })));
        }

        [Fact]
        public void MismatchedInventoryNamesMissingAndUnexpected()
        {
            var inventory = Inventory.constructInventory(shipChin().Words);
            // This inventory has an a but no n.
            var other = Inventory.constructInventory(new[] { new IPAWord("ʃipa"), new IPAWord("t͡ʃi") });

            // Check throws with a message naming the segments the argument lacks and the ones it
            // adds.
            var ex = Assert.Throws<MismatchedInventoryException>(() => inventory.Check(other));
            Assert.Contains("Missing: n", ex.Message);
            Assert.Contains("Unexpected: a", ex.Message);
        }
    }
}
