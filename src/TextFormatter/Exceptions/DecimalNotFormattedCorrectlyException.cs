using System;
using System.Collections.Generic;

namespace TextFormatter.Exceptions
{
    /// <summary>
    /// Exception that is thrown when the frequencies of a word list are not decimals.
    /// </summary>
    public class DecimalNotFormattedCorrectlyException : Exception
    {
        public DecimalNotFormattedCorrectlyException(List<string> lines) :
            base($"Frequencies not formatted as decimals on these lines: {string.Join("; ", lines)}")
        {
        }
    }
}
