/*
 * Serializable enum of three ways spatial unit classifiers are set up.
 */
using System;

namespace CBMSIT.Mapping
{
    [Serializable()]
    public enum SpatialUnitClassifierMode
    {
        SingleDefaultSpatialUnit,
        JoinedAdminEcoClassifier,
        SeperateAdminEcoClassifiers,
    }
}
