/*
 * Serializable enum of three target kinds: area, proportion and merchantable.
 */
using System;

namespace CBMSIT.UserData
{
    [Serializable()]
    public enum TargetType
    {
        Area,
        Proportion,
        Merchantable
    }
}
