/*
 * Holds one yield row: classifier values keyed by int, a species classifier and the numbers of the
 * yield curve.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CBMSIT.UserData
{
    [Serializable]
    public class Yield
    {
        public Dictionary<int,string> Classifiers = new Dictionary<int,string>();
        public string SpeciesClassifier;
        public List<double> YieldCurve = new List<double>();
        // dont use dashes as seperators here - i.e. 3-2 will map to 3 - 2 not 32
        public override string ToString()
        {
            // Example: values A and B, species S and curve 0 and 12.5 give "A B S 0 12.5". Values
            // come in the dictionary's enumeration order, not sorted by key.
            StringBuilder sb = new StringBuilder();
            foreach (string s in Classifiers.Values)
            {
                sb.Append(s + " ");
            }
            sb.Append(SpeciesClassifier);
            foreach (double volume in YieldCurve)
            {
                sb.Append(" " + volume);
            }
            return sb.ToString();
        }
    }
}
