/*
 * Turns each user disturbance event into one tblDisturbanceEvents row. When the event sets any age
 * or eligibility limit, it also adds a criteria row plus one lookup row per set criterion, and
 * identical criteria strings reuse one CriteriaID within a call. The event's disturbance type,
 * sort mode and target decide the sorting condition, format and amount columns. Its spatial-unit
 * group, scenario, classifier set and transition option are resolved through the SPU writer,
 * projectCreationLookups and classifierIndexing, and a missing key throws from the dictionary
 * indexers.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CBMSIT.UserData;
using System.Data;
using CBMSIT.Controllers;

namespace CBMSIT.ProjectCreation.Writers
{
    public class DisturbanceEventWriter : AbstractWriter
    {
        /// <summary>
        /// Maps an event's classifier values to its spatial-unit group ID.
        /// </summary>
        private SpatialUnitWriter SPUWriter;

        public DisturbanceEventWriter(AbstractWriter parent, SpatialUnitWriter SPUWriter)
            : base(parent)
        {
            this.SPUWriter = SPUWriter;
        }

        public void WriteDisturbanceEvents()
        {
            Status.AppendStatus(GeneratingDisturbanceEventsStatusString);
            // key is the comma separated criteria values   value is disturbance criteria id
            Dictionary<string, int> AddedDisturbanceCriteria =
                new Dictionary<string, int>();
            // IDs continue after the largest existing value; a result of 0 is raised to 1 so
            // numbering starts at 1.
            int CurrentCriteriaID = ProjectDataset.GetMaxValue("CriteriaID", CBMProjectTables.tblDisturbanceEventCriteria) + 1;
            if (CurrentCriteriaID == 0) { CurrentCriteriaID = 1; }
            int CurrentDisturbanceEventID = ProjectDataset.GetMaxValue("DisturbanceEventID", CBMProjectTables.tblDisturbanceEvents) + 1;
            if (CurrentDisturbanceEventID == 0) { CurrentDisturbanceEventID = 1; }
            // Set by one of the branches below for every event before it is written.
            int AssignedCriteriaID = -1;
            foreach (DisturbanceEvent DE in userdata.DisturbanceEvents)
            {
                StringBuilder sbCriteria = new StringBuilder();
                bool HasCriteria = false;
                double[] EligibilityParameters = DE.EligibilityParameters;
                // Criteria fields are the age classes followed by the eligibility parameters (4
                // and 21 by default), with -1 meaning unset. An event whose fields are all -1 gets
                // CriteriaID -1.
                for (int i = 0; i < DE.AgeClasses.Length; i++)
                {
                    int val = DE.AgeClasses[i];
                    sbCriteria.Append(val + ",");
                    if (val != -1) { HasCriteria = true; }
                }
                for (int i = 0; i < EligibilityParameters.Length; i++)
                {
                    // Convert.ToInt32 rounds to nearest with ties to even, so 2.5 becomes 2 and
                    // 2.6 becomes 3. Events differing only in such fractions therefore share a
                    // criteria string and a CriteriaID.
                    int val = Convert.ToInt32(EligibilityParameters[i]);
                    sbCriteria.Append(val + ",");
                    if (val != -1) { HasCriteria = true; }
                }
                string CriteriaValuesCommaSeparated =
                    sbCriteria.ToString().TrimEnd(',');
                if (HasCriteria)
                {
                    #region Write Disturbance Criteria Information

                    // The joined string is the dedup key; a later event with exactly the same
                    // fields gets the stored ID instead of a new row.
                    if (!AddedDisturbanceCriteria.ContainsKey(CriteriaValuesCommaSeparated))
                    {
                        AddedDisturbanceCriteria.Add(CriteriaValuesCommaSeparated,
                            CurrentCriteriaID);
                        DataRow DisturbanceEventCriteriaRow = ProjectDataset[CBMProjectTables.tblDisturbanceEventCriteria].NewRow();
                        DisturbanceEventCriteriaRow["CriteriaID"] =
                            CurrentCriteriaID;
                        DisturbanceEventCriteriaRow["Description"] =
                            CriteriaValuesCommaSeparated;
                        ProjectDataset[CBMProjectTables.tblDisturbanceEventCriteria].Rows.Add(DisturbanceEventCriteriaRow);
                        // Each field's position i is cast to its SIT criteria type, so the field
                        // order built above fixes the meaning of every value.
                        string[] eventCriteriaValues = CriteriaValuesCommaSeparated.Split(',');
                        for (int i = 0; i < eventCriteriaValues.Length; i++)
                        {
                            int value = Convert.ToInt32(eventCriteriaValues[i]);
                            // Unset fields get no lookup row, so criteria with two set fields
                            // produce one criteria row and two lookup rows.
                            if (value != -1)
                            {
                                DataRow DisturbanceEventCriteriaLookupRow =
                                    ProjectDataset[CBMProjectTables.tblDisturbanceEventCriteriaLookup].NewRow();
                                DisturbanceEventCriteriaLookupRow["CriteriaID"]
                                    = CurrentCriteriaID;
                                SITDisturbanceCriteriaTypes criteriaType = (SITDisturbanceCriteriaTypes)i;
                                ProjectDisturbanceCriteriaTypes projectCriteriaType =
                                    lookup.SITtoProjectDBCriteriaTypeIDLookup[criteriaType];
                                // Criteria last dist type values come from the userdata.
                                if (projectCriteriaType == ProjectDisturbanceCriteriaTypes.MinLastDisturbanceType)
                                {
                                    // For the last-disturbance-type criterion, the number is a
                                    // user disturbance type ID, translated through its string form
                                    // to the project's ID; the indexer throws if that ID is
                                    // unknown.
                                    DisturbanceEventCriteriaLookupRow["CRValue"] =
                                        projectCreationLookups.UserDistTypeIDToDistTypeIDLookup[value.ToString()];
                                }
                                else
                                {
                                    DisturbanceEventCriteriaLookupRow["CRValue"] =
                                        value;
                                }
                                DisturbanceEventCriteriaLookupRow["CriteriaTypeID"] =
                                    (int)projectCriteriaType;
                                ProjectDataset[CBMProjectTables.tblDisturbanceEventCriteriaLookup].Rows.Add(DisturbanceEventCriteriaLookupRow);
                            }
                        }
                        // The counter advances only when a new criteria row is written.
                        AssignedCriteriaID = CurrentCriteriaID;
                        CurrentCriteriaID++;
                    }
                    else
                    {
                        AssignedCriteriaID = AddedDisturbanceCriteria[CriteriaValuesCommaSeparated];
                    }
                    #endregion
                }
                else
                {
                    AssignedCriteriaID = -1; // means no critera
                }

                string userDisturbanceTypeName = DE.DisturbanceType;
                // The user type name leads to a default type name and then to its default row,
                // whose DistTypeID drives the sort rule below.
                string defaultDistTypeName =
                    projectCreationLookups.UserDistTypeIDToDefaultDistTypeNameLookup[userDisturbanceTypeName];
                DataRow DefaultDisturbanceRow = defaultRowMapping.DefaultDisturbanceTypeRowsByName[defaultDistTypeName];
                int DefaultDistTypeID = Convert.ToInt32(DefaultDisturbanceRow["DistTypeID"]);
                int DistFormat = 0;
                double DistArea = 0.0f;
                double MerchCarbonToDisturb = 0.0f;
                double PropOfRecordToDisturb = 0.0f;
                // SortingConditon:
                // 0 = oldest to youngest
                // 1 = youngest to oldest
                // 2 = merch carbon
                // 3 = proportions of records
                // 4 = proportions of area
                // 5 = SPU VOID
                // 6 = merchantable volume (stemwood, branches, bark 
                //     snags and dom litter) AFTOS region 0 = boreal 1 = temperate)
                // 7 = stemwood, branches and bark AFTOS(region 0 = boreal 1 = temperate)
                // 8 = stemwood and branch AFTOS (region 0 = boreal 1 = temperate)
                int SortingCondition;
                // An SVOID sort ignores the target: format 1 and a proportion of 1.0 are written,
                // while area and merchantable carbon stay 0.
                if (DE.Sort == SortType.SVOID)
                {
                    SortingCondition = 5;
                    DistFormat = 1;
                    PropOfRecordToDisturb = 1.0f;
                }
                else
                {
                    // The sort is 6 for default IDs 1, 2, 12 to 15 and 132 to 141, and 3
                    // otherwise; for example, ID 13 with an Area target keeps 6 and writes
                    // DistArea = TargetSum.
                    if ((DefaultDistTypeID == 1) || (DefaultDistTypeID == 2) || (DefaultDistTypeID > 11 && DefaultDistTypeID < 16) ||
                        (DefaultDistTypeID > 131 && DefaultDistTypeID < 142))
                        SortingCondition = 6;
                    else
                        SortingCondition = 3;
                    // Area keeps that sort, while Merchantable and Proportion replace it with 2
                    // and 1. A target outside these three leaves format 0 and all three amounts at
                    // 0.
                    switch (DE.target)
                    {
                        #region Switch on DE.target
                        case TargetType.Area:
                            {
                                DistFormat = 1; // Area
                                DistArea = DE.TargetSum;
                                MerchCarbonToDisturb = 0.0f;
                                PropOfRecordToDisturb = 0.0f;
                                break;
                            }
                        case TargetType.Merchantable:
                            {
                                DistFormat = 2; // Merchantable
                                SortingCondition = 2;
                                DistArea = 0.0f;
                                MerchCarbonToDisturb = DE.TargetSum;
                                PropOfRecordToDisturb = 0.0f;
                                break;
                            }
                        case TargetType.Proportion:
                            {
                                DistFormat = 3; // Proportion
                                SortingCondition = 1;
                                DistArea = 0.0f;
                                MerchCarbonToDisturb = 0.0f;
                                PropOfRecordToDisturb = DE.TargetSum;
                                break;
                            }
                        #endregion
                    }
                }
                int SPUGroupID = SPUWriter.GetSPUGroupID(DE.ClassifierValues);
                int distTypeID = projectCreationLookups.UserDistTypeIDToDistTypeIDLookup[DE.DisturbanceType];
                string SPUGroupDistTypeKey =
                    projectCreationLookups.GetSPUGroupDistTypeKey(SPUGroupID,distTypeID);
                // Uses the disturbance group scenario recorded for this group and type pair; the
                // indexer throws if none was recorded before this writer runs.
                int DisturbanceGroupScenarioID = projectCreationLookups.DisturbanceGroupScenarioBySPUGroupAndDistTypeID[SPUGroupDistTypeKey];

                #region Write disturbance info for the disturbance event
                // Looked up by the same comma-joined set name that classifierIndexing produces.
                int ClassifierSetID = projectCreationLookups.GetClassifierSetID(
                    classifierIndexing.GetClassifierSetName(DE.ClassifierValues));

                DataRow DisturbanceEventRow = ProjectDataset[CBMProjectTables.tblDisturbanceEvents].NewRow();
                DisturbanceEventRow["DisturbanceEventID"] =
                    CurrentDisturbanceEventID;
                DisturbanceEventRow["DisturbanceGroupScenarioID"] =
                    DisturbanceGroupScenarioID;
                DisturbanceEventRow["SVOID"] =
                    DE.SpatialReference;
                // Start and finish are both DisturbanceYear, so each event covers a single time
                // step.
                DisturbanceEventRow["TimeStepStart"] =
                    DE.DisturbanceYear;
                DisturbanceEventRow["TimeStepFinish"] =
                    DE.DisturbanceYear;
                DisturbanceEventRow["Efficiency"] =
                    DE.Efficiency;
                DisturbanceEventRow["SortingCondition"] =
                    SortingCondition;
                DisturbanceEventRow["DistFormat"] =
                    DistFormat;
                DisturbanceEventRow["DistArea"] =
                    DistArea;
                DisturbanceEventRow["MerchCarbonToDisturb"] =
                    MerchCarbonToDisturb;
                DisturbanceEventRow["PropOfRecordToDisturb"] =
                    PropOfRecordToDisturb;
                DisturbanceEventRow["ClassifierSetID"] =
                    ClassifierSetID;
                DisturbanceEventRow["CriteriaID"] =
                    AssignedCriteriaID;

                // Get transition rule (if any) for this disturbance event
                string nameAndDistTypeKey = classifierIndexing.GetClassifierSetNameAndDisturbanceTypeKey(
                    DE.ClassifierValues, DE.DisturbanceType);
                // An event without a spatial reference takes the closest match of its set name
                // plus disturbance type in the transition-rule tree, then uses the option ID of
                // the first rule listed under that match. No match gives -1.
                if (DE.SpatialReference == -1)
                {
                    string match =
                        projectCreationLookups.TransitionRuleLookupTree.GetBestMatch(nameAndDistTypeKey);
                    if (match != null)
                    {
                        List<TransitionRule> trs =
                            projectCreationLookups.TransitionRulesByClassifierKeyAndDistType[match];
                        foreach(TransitionRule tr in trs)
                        {
                            int OptionID = projectCreationLookups.OptionIDsByTransitionRule[tr];
                            DisturbanceEventRow["OptionID"] = OptionID;
                            break; // get first one, arbitrarily
                        }
                    }
                    else
                    {
                        DisturbanceEventRow["OptionID"] = -1;
                    }
                }
                else
                {
                    // A spatial event probes the collection with a rule holding only its
                    // disturbance type and spatial reference. If found, the first destination
                    // rule's option ID is used; otherwise -1.
                    int OptionID = -1;
                    TransitionRule key = new TransitionRule();
                    key.DisturbanceType = DE.DisturbanceType;
                    key.SpatialReference = DE.SpatialReference;
                    if (projectCreationLookups.TransitionSourceDestinationsCollection.ContainsKey(key))
                    {
                        OptionID = projectCreationLookups.OptionIDsByTransitionRule[
                            projectCreationLookups.TransitionSourceDestinationsCollection[key][0]];
                    }
                    DisturbanceEventRow["OptionID"] = OptionID;
                }
                
                DisturbanceEventRow["OverrideStaticTR"] =
                    false;
                ProjectDataset[CBMProjectTables.tblDisturbanceEvents].Rows.Add(DisturbanceEventRow);
                // Each user event yields exactly one event row, and the ID advances after each.
                CurrentDisturbanceEventID++;

                #endregion
            }
        }
    }
}
