/*
 * For each disturbance event, gets the spatial unit group ID from the shared SPU writer and the
 * project disturbance type from the shared lookups. It adds a tblDisturbanceGroupScenario row only
 * for the first event of each group and type pair, and stores the new ID under the combined key.
 * RunWriter later links every stored ID into the run's disturbance scenario, so this must run
 * before WriteRunTables.
 */
using CBMSIT.Controllers;
using CBMSIT.UserData;

namespace CBMSIT.ProjectCreation.Writers
{
    public class DisturbanceGroupScenarioWriter : AbstractWriter
    {
        /// <summary>
        /// Must be the same SPU writer the other writers use, so that group IDs agree across
        /// tables.
        /// </summary>
        private SpatialUnitWriter SPUWriter;

        public DisturbanceGroupScenarioWriter(AbstractWriter parent, SpatialUnitWriter SPUWriter)
            : base(parent)
        {
            this.SPUWriter = SPUWriter;
        }

        /// <summary>
        /// Writes one disturbance group scenario per spatial unit group and disturbance type pair
        /// that the disturbance events use.
        /// </summary>
        public void WriteDisturbanceGroupScenarios()
        {
            Status.AppendStatus(GeneratingDisturbanceGroupScenarioStatusString);
            foreach (DisturbanceEvent DE in userdata.DisturbanceEvents)
            {
                int SPUGroupID = SPUWriter.GetSPUGroupID(DE.ClassifierValues);
                // Throws KeyNotFoundException if the event's disturbance type was never mapped in
                // the shared lookup.
                int distTypeID = projectCreationLookups.UserDistTypeIDToDistTypeIDLookup[DE.DisturbanceType];
                string key = projectCreationLookups.GetSPUGroupDistTypeKey(SPUGroupID, distTypeID);
                // Deduplicates events: two events in group 4 with type 12 share one key and
                // produce one row. The name and description use the user's disturbance type rather
                // than the mapped ID.
                if (!projectCreationLookups.DisturbanceGroupScenarioBySPUGroupAndDistTypeID.ContainsKey(key))
                {
                    projectCreationLookups.DisturbanceGroupScenarioBySPUGroupAndDistTypeID.Add(key,
                        ProjectDataset.AddRowWithNextID(CBMProjectTables.tblDisturbanceGroupScenario,
                            "DisturbanceGroupScenarioID", "SPUGroupID", SPUGroupID, "DistTypeID", distTypeID,
                            "Name", string.Format(tblDisturbanceGroupScenarioRowName, SPUGroupID, DE.DisturbanceType),
                            "Description", string.Format(tblDisturbanceGroupScenarioRowDescription, SPUGroupID, DE.DisturbanceType)));
                }
            }
        }
    }
}
