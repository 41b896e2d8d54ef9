using System;

namespace TextFormatter.Segments
{
    /// <summary>
    /// Exception that is thrown when the writing system's
    /// consonant or vowel inventory does not match that of the orthography.
    /// </summary>
    public class MismatchedInventoryException: Exception
    {
        /// <summary>
        /// The problems text is appended after a fixed prefix and is the only detail the message
        /// carries.
        /// </summary>
        public MismatchedInventoryException(string problems) : 
            base($"Inventories did not match. {problems}")
        {
        }
    }
}
