/*
 * Turns the user's transition rules into project rows: one tblTransitionRuleOptions row for each
 * group of rules that the lookup dictionary treats as the same key, and
 * tblTransitionRuleOptionsLookup rows giving that group's destinations and proportions. A first
 * pass groups the rules in TransitionSourceDestinationsCollection, assigns OptionIDs and writes
 * the option rows. A second pass walks the groups, writes one lookup row per destination, and adds
 * a row for any remaining proportion that keeps the source classifier set. Results are shared
 * through projectCreationLookups, and a ProjectCreationException is thrown when a group's
 * proportions add up to more than 1.
 */
using System;
using System.Collections.Generic;
using System.Data;

using CBMSIT.UserData;
using CBMSIT.Controllers;

using Global;


namespace CBMSIT.ProjectCreation.Writers
{
    public class TransitionRuleWriter : AbstractWriter
    {
        public TransitionRuleWriter(AbstractWriter parent) : base(parent) { }
               
        /// <summary>
        /// Writes the TransitionRules in the parsed data to the Project Dataset
        /// </summary>
        public void WriteTransitionRules()
        {
            Status.AppendStatus(GeneratingTransitionRulesStatusString);
            // OptionIDs continue after the existing maximum; if that maximum plus one comes to 0,
            // numbering starts at 1 instead.
            int transitionOptionID = ProjectDataset.GetMaxValue("OptionID", CBMProjectTables.tblTransitionRuleOptions) + 1;
            if (transitionOptionID == 0) transitionOptionID = 1;
            //If transition rules aren't used
            if( userdata.TransitionRules == null ) return;
            //build the transition option lookups
            foreach (TransitionRule item in userdata.TransitionRules)
            {
                projectCreationLookups.GetClassifierSetID(
                    classifierIndexing.GetClassifierSetName(item.SourceClassifierValues)
                );
                // Rules that count as equal dictionary keys share the first rule's option; only
                // that first rule adds an option row and an OptionID, and later ones are added to
                // its destination list.
                if (!projectCreationLookups.TransitionSourceDestinationsCollection.ContainsKey(item))
                {
                    projectCreationLookups.TransitionSourceDestinationsCollection.Add(item, new List<TransitionRule>() { item });
                    projectCreationLookups.OptionIDsByTransitionRule.Add(item, transitionOptionID);

                    DataRow row = ProjectDataset[CBMProjectTables.tblTransitionRuleOptions].NewRow();
                    row["OptionID"] = transitionOptionID;
                    // AgeClasses must hold at least four entries, read in this order: softwood
                    // begin and end, then hardwood begin and end; a shorter list throws.
                    int beginSWAge = item.AgeClasses[0];
                    int endSWAge = item.AgeClasses[1];
                    int beginHWAge = item.AgeClasses[2];
                    int endHWAge = item.AgeClasses[3];

                    row["BeginSWAge"] = beginSWAge;
                    row["EndSWAge"] = endSWAge;
                    row["BeginHWAge"] = beginHWAge;
                    row["EndHWAge"] = endHWAge; 
                    // The description template from resources receives six arguments: disturbance
                    // type, source classifier set name and the four ages.
                    row["Description"] = string.Format(
                        StringUtilities.GetStringResource("CBMGIT_DisturbanceForTypeAndAge"),
                        item.DisturbanceType,
                        classifierIndexing.GetClassifierSetName(item.SourceClassifierValues),
                        beginSWAge,endSWAge,beginHWAge,endHWAge);
                    ProjectDataset[CBMProjectTables.tblTransitionRuleOptions].Rows.Add(row);

                    // The key combines the source classifier set name with the disturbance type,
                    // so rules with equal sets and types share one list.
                    string key = classifierIndexing.GetClassifierSetNameAndDisturbanceTypeKey(
                        item.SourceClassifierValues, item.DisturbanceType);

                    //Apply flag: same as basic transition, but do not set spatially-explicit templates
                    if (item.SpatialReference == -1)
                    {
                        // Only rules with SpatialReference -1 are indexed by this key; the first
                        // rule for a key also adds the key to TransitionRuleLookupTree.
                        if (projectCreationLookups.TransitionRulesByClassifierKeyAndDistType.ContainsKey(key))
                            projectCreationLookups.TransitionRulesByClassifierKeyAndDistType[key].Add(item);
                        else
                        {
                            projectCreationLookups.TransitionRulesByClassifierKeyAndDistType.Add(key,
                                new List<TransitionRule>() { item }
                                );
                            projectCreationLookups.TransitionRuleLookupTree.Add(key);
                        }
                    }
                    // The ID only advances when an option row was written, so IDs stay
                    // consecutive.
                    transitionOptionID++;
                }
                else projectCreationLookups.TransitionSourceDestinationsCollection[item].Add(item);
            }

            // OptionNumber runs across every option written in this pass, so each lookup row gets
            // a new number that follows the table's existing maximum.
            int optionNumber = ProjectDataset.GetMaxValue("OptionNumber", CBMProjectTables.tblTransitionRuleOptionsLookup) + 1;
            foreach (KeyValuePair<TransitionRule, List<TransitionRule>> KVP in projectCreationLookups.TransitionSourceDestinationsCollection)
            {
                // Every group key has an OptionID, because both dictionaries gain the key together
                // in the first pass.
                int optionID = projectCreationLookups.OptionIDsByTransitionRule[KVP.Key];
                double propSum = 0.0;

                foreach (TransitionRule destination in KVP.Value)
                {
                    int classifierSetID = projectCreationLookups.GetClassifierSetID(classifierIndexing.GetClassifierSetName(destination.TargetClassifierValues));
                    DataRow row = ProjectDataset[CBMProjectTables.tblTransitionRuleOptionsLookup].NewRow();
                    row["OptionID"] = optionID;
                    row["OptionNumber"] = optionNumber;
                    // Percent is stored as a fraction; for example, 30 is written as 0.3.
                    row["Proportion"] = destination.Percent / 100.0;
                    row["ManagementTypeID"] = 1;
                    row["ClassifierSetID"] = classifierSetID;
                    row["RegenDelay"] = destination.RegenDelay;
                    row["ResetAge"] = destination.ResetAge;
                    ProjectDataset[CBMProjectTables.tblTransitionRuleOptionsLookup].Rows.Add(row);
                    propSum += destination.Percent / 100.0;
                    optionNumber++;
                }

                // Rounding to four places lets tiny floating-point excess pass; destinations of 60
                // and 50 add up to 1.1 and throw, naming the group's key rule.
                if (Math.Round(propSum, 4) > 1)
                {
                    throw new ProjectCreationException( string.Format( TransitionRuleProportionSumError, KVP.Key.ToString(), Math.Round(propSum, 4)));
                }

                // The remainder goes to a row that points at the key rule's own source classifier
                // set, with no regeneration delay and no age reset. For example, destinations of
                // 30 and 50 leave 0.2. The comparison uses the unrounded sum, so a tiny remainder
                // can still add a row.
                if (propSum < 1) // Insert rows for transition to the same state.
                {
                    int classifierSetID = projectCreationLookups.GetClassifierSetID(classifierIndexing.GetClassifierSetName(KVP.Key.SourceClassifierValues));

                    DataRow row = ProjectDataset[CBMProjectTables.tblTransitionRuleOptionsLookup].NewRow();
                    row["OptionID"] = optionID;
                    row["OptionNumber"] = optionNumber;
                    row["Proportion"] = 1 - propSum;
                    row["ManagementTypeID"] = 1;
                    row["ClassifierSetID"] = classifierSetID;
                    row["RegenDelay"] = 0;
                    row["ResetAge"] = 0;
                    ProjectDataset[CBMProjectTables.tblTransitionRuleOptionsLookup].Rows.Add(row);
                    // The remainder row uses up a number, so the next group's numbering follows on
                    // from it.
                    optionNumber ++;
                }
            }
        }
    }
}
