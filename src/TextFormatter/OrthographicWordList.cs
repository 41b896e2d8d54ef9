/*
 * Loads a word list with one entry per file line, blank lines included, and keeps the parser
 * alongside it.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace TextFormatter
{
    public class OrthographicWordList
    {
        private List<string> words;
        public Parser parser;

        public List<string> orthographicForms { get { return words; } }

        public OrthographicWordList(string filepath, Parser parser)
        {
            this.words = File.ReadAllLines(filepath).ToList();
            this.parser = parser;
        }

        /// <summary>
        /// Leaves both the list and the parser null.
        /// </summary>
        public OrthographicWordList()
        {
        }
    }
}
