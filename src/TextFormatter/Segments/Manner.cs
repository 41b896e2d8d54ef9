/*
 * Wraps a manner name in an object whose text form is just that name.
 */
namespace TextFormatter.Segments
{
    public class Manner
    {
        public MannerName Name;

        public Manner(MannerName name)
        {
            Name = name;
        }

        public override string ToString()
        {
            return Name.ToString();
        }
    }
}
