using System;
using System.Collections.Generic;

namespace TextFormatter.Exceptions
{
    /// <summary>
    /// Exception that is thrown when an IPA symbol is no known segment.
    /// The single form's message is the text given, so that the messages of several can be collected.
    /// </summary>
    public class SegmentNotRecognisedException : Exception
    {
        public SegmentNotRecognisedException(string segment) :
            base(segment)
        {
        }

        public SegmentNotRecognisedException(List<string> segments) :
            base($"Segments not recognised: {string.Join(", ", segments)}")
        {
        }
    }
}
