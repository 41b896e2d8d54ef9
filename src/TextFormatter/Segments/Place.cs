/*
 * A place of articulation, counted equal to another when both name and backness match.
 */
namespace TextFormatter.Segments
{
    public class Place
    {
        public PlaceName Name;
        public int Backness;

        private Place()
        {
        }

        public Place(PlaceName name, int backness)
        {
            Name = name;
            Backness = backness;
        }

        public override bool Equals(object obj)
        {
            var place = obj as Place;
            return place != null && place.Backness == Backness && place.Name == Name;
        }

        /// <summary>
        /// Hashes backness only; equal places always share Backness, so they still hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return Backness.GetHashCode();
        }

        public override string ToString()
        {
            return Name.ToString();
        }
    }
}
