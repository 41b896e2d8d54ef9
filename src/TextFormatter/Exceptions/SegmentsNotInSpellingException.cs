using System;
using System.Collections.Generic;

namespace TextFormatter.Exceptions
{
    /// <summary>
    /// Exception that is thrown when letters of a word have no spelling in the spelling map.
    /// </summary>
    public class SegmentsNotInSpellingException : Exception
    {
        public SegmentsNotInSpellingException(List<string> missing, string word) :
            base($"Not in the spelling map: {string.Join(", ", missing)} (in the word {word})")
        {
        }
    }
}
