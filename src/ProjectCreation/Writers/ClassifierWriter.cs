using System;
using System.Data;
using CBMSIT.Controllers;
using CBMSIT.UserData;

namespace CBMSIT.ProjectCreation.Writers
{
    public class ClassifierWriter : AbstractWriter
    {
        public ClassifierWriter(AbstractWriter parent) : base(parent) { }

        /// <summary>
        /// Writes the user classifiers and their values, reusing a classifier of the same name,
        /// and a value of the same name in it, that the project already holds. Remembers the ids
        /// by classifier position for the classifier sets.
        /// </summary>
        public void WriteClassifiers()
        {
            Status.AppendStatus(GeneratingClassifiersStatusString);
            foreach (Classifier c in userdata.Classifiers)
            {
                DataRow row = ProjectDataset.FindRow(CBMProjectTables.tblClassifiers, "Name", c.Name);
                int classifierID = row != null ? Convert.ToInt32(row["ClassifierID"]) :
                    ProjectDataset.AddRowWithNextID(CBMProjectTables.tblClassifiers, "ClassifierID", "Name", c.Name);

                LookupTable<string, int> valueIDs = new LookupTable<string, int>(
                    "classifier value ids of " + c.Name, Log);
                foreach (ClassifierValue cv in c.ClassifierValues)
                {
                    DataRow valueRow = ProjectDataset.FindRow(CBMProjectTables.tblClassifierValues,
                        "ClassifierID", classifierID, "Name", cv.Name);
                    valueIDs.Add(cv.Name, valueRow != null ? Convert.ToInt32(valueRow["ClassifierValueID"]) :
                        ProjectDataset.AddRowWithNextID(CBMProjectTables.tblClassifierValues, "ClassifierValueID",
                            "ClassifierID", classifierID, "Name", cv.Name, "Description", cv.Description));
                }
                projectCreationLookups.ClassifierIDs.Add(classifierID);
                projectCreationLookups.ClassifierValueIDsByName.Add(valueIDs);
            }
        }
    }
}
