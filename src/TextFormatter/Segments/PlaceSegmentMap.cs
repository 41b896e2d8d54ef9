/*
 * Builds a lookup from every IPA segment string the program knows to its places of articulation,
 * plus round, back, low and high tags for every vowel form. The constructor starts from
 * single-place symbols, adds diacritic variants, double-articulated symbols and their variants,
 * and finally a lengthened "ː" copy of everything. Every addition passes through addToAllPlaces,
 * which collects clashing keys so that all of them are reported in one exception at the end. The
 * place getters rebuild fresh dictionaries on each access, so the constructor can enumerate them
 * while it keeps adding to allPlaces. After construction the maps are only read through
 * GetDefaultPlace, AllSegments and getVowelTags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TextFormatter.Exceptions;


namespace TextFormatter.Segments
{
    public class PlaceSegmentMap
    {
        /// <summary>
        /// Final segment-to-places table; it is the dictionary returned by the first singlePlaces
        /// access, and the constructor grows it in place.
        /// </summary>
        private readonly Dictionary<String, Places> allPlaces;
        /// <summary>
        /// Resolves each PlaceName to the place values stored in Places; it must be set before any
        /// place getter runs.
        /// </summary>
        private readonly PlaceHierarchy placeHierarchy;
        /// <summary>
        /// Vowel tag sets keyed by every form produced by allVowels, filled once at the end of the
        /// constructor.
        /// </summary>
        private readonly Dictionary<String, Dictionary<String, Boolean>> placeTags;


        /// <summary>
        /// Uses PlaceHierarchy.Default to resolve place names.
        /// </summary>
        public PlaceSegmentMap() : this(PlaceHierarchy.Default) {  }

        private readonly List<String> labials = new List<string>() { "p", "b", "ɓ", "ɸ", "β", "p͡ɸ", "b͡β", "ʙ", "m" };
        private readonly List<String> labiodentals = new List<string>() { "f", "v", "p͡f", "b͡v", "ʋ", "ɱ" };
        private readonly List<String> dentals = new List<string>() { "t̪", "d̪", "ɗ", "d̠", "θ", "ð", "t̪͡θ", "t̪͡s̪", "d̪͡z̪", "d̪͡ɮ̪", "d̠͡ɮ̠", "t̪͡ɬ̪", "d͡z", "d͡z͎", "ɬ̪", "ɮ̪", "d̪͡ð", "l̪", "r̪", "ɺ̪", "ɹ̪", "n̪" };
        private readonly List<String> alveolars = new List<string>() { "t", "t̠", "d", "s", "s͎", "z", "z͎", "t͡s", "t͡s͎", "d͡ɮ", "t͡ɬ", "t͡ɬ̲", "ɬ", "ɬ̠", "ɮ", "ɮ̠", "r", "r̠", "ɺ", "ɺ̠", "ɾ̪", "ɾ", "ɾ̠", "ɹ", "ɹ̠", "l", "l̠", "ɫ", "n", "n̠" };
        private readonly List<String> palatoalveolars = new List<string>() { "ʃ", "ʒ", "t͡ʃ", "d͡ʒ" };
        private readonly List<String> retroflexes = new List<string>() { "ʈ", "ɖ", "ʂ", "ʐ", "ʈ͡ʂ", "ɖ͡ʐ", "ɽ", "ɻ", "ɭ", "ɳ" };
        private readonly List<String> palatals = new List<string>() { "j", "c", "ɟ", "c͡ç", "ɟ͡ʝ", "ç", "ʝ", "ʎ", "ɲ" };
        private readonly List<String> velars = new List<string>() { "ɰ", "ɰ̠", "k̟", "k", "k̠", "ɡ", "ɠ", "x̟", "x", "x̠", "ɣ̟", "ɣ", "ɣ̠", "ɡ̟͡ɣ̟", "ɡ͡ɣ", "ɡ̠͡ɣ̠", "k̟͡x̟", "k͡x", "k̠͡x̠", "ʟ", "ʟ̠", "ʟ̟", "ŋ", "ŋ̟", "ŋ̠" };
        private readonly List<String> uvulars = new List<string>() { "q", "ɢ", "ʛ", "ɢ͡ʁ", "χ", "ʁ", "q͡χ", "ʀ", "ɴ" };
        private readonly List<String> pharyngeals = new List<string>() { "ʕ", "ħ" };
        private readonly List<String> glottals = new List<string>() { "ʔ", "h", "ɦ" };
        private readonly List<String> vowels = new List<string>() { "a", "ɐ", "ɑ", "ɒ", "ɔ", "e", "ɛ", "ə", "ɚ", "ɘ", "ɜ", "ɝ", "ɞ", "ɤ", "i", "ɪ", "ɨ", "ɯ", "o", "ɵ", "ø", "ɶ", "œ", "u", "ʉ", "ʊ", "ʌ", "y", "ʏ", "æ" };

        public PlaceSegmentMap(PlaceHierarchy pH)
        {
            placeHierarchy = pH;
            // singlePlaces builds a new dictionary on every access, so the later
            // singlePlaces.Where calls enumerate a separate copy while entries are added here.
            allPlaces = singlePlaces;
            var duplicates = new List<string>();
            // Key.Length counts UTF-16 chars, so "t" takes this path while "t̪" or "t͡ʃ" (base
            // plus combining marks) count as long and get only ʰ, ʷ and ʲ below.
            foreach (var kv in combineWithAllDiacritics(singlePlaces.Where(x => x.Key.Length == 1)))
            {
                addToAllPlaces(kv, duplicates);
            }
            // Bare double-articulated symbols go in before their diacritic forms;
            // combineWithAllDiacritics drops its bare inputs, so they are not added twice.
            foreach (var kv in doublePlaces)
            {
                addToAllPlaces(kv, duplicates);
            }

            foreach (var kv in combineWithAllDiacritics(doublePlaces.Where(x => x.Key.Length == 1)))
            {
                addToAllPlaces(kv, duplicates);
            }

            var longDoublePlaces = doublePlaces.Where(x => x.Key.Length > 1);
            addPalatalAndLabialAndAspiration(duplicates, longDoublePlaces);

            var longsinglePlaces = singlePlaces.Where(x => x.Key.Length > 1);
            addPalatalAndLabialAndAspiration(duplicates, longsinglePlaces);

            // Runs last so that every entry added so far, diacritic forms included, gets a
            // lengthened copy with no extra place; e.g. "pʲ" gives "pʲː" with labial and palatal.
            foreach (var kv in combineWithDiacritic(allPlaces, new KeyValuePair<string, Places>("ː", new Places())))
            {
                addToAllPlaces(kv, duplicates);
            }

            // Clashes are collected across all steps and thrown once, so a single run lists every
            // conflicting symbol.
            if (duplicates.Any())
            {
                throw new DuplicateSegmentInMapException(
                    "The following duplicates are in PlaceSegmentMaps.cs. Each segment should only occur in one list per Map. " +
                    String.Join(",",duplicates));
            }

            // Must follow the table build; getTags throws if any vowel form has a base vowel
            // missing from its lists.
            placeTags = allVowelTags();
        }
        /// <summary>
        /// Tags every string produced by allVowels; Dictionary.Add would throw if that sequence
        /// yielded the same string twice.
        /// </summary>
        private Dictionary<String, Dictionary<String, Boolean>> allVowelTags()
        {
            var dict = new Dictionary<String, Dictionary<String, Boolean>>();
            foreach (var vowel in allVowels)
            {
                dict.Add(vowel, getTags(vowel));
            }
            return dict;
        }

        /// <summary>
        /// Reduces the vowel to its base symbol and looks it up in fixed lists; the result always
        /// holds round, back, low and high, and any base missing from a list raises
        /// SegmentNotRecognisedException naming the full segment.
        /// </summary>
        private Dictionary<String, Boolean> getTags(String segment)
        {
            var segmentString = this.stripDiacritics(segment);
            var inter = new Dictionary<String, Boolean>();
            //rounding
            var rounded = new List<String>();
            rounded.Add("ɒ");
            rounded.Add("ɔ");
            rounded.Add("ɞ");
            rounded.Add("o");
            rounded.Add("ɵ");
            rounded.Add("ø");
            rounded.Add("ɶ");
            rounded.Add("œ");
            rounded.Add("u");
            rounded.Add("ʉ");
            rounded.Add("ʊ");
            rounded.Add("y");
            rounded.Add("ʏ");
            var unrounded = new List<String>() { "a","ɐ","ɑ","e","ɛ","ə","ɚ","ɘ","ɜ","ɝ","ɤ","i","ɪ","ɨ","ɯ","ʌ","æ"};
            if (rounded.Contains(segmentString))
            {
                inter.Add("round", true);
            }
            else if (unrounded.Contains(segmentString))
            {
                inter.Add("round", false);
            }
            else
            {
                throw new SegmentNotRecognisedException(
                    String.Format("The following segment was identified as a vowel, but rounding is unknown: {0}.", segment));
            }

            // "back" is true for central vowels as well, such as ɨ, ə and a; only the front list
            // gives false.
            var back = new List<String>();
            back.Add("ɒ");
            back.Add("ɔ");
            back.Add("ɞ");
            back.Add("ɯ");
            back.Add("o");
            back.Add("ɵ");
            back.Add("u");
            back.Add("ʉ");
            back.Add("ʊ");
            back.Add("ʌ");
            back.Add("ɨ");
            back.Add("ə");
            back.Add("ɚ");
            back.Add("ɘ");
            back.Add("ɜ");
            back.Add("ɝ");
            back.Add("ɤ");
            back.Add("a");
            back.Add("ɐ");
            back.Add("ɑ");

            var front = new List<String>() { "i", "ɪ", "e", "ɛ", "æ", "y", "ʏ", "ø", "ɶ", "œ" };
            if (back.Contains(segmentString))
            {
                inter.Add("back", true);
            }
            else if (front.Contains(segmentString))
            {
                inter.Add("back", false);
            }
            else
            {
                throw new SegmentNotRecognisedException(
                    String.Format("The following segment was identified as a vowel, but backness is unknown: {0}.", segment));
            }

            var low = new List<String>();
            low.Add("a");
            low.Add("ɶ");
            low.Add("ɐ");
            low.Add("ɑ");
            low.Add("ɒ");
            low.Add("æ");

            var high = new List<String>(){"i","ɪ","ɨ","ɯ","u","ʉ","ʊ","y","ʏ"};
            
            var midhigh = new List<String>() { "e","ø","ɘ","ɵ","ɤ","o"};

            var midlow = new List<String>(){"ɛ","œ","ɜ","ɝ","ɞ","ʌ","ɔ"};
            // Low and high are never both true; mid vowels get false for both.
            if (low.Contains(segmentString))
            {
                inter.Add("low",true);
                inter.Add("high",false);
            }
            else if (high.Contains(segmentString))
            {
                inter.Add("low", false);
                inter.Add("high", true);
            }
            else if (midhigh.Contains(segmentString) || midlow.Contains(segmentString) || segmentString == "ə" || segmentString == "ɚ")
            {
                inter.Add("low", false);
                inter.Add("high", false);
            }
            else
            {
                throw new SegmentNotRecognisedException(
                    String.Format("The following segment was identified as a vowel, but height is unknown: {0}.", segment));
            }
                
            return inter;
        }
        /// <summary>
        /// Removes a trailing "ː", then the first char of each vowel diacritic in reverse list
        /// order; allVowels appends diacritics in list order, so the outermost one is peeled first,
        /// e.g. "a" + d1 + d2 + "ː" becomes "a". TrimEnd removes every trailing repeat of each
        /// char.
        /// </summary>
        private String stripDiacritics(String segment)
        {
            var inter = segment.TrimEnd(new char[]{'ː'});
            var res = new Diacritics().VowelDiacritics.Select(x => x.First()).ToList();
            res.Reverse();
            foreach (var x in res)
            {
                inter = inter.TrimEnd(new char[]{x});
            }
            return inter;
        }

        /// <summary>
        /// For multi-char symbols, adds three variants: "ʰ" with the same places, "ʷ" adding
        /// labial, and "ʲ" adding palatal, e.g. "t͡ʃʷ" is palatoalveolar plus labial. longPlaces is
        /// a lazy filter over a fresh dictionary, so it can be enumerated once per variant.
        /// </summary>
        private void addPalatalAndLabialAndAspiration(List<string> duplicates, IEnumerable<KeyValuePair<string, Places>> longPlaces)
        {
            foreach (var kv in longPlaces.Select(x => new KeyValuePair<string, Places>(x.Key + "ʰ", x.Value)))
            {
                addToAllPlaces(kv, duplicates);
            }
            foreach (var kv in combineWithDiacritic(longPlaces, new KeyValuePair<string, Places>("ʷ", new Places( placeHierarchy.get(PlaceName.labial)))))
            {
                addToAllPlaces(kv, duplicates);
            }
            foreach (var kv in combineWithDiacritic(longPlaces, new KeyValuePair<string, Places>("ʲ", new Places( placeHierarchy.get(PlaceName.palatal)))))
            {
                addToAllPlaces(kv, duplicates);
            }

        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on an existing key; that is turned into a
        /// recorded duplicate so construction continues and reports all clashes together.
        /// </summary>
        private void addToAllPlaces(KeyValuePair<string, Places> kv, List<string> duplicates)
        {
            try
            {
                allPlaces.Add(kv.Key, kv.Value);
            }
            catch (ArgumentException)
            {
                duplicates.Add(kv.Key);
            }
        }
        /// <summary>
        /// Placeless diacritics are applied one after another to the growing dictionary, so they
        /// stack: with d1 and d2, "p" yields "pd1", "pd2" and "pd1d2". Both ʲ and ʷ forms are then
        /// built from the same dictionary before either is added, so no form carries both. The bare
        /// inputs are removed last, leaving only diacritic forms.
        /// </summary>
        private Dictionary<string, Places> combineWithAllDiacritics(IEnumerable<KeyValuePair<string, Places>> undiacriticed)
        {
            // Copies the input so the caller's entries are not modified when keys are added or
            // removed here.
            var newDictionary = undiacriticed.ToDictionary(x => x.Key, x => x.Value);

            foreach (var d in new Diacritics().PlaceslessDiacritics)
            {
                combineWithDiacritic(newDictionary, new KeyValuePair<string, Places>(d, new Places())).ToList()
                .ForEach(x => newDictionary.Add(x.Key, x.Value));
            }

            var palatalized = combineWithDiacritic(newDictionary, new KeyValuePair<string, Places>("ʲ", new Places(placeHierarchy.get(PlaceName.palatal))));
            var labialized = combineWithDiacritic(newDictionary, new KeyValuePair<string, Places>("ʷ", new Places(placeHierarchy.get(PlaceName.labial))));
            palatalized.ToList().ForEach(x => newDictionary.Add(x.Key, x.Value));
            labialized.ToList().ForEach(x => newDictionary.Add(x.Key, x.Value));

            foreach (var kv in undiacriticed)
            {
                newDictionary.Remove(kv.Key);
            }
            return newDictionary;
        }

        /// <summary>
        /// Flattens singlePlaceMap into symbol-to-places entries; a symbol listed under two places
        /// is collected and raised in a plain Exception. A new dictionary is built on each access.
        /// </summary>
        private Dictionary<string, Places> singlePlaces
        {
            get
            {
                var dict = new Dictionary<string, Places>();
                var duplicates = new List<string>();
                foreach (var group in singlePlaceMap)
                {
                    foreach (var kv in
                        group.Key.Select(x => new KeyValuePair<string, PlaceName>(x, group.Value)))
                    {
                        try
                        {
                            dict.Add(kv.Key, new Places(placeHierarchy.get(kv.Value)));
                        }
                        catch (ArgumentException)
                        {
                            duplicates.Add(kv.Key);
                        }
                    }
                }
                if (duplicates.Any())
                {
                    throw new Exception(
                        "The following duplicates are in PlaceSegmentMaps.cs. " +
                        String.Join(",", duplicates));
                }
                return dict;
            }
        }


        /// <summary>
        /// Turns a missing key into SegmentNotRecognisedException carrying the segment.
        /// </summary>
        public Places GetDefaultPlace(String segment)
        {
            try
            {
                return allPlaces[segment];
            }
            catch (KeyNotFoundException)
            {
                throw new SegmentNotRecognisedException(segment);
            }
        }

        /// <summary>
        /// Includes every diacritic, double-articulated and lengthened form added by the
        /// constructor.
        /// </summary>
        public IEnumerable<String> AllSegments {
            get { return allPlaces.Keys; }
        }

        /// <summary>
        /// Rethrows a lookup miss with the requested segment appended to the message.
        /// </summary>
        public Dictionary<String,Boolean> getVowelTags(String segmentString)
        {
            try
            {
                return placeTags[segmentString];
            }
            catch (KeyNotFoundException ex)
            {
                throw new KeyNotFoundException(ex.Message + " - " + segmentString);
            }
        }

        /// <summary>
        /// Vowels map to PlaceName.empty, so they carry no consonantal place. The list fields are
        /// reused as keys, so the dictionary is keyed by list reference.
        /// </summary>
        private Dictionary<List<String>, PlaceName> singlePlaceMap
        {
            get
            {
                return new Dictionary<List<String>, PlaceName>()
                {
                {vowels,PlaceName.empty},
                {labials,PlaceName.labial},
                {labiodentals,PlaceName.labiodental},
                {dentals,PlaceName.dental},
                {alveolars,PlaceName.alveolar},
                {palatoalveolars,PlaceName.palatoalveolar},
                {retroflexes,PlaceName.retroflex},
                {palatals,PlaceName.palatal},
                {velars,PlaceName.velar},
                {uvulars,PlaceName.uvular},
                {pharyngeals,PlaceName.pharyngeal},
                {glottals,PlaceName.glottal},
                {new List<String>(){""}, PlaceName.empty}
                };
            }
        }
        /// <summary>
        /// Each entry gets one Places holding both places, e.g. "w" is labial plus velar; rebuilt
        /// from scratch on each access.
        /// </summary>
        private Dictionary<string, Places> doublePlaces
        {
            get
            {
                var inter = new Dictionary<String, IEnumerable<PlaceName>>();
                inter.Add("ɥ", new List<PlaceName>() { PlaceName.labial, PlaceName.palatal });
                inter.Add("ʍ", new List<PlaceName>() { PlaceName.labial, PlaceName.velar });
                inter.Add("w", new List<PlaceName>() { PlaceName.labial, PlaceName.velar });
                inter.Add("ɧ", new List<PlaceName>() { PlaceName.palatoalveolar, PlaceName.velar });
                inter.Add("ɕ", new List<PlaceName>() { PlaceName.alveolar, PlaceName.palatal });
                inter.Add("ʑ", new List<PlaceName>() { PlaceName.alveolar, PlaceName.palatal });
                inter.Add("k͡p", new List<PlaceName>() { PlaceName.labial, PlaceName.velar });
                inter.Add("ɡ͡b", new List<PlaceName>() { PlaceName.labial, PlaceName.velar });
                inter.Add("p͡t", new List<PlaceName>() { PlaceName.labial, PlaceName.alveolar });
                inter.Add("b͡d", new List<PlaceName>() { PlaceName.labial, PlaceName.alveolar });
                inter.Add("t͡ɕ", new List<PlaceName>() { PlaceName.alveolar, PlaceName.palatal });
                inter.Add("d͡ʑ", new List<PlaceName>() { PlaceName.alveolar, PlaceName.palatal });

                var dict = new Dictionary<String, Places>();
                foreach (var kv in inter)
                {
                    dict[kv.Key] = new Places(kv.Value.Select(x => placeHierarchy.get(x)));
                }
                return dict;
            }
        }
        /// <summary>
        /// The input dictionary is copied to a list first, so the caller may add the results back
        /// into that same dictionary afterwards.
        /// </summary>
        private static Dictionary<String,Places> combineWithDiacritic(Dictionary<string, Places> segments, KeyValuePair<String,Places> diacritic)
        {
            return combineWithDiacritic(segments.ToList(), diacritic);
        }
        /// <summary>
        /// Appends the diacritic to each key and adds the diacritic's places to the segment's, e.g.
        /// "k" with ("ʷ", labial) gives "kʷ" as velar plus labial. A repeated result key is
        /// rethrown with the clashing key in the message.
        /// </summary>
        private static Dictionary<String, Places> combineWithDiacritic(IEnumerable<KeyValuePair<string, Places>> segments, KeyValuePair<String, Places> diacritic)
        {
            var inter = new Dictionary<String, Places>();
            foreach (var pair in segments)
            {
                try
                {
                    inter.Add(pair.Key + diacritic.Key, new Places(pair.Value.Concat(diacritic.Value)));
                }
                catch (ArgumentException ex)
                {
                    throw new ArgumentException(string.Format("{0}: key was {1}{2}", ex.Message, pair.Key, diacritic.Key));
                }
                
            }
            return inter;
        }
        /// <summary>
        /// Resolves the single place name through placeHierarchy, then defers to the Places
        /// overload.
        /// </summary>
        private KeyValuePair<String, Places> getDoubleArticulationSegment(String segment, Places segmentPlaces, String diacritic, PlaceName diacriticPlace)
        {
            return getDoubleArticulationSegment(segment, segmentPlaces, diacritic, new Places( placeHierarchy.get(diacriticPlace)));
        }
        private KeyValuePair<String, Places> getDoubleArticulationSegment(String segment, Places segmentPlaces, String diacritic, Places diacriticPlace)
        {
            return new KeyValuePair<String, Places>(segment + diacritic, new Places(segmentPlaces.Concat(diacriticPlace)));
        }

        /// <summary>
        /// Each diacritic is appended to every form built so far, so forms stack and the count
        /// doubles per diacritic; the final "ː" step doubles it again. With the 30 base vowels and
        /// n vowel diacritics this gives 30 × 2^n × 2 strings.
        /// </summary>
        public IEnumerable<String> allVowels
        {
            get
            {
                var v = new List<String>(vowels);
                foreach (var diacritic in  new Diacritics().VowelDiacritics)
                {
                    v.AddRange(v.combineWithDiacritic(diacritic));
                }
                v.AddRange(v.combineWithDiacritic("ː"));
                return v;
            }
        }
    }

}
