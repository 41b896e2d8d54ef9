/*
 * Builds one Manner object per given manner name, keyed by that name; the static Exhaustive
 * instance does this for every MannerName value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TextFormatter.Segments
{
    public class SonorityHierarchy
    {
        public Dictionary<MannerName, Manner> MannerByName;

        public SonorityHierarchy(IEnumerable<MannerName> names)
        {
            // Duplicate names make ToDictionary throw.
            MannerByName = names.ToDictionary(n => n, n => new Manner(n));
        }

        public static SonorityHierarchy Exhaustive = new SonorityHierarchy(Enum.GetValues(typeof(MannerName)).Cast<MannerName>());
    }
}
