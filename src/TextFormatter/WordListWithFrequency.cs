/*
 * Reads a separator-delimited file of orthography and frequency into frequency-tagged words, and
 * renders them back as comma-separated lines of IPA form and frequency.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TextFormatter.Exceptions;

namespace TextFormatter
{
    public class WordListWithFrequency : OrthographicWordList
    {
        public readonly IEnumerable<IPAWordWithFrequency> Words;

        /// <summary>
        /// Uses the parameterless base constructor, so the inherited orthographic list and parser
        /// stay null.
        /// </summary>
        public WordListWithFrequency(IEnumerable<IPAWordWithFrequency> words)
        {
            Words = words;
        }

        public static WordListWithFrequency ParseFile(string filepath, Parser parser, char separator)
        {
            var words = new List<IPAWordWithFrequency>();
            var badLines = new List<string>();

            foreach (string line in System.IO.File.ReadAllLines(filepath))
            {
                try
                {
                    var columns = line.Split(separator);

                    // A line without exactly two columns, blank lines included, throws at once;
                    // only FormatException is caught, so this aborts the whole file.
                    if (columns.Length == 2)
                        // If there only columns is the orthography and frequency
                        words.Add(new IPAWordWithFrequency(columns[0], parser, decimal.Parse(columns[1])));
                    else
                        throw new Exception(@"Word list format not recognised. There were " + columns.Count() + " columns found.");
                }
                catch (FormatException)
                {
                    // Couldn't parse a frequency, so let's throw and exception for all the bad frequencies.
                    badLines.Add(line);
                }
            }


            if (badLines.Any())
            {
                throw new DecimalNotFormattedCorrectlyException(badLines);
            }

            return new WordListWithFrequency(words);
        }

        public IEnumerable<string> ToLines
        {
            get
            {
                return Words.Select(x => x.ToString() + "," + x.FrequencyPerMillion);
            }
        }
    }
}
