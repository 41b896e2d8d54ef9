using System;
using System.Collections.Generic;

namespace TextFormatter.Exceptions
{
    /// <summary>
    /// Exception that is thrown when a map holds the same segment more than once.
    /// </summary>
    public class DuplicateSegmentInMapException : Exception
    {
        public DuplicateSegmentInMapException(List<string> duplicates) :
            base($"Segments found more than once in the map: {string.Join(", ", duplicates)}")
        {
        }

        public DuplicateSegmentInMapException(string problems) :
            base(problems)
        {
        }
    }
}
