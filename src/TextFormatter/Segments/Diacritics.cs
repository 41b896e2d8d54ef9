/*
 * Groups diacritic strings by the class of segment they may attach to, and offers a helper that
 * strips every entry containing a given substring.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TextFormatter.Segments
{
    public class Diacritics
    {
        /// <summary>
        /// Vowels can have co-articulations and epenthesis
        /// </summary>
        public List<string> VowelDiacritics;

        public List<string> FricativeDiacritics;

        public List<string> PlosiveAndAffricateDiacritics;

        public List<string> NasalDiacritics;

        public List<string> PlaceslessDiacritics;

        public Diacritics()
        {
            VowelDiacritics = new List<string>();
            VowelDiacritics.Add("̯");
            VowelDiacritics.Add("̃");
            VowelDiacritics.Add("̥");

            FricativeDiacritics = new List<string>();
            FricativeDiacritics.Add("̩");
            FricativeDiacritics.Add("ʷ");
            FricativeDiacritics.Add("ʲ");
            FricativeDiacritics.Add("ː");

            PlosiveAndAffricateDiacritics = new List<string>();
            PlosiveAndAffricateDiacritics.Add("̩");
            PlosiveAndAffricateDiacritics.Add("ʰ");
            PlosiveAndAffricateDiacritics.Add("ʷ");
            PlosiveAndAffricateDiacritics.Add("ʲ");
            PlosiveAndAffricateDiacritics.Add("ː");

            // Copies the five plosive entries at this point, giving six in all; later changes to
            // the plosive list are not reflected here.
            NasalDiacritics = new List<string>();
            NasalDiacritics.Add("̥");
            NasalDiacritics.AddRange(PlosiveAndAffricateDiacritics);

            // Holds the three vowel entries plus two more, five in all, copied at construction.
            PlaceslessDiacritics = new List<string>();
            PlaceslessDiacritics.AddRange(VowelDiacritics);
            PlaceslessDiacritics.Add("ʰ");
            PlaceslessDiacritics.Add("̩");
        }

        public static void RemoveCombos(List<string> segments, string problemCombo)
        {
            // Snapshots the matches with ToList first, since removing from a List while
            // enumerating it would throw InvalidOperationException; every entry containing the
            // substring anywhere is removed, not only exact matches.
            foreach (var item in segments.Where(x => x.Contains(problemCombo)).ToList())
            {
                segments.Remove(item);
            }
        }
    }
}
