/*
 * Declares an empty serializable class with no fields or methods.
 */
using System;
using CBMSIT.Controllers;

namespace CBMSIT.UserData
{
    [Serializable()]
    public class Eligibility
    {
        
    }
}
