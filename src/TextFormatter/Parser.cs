using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TextFormatter.Exceptions;
using TextFormatter.Segments;

namespace TextFormatter
{
    /// <summary>
    /// The goal of this class is to take a single word string inputWord with grammemes and output a range of Segments
    /// It does this by identifying the longest possible combination of multiple letters in the
    /// orthography then splitting on those
    /// </summary>
    public class Parser
    {
        /// <summary>
        /// Maps each spelling to its IPA gloss; an empty gloss makes that spelling produce no
        /// segments.
        /// </summary>
        public readonly Dictionary<string, string> Spelling;
        public readonly IEnumerable<string> MultiLetterSpelling;

        public Parser(Dictionary<string, string> spelling)
        {
            Spelling = spelling;
            // Longest first, so the regex alternation in DivideWord tries the longest spelling
            // before any shorter one at the same position. The query is deferred and re-reads
            // Spelling's keys each time it is enumerated.
            MultiLetterSpelling = Spelling.Keys.Where(x => x.Length > 1).OrderByDescending(x => x.Length);
        }

        /// <summary>
        /// Reads the spelling file with a comma between columns.
        /// </summary>
        public Parser(string spellingFilename) :
            this(getSpelling(spellingFilename))
        {
        }

        public Parser(string spellingFilename, char separator) :
            this(getSpelling(spellingFilename, separator))
        {
        }

        /// <summary>
        /// Parses a word into Segments that can be parsed into SoundPairs.
        /// Grammemes and stress will be passed on as non-SoundPair Segments.
        /// </summary>
        /// <returns>The sequence of IPA symbols (Segments)</returns>
        public IEnumerable<Segment> Parse(string word)
        {
            var symbols = new List<Segment>();
            var missingSegments = new List<string>();
            var badSegments = new List<string>();

            // Missing spellings and unrecognised glosses are collected across the whole word so
            // that one exception can name every one.
            foreach (string orthographicSound in DivideWord(word))
            {
                var phonologicalGloss = tryGetSegmentFromSpelling(missingSegments, orthographicSound);

                try
                {
                    // Null means the spelling was missing and has already been recorded.
                    if (phonologicalGloss != null)
                    {
                        symbols.AddRange(Segment.Parse(phonologicalGloss));
                    }
                }
                catch (SegmentNotRecognisedException ex)
                {
                    // Just keep track of this so we can throw an exception for all of them.
                    badSegments.Add(ex.Message);
                }
            }

            // Missing spellings are reported before unrecognised glosses when both occur.
            if (missingSegments.Count != 0)
            {
                throw new SegmentsNotInSpellingException(missingSegments, word);
            }

            if (badSegments.Count != 0)
            {
                throw new SegmentNotRecognisedException(badSegments);
            }

            return symbols;
        }

        private string tryGetSegmentFromSpelling(List<string> missingSegments, string part)
        {
            try
            {
                return Spelling[part];
            }
            catch (KeyNotFoundException)
            {
                missingSegments.Add(part);
                return null;
            }
        }

        private static Dictionary<string, string> getSpelling(string spellingFilename)
        {
            return getSpelling(spellingFilename, ',');
        }

        private static Dictionary<string, string> getSpelling(string spellingFilename, char separator)
        {
            var fileSpelling = new Dictionary<string, string>();
            var duplicates = new List<string>();

            // Only the first two columns are used and extra columns are ignored. A line without
            // the separator, including an empty line, has one column and fails.
            foreach (string line in System.IO.File.ReadAllLines(spellingFilename))
            {
                var values = line.Split(separator);

                try
                {
                    fileSpelling.Add(values[0], values[1]);
                }
                catch (IndexOutOfRangeException ex)
                {
                    Console.WriteLine("Column(s) missing from Transcription Conversion.");
                    throw ex;
                }
                catch (ArgumentException)
                {
                    // The first entry for a repeated spelling stays, and all repeats are reported
                    // together after the whole file is read.
                    duplicates.Add(values[0]);
                }
            }

            if (duplicates.Any())
            {
                throw new DuplicateSegmentInMapException(duplicates);
            }

            return fileSpelling;
        }

        /// <summary>
        /// Splits orthographical word into defined spellings, eg "thython" into "th", "y", "th", "o", "n".
        /// </summary>
        public IEnumerable<string> DivideWord(string inputWord)
        {
            // Regex split on spellings longer than one letter
            var wordparts = Regex.Split(inputWord, string.Format(@"({0})", string.Join("|", MultiLetterSpelling.Select(Regex.Escape)))).Where(x => x != "");
            // The capture group keeps each matched multi-letter spelling in the split result, and
            // Regex.Escape stops a key like "a." matching "as". Example: with "th", "python"
            // splits into "py", "th", "on", then into p, y, th, o, n.
            return parseLetters(wordparts, MultiLetterSpelling);
        }

        private IEnumerable<string> parseLetters(IEnumerable<string> wordparts, IEnumerable<string> multipleLetterSpellings)
        {
            var letters = new List<string>();

            foreach (var part in wordparts)
            {
                // Only parts that are whole multi-letter spellings stay intact; anything else is
                // split into single chars.
                if (multipleLetterSpellings.Contains(part))
                    letters.Add(part);
                else
                {
                    // Single letters are split
                    letters.AddRange(Regex.Split(part, string.Empty));
                }
            }

            // Splitting on the empty pattern yields empty strings at both ends, and they are
            // dropped here.
            return letters.Where(s => !string.IsNullOrEmpty(s)).ToList();
        }
    }
}
