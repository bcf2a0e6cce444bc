/*
 * Builds species type rows in the project's tblSpeciesType table from the values of the user's
 * species classifier and records, for each value's Name, the SpeciesTypeID to use in
 * SpeciesTypeIDByClassifierName. Each value's Description is mapped through SpeciesTypeMappings to
 * a default type name; a name found among the default non-forest types gets ID 1 and no row, and
 * any other name is copied from its default species type row. WriteSpeciesTypes adds a new row for
 * every such value, while AppendSpeciesTypes first looks for a project row that already points at
 * the same default type and reuses its ID. Both methods need every value description to be present
 * in SpeciesTypeMappings, which ValidateSpeciesMapping checks.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;

using Interfaces;

using CBMSIT.Controllers;
using CBMSIT.Mapping;
using CBMSIT.UserData;

using Global;


namespace CBMSIT.ProjectCreation.Writers
{
    public class SpeciesTypeWriter : AbstractWriter
    {
        public SpeciesTypeWriter(AbstractWriter parent) : base(parent) { }

        /// <summary>
        /// Generates the SpeciesTypes from the classifier values.
        /// </summary>
        public void WriteSpeciesTypes()
        {
            Status.AppendStatus(GeneratingSpeciesTypesStatusString);

            // New IDs continue after the table's current maximum; with a maximum of 12, the first
            // new row gets 13 and each added row raises the counter by one.
            int speciestypeid = ProjectDataset.GetMaxValue("SpeciesTypeID", CBMProjectTables.tblSpeciesType) + 1;

            // Values are taken from the user data's classifier at the species classifier's Index,
            // not from the mapping's own classifier object.
            foreach (ClassifierValue cv in userdata.Classifiers[mapping.SpeciesOptions.SpeciesClassifier.Index].ClassifierValues)
            {
                // The mapping indexer throws KeyNotFoundException if a value's Description has no
                // mapping entry.
                string DefaultSpeciesTypeName = mapping.SpeciesOptions.SpeciesTypeMappings[cv.Description];

                // The non-forest test comes first because a non-forest type name has no entry in
                // DefaultSpeciesTypeRowsByName.
                if (!defaultRowMapping.DefaultNonForestTypeRowsByName.ContainsKey( DefaultSpeciesTypeName ) )
                { 
                    // A name found in neither default table makes this indexer throw.
                    DataRow defaultrow = defaultRowMapping.DefaultSpeciesTypeRowsByName[DefaultSpeciesTypeName];
                    DataRow newRow = ProjectDataset[CBMProjectTables.tblSpeciesType].NewRow();
                    newRow["SpeciesTypeID"] = speciestypeid;
                    newRow["SpeciesTypeName"] = defaultrow["SpeciesTypeName"];
                    newRow["ForestTypeID"] = defaultrow["ForestTypeID"];
                    newRow["CanFI_Code"] = defaultrow["CanFI_Code"];
                    // Storing the default type's ID is what lets AppendSpeciesTypes find this row
                    // again.
                    newRow["DefaultSpeciesTypeID"] = defaultrow["SpeciesTypeID"];
                    newRow["GenusID"] = defaultrow["GenusID"];
                    ProjectDataset[CBMProjectTables.tblSpeciesType].Rows.Add(newRow);

                    // The lookup is keyed by the value's Name, so two values with the same Name
                    // make Add throw ArgumentException.
                    projectCreationLookups.SpeciesTypeIDByClassifierName.Add(cv.Name, speciestypeid);
                    speciestypeid++;
                } else {
                    // if the species type is a default nonforesttype, set its id to 1.
                    projectCreationLookups.SpeciesTypeIDByClassifierName.Add(cv.Name, 1);
                }

            }
        }
        
        /// <summary>
        /// Creates user defined SpeciesTypes prior to simulation (rather than importing from
        ///  spatial maps).
        /// </summary>
        public void AppendSpeciesTypes()
        {
            Status.AppendStatus(GeneratingSpeciesTypesStatusString);

            // Numbering starts after the table's current maximum, as in WriteSpeciesTypes.
            int speciestypeid = ProjectDataset.GetMaxValue("SpeciesTypeID", CBMProjectTables.tblSpeciesType) + 1;

            foreach (ClassifierValue cv in userdata.Classifiers[mapping.SpeciesOptions.SpeciesClassifier.Index].ClassifierValues)
            {
                string DefaultSpeciesTypeName = mapping.SpeciesOptions.SpeciesTypeMappings[cv.Description];

                if (defaultRowMapping.DefaultNonForestTypeRowsByName.ContainsKey(DefaultSpeciesTypeName))
                {
                    // As in WriteSpeciesTypes, a default nonforesttype gets the id 1.
                    DefaultSpeciesTypeName = NonForestSpeciesType;
                    projectCreationLookups.SpeciesTypeIDByClassifierName.Add(cv.Name, 1);
                }
                else
                {
                    DataRow defaultrow = defaultRowMapping.DefaultSpeciesTypeRowsByName[DefaultSpeciesTypeName];
                    // The filter is built from the default row's ID, for example
                    // "DefaultSpeciesTypeID = 7", and matches rows already in the project table.
                    DataRow[] dr = ProjectDataset[CBMProjectTables.tblSpeciesType].Select("DefaultSpeciesTypeID = "
                        + defaultrow["SpeciesTypeID"]);
                    // The row is added to the table before the next value is read, so when two
                    // values map to the same default type, the second one finds the first one's
                    // new row and reuses its ID.
                    if (dr.Length == 0)
                    {
                        // Species type not found, so create it.
                        DataRow newRow = ProjectDataset[CBMProjectTables.tblSpeciesType].NewRow();
                        newRow["SpeciesTypeID"] = speciestypeid;
                        newRow["SpeciesTypeName"] = defaultrow["SpeciesTypeName"];
                        newRow["ForestTypeID"] = defaultrow["ForestTypeID"];
                        newRow["CanFI_Code"] = defaultrow["CanFI_Code"];
                        newRow["DefaultSpeciesTypeID"] = defaultrow["SpeciesTypeID"];
                        newRow["GenusID"] = defaultrow["GenusID"];
                        ProjectDataset[CBMProjectTables.tblSpeciesType].Rows.Add(newRow);

                        projectCreationLookups.SpeciesTypeIDByClassifierName.Add(cv.Name, speciestypeid);
                        speciestypeid++;
                    }
                    else
                    {
                         // Species type already exists.
                         projectCreationLookups.SpeciesTypeIDByClassifierName.Add(cv.Name, Convert.ToInt32(dr[0]["SpeciesTypeID"]));
                    }
                }
            }
        }
    }
}
