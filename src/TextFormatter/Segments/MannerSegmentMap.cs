/*
 * Builds a lookup from segment strings, meaning base symbols plus the forms that diacritics
 * produce, to a manner of articulation, and resolves a segment to its default Manner through
 * SonorityHierarchy. The constructor reads mannerMap once; its getter first grows the base lists
 * in place with addDiacritics, and the constructor then flattens every list into allManners.
 * Duplicate keys are collected and reported together in one exception. Places is a set of Place
 * values with overlap tests, and one of these tests maps both sides to nasal places when either
 * side is nasal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TextFormatter.Exceptions;

namespace TextFormatter.Segments
{
    public class MannerSegmentMap
    {
        /// <summary>
        /// Filled only in the constructor; each key is a distinct segment string mapped to the
        /// manner of the list that first supplied it.
        /// </summary>
        private readonly Dictionary<string, MannerName> allManners;

        /// <summary>
        /// The lists are grown in place by addDiacritics; readonly only fixes the list reference,
        /// not its contents.
        /// </summary>
        private readonly List<string> vowels = new List<string>() { "a", "ɐ", "ɑ", "ɒ", "ɔ", "e", "ɛ", "ə", "ɚ", "ɘ", "ɜ", "ɝ", "ɞ", "ɤ", "i", "ɪ", "ɨ", "ɯ", "o", "ɵ", "ø", "ɶ", "œ", "u", "ʉ", "ʊ", "ʌ", "y", "ʏ", "æ"};
        private readonly List<string> glides = new List<string>() {"j", "ɰ", "ɰ̠", "ɥ", "w"};
        private readonly List<string> liquids = new List<string>() {"r̪", "r", "r̠", "ʀ", "ɾ̪", "ɾ", "ɾ̠", "ɽ", "ɺ̪", "ɺ", "ɺ̠", "ʋ", "ɹ̪", "ɹ", "ɹ̠", "ɻ", "l̪", "l", "l̠", "ɭ", "ʎ", "ʟ̟", "ʟ", "ʟ̠", "ɫ", "ʙ"};
        private readonly List<string> nasals = new List<string>() {"m", "ɱ", "n̪", "n", "n̠", "ɳ", "ɲ", "ŋ", "ŋ̟", "ŋ̠", "ɴ"};
        private readonly List<string> fricatives = new List<string>() {"ɸ", "f", "θ", "s", "s͎", "ʃ", "ʂ", "ɕ", "ç", "x̟", "x", "x̠", "χ", "ħ", "h", "β", "v", "ð", "z", "z͎", "ʒ", "ʐ", "ʑ", "ʝ", "ɣ̟", "ɣ", "ɣ̠", "ʁ", "ʕ", "ɦ", "ɬ̪", "ɬ", "ɬ̠", "ɮ̪", "ɮ", "ɮ̠", "ʍ", "ɧ"};
        private List<string> affricates = new List<string>() {"p͡ɸ", "p͡f", "t̪͡θ", "t͡s", "t͡s͎", "t͡ʃ", "ʈ͡ʂ", "t͡ɕ", "c͡ç", "k̟͡x̟", "k͡x", "k̠͡x̠", "q͡χ", "b͡β", "b͡v", "d̪͡ð", "d͡z", "d͡z͎", "d͡ʒ", "ɖ͡ʐ", "d͡ʑ", "ɟ͡ʝ", "ɡ̟͡ɣ̟", "ɡ͡ɣ", "ɡ̠͡ɣ̠", "ɢ͡ʁ", "t̪͡ɬ̪", "t͡ɬ", "t͡ɬ̲", "d̪͡ɮ̪", "d͡ɮ", "d̠͡ɮ̠", "t̪͡s̪", "d̪͡z̪"};
        private List<string> plosives = new List<string>() {"p", "t̪", "t", "t̠", "ʈ", "c", "k̟", "k", "k̠", "q", "ʔ", "b", "ɓ", "d̪", "d", "d̠", "ɖ", "ɗ", "ɟ", "ɡ", "ɠ", "ɢ", "ʛ", "k͡p", "ɡ͡b", "p͡t", "b͡d"};

        public MannerSegmentMap()
        {
            allManners = new Dictionary<string, MannerName>();
            var duplicates = new List<string>();

            // Each read of mannerMap runs addDiacritics again on the same lists, so it is read
            // only here, once.
            foreach (var group in mannerMap)
            {
                foreach (var kvp in group.Key.Select(x => new KeyValuePair<string, MannerName>(x, group.Value)))
                {
                    // Dictionary.Add throws ArgumentException on an existing key; catching it
                    // keeps the first mapping and goes on, so every duplicate is listed rather
                    // than only the first.
                    try
                    {
                        allManners.Add(kvp.Key, kvp.Value);
                    }
                    catch (ArgumentException)
                    {
                        duplicates.Add(kvp.Key);
                    }
                }
            }
            if (duplicates.Any())
            {
                throw new TextFormatter.Exceptions.DuplicateSegmentInMapException("The following duplicates are in MannerSegmentMap.cs. Whoever broke it should fix the code. " + string.Join(",", duplicates));
            }
        }

        public Manner GetDefaultManner(string s)
        {
            try
            {
                // Two lookups: allManners gives a MannerName, then MannerByName gives the Manner;
                // a KeyNotFoundException from either becomes SegmentNotRecognisedException.
                return SonorityHierarchy.Exhaustive.MannerByName[allManners[s]];
            }
            catch (KeyNotFoundException)
            {
                throw new SegmentNotRecognisedException(s);
            }
        }
        /// <summary>
        /// Includes base symbols, their diacritic forms and the empty string.
        /// </summary>
        public IEnumerable<string> AllSegments
        {
            get
            {
                return allManners.Keys;
            }
        }

        private Dictionary<List<string>, MannerName> mannerMap
        {
            get
            {
                addDiacritics();
                // The dictionary holds the same list objects that addDiacritics just grew, and a
                // one-item list with the empty string maps to MannerName.empty.
                return new Dictionary<List<string>, MannerName>() 
                { 
                    {this.vowels, MannerName.vowel},
                    {this.glides, MannerName.glide},
                    {this.liquids, MannerName.liquid}, 
                    {this.nasals, MannerName.nasal}, 
                    {this.fricatives, MannerName.fricative}, 
                    {this.affricates, MannerName.affricate}, 
                    {this.plosives, MannerName.plosive}, 
                    {new List<string>(){""}, MannerName.empty} 
                };
            }
        }

        #region copypaste
        private void addDiacritics()
        {
            var d = new Diacritics();

            // Each call is passed the list as already grown by earlier diacritics, including those
            // forms.
            foreach (var diacritic in d.VowelDiacritics)
            {
                vowels.AddRange(Segment.combineWithDiacritic(vowels, diacritic));
            }
            //length diacritic
            vowels.AddRange(Segment.combineWithDiacritic(vowels, "ː"));
            glides.AddRange(Segment.combineWithDiacritic(glides, "̃"));
            // Each liquid mark is applied to the list as grown by the previous mark.
            liquids.AddRange(Segment.combineWithDiacritic(liquids, "̥"));
            liquids.AddRange(Segment.combineWithDiacritic(liquids, "ʲ"));
            liquids.AddRange(Segment.combineWithDiacritic(liquids, "̩"));

            foreach (var diacritic in d.FricativeDiacritics.ToList())
            {
                fricatives.AddRange(Segment.combineWithDiacritic(fricatives, diacritic));
            }
            // Runs after all fricative diacritics are added, so it prunes the combined forms too.
            Diacritics.RemoveCombos(fricatives, "ʷʲ");

            foreach (var diacritic in d.PlosiveAndAffricateDiacritics.ToList())
            {
                plosives.AddRange(Segment.combineWithDiacritic(plosives, diacritic));
            }
            Diacritics.RemoveCombos(plosives, "ʷʲ");

            // Affricates take the same diacritic set as plosives, then get the same pruning.
            foreach (var diacritic in d.PlosiveAndAffricateDiacritics.ToList())
            {
                affricates.AddRange(Segment.combineWithDiacritic(affricates, diacritic));
            }
            Diacritics.RemoveCombos(affricates, "ʷʲ");

            foreach (var diacritic in d.NasalDiacritics.ToList())
            {
                nasals.AddRange(Segment.combineWithDiacritic(nasals, diacritic));
            }
            Diacritics.RemoveCombos(nasals, "ʷʲ");
        }
        #endregion
    }

    public class Places : HashSet<Place>
    {
        /// <summary>
        /// Yields an empty set.
        /// </summary>
        internal Places() { }

        public Places(Place place)
            : base(new List<Place>() { place })
        { }

        public Places(IEnumerable<Place> places)
            : base(places)
        { }

        /// <summary>
        /// True when at least one Place is in both; an empty set on either side gives false.
        /// </summary>
        public bool containsMatch(IEnumerable<Place> other)
        {
            if (this.Intersect(other).Any())
            {
                return true;
            }
            return false;
        }

        private Places toNasal()
        {
            // Places are replaced by the nasal place for their Backness, so places sharing a
            // Backness collapse to one entry in the new set.
            var nasalPlaces = this.Select(x => PlaceHierarchy.Nasals.Places[x.Backness]);
            return new Places(nasalPlaces);
        }
        
        internal bool containsMatch(Places other, bool thisIsNasal, bool otherIsNasal)
        {
            // When either side is nasal, both sides are mapped, so two places with equal Backness
            // match even if they differ otherwise.
            if (thisIsNasal || otherIsNasal)
            {
                return toNasal().containsMatch(other.toNasal());
            }
            else
            {
                return containsMatch(other);
            }
        }

        public override string ToString()
        {
            // Order follows the set's enumeration order.
            return string.Join(", ", this.ToList());
        }
    }
}
