/*
 * Creates one tblSPUGroupTRScenario row for each distinct pair of spatial-unit group and project
 * disturbance type. Pairs come first from disturbance events and then from the source side of
 * transition rules, and each new ID is recorded in SPUGroupTRScenarioIDbySPUGroupAndDistTypeID for
 * later lookups. When the scan finds no rule with a spatial reference, it then writes a
 * tblSPUGroupTRScenarioLookup row for each source rule in TransitionSourceDestinationsCollection.
 * That row ties the rule's classifier set, option ID and age bounds to its scenario.
 */
using System.Collections.Generic;
using CBMSIT.Controllers;
using CBMSIT.UserData;
using System.Data;

namespace CBMSIT.ProjectCreation.Writers
{
    public class SPUGroupTRScenarioWriter : AbstractWriter
    {
        #region Private Members

        /// <summary>
        /// Maps classifier values to the spatial-unit group ID that forms half of each scenario
        /// key.
        /// </summary>
        private SpatialUnitWriter SPUWriter;

        #endregion

        public SPUGroupTRScenarioWriter(AbstractWriter parent, SpatialUnitWriter SPUWriter)
            : base(parent)
        {
            this.SPUWriter = SPUWriter;
        }

        public void WriteSPUGroupTRScenarios()
        {
            Status.AppendStatus(GenerationgSPUGroupTransitionRulesStatusString);
            // New IDs continue after the largest existing scenario ID and advance only when a new
            // pair is added.
            int CurrentSPUGroupTRScenario = ProjectDataset.GetMaxValue("SPUGroupTRScenarioID", CBMProjectTables.tblSPUGroupTRScenario) + 1;
            foreach (DisturbanceEvent DE in userdata.DisturbanceEvents)
            {
                int SPUGroupID = SPUWriter.GetSPUGroupID(DE.ClassifierValues);
                int distTypeID = projectCreationLookups.UserDistTypeIDToDistTypeIDLookup[
                    DE.DisturbanceType];
                string SPUGroupDistTypeKey =
                    projectCreationLookups.GetSPUGroupDistTypeKey(SPUGroupID,distTypeID);
                
                // A repeated pair is skipped, so two events with the same group and type share one
                // scenario.
                if (!projectCreationLookups.SPUGroupTRScenarioIDbySPUGroupAndDistTypeID.
                        ContainsKey(
                                SPUGroupDistTypeKey))
                {
                    DataRow SPUGroupTRScenarioRow = ProjectDataset[CBMProjectTables.tblSPUGroupTRScenario].NewRow();
                    SPUGroupTRScenarioRow["SPUGroupTRScenarioID"] =
                        CurrentSPUGroupTRScenario;
                    // The name carries the group, the user disturbance type and the new ID; the
                    // description omits the ID.
                    SPUGroupTRScenarioRow["Name"] =
                        string.Format(tblSPUGroupTRScenarioName,SPUGroupID,DE.DisturbanceType,CurrentSPUGroupTRScenario);
                    SPUGroupTRScenarioRow["Description"] =
                        string.Format(tblSPUGroupTRScenarioDescription,SPUGroupID,DE.DisturbanceType);
                    SPUGroupTRScenarioRow["SPUGroupID"] = SPUGroupID;
                    SPUGroupTRScenarioRow["DistTypeID"] = distTypeID;
                    ProjectDataset[CBMProjectTables.tblSPUGroupTRScenario].Rows.Add(SPUGroupTRScenarioRow);
                    projectCreationLookups.SPUGroupTRScenarioIDbySPUGroupAndDistTypeID.Add(
                        SPUGroupDistTypeKey, CurrentSPUGroupTRScenario);
                    CurrentSPUGroupTRScenario++;
                }
            }

            bool HasTransitionRules = false;

            if (userdata.TransitionRules != null)
            {
                foreach (TransitionRule tr in userdata.TransitionRules)
                {
                    // The first rule with a spatial reference ends the scan and turns off the
                    // static-rule section below; rules before it have already added their
                    // scenarios.
                    if (tr.SpatialReference != -1)
                    {
                        HasTransitionRules = true;
                        break;
                    }
                    int SPUGroupID = SPUWriter.GetSPUGroupID(tr.SourceClassifierValues);
                    int distTypeID = projectCreationLookups.UserDistTypeIDToDistTypeIDLookup[
                        tr.DisturbanceType];
                    string SPUGroupDistTypeKey =
                        projectCreationLookups.GetSPUGroupDistTypeKey(SPUGroupID, distTypeID);

                    if (!projectCreationLookups.SPUGroupTRScenarioIDbySPUGroupAndDistTypeID.
                            ContainsKey(
                                    SPUGroupDistTypeKey))
                    {
                        DataRow SPUGroupTRScenarioRow = ProjectDataset[CBMProjectTables.tblSPUGroupTRScenario].NewRow();
                        SPUGroupTRScenarioRow["SPUGroupTRScenarioID"] =
                            CurrentSPUGroupTRScenario;
                        SPUGroupTRScenarioRow["Name"] =
                            string.Format(tblSPUGroupTRScenarioName,SPUGroupID, tr.DisturbanceType, CurrentSPUGroupTRScenario);
                        SPUGroupTRScenarioRow["Description"] =
                            string.Format(tblSPUGroupTRScenarioDescription, SPUGroupID, tr.DisturbanceType);
                        SPUGroupTRScenarioRow["SPUGroupID"] = SPUGroupID;
                        SPUGroupTRScenarioRow["DistTypeID"] = distTypeID;
                        ProjectDataset[CBMProjectTables.tblSPUGroupTRScenario].Rows.Add(SPUGroupTRScenarioRow);
                        projectCreationLookups.SPUGroupTRScenarioIDbySPUGroupAndDistTypeID.Add(
                            SPUGroupDistTypeKey, CurrentSPUGroupTRScenario);
                        CurrentSPUGroupTRScenario++;
                    }
                }
            }

            if (!HasTransitionRules)
            {
                #region Write any static transition rules

                foreach (KeyValuePair<TransitionRule, List<TransitionRule>> de in
                    projectCreationLookups.TransitionSourceDestinationsCollection)
                {
                    // Each key is a source rule whose group and type pair must have been added
                    // above, otherwise the indexer throws KeyNotFoundException.
                    int SPUGroupID = SPUWriter.GetSPUGroupID(
                        de.Key.SourceClassifierValues);
                    // ClassifierSetIDsByName must already contain the source set's comma-joined
                    // name.
                    int ClassifierSetID =
                        projectCreationLookups.ClassifierSetIDsByName[classifierIndexing.GetClassifierSetName(
                            de.Key.SourceClassifierValues)];

                    int distTypeID = projectCreationLookups.UserDistTypeIDToDistTypeIDLookup[
                    de.Key.DisturbanceType];
                    string SPUGroupDistTypeKey =
                        projectCreationLookups.GetSPUGroupDistTypeKey(SPUGroupID, distTypeID);
                    // The counter variable now holds the looked-up ID, so no new scenario IDs are
                    // issued after this point.
                    CurrentSPUGroupTRScenario =
                        projectCreationLookups.SPUGroupTRScenarioIDbySPUGroupAndDistTypeID[SPUGroupDistTypeKey];
                    int OptionID = projectCreationLookups.OptionIDsByTransitionRule[de.Key];
                    DataRow SPUGroupTRScenarioLookupRow =
                        ProjectDataset[CBMProjectTables.tblSPUGroupTRScenarioLookup].NewRow();

                    SPUGroupTRScenarioLookupRow["SPUGroupTRScenarioID"] =
                        CurrentSPUGroupTRScenario;
                    SPUGroupTRScenarioLookupRow["ClassifierSetID"] =
                        ClassifierSetID;
                    SPUGroupTRScenarioLookupRow["OptionID"] =
                        OptionID;

                    // BeginSWAge, EndSWAge, BeginHWAge and EndHWAge are taken in that order from
                    // AgeClasses[0] through [3], so the array needs at least four entries.
                    SPUGroupTRScenarioLookupRow["BeginSWAge"] =
                        de.Key.AgeClasses[0];
                    SPUGroupTRScenarioLookupRow["EndSWAge"] =
                        de.Key.AgeClasses[1];
                    SPUGroupTRScenarioLookupRow["BeginHWAge"] =
                        de.Key.AgeClasses[2];
                    SPUGroupTRScenarioLookupRow["EndHWAge"] =
                        de.Key.AgeClasses[3];
                    
                    ProjectDataset[CBMProjectTables.tblSPUGroupTRScenarioLookup].Rows.Add(
                        SPUGroupTRScenarioLookupRow);
                }
                #endregion
            }

        }
    }
}
