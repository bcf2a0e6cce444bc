using System;
using System.Collections.Generic;

namespace CBMSIT.UserData
{
    /// <summary>
    /// A stand inventory row. Classifier values are keyed by column, 1..N.
    /// </summary>
    [Serializable]
    public class Inventory
    {
        public Dictionary<int, string> ClassifierValues = new Dictionary<int, string>();
        public bool UsingAgeClass;
        public int Age;
        public AgeClass ageClass;
        public double Area;
        public int Delay;
        public int UNFCCCLandClass;
        public string HistoricDisturbance;
        public string MostRecentDisturbance;
        /// <summary>
        /// -1 means the row is not tied to a spatial reference.
        /// </summary>
        public int SpatialReference = -1;
    }
}
