using System;
using System.Collections.Generic;
using System.Linq;

namespace CBMSIT.UserData
{
    /// <summary>
    /// A transition rule: the source classifier values, ages and disturbance type that it applies
    /// to, and the target classifier values that a disturbed stand takes. Equality covers the
    /// source side only, so rules that share a source are destinations of one option.
    /// </summary>
    [Serializable]
    public class TransitionRule
    {
        public Dictionary<int, string> SourceClassifierValues = new Dictionary<int, string>();
        public Dictionary<int, string> TargetClassifierValues = new Dictionary<int, string>();
        public bool UsingAgeClass;
        /// <summary>
        /// Softwood begin and end, then hardwood begin and end ages.
        /// </summary>
        public int[] AgeClasses = new int[4];
        public string DisturbanceType;
        public double RegenDelay;
        public double ResetAge;
        public double Percent;
        /// <summary>
        /// -1 means the rule is not tied to a spatial reference.
        /// </summary>
        public int SpatialReference = -1;

        /// <summary>
        /// With a spatial reference, the disturbance type and reference decide; without one, the
        /// source classifier values and ages count too.
        /// </summary>
        public override bool Equals(object obj)
        {
            TransitionRule other = obj as TransitionRule;
            if (other == null || other.DisturbanceType != DisturbanceType ||
                other.SpatialReference != SpatialReference)
            {
                return false;
            }
            if (SpatialReference != -1)
            {
                return true;
            }
            return AgeClasses.SequenceEqual(other.AgeClasses) &&
                SourceClassifierValues.Count == other.SourceClassifierValues.Count &&
                !SourceClassifierValues.Except(other.SourceClassifierValues).Any();
        }

        public override int GetHashCode()
        {
            int hash = (DisturbanceType ?? "").GetHashCode() ^ SpatialReference;
            if (SpatialReference == -1)
            {
                foreach (KeyValuePair<int, string> pair in SourceClassifierValues)
                {
                    hash ^= pair.Key * 397 + pair.Value.GetHashCode();
                }
                foreach (int age in AgeClasses)
                {
                    hash = hash * 31 + age;
                }
            }
            return hash;
        }

        public override string ToString()
        {
            return string.Join(",", SourceClassifierValues.Values.ToArray()) + " " + DisturbanceType;
        }
    }
}
