/*
 * Appends one tblSPUGroupDMScenario row for each pairing of an SPU group with a user disturbance
 * type. Each row gets a new ID above the table's current maximum and is also recorded in
 * AddedSPUGroupDMScenarioRows. For each new scenario it copies default disturbance matrix
 * associations into tblDMAssociation, taken from the SPU-keyed default table when the mapped
 * default disturbance type is 1 and from the eco boundary keyed default table otherwise. A set of
 * DMID, disturbance type, scenario ID and annual order keys keeps the copied association rows
 * distinct.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CBMSIT.Controllers;
using CBMSIT.Mapping;
using System.Data;
namespace CBMSIT.ProjectCreation.Writers
{
    public class DMScenarioWriter : AbstractWriter
    {
        /// <summary>
        /// Takes all shared state from the parent writer, so rows go into the parent's dataset and
        /// lookups.
        /// </summary>
        public DMScenarioWriter(AbstractWriter parent) : base(parent){}
        /// <summary>
        /// Generates new tblSPUGroupDMScenarios and associated disturbance matrix associations for adding data only.
        /// </summary>
        public void WriteDMScenarios()
        {
            Status.AppendStatus(this.GeneratingDisturbanceMatrixScenarioStatusString);
            // New IDs continue from the stored maximum; for example, a maximum of 7 makes the
            // first new scenario 8.
            int id = ProjectDataset.GetMaxValue("SPUGroupDMScenarioID", CBMProjectTables.tblSPUGroupDMScenario) + 1;

            // The key includes the scenario ID, and the ID changes for every scenario, so
            // duplicates are only caught within one scenario, for example when two SPUs of the
            // same group share an eco boundary and yield the same default rows.
            HashSet<string> distMatrixDistinctPropAssociationSet = new HashSet<string>();


            foreach (KeyValuePair<int, List<int>> pair in projectCreationLookups.SPUGroupToSPUIDLookup)
            {
                foreach (KeyValuePair<string, int> KP in projectCreationLookups.UserDistTypeIDToDistTypeIDLookup)
                {
                    DataRow tblSPUGroupDMScenario = ProjectDataset[CBMProjectTables.tblSPUGroupDMScenario].NewRow();
                    tblSPUGroupDMScenario["SPUGroupDMScenarioID"] = id;
                    tblSPUGroupDMScenario["Name"] = string.Format(tblSPUGroupDMScenarioName, KP.Key, pair.Key);
                    tblSPUGroupDMScenario["Description"] = string.Format(tblSPUGroupDMScenarioDescription, KP.Key, pair.Key);
                    tblSPUGroupDMScenario["SPUGroupID"] = pair.Key;
                    tblSPUGroupDMScenario["DistTypeID"] = KP.Value;
                    ProjectDataset[CBMProjectTables.tblSPUGroupDMScenario].Rows.Add(tblSPUGroupDMScenario);
                    // The added rows are recorded in the shared lookups alongside the dataset.
                    this.projectCreationLookups.AddedSPUGroupDMScenarioRows.Add(tblSPUGroupDMScenario);


                    // Looking up KP.Key in the same lookup being enumerated gives KP.Value again,
                    // the project disturbance type ID.
                    int distID = projectCreationLookups.UserDistTypeIDToDistTypeIDLookup[KP.Key];
                    // Maps the project disturbance type ID to its default disturbance type ID,
                    // which picks the source table and filters the default rows below.
                    int defaultDistID = projectCreationLookups.UserDistTypeIDtoDefaultDistTypeIDLookup[distID];
                    // Every default SPU in this group contributes associations to the single
                    // scenario row created above.
                    List<int> spuids = projectCreationLookups.DefaultSPUIDsBySPUGroupID[pair.Key].ToList();


                    foreach (int spuid in spuids)
                    {
                        // A default disturbance type ID of 1 uses the SPU-keyed default table; any
                        // other value uses the default eco boundary of each SPU.
                        if (defaultDistID != 1)
                        {
                            // SPUs in the same eco boundary give the same filter, so their rows
                            // are dropped as duplicates by the key set.
                            int ebid = lookup.GetDefaultEcoBoundary(spuid);
                            //select default disturbance matrix association based on the default disturbance type
                            DataRow[] tblDMAssociation_DefaultRows = lookup.tblDMAssociationDefault.Select("DefaultDisturbanceTypeID = " + defaultDistID + " AND DefaultEcoBoundaryID = " + ebid);
                            foreach (DataRow tblDMAssociation_DefaultRow in tblDMAssociation_DefaultRows)
                            {
                                // Only DMID and AnnualOrder vary within one scenario, so the same
                                // matrix at a different annual order still gets its own row.
                                string distMatrixDistinctPropAssociationString = tblDMAssociation_DefaultRow["DMID"] + ", " + KP.Value + ", " + id + ", " + tblDMAssociation_DefaultRow["AnnualOrder"];
                                if (!distMatrixDistinctPropAssociationSet.Contains(distMatrixDistinctPropAssociationString))
                                {
                                    distMatrixDistinctPropAssociationSet.Add(distMatrixDistinctPropAssociationString);
                                    DataRow tblDMAssociation = ProjectDataset[CBMProjectTables.tblDMAssociation].NewRow();
                                    tblDMAssociation["DMID"] = tblDMAssociation_DefaultRow["DMID"];
                                    tblDMAssociation["DistTypeID"] = KP.Value;
                                    tblDMAssociation["SPUGroupDMScenarioID"] = id;
                                    tblDMAssociation["AnnualOrder"] = tblDMAssociation_DefaultRow["AnnualOrder"];
                                    tblDMAssociation["Name"] = tblDMAssociation_DefaultRow["Name"];
                                    tblDMAssociation["Description"] = tblDMAssociation_DefaultRow["Description"];
                                    ProjectDataset[CBMProjectTables.tblDMAssociation].Rows.Add(tblDMAssociation);
                                }
                            }
                        }
                        else
                        {
                            //select default disturbance matrix association based on the SPU ID
                            DataRow[] tblDMAssociation_DefaultRows = lookup.tblDMAssociationSPUDefault.Select("DefaultDisturbanceTypeID = " + defaultDistID + " And SPUID = " + spuid);
                            // Same copy as the eco boundary branch, with default rows filtered by
                            // SPUID instead.
                            foreach (DataRow tblDMAssociation_DefaultRow in tblDMAssociation_DefaultRows)
                            {
                                string distMatrixDistinctPropAssociationString = tblDMAssociation_DefaultRow["DMID"] + ", " + KP.Value + ", " + id + ", " + tblDMAssociation_DefaultRow["AnnualOrder"];
                                if (!distMatrixDistinctPropAssociationSet.Contains(distMatrixDistinctPropAssociationString))
                                {
                                    distMatrixDistinctPropAssociationSet.Add(distMatrixDistinctPropAssociationString);
                                    DataRow tblDMAssociation = ProjectDataset[CBMProjectTables.tblDMAssociation].NewRow();
                                    tblDMAssociation["DMID"] = tblDMAssociation_DefaultRow["DMID"];
                                    tblDMAssociation["DistTypeID"] = KP.Value;
                                    tblDMAssociation["SPUGroupDMScenarioID"] = id;
                                    tblDMAssociation["AnnualOrder"] = tblDMAssociation_DefaultRow["AnnualOrder"];
                                    tblDMAssociation["Name"] = tblDMAssociation_DefaultRow["Name"];
                                    tblDMAssociation["Description"] = tblDMAssociation_DefaultRow["Description"];
                                    ProjectDataset[CBMProjectTables.tblDMAssociation].Rows.Add(tblDMAssociation);
                                }
                            }
                        }
                    }
                    // Advanced only after this scenario's associations are written, so those rows
                    // carry the same SPUGroupDMScenarioID as the scenario row.
                    id++;
                }
            }
        }
    }
}
