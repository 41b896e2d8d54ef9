/*
 * Places of articulation from front to back, with empty as the zero default value.
 */
namespace TextFormatter.Segments
{
    public enum PlaceName
    {
        empty,
        labial,
        labiodental,
        dental,
        alveolar,
        palatoalveolar,
        retroflex,
        palatal,
        velar,
        uvular,
        pharyngeal,
        glottal
    }
}
