/*
 * Holds the settings for assigning spatial units: a mode, one default unit name, three classifiers
 * and one string-to-string mapping per classifier, each mapping starting empty.
 */
using System;
using System.Collections.Generic;
using CBMSIT.UserData;

namespace CBMSIT.Mapping
{
    [Serializable]
    public class SpatialUnitOptions
    {
        public SpatialUnitClassifierMode ClassifierMode;
        /// <summary>
        /// Each read builds a new instance, so a caller can change the result without affecting any
        /// other caller.
        /// </summary>
        public static SpatialUnitOptions DefaultOptions { 
            get { return new SpatialUnitOptions(); } }
        public string SingleDefaultSpatialUnit = "";
        public Classifier SPUClassifier;
        public Classifier EcoClassifier;
        public Classifier AdminClassifier;

        public Dictionary<string, string> SPUClassifierMapping = new Dictionary<string, string>();
        public Dictionary<string, string> EcoClassifierMapping = new Dictionary<string, string>();
        public Dictionary<string, string> AdminClassifierMapping = new Dictionary<string, string>();

    }
}
