using System;
using System.Data;
using CBMSIT.Controllers;
namespace CBMSIT.ProjectCreation.Writers
{
	public class SimulationWriter : AbstractWriter
	{
		public SimulationWriter(AbstractWriter project)
			: base(project)
		{
            
		}

		/// <summary>
		/// The new SimulationID is the current maximum plus one, so it stays unique within the
		/// loaded dataset.
		/// </summary>
		public void WriteSimulation()
		{
			Status.AppendStatus(GeneratingSimulationStatusString);

			int simID = ProjectDataset.GetMaxValue("SimulationID", CBMProjectTables.tblSimulation) + 1;
			DataRow newRow = ProjectDataset[CBMProjectTables.tblSimulation].NewRow();

			newRow["SimulationID"] = simID;
			newRow["Name"] = string.Format(tblSimulationName, ProjectName, simID);
			// The Description column is filled with the creation time.
			newRow["Description"] = DateTime.Now;

			newRow["StandInitID"] = projectCreationLookups.StandInitID;
			newRow["RunID"] = projectCreationLookups.RunID;
			// Results DB name and path start empty.
			newRow["ResultsDBName"] = "";
			newRow["ResultsDBPath"] = "";

			//this is carried over from earlier code, i dont think we actually track regen rule 
			//versioning at all - only in the code.
			newRow["RulesVersionID"] = 4;

			//in the prev c++ version of cbm-exe, only used for sim type 2
			//and even then it was never used in the main loop - i believe i can safely set it to
			//a default.
			newRow["NumberOfYearsInTimestep"] = 1; 

			ProjectDataset[CBMProjectTables.tblSimulation].Rows.Add(newRow);

		}
	}
}
