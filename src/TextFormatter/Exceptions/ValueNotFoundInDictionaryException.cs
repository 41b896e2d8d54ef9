using System;

namespace TextFormatter.Exceptions
{
    /// <summary>
    /// Exception that is thrown when no key of a dictionary holds the value looked for.
    /// </summary>
    public class ValueNotFoundInDictionaryException : Exception
    {
        public ValueNotFoundInDictionaryException(string value) :
            base($"Value not found in dictionary: {value}")
        {
        }
    }
}
