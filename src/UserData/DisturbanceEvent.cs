using System;
using System.Collections.Generic;

namespace CBMSIT.UserData
{
    [Serializable()]
    public class DisturbanceEvent
    {
        public bool UsingAgeClass;
        /// <summary>
        /// Four age-class slots, written as the first criteria values; -1 means unset.
        /// </summary>
        public int[] AgeClasses = new int[4];
        public Dictionary<int, string> ClassifierValues =
            new Dictionary<int,string>();

        /// <summary>
        /// Twenty-one eligibility slots follow the age classes in criteria order; -1 means unset.
        /// </summary>
        public double[] EligibilityParameters = new double[21];

        public string DisturbanceType;
        /// <summary>
        /// This indicates whether the disturbance is targeted as a single value, or
        /// a range of values, or with some other technique.  Controls what kinds of
        /// editing should be made available to the Disturbance Event form.
        /// </summary>
        public TargetType target;
        /// <summary>
        /// Percentage of disturbed stands completely cleared
        /// </summary>
        public double Efficiency;
        /// <summary>
        /// Oldest to youngest, youngest to oldest, merchantable
        /// carbon, proportions of record, proportions of area,
        /// SVO attribute
        /// </summary>
        public SortType Sort;
        /// <summary>
        /// The target sum in whatever its native measure is,
        /// according to the target type.
        /// </summary>
        public double TargetSum;
        public int DisturbanceYear;
        /// <summary>
        /// -1 means the event is not tied to a spatial reference.
        /// </summary>
        public int SpatialReference = -1;
        public DisturbanceEvent() { }
    }
}
