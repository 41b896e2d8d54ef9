/*
 * Builds a single shared table that pairs LaTeX markup for IPA symbols with the Unicode string it
 * prints, and uses that table to turn Unicode segments back into LaTeX. The private constructor
 * fills the vowels and consonants dictionaries from base lists. Chained passes then copy every
 * existing entry with one more diacritic. Finally both tables are merged into Conversion, which
 * fails on keys the two tables share. replaceMultipleUnicodeWithLatex cuts a Unicode string into
 * pieces found in a caller-supplied list and converts each piece through Conversion.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TextFormatter.Segments
{
    public class Latex
    {
        /// <summary>
        /// Maps LaTeX markup (key) to the Unicode string it stands for (value); filled by
        /// buildConversion during construction.
        /// </summary>
        public readonly DictionaryWithDefaultValueToKey<string,string> Conversion;
        private readonly Dictionary<string,string> vowels;
        private readonly Dictionary<string, string> consonants;
        /// <summary>
        /// Prefix marking voicelessness that addVoiceless and addVoicelessConsonants put before a
        /// key, so key "a" becomes "\r*a". As a field initializer it is set before the constructor
        /// body runs the passes that read it.
        /// </summary>
        private readonly string voiceless = @"\r*";
        /// <summary>
        /// With the constructor private, outside code reaches a Latex only through this field, and
        /// the whole table is built when it is initialized.
        /// </summary>
        public static Latex Instance = new Latex();

        private Latex()
        {
            // Both dictionaries must exist before buildConversion, because it fills them through
            // initializeVowels and initializeConsonants.
            vowels = new Dictionary<string, string>();
            consonants = new Dictionary<string, string>();
            Conversion = buildConversion();
        }

        /// <summary>
        /// Cuts the Unicode string into pieces that each appear in unicode, then converts each
        /// piece with replaceUnicodeWithLatex. The list only decides where to cut; the LaTeX itself
        /// comes from Conversion. For example, with unicode holding "k" and "a", "ka" is not in the
        /// list, so the first loop tries i = 1, finds both halves, and returns the LaTeX for "k"
        /// followed by the LaTeX for "a".
        /// </summary>
        public string replaceMultipleUnicodeWithLatex(List<string> unicode, string line)
        {
            if (unicode.Contains(line)) return replaceUnicodeWithLatex(line);
            // First pass wants a single cut with both halves known, trying the shortest left half
            // first.
            for (var i = 1; i < line.Length; i++)
            {
                var firsthalf = line.Substring(0, i);
                var secondhalf = line.Substring(i, line.Length - i);
                if (unicode.Contains(firsthalf) & unicode.Contains(secondhalf))
                {
                    return replaceUnicodeWithLatex(firsthalf) + replaceUnicodeWithLatex(secondhalf);
                }
            }

            // Fallback pass: when only one side of a cut is known, that side is converted and the
            // other side is resolved recursively, with the left side tested before the right. A
            // recursive call that fails puts "Error" inside the returned string instead of failing
            // the whole call.
            for (var i = 1; i < line.Length; i++)
            {
                var firsthalf = line.Substring(0, i);
                var secondhalf = line.Substring(i, line.Length - i);
                // A combining mark belongs to the symbol before it, so never split there.
                if (CharUnicodeInfo.GetUnicodeCategory(line[i]) == UnicodeCategory.NonSpacingMark) continue;
                if (unicode.Contains(firsthalf))
                {
                    return replaceUnicodeWithLatex(firsthalf) + replaceMultipleUnicodeWithLatex(unicode, secondhalf);
                }
                if (!unicode.Contains(secondhalf)) continue;

                return replaceMultipleUnicodeWithLatex(unicode, firsthalf) + replaceUnicodeWithLatex(secondhalf);
            }

            // Reached when no cut works, for example with a single character not in unicode, since
            // both loops start at i = 1 and need at least two characters.
            return "Error";
        }

        /// <summary>
        /// Returns what Conversion.GetByValue gives for this Unicode string, because replacing the
        /// whole string leaves only the replacement. An empty line makes string.Replace throw
        /// ArgumentException, since its old value may not be empty.
        /// </summary>
        private string replaceUnicodeWithLatex(string line)
        {
            return line.Replace(line, Conversion.GetByValue(line));
        }

        /// <summary>
        /// Looks the LaTeX key up with Conversion's indexer and, by the same whole-string Replace,
        /// returns the value found.
        /// </summary>
        private string replaceLatexWithUnicode(string line)
        {
            return line.Replace(line, Conversion[line]);
        }

        private DictionaryWithDefaultValueToKey<string, string> buildConversion()
        {
            var map = new DictionaryWithDefaultValueToKey<string, string>();
            var duplicates = new List<string>();

            // Each call runs its own derivation passes, so both tables are complete before they
            // are merged.
            initializeVowels();
            initializeConsonants();

            // Merges vowels, then consonants. A collision inside one table already throws from
            // Dictionary.Add during initialization, so only a key present in both tables can reach
            // this catch. Every such key is gathered so the exception names them all at once.
            foreach (var pair in vowels.Concat(consonants))
            {
                try
                {
                    map.Add(pair.Key, pair.Value);
                }
                catch (ArgumentException)
                {
                    duplicates.Add(pair.Key);
                }
            }

            if (duplicates.Any())
            {
                throw new Exception("The following duplicates appeared in the string-to-Latex map: { " + 
                                    string.Join(",", duplicates) +
                                    " }");
            }

            // Finds Unicode values reached from more than one LaTeX key; this is only printed, not
            // fatal. "ʎ" comes from both \textturny and the \begin{IPA} form, and because the
            // passes copy both entries, each derived value such as "ʎʰ" is reported too.
            var different = map.Values.GroupBy(v => v).Where(g => g.Count() > 1).Select(g => g.Key).ToList();
            if (different.Any())
            {
                Console.WriteLine("There were two different Latex maps for the same unicode: " + string.Join(",", different));
            }
            return map;
        }

        /// <summary>
        /// Adds the base consonants, then runs seven derivation passes in a fixed order.
        /// </summary>
        private void initializeConsonants()
        {
            consonants.Add(@"\textipa{F}", "ɸ");
            consonants.Add(@"p", "p");
            consonants.Add(@"\textsubbridge{t}", "t̪");
            consonants.Add(@"t", "t");
            consonants.Add(@"\textsubbar{t}", "t̠");
            consonants.Add(@"\textrtailt", "ʈ");
            consonants.Add(@"c", "c");
            consonants.Add(@"\begin{IPA}\|+k̟\end{IPA}", "k̟");
            consonants.Add(@"k", "k");
            consonants.Add(@"\textsubbar{k}", "k̠");
            consonants.Add(@"q", "q");
            consonants.Add(@"\textglotstop", "ʔ");

            consonants.Add(@"b", "b");
            consonants.Add(@"\texthtb", "ɓ");
            consonants.Add(@"\textsubbridge{d}", "d̪");
            consonants.Add(@"d", "d");
            consonants.Add(@"\textsubbar{d}", "d̠");
            consonants.Add(@"\textrtaild", "ɖ");
            consonants.Add(@"\texthtd", "ɗ");
            consonants.Add(@"\textbardotlessj", "ɟ");
            consonants.Add(@"\begin{IPA}\|+g̟\end{IPA}", "g̟");
            consonants.Add(@"ɡ", "ɡ");
            consonants.Add(@"\textsubbar{g}", "g̠");
            consonants.Add(@"\texthtg", "ɠ");
            consonants.Add(@"\textscg", "ɢ");
            consonants.Add(@"\texthtscg", "ʛ");

            consonants.Add(@"\t{p͡\textipa{F}}", "p͡ɸ");
            consonants.Add(@"\t{pf}", "p͡f");
            consonants.Add(@"\t{\textsubbridge{t}͡ \textipa{T}}", "t̪͡θ");
            consonants.Add(@"\t{ts}", "t͡s");
            consonants.Add(@"\t{t͡\begin{IPA}\whistle{s}\end{IPA}}", "t͡s͎");
            consonants.Add(@"\t{t͡\textipa{S}}", "t͡ʃ");
            consonants.Add(@"\t{\textrtailt \textrtails}", "ʈ͡ʂ");
            consonants.Add(@"\t{t͡\textctc}", "t͡ɕ");
            consonants.Add(@"\t{c\c{c}}", "c͡ç");
            consonants.Add(@"\t{\begin{IPA}\|+k̟\|+x̟\end{IPA}}", "k̟͡x̟");
            consonants.Add(@"\t{kx}", "k͡x");
            consonants.Add(@"\t{\textsubbar{k}\textsubbar{x}}", "k̠͡x̠");
            consonants.Add(@"\t{q͡\textchi}", "q͡χ");
            consonants.Add(@"\t{b͡\textipa{B}}", "b͡β");
            consonants.Add(@"\t{b͡v}", "b͡v");
            consonants.Add(@"\t{\textsubbridge{d}͡ð}", "d̪͡ð");
            consonants.Add(@"\t{dz}", "d͡z");
            consonants.Add(@"\t{d͡\begin{IPA}\whistle{z}\end{IPA}}", "d͡z͎");
            consonants.Add(@"\t{d͡\textyogh}", "d͡ʒ");
            consonants.Add(@"\t{ɖ͡\textrtailz}", "ɖ͡ʐ");
            consonants.Add(@"\t{d͡\textctz}", "d͡ʑ");
            consonants.Add(@"\t{ɟ͡\textctj}", "ɟ͡ʝ");
            consonants.Add(@"\begin{IPA} \t{\|+g \|+G} \end{IPA} ", "ɡ̟͡ɣ̟");
            consonants.Add(@"\t{ɡ͡\textipa{G}}", "ɡ͡ɣ");
            consonants.Add(@"\t{\textsubbar{ɡ} \textsubbar{\textipa{G}}}", "ɡ̠͡ɣ̠");
            consonants.Add(@"\t{\textscg \textipa{K}}", "ɢ͡ʁ");
            consonants.Add(@"\t{\textsubbridge{t}͡\textsubbridge{\textbeltl}}", "t̪͡ɬ̪");
            consonants.Add(@"\t{t͡\textbeltl}", "t͡ɬ");
            consonants.Add(@"\t{t͡\textsubbar{\textbeltl}}", "t͡ɬ̲");
            consonants.Add(@"\t{\textsubbridge{d}͡\textsubbridge{\textlyoghlig}}", "d̪͡ɮ̪");
            consonants.Add(@"\t{d͡\textlyoghlig}", "d͡ɮ");
            consonants.Add(@"\t{\textsubbar{d}͡\textsubbar{\textlyoghlig}}", "d̠͡ɮ̠");

            consonants.Add(@"f", "f");
            consonants.Add(@"\textipa{T}", "θ");
            consonants.Add(@"s", "s");
            consonants.Add(@"\begin{IPA}\whistle{s}\end{IPA}", "s͎");
            consonants.Add(@"\textipa{S}", "ʃ");
            consonants.Add(@"\textrtails", "ʂ");
            consonants.Add(@"\textctc", "ɕ");
            consonants.Add(@"\c{c}", "ç");
            consonants.Add(@"\begin{IPA}\|+x̟\end{IPA}", "x̟");
            consonants.Add(@"x", "x");
            consonants.Add(@"\textsubbar{x}", "x̠");
            consonants.Add(@"\textchi", "χ");
            consonants.Add(@"\textcrh", "ħ");
            consonants.Add(@"h", "h");

            consonants.Add(@"\textipa{B}", "β");
            consonants.Add(@"v", "v");
            consonants.Add(@"\textipa{D}", "ð");
            consonants.Add(@"z", "z");
            consonants.Add(@"\begin{IPA}\whistle{z}\end{IPA}", "z͎");
            consonants.Add(@"\textyogh", "ʒ");
            consonants.Add(@"\textrtailz", "ʐ");
            consonants.Add(@"\textctz", "ʑ");
            consonants.Add(@"\textctj", "ʝ");
            consonants.Add(@"\begin{IPA}\|+G̟\end{IPA}", "ɣ̟");
            consonants.Add(@"\textipa{G}", "ɣ");
            consonants.Add(@"\textsubbar{\textipa{G}}", "ɣ̠");
            consonants.Add(@"\textipa{K}", "ʁ");
            consonants.Add(@"\textrevglotstop", "ʕ");
            consonants.Add(@"\texthth", "ɦ");
            consonants.Add(@"\textsubbridge{\textbeltl}", "ɬ̪");
            consonants.Add(@"\textbeltl", "ɬ");
            consonants.Add(@"\textsubbar{\textbeltl}", "ɬ̠");
            consonants.Add(@"\textsubbridge{\textlyoghlig}", "ɮ̪");
            consonants.Add(@"\textlyoghlig", "ɮ");
            consonants.Add(@"\textsubbar{\textlyoghlig}", "ɮ̠");

            consonants.Add(@"m", "m");
            consonants.Add(@"\textsyllabic{m}", "m̩");
            consonants.Add(@"\textltailm", "ɱ");
            consonants.Add(@"\textsubbridge{n}", "n̪");
            consonants.Add(@"n", "n");
            consonants.Add(@"\textipa{\=*n}", "n̠");
            consonants.Add(@"\textsyllabic{n}", "n̩");
            consonants.Add(@"\:n", "ɳ");
            consonants.Add(@"\textltailn", "ɲ");
            consonants.Add(@"\begin{IPA}\|+N̟\end{IPA}", "ŋ̟");
            consonants.Add(@"\textipa{N}", "ŋ");
            consonants.Add(@"\textipa{\=*N}", "ŋ̠");
            consonants.Add(@"\textscn", "ɴ");
            consonants.Add(@"\textscb", "ʙ");
            consonants.Add(@"\textsubbridge{r}", "r̪");
            consonants.Add(@"r", "r");
            consonants.Add(@"\textsubbar{r}", "r̠");
            consonants.Add(@"\textscr", "ʀ");
            consonants.Add(@"\textsubbridge{\textfishhookr}", "ɾ̪");
            consonants.Add(@"\textfishhookr", "ɾ");
            consonants.Add(@"\textsubbar{\textfishhookr}", "ɾ̠");
            consonants.Add(@"\textrtailr", "ɽ");
            consonants.Add(@"\textsubbridge{\textturnlonglegr}", "ɺ̪");
            consonants.Add(@"\textturnlonglegr", "ɺ");
            consonants.Add(@"\textsubbar{\textturnlonglegr}", "ɺ̠");
            consonants.Add(@"\textscriptv", "ʋ");
            consonants.Add(@"\textsubbridge{\textturnr}", "ɹ̪");
            consonants.Add(@"\textturnr", "ɹ");
            consonants.Add(@"\textsubbar{\textturnr}", "ɹ̠");
            consonants.Add(@"\textturnrrtail", "ɻ");
            consonants.Add(@"j", "j");
            consonants.Add(@"\textturnmrleg", "ɰ");
            consonants.Add(@"\textsubbar{\textturnmrleg}", "ɰ̠");
            consonants.Add(@"\textsubbridge{l}", "l̪");
            consonants.Add(@"l", "l");
            consonants.Add(@"\textsyllabic{l}", "l̩");
            consonants.Add(@"\textsubbar{l}", "l̠");
            consonants.Add(@"\textrtaill", "ɭ");
            consonants.Add(@"\textturny", "ʎ");
            consonants.Add(@"\begin{IPA} +\;G \end{IPA}", "ʎ");
            consonants.Add(@"\begin{IPA}\|+\;L\end{IPA}", "ʟ̟");
            consonants.Add(@"\textscl", "ʟ");
            consonants.Add(@"\textsubbar{\textscl}", "ʟ̠");
            consonants.Add(@"\textltilde", "ɫ");
            consonants.Add(@"\textsyllabic{\textltilde}", "ɫ̩");
            consonants.Add(@"\texththeng", "ɧ");
            consonants.Add(@"\t{\textsubbridge{t}\textsubbridge{s}}", "t̪͡s̪");
            consonants.Add(@"\t{\textsubbridge{d}\textsubbridge{z}}", "d̪͡z̪");
            consonants.Add(@"\textturnh", "ɥ");
            consonants.Add(@"\textturnw", "ʍ");
            consonants.Add(@"w", "w");
            consonants.Add(@"\t{k͡p}", "k͡p");
            consonants.Add(@"\t{g͡b}", "ɡ͡b");
            consonants.Add(@"\t{p͡t}", "p͡t");
            consonants.Add(@"\t{b͡d}", "b͡d");
            // The empty key passes through every derivation, so it yields entries for bare
            // diacritics. The voiceless pass turns it into "\r*", and the aspirated pass into
            // "\textsuperscript{h}" with value "ʰ".
            consonants.Add("", "");

            // This order fixes how diacritics nest in keys and the order in which marks are
            // appended to values. Each pass adds one copy of every entry present at that moment,
            // so the table doubles seven times. For p, the voiceless pass gives "\r*p", and the
            // nasal pass then wraps it into "\textipa{\~\r*p}", with the voiceless mark and then
            // the tilde appended to "p".
            addVoicelessConsonants();
            addNasalConsonants();
            addSyllabicConsonants();
            addAspiratedConsonants();
            addLabializedConsonants();
            addPalatalizedConsonants();
            addLongConsonants();
        }

        private void addAspiratedConsonants()
        {
            // ToList takes a snapshot, so the loop visits only entries present before this pass,
            // and adding to consonants inside the loop does not disturb enumeration of the
            // dictionary.
            foreach (var pair in consonants.ToList())
            {
                consonants.Add(pair.Key + @"\textsuperscript{h}", pair.Value + "ʰ");
            }
        }

        private void addSyllabicConsonants()
        {
            foreach (var pair in consonants.ToList())
            {
                // Keys without "textipa{" are wrapped in \textipa{\s{...}}. Keys that already
                // contain it get "\s" inserted right after the first "textipa{" instead of a
                // nested second \textipa. For example, "\textipa{T}" has "textipa{" at index 1, so
                // "\s" goes in at 1 + 8 = 9, giving "\textipa{\sT}".
                if (!pair.Key.Contains(@"textipa{")) consonants.Add(@"\textipa{\s{" + pair.Key + @"}}", pair.Value + "̩");
                else consonants.Add(pair.Key.Insert(pair.Key.IndexOf("textipa{") + "textipa{".Length, @"\s"), pair.Value + "̩");
            }
        }

        private void addLabializedConsonants()
        {
            foreach (var pair in consonants.ToList())
            {
                consonants.Add(pair.Key + @"\super w", pair.Value + "ʷ");
            }
        }

        private void addPalatalizedConsonants()
        {
            foreach (var pair in consonants.ToList())
            {
                consonants.Add(pair.Key + @"\super j", pair.Value + "ʲ");
            }
        }

        private void addBack()
        {
            foreach (var pair in consonants)
            {
                consonants.Add(@"\textipa{\=*" + pair.Key + "}", pair.Value + "̃");
            }
        }

        /// <summary>
        /// Adds the 30 base vowels; five passes then each double the table, giving 960 vowel keys
        /// when no Add throws.
        /// </summary>
        private void initializeVowels()
        {
            vowels.Add(@"a", "a");
            vowels.Add(@"\textturna", "ɐ");
            vowels.Add(@"\textscripta", "ɑ");
            vowels.Add(@"\textturnscripta", "ɒ");
            vowels.Add(@"\textopeno", "ɔ");
            vowels.Add(@"e", "e");
            vowels.Add(@"\textipa{E}", "ɛ");
            vowels.Add(@"\textschwa", "ə");
            vowels.Add(@"\textrhookschwa", "ɚ");
            vowels.Add(@"\textreve", "ɘ");
            vowels.Add(@"\textipa{3}", "ɜ");
            vowels.Add(@"\textrhookrevepsilon", "ɝ");
            vowels.Add(@"\textcloseepsilon", "ɞ");
            vowels.Add(@"\textipa{7}", "ɤ");
            vowels.Add(@"i", "i");
            vowels.Add(@"\textipa{I}", "ɪ");
            vowels.Add(@"\textbari", "ɨ");
            vowels.Add(@"\textturnm", "ɯ");
            vowels.Add(@"o", "o");
            vowels.Add(@"\textbaro", "ɵ");
            vowels.Add(@"\o", "ø");
            vowels.Add(@"\textscoelig", "ɶ");
            vowels.Add(@"\oe", "œ");
            vowels.Add(@"u", "u");
            vowels.Add(@"\textbaru", "ʉ");
            vowels.Add(@"\textupsilon", "ʊ");
            vowels.Add(@"\textturnv", "ʌ");
            vowels.Add(@"y", "y");
            vowels.Add(@"\textipa{Y}", "ʏ");
            vowels.Add(@"\ae", "æ");

            // This order sets nesting: the semivowel and syllabic passes wrap the key, the nasal
            // pass wraps it again, voiceless adds "\r*" in front, and long appends
            // "\textlengthmark" last. For example, "i" becomes "\textroundcap{i}" and then
            // "\s{\textroundcap{i}}".
            addSemivowel();
            addSyllabicVowel();
            addNasal();
            addVoiceless();
            addLong();
        }

        private void addSyllabicVowel()
        {
            foreach (var entry in vowels.ToList())
            {
                vowels.Add(@"\s{" + entry.Key + "}", entry.Value + "̩");
            }
        }

        private void addSemivowel()
        {
            foreach (var entry in vowels.ToList())
            {
                vowels.Add(@"\textroundcap{" + entry.Key + @"}", entry.Value + "̯");
            }
        }

        private void addNasal()
        {
            foreach (var entry in vowels.ToList())
            {
                vowels.Add(@"\textipa{\~" + entry.Key + "}", entry.Value + "̃");
            }
        }

        private void addLong()
        {
            foreach (var entry in vowels.ToList())
            {
                vowels.Add(entry.Key + @"\textlengthmark", entry.Value + "ː");
            }
        }

        private void addVoiceless()
        {
            foreach (var entry in vowels.ToList())
            {
                vowels.Add(voiceless + entry.Key, entry.Value + "̥");
            }
        }

        private void addVoicelessConsonants()
        {
            foreach (var entry in consonants.ToList())
            {
                consonants.Add(voiceless + entry.Key, entry.Value + "̥");
            }
        }

        private void addNasalConsonants()
        {
            foreach (var entry in consonants.ToList())
            {
                consonants.Add(@"\textipa{\~" + entry.Key + "}", entry.Value + "̃");
            }
        }

        private void addLongConsonants()
        {
            foreach (var entry in consonants.ToList())
            {
                consonants.Add(entry.Key + @"\textlengthmark", entry.Value + "ː");
            }
        }
    }
}
