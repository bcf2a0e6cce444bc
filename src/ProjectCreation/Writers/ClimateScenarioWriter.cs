using System;
using System.Collections.Generic;
using CBMSIT.Controllers;
using System.Data;

namespace CBMSIT.ProjectCreation.Writers
{
    public class ClimateScenarioWriter : AbstractWriter
    {
        public ClimateScenarioWriter(AbstractWriter parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Writes the climate scenario.
        /// </summary>
        public void WriteClimateScenario()
        {
            //The data is going to be written in the following way:
            // one SPUGroupClimateScenarioID gets assigned to each AdminEco
            //for all spatial units contained in each AdminEco, pull
            //out the default climate from that
            //also write the climate effects no matter what
            Status.AppendStatus(GeneratingClimateScenarioStatusString);
            // Each admin-eco group gets its own climate scenario, holding climate rows for every
            // spatial unit in the group.
            foreach (KeyValuePair<String, int> AdminEco in projectCreationLookups.SpuGroupIDByAdminEco)
            {
                // The maximum is re-read on each pass, so IDs stay unique only because each new
                // row is added to the table before the next read.
                int CurrentSPUGroupClimateScenarioID =
                    ProjectDataset.GetMaxValue("SPUGroupClimateScenarioID", CBMProjectTables.tblSPUGroupClimateScenario) + 1;
                DataRow SPUGroupClimateRow = ProjectDataset[CBMProjectTables.tblSPUGroupClimateScenario].NewRow();
                SPUGroupClimateRow["SPUGroupClimateScenarioID"] = CurrentSPUGroupClimateScenarioID;
                SPUGroupClimateRow["SPUGroupID"] = AdminEco.Value;
                SPUGroupClimateRow["Name"] =
                    String.Format(SPUGroupClimateScenarioName, CurrentSPUGroupClimateScenarioID);
                // The description uses the same format string as the name.
                SPUGroupClimateRow["Description"] =
                    String.Format(SPUGroupClimateScenarioName, CurrentSPUGroupClimateScenarioID);
                ProjectDataset[CBMProjectTables.tblSPUGroupClimateScenario].Rows.Add(SPUGroupClimateRow);
                projectCreationLookups.AddedSPUGroupClimateScenarioRows.Add(SPUGroupClimateRow);
                List<int> SpatialUnitIds = projectCreationLookups.SPUGroupToSPUIDLookup[AdminEco.Value];

                foreach (int SpatialUnitId in SpatialUnitIds)
                {
                    //get the default dataset id from the new projecttable.
                    int DefaultId = projectCreationLookups.UserSPUIDToDefaultSPUDataLookup[SpatialUnitId][0];
                    DataRow[] DefaultClimateRows =
                        lookup.tblClimateDefault.Select("DefaultSPUID = " + DefaultId);
                    foreach (DataRow ClimateRow in DefaultClimateRows)
                    {
                        DataRow NewClimateRow = ProjectDataset[CBMProjectTables.tblClimate].NewRow();
                        NewClimateRow["SPUGroupClimateScenarioID"] =
                            CurrentSPUGroupClimateScenarioID;
                        // Calendar years become time steps offset from 1980. Example: 1990 becomes
                        // 10; years before 1980 turn negative.
                        NewClimateRow["TimeStep"] =
                            Convert.ToInt32(ClimateRow["Year"]) - 1980;
                        NewClimateRow["MeanAnnualTemp"] = ClimateRow["MeanAnnualTemp"];
                        NewClimateRow["MeanAnnualPrecip"] = ClimateRow["MeanAnnualPrecip"];
                        ProjectDataset[CBMProjectTables.tblClimate].Rows.Add(NewClimateRow);
                    }
                } //end of SpatialUnitId loop

                //---------------------------------------------
                // Write default climate effect lookup
                //---------------------------------------------

                //get default climate effects
                //note: these are different than default values are the growth scaling are different and are not
                //.  normalized

                foreach (DataRow DefaultEffectRow in lookup.tblClimateEffectsDefault.Rows)
                {
                    // The full default effects table is copied once per scenario.
                    DataRow NewClimateEffectsRow = ProjectDataset[CBMProjectTables.tblClimateEffects].NewRow();
                    NewClimateEffectsRow["SPUGroupClimateScenarioID"] =
                        CurrentSPUGroupClimateScenarioID;

                    NewClimateEffectsRow["TempOnFireSlope"] =
                        DefaultEffectRow["TempOnFireSlope"];
                    NewClimateEffectsRow["TempOnFireIntercept"] =
                       DefaultEffectRow["TempOnFireIntercept"];

                    NewClimateEffectsRow["TempOnInsectsSlope"] =
                        DefaultEffectRow["TempOnInsectsSlope"];
                    NewClimateEffectsRow["TempOnInsectsIntercept"] =
                       DefaultEffectRow["TempOnInsectsIntercept"];

                    NewClimateEffectsRow["PrecipOnFireSlope"] =
                        DefaultEffectRow["PrecipOnFireSlope"];
                    NewClimateEffectsRow["PrecipOnFireIntercept"] =
                       DefaultEffectRow["PrecipOnFireIntercept"];

                    NewClimateEffectsRow["PrecipOnInsectsSlope"] =
                        DefaultEffectRow["PrecipOnInsectsSlope"];
                    NewClimateEffectsRow["PrecipOnInsectsIntercept"] =
                       DefaultEffectRow["PrecipOnInsectsIntercept"];

                    NewClimateEffectsRow["GrowthSlope"] =
                       DefaultEffectRow["GrowthSlope"];
                    NewClimateEffectsRow["GrowthIntercept"] =
                       DefaultEffectRow["GrowthIntercept"];
                    ProjectDataset[CBMProjectTables.tblClimateEffects].Rows.Add(NewClimateEffectsRow);
                }
            }//end for each AdminEco
        }//end of function WriteClimateScenario
    }
}
