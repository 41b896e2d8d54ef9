namespace TextFormatter.Segments
{
    /// <summary>
    /// Manners of articulation in rising sonority.
    /// </summary>
    public enum MannerName
    {
        empty,
        plosive,
        affricate,
        fricative,
        nasal,
        liquid,
        glide,
        vowel
    }
}
