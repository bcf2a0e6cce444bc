/*
 * Turns each user disturbance type into a project disturbance type row tied to the default type
 * mapped to its Name, and fills three lookups that later writers read by user type ID or project
 * id.
 */
using System;
using System.Data;
using CBMSIT.Controllers;
using CBMSIT.UserData;

namespace CBMSIT.ProjectCreation.Writers
{
    public class DisturbanceTypeWriter : AbstractWriter
    {
        public DisturbanceTypeWriter(AbstractWriter parent) : base(parent) { }

        /// <summary>
        /// Writes a tblDisturbanceType row per user disturbance type, mapped by its Name to a
        /// default disturbance type; a project type of the same name and default type is reused.
        /// </summary>
        public void WriteDisturbanceTypes()
        {
            Status.AppendStatus(GeneratingDisturbanceTypesStatusString);
            foreach (DisturbanceType dt in userdata.DisturbanceTypes)
            {
                // A Name missing from the mapping, or a default name missing from the defaults,
                // throws KeyNotFoundException from the dictionary indexer.
                string defaultName = mapping.DisturbanceTypeOptions.Mapping[dt.Name];
                int defaultID = Convert.ToInt32(
                    defaultRowMapping.DefaultDisturbanceTypeRowsByName[defaultName]["DistTypeID"]);
                // Both Name and default id must match, so a reused Name now mapped to another
                // default type gets a new row.
                DataRow row = ProjectDataset.FindRow(CBMProjectTables.tblDisturbanceType,
                    "Name", dt.Name, "DefaultDistTypeID", defaultID);
                int distTypeID = row != null ? Convert.ToInt32(row["DistTypeID"]) :
                    ProjectDataset.AddRowWithNextID(CBMProjectTables.tblDisturbanceType, "DistTypeID", "Name", dt.Name,
                        "Description", dt.Description, "DefaultDistTypeID", defaultID);
                projectCreationLookups.UserDistTypeIDToDistTypeIDLookup.Add(dt.ID, distTypeID);
                // Keyed by the project DistTypeID, not the user ID.
                projectCreationLookups.UserDistTypeIDtoDefaultDistTypeIDLookup.Add(distTypeID, defaultID);
                projectCreationLookups.UserDistTypeIDToDefaultDistTypeNameLookup.Add(dt.ID, defaultName);
            }
        }
    }
}
