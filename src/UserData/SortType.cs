/*
 * Serializable enum of sort orders; every member has an explicit number from 0 to 13, so its value
 * stays the same whatever order the members are in.
 */
using System;

namespace CBMSIT.UserData
{
    [Serializable()]
    public enum SortType
    {
        UNKNOWNSORT = 0,
        PROPORTION_OF_EVERY_RECORD = 1,
        MERCHCSORT_TOTAL = 2,
        SORT_BY_SW_AGE = 3,
        YEARS_SINCE_ELIGIBLE_FOR_SW_HARVEST = 4,
        SVOID = 5,
        RANDOMSORT = 6,
        TOTALSTEMSNAG = 7,
        SWSTEMSNAG = 8,
        HWSTEMSNAG = 9,
        MERCHCSORT_SW = 10,
        MERCHCSORT_HW = 11,
        SORT_BY_HW_AGE = 12,
        YEARS_SINCE_ELIGIBLE_FOR_HW_HARVEST = 13
    };
}
