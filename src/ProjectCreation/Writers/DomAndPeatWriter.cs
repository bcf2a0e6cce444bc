using System.Data;
using CBMSIT.Controllers;

namespace CBMSIT.ProjectCreation.Writers
{
	public class DomAndPeatWriter: AbstractWriter
	{

		public DomAndPeatWriter(AbstractWriter parent)
			: base(parent)
		{

		}

		/// <summary>
		/// Copies every default DOM and peat row into the project, tagging each with the run's
		/// RunDOMTurnoverScenarioID. SoilPoolID is copied as is, so default and project pool IDs
		/// must agree.
		/// </summary>
		public void WriteDOMAndPeatParameters()
		{
			Status.AppendStatus(GeneratingDomAndPeatParametersStatusString);

			//dom parameters
			//soilpoolID, DomAndPeatID,OrganicMatterDecayRate,ReferenceTemp,Q10,MaxDecayRate_Soil,MaxDecayRate_Hard,PropToAtm

			//note one key thing here - the soilpoolID in the defaults list matches the SoilPoolID's in the project list.
			//theoretically if those defaults ever changed then this wouldnt work anymore - timing issue with the database
			//and integer value coincidence.

			foreach (DataRow row in lookup.tblDOMParametersDefault.Rows)
			{
				DataRow newRow = ProjectDataset[CBMProjectTables.tblDOMParameters].NewRow();

				newRow["SoilPoolID"] = row["SoilPoolID"];
				newRow["RunDOMTurnoverScenarioID"] = projectCreationLookups.RunDOMTurnoverScenarioID;
				newRow["OrganicMatterDecayRate"] = row["OrganicMatterDecayRate"];
				newRow["ReferenceTemp"] = row["ReferenceTemp"];
				newRow["Q10"] = row["Q10"];
				newRow["MaxDecayRate_soft"] = row["MaxDecayRate_soft"];
				newRow["MaxDecayRate_hard"] = row["MaxDecayRate_hard"];
				newRow["PropToAtmosphere"] = row["PropToAtmosphere"];

				ProjectDataset[CBMProjectTables.tblDOMParameters].Rows.Add(newRow);
			}

			// Peat rows follow the same pattern, copying only the annual carbon addition and loss
			// rate from the defaults.
			foreach (DataRow row in lookup.tblPeatDefault.Rows)
			{
				DataRow newRow = ProjectDataset[CBMProjectTables.tblPeat].NewRow();

				newRow["SoilPoolID"] = row["SoilPoolID"];
				newRow["RunDOMTurnoverScenarioID"] = projectCreationLookups.RunDOMTurnoverScenarioID;
				newRow["AnnualCarbonAddition"] = row["AnnualCarbonAddition"];
				newRow["AnnualCarbonLossRate"] = row["AnnualCarbonLossRate"];

				ProjectDataset[CBMProjectTables.tblPeat].Rows.Add(newRow);
			}
		}

	}
}
