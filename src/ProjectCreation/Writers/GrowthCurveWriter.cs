/*
 * Adds one tblGC row per yield, tied to the yield's classifier set and to the species type mapped
 * from its species classifier. It then adds one tblYieldLookup row per curve value, pairing values
 * with age classes by position. Each new GCID is recorded under the classifier set name in the
 * shared lookups.
 */
using System.Data;
using CBMSIT.Controllers;
using CBMSIT.UserData;

namespace CBMSIT.ProjectCreation.Writers
{
    public class GrowthCurveWriter : AbstractWriter
    {
        public GrowthCurveWriter(AbstractWriter parent) : base(parent) { }

        /// <summary>
        /// Writes a growth curve per yield row, with its classifier set, the species type of its
        /// species value and one volume per age class.
        /// </summary>
        public void WriteGrowthCurves()
        {
            Status.AppendStatus(GeneratingYieldStatusString);
            foreach (Yield y in userdata.Yields)
            {
                string classifierSetName = classifierIndexing.GetClassifierSetName(y.Classifiers);
                int gcID = ProjectDataset.AddRowWithNextID(CBMProjectTables.tblGC, "GCID",
                    "ClassifierSetID", projectCreationLookups.GetClassifierSetID(classifierSetName),
                    "SpeciesTypeID", projectCreationLookups.SpeciesTypeIDByClassifierName[y.SpeciesClassifier]);
                // Value i is paired with the i-th user age class, so index 0 goes to the first age
                // class. The curve must not be longer than the age class list.
                for (int i = 0; i < y.YieldCurve.Count; i++)
                {
                    DataRow row = ProjectDataset[CBMProjectTables.tblYieldLookup].NewRow();
                    row["GCID"] = gcID;
                    row["AgeClassID"] = projectCreationLookups.AgeClassIDByName[userdata.AgeClasses[i].Name];
                    row["Volume"] = y.YieldCurve[i];
                    ProjectDataset[CBMProjectTables.tblYieldLookup].Rows.Add(row);
                }
                // Added only after the curve rows. Add throws if two yields have the same
                // classifier set name, so each set can have only one growth curve.
                projectCreationLookups.GCIDByClassifier.Add(classifierSetName, gcID);
            }
        }
    }
}
