/*
 * Builds the run from scenario rows that earlier writers stored in the shared lookups. The DM and
 * climate scenarios use the added SPU group rows, and the disturbance scenario uses the IDs that
 * DisturbanceGroupScenarioWriter stored. Each run-level scenario gets a new ID plus one lookup row
 * per stored scenario, and the tblRunTable row ties all four together. Those writers must run
 * first, or the lookup tables stay empty. WriteStandInitialization adds its single row
 * independently.
 */
using System.Data;
using CBMSIT.Controllers;

namespace CBMSIT.ProjectCreation.Writers
{
    public class RunWriter : AbstractWriter
    {
        public RunWriter(AbstractWriter parent) : base(parent) { }

        /// <summary>
        /// Writes the run: a DOM turnover scenario, a DM scenario, a climate scenario and a
        /// disturbance scenario, each linking the scenario rows of this project creation, and the
        /// tblRunTable row that names them.
        /// </summary>
        public void WriteRunTables()
        {
            Status.AppendStatus(GeneratingRunTablesStatusString);
            // The DOM turnover ID is kept on the shared lookups, unlike the three scenario IDs
            // below that stay local. No lookup rows are written for it.
            projectCreationLookups.RunDOMTurnoverScenarioID = ProjectDataset.AddRowWithNextID(
                CBMProjectTables.tblRunDOMTurnoverScenario, "RunDOMTurnoverScenarioID",
                "Name", string.Format(RunDOMTurnoverAssumption, ProjectName));

            int runDMScenarioID = ProjectDataset.AddRowWithNextID(CBMProjectTables.tblRunDMScenario, "RunDMScenarioID",
                "Name", string.Format(RunDMScenario, ProjectName));
            // Adds one lookup row per stored SPU group DM scenario row. An empty list leaves the
            // run DM scenario with no members.
            foreach (DataRow row in projectCreationLookups.AddedSPUGroupDMScenarioRows)
            {
                ProjectDataset.AddRow(CBMProjectTables.tblRunDMScenarioLookup, "RunDMScenarioID", runDMScenarioID,
                    "SPUGroupDMScenarioID", row["SPUGroupDMScenarioID"]);
            }

            int runClimateScenarioID = ProjectDataset.AddRowWithNextID(CBMProjectTables.tblRunClimateScenario,
                "RunClimateScenarioID", "Name", string.Format(RunClimateScenario, ProjectName));
            foreach (DataRow row in projectCreationLookups.AddedSPUGroupClimateScenarioRows)
            {
                ProjectDataset.AddRow(CBMProjectTables.tblRunClimateScenarioLookup,
                    "RunClimateScenarioID", runClimateScenarioID,
                    "SPUGroupClimateScenarioID", row["SPUGroupClimateScenarioID"]);
            }

            int runDisturbanceScenarioID = ProjectDataset.AddRowWithNextID(CBMProjectTables.tblRunDisturbanceScenario,
                "RunDisturbanceScenarioID", "Name", string.Format(RunDisturbanceScenario, ProjectName));
            // Links every disturbance group scenario stored during disturbance writing, one row
            // per dictionary value.
            foreach (int disturbanceGroupScenarioID in projectCreationLookups.DisturbanceGroupScenarioBySPUGroupAndDistTypeID.Values)
            {
                ProjectDataset.AddRow(CBMProjectTables.tblRunDisturbanceScenarioLookup,
                    "RunDisturbanceScenarioID", runDisturbanceScenarioID,
                    "DisturbanceGroupScenarioID", disturbanceGroupScenarioID);
            }

            // Written last because it references the four run scenario IDs created above. The new
            // RunID is stored on the shared lookups.
            projectCreationLookups.RunID = ProjectDataset.AddRowWithNextID(CBMProjectTables.tblRunTable, "RunID",
                "Name", string.Format(tblRunTableName, ProjectName),
                "RunDOMTurnoverScenarioID", projectCreationLookups.RunDOMTurnoverScenarioID,
                "RunDMScenarioID", runDMScenarioID, "RunClimateScenarioID", runClimateScenarioID,
                "RunDisturbanceScenarioID", runDisturbanceScenarioID);
        }

        /// <summary>
        /// Writes the stand initialization that the simulation names.
        /// </summary>
        public void WriteStandInitialization()
        {
            Status.AppendStatus(GeneratingStandInitializationStatusString);
            // Stores the new StandInitID on the shared lookups. Each call adds another row.
            projectCreationLookups.StandInitID = ProjectDataset.AddRowWithNextID(
                CBMProjectTables.tblStandInitialization, "StandInitID",
                "Name", string.Format(StandInitScenario, ProjectName));
        }
    }
}
