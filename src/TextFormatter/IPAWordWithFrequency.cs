/*
 * Extends a segmented word with a per-million frequency and a log frequency, taking either
 * orthography plus a parser or a ready IPA string.
 */
using System.Linq;
using TextFormatter.Segments;

namespace TextFormatter
{
    public class IPAWordWithFrequency : IPAWord
    {
        public readonly decimal FrequencyPerMillion;
        public readonly decimal LogFrequency;

        public IPAWordWithFrequency(string orthography, Parser parser, decimal freqPerMillion, decimal logfrequency) : base(orthography, parser)
        {
            FrequencyPerMillion = freqPerMillion;
            LogFrequency = logfrequency;
        }

        /// <summary>
        /// LogFrequency is left at decimal's default of zero here, as in the IPA-string overload
        /// below that takes no log value.
        /// </summary>
        public IPAWordWithFrequency(string orthography, Parser parser, decimal freqPerMillion) : base(orthography, parser)
        {
            FrequencyPerMillion = freqPerMillion;
        }

        public IPAWordWithFrequency(string IPAstring, decimal freqPerMillion) : base(IPAstring)
        {
            FrequencyPerMillion = freqPerMillion;
        }

        public IPAWordWithFrequency(string IPAstring, decimal freqPerMillion, decimal logfrequency) : base(IPAstring)
        {
            FrequencyPerMillion = freqPerMillion;
            LogFrequency = logfrequency;
        }

        public string ToStringWithFrequencies()
        {
            // Gives IPA form, per-million frequency and log frequency separated by tabs, e.g. kat,
            // 12.5 and 0 when no log value was supplied.
            return string.Join("\t", new string[] { this.ToString(), this.FrequencyPerMillion.ToString(), this.LogFrequency.ToString() });
        }
    }
}
