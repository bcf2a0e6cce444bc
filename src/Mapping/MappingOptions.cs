using System;
using System.Collections.Generic;
using CBMSIT.UserData;

namespace CBMSIT.Mapping
{
    /// <summary>
    /// Everything the user chose on the mapping page: how spatial units, disturbance types,
    /// species and non-forest types map to the defaults.
    /// </summary>
    [Serializable]
    public class MappingOptions
    {
        public SpatialUnitOptions SpatialUnitOptions = SpatialUnitOptions.DefaultOptions;
        public DisturbanceTypeOptions DisturbanceTypeOptions = new DisturbanceTypeOptions();
        public SpeciesOptions SpeciesOptions = new SpeciesOptions();
        public NonForestOptions NonForestOptions = new NonForestOptions();
    }

    [Serializable]
    public class DisturbanceTypeOptions
    {
        /// <summary>
        /// User disturbance type Name to default disturbance type name.
        /// </summary>
        public Dictionary<string, string> Mapping = new Dictionary<string, string>();
    }

    [Serializable]
    public class SpeciesOptions
    {
        public Classifier SpeciesClassifier;
        /// <summary>
        /// Species classifier value Description to default species or non-forest type name.
        /// </summary>
        public Dictionary<string, string> SpeciesTypeMappings = new Dictionary<string, string>();
        /// <summary>
        /// True when the species classifier also holds the non-forest types.
        /// </summary>
        public bool SpeciesANDNonForestClassifier = true;
    }

    [Serializable]
    public class NonForestOptions
    {
        public bool HasClassifier;
        public Classifier NonForestClassifier;
        /// <summary>
        /// Non-forest classifier value Description to default non-forest type name.
        /// </summary>
        public Dictionary<string, string> NonForestTypeMapping = new Dictionary<string, string>();
    }
}
