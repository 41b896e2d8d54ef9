/*
 * Maps integer positions to Place objects and offers two fixed hierarchies. The default one gives
 * each position its own place, while the nasal one folds several positions into shared places. get
 * finds a place by its name.
 */
using System.Collections.Generic;
using System.Linq;

namespace TextFormatter.Segments
{
    public class PlaceHierarchy
    {
        public Dictionary<int, Place> Places;
        /// <summary>
        /// Distinct uses Place.Equals, so nasalMap's repeated labial and alveolar entries count
        /// once.
        /// </summary>
        public IEnumerable<Place> All => Places.Values.Distinct();
        public PlaceHierarchy(Dictionary<int,Place> places)
        {
            Places = places;
        }

        public Place get(PlaceName name)
        {
            // First throws InvalidOperationException when no place has that name.
            return All.First(x => x.Name == name);
        }

        /// <summary>
        /// defaultMap and nasalMap are getters, so each call builds fresh Place objects and the
        /// order of these static initializers does not matter.
        /// </summary>
        public static PlaceHierarchy Default = new PlaceHierarchy(defaultMap);
        public static PlaceHierarchy Nasals = new PlaceHierarchy(nasalMap);

        private static Dictionary<int, Place> nasalMap => new Dictionary<int, Place>
        {
            {0, new Place(PlaceName.empty, 0)},
            {1, new Place(PlaceName.labial, 1)},
            {2, new Place(PlaceName.labial, 1)},
            {3, new Place(PlaceName.alveolar, 4)},
            {4, new Place(PlaceName.alveolar, 4)},
            {5, new Place(PlaceName.alveolar, 4)},
            {6, new Place(PlaceName.retroflex, 6)},
            {7, new Place(PlaceName.palatal, 7)},
            {8, new Place(PlaceName.velar, 8)},
            {9, new Place(PlaceName.uvular, 9)},
            {10, new Place(PlaceName.pharyngeal, 10)},
            {11, new Place(PlaceName.glottal, 11)}
        };

        /// <summary>
        /// ToDictionary keys by Backness, so each Backness in this list must be unique or it
        /// throws.
        /// </summary>
        private static Dictionary<int, Place> defaultMap
            =>new List<Place>
            {
                new Place(PlaceName.empty, 0),
                new Place(PlaceName.labial, 1),
                new Place(PlaceName.labiodental, 2),
                new Place(PlaceName.dental, 3),
                new Place(PlaceName.alveolar, 4),
                new Place(PlaceName.palatoalveolar, 5),
                new Place(PlaceName.retroflex, 6),
                new Place(PlaceName.palatal, 7),
                new Place(PlaceName.velar, 8),
                new Place(PlaceName.uvular, 9),
                new Place(PlaceName.pharyngeal, 10),
                new Place(PlaceName.glottal, 11)
            }.ToDictionary(p => p.Backness, p => p);
    }
}
