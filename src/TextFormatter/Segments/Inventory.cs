/*
 * Represents a segment inventory as a list, optionally with per-segment occurrence counts gathered
 * from words, and supports comparing two inventories and splitting vowels from consonants.
 * constructInventory builds both the list and the counts from one tally, so each distinct segment
 * appears once. Check throws with a missing and unexpected summary when Matches fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TextFormatter.Segments
{
    public class Inventory : List<Segment>
    {
        public Dictionary<Segment, int> SegmentsInWords;

        public Inventory() { }

        public Inventory(IEnumerable<Segment> segments)
        {
            this.AddRange(segments);
        }

        public static Inventory constructInventory(IEnumerable<IPAWord> words)
        {
            var phonemesInWords = GetSegmentsInWords(words);
            return new Inventory(phonemesInWords.Keys.ToList()) { SegmentsInWords = phonemesInWords };
        }

        /// <summary>
        /// Counts every occurrence across all words, with segment identity decided by Segment's own
        /// equality; e.g. words ab and ba give a:2 and b:2.
        /// </summary>
        public static Dictionary<Segment, int> GetSegmentsInWords(IEnumerable<IPAWord> words)
        {
            var phonemes = new Dictionary<Segment, int>();

            foreach (var word in words)
                foreach (var symbol in word.symbols)
                {
                    if (!phonemes.ContainsKey(symbol))
                        phonemes[symbol] = 0;

                    phonemes[symbol] += 1;
                }
            return phonemes;
        }

        public bool Matches(Inventory other)
        {
            // Equal counts plus containment in both directions are required; two empty inventories
            // match.
            if (this.Count() != other.Count())
                return false;
            foreach (var item in this)
            {
                if (!other.Contains(item))
                    return false;
            }

            foreach (var item in other)
            {
                if (!this.Contains(item))
                    return false;
            }
            return true;
        }

        public IEnumerable<Segment> Vowels
        {
            get
            {
                return this.Where(x => x.Manner.Equals(SonorityHierarchy.Exhaustive.MannerByName[MannerName.vowel]));
            }
        }

        public IEnumerable<Segment> Consonants
        {
            get
            {
                // Except is a set difference, so duplicate consonants collapse to one.
                return this.Except(this.Vowels);
            }
        }

        public void Check(Inventory other)
        {
            if (!Matches(other))
            {
                throw new MismatchedInventoryException(problems(other));
            }
        }

        private string problems(Inventory other)
        {
            // Missing lists segments found only in this inventory, Unexpected those found only in
            // the other.
            return string.Format("Missing: {0}. Unexpected: {1}",
                                    string.Join(",", this.Except(other)),
                                    string.Join(",", other.Except(this)));
        }
    }
}
