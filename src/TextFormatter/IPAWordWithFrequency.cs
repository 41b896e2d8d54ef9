using System.Linq;
using TextFormatter.Segments;

namespace TextFormatter
{
    public class IPAWordWithFrequency : IPAWord
    {
        public readonly decimal FrequencyPerMillion;
        public readonly decimal LogFrequency;

        public IPAWordWithFrequency(string orthography, Parser l, decimal freqPerMillion, decimal logfrequency) : base(orthography, l)
        {
            FrequencyPerMillion = freqPerMillion;
            LogFrequency = logfrequency;
        }

        public IPAWordWithFrequency(string orthography, Parser l, decimal freqPerMillion) : base(orthography, l)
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
            return string.Join("\t", new string[] { this.ToString(), this.FrequencyPerMillion.ToString(), this.LogFrequency.ToString() });
        }
    }
}
