/*
 * Reads the spelling map and word list named by the two arguments and prints one tab-separated
 * line per word. It then prints one line per inventory segment with a bar scaled to the commonest
 * segment, followed by the vowel and consonant lists. Exit code 2 means a wrong argument count, 1
 * means any thrown error (its message goes to standard error), and 0 means success.
 */
using System;
using System.Linq;
using TextFormatter;
using TextFormatter.Segments;

namespace Transcribe
{
    /// <summary>
    /// Transcribes a word list through a spelling map, then prints each word's IPA, frequency and LaTeX,
    /// the inventory of segments with their counts and manners, and its vowels and consonants.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("Usage: dotnet run --project examples/Transcribe -- SPELLING_MAP WORD_LIST");
                return 2;
            }

            try
            {
                var wordList = WordListWithFrequency.ParseFile(args[1], new Parser(args[0]), ',');
                var unicode = Latex.Instance.Conversion.Values.ToList();
                foreach (var word in wordList.Words)
                {
                    var ipa = word.ToString();
                    Console.WriteLine(string.Join("\t", ipa, word.FrequencyPerMillion, Latex.Instance.replaceMultipleUnicodeWithLatex(unicode, ipa)));
                }

                var inventory = Inventory.constructInventory(wordList.Words);
                // DefaultIfEmpty(1) keeps Max from throwing on an empty inventory and supplies a
                // divisor for the bar scaling below.
                var largest = inventory.SegmentsInWords.Values.DefaultIfEmpty(1).Max();
                foreach (var kv in inventory.SegmentsInWords)
                {
                    // Integer division scales each count to a block index from 0 to 8; with
                    // largest 12, a count of 3 gives 24 / 12 = 2, and the largest count gives 8.
                    Console.WriteLine(string.Join("\t", kv.Key, kv.Value, kv.Key.Manner, Sparkline.intToBlock[kv.Value * 8 / largest]));
                }
                Console.WriteLine("Vowels: " + string.Join(" ", inventory.Vowels));
                Console.WriteLine("Consonants: " + string.Join(" ", inventory.Consonants));
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }
    }
}
