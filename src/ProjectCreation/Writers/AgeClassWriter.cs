using System;
using System.Data;
using CBMSIT.Controllers;
using CBMSIT.UserData;

namespace CBMSIT.ProjectCreation.Writers
{
    public class AgeClassWriter : AbstractWriter
    {
        public AgeClassWriter(AbstractWriter parent) : base(parent) { }

        /// <summary>
        /// Writes a tblAgeClass row per user age class; an age class of the same name that the
        /// project already holds is reused.
        /// </summary>
        public void WriteAgeClasses()
        {
            Status.AppendStatus(GeneratingAgeClassesStatusString);
            foreach (AgeClass ac in userdata.AgeClasses)
            {
                DataRow row = ProjectDataset.FindRow(CBMProjectTables.tblAgeClass, "Name", ac.Name);
                int id = row != null ? Convert.ToInt32(row["AgeClassID"]) :
                    ProjectDataset.AddRowWithNextID(CBMProjectTables.tblAgeClass, "AgeClassID", "Name", ac.Name,
                        "ClassSize", ac.Size, "StartAge", ac.StartYear, "EndAge", ac.EndYear);
                projectCreationLookups.AgeClassIDByName.Add(ac.Name, id);
            }
        }
    }
}
