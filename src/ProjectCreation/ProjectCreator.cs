using System.IO;
using CBMSIT.Controllers;
using CBMSIT.Mapping;
using CBMSIT.ProjectCreation.Writers;
using CBMSIT.UserData;

namespace CBMSIT.ProjectCreation
{
    /// <summary>
    /// Writes the imported and mapped data into the project database at DBPath: a new project,
    /// or, in add-data mode, more data in an existing one. Every writer is made from this one and
    /// shares its dataset, lookups, log and status.
    /// </summary>
    public class ProjectCreator : AbstractWriter
    {
        public ProjectCreator(string DBPath, string ProjectName, CBMDefaultsLookup lookup,
            UserDataSet userdata, MappingOptions mapping, bool AddDataMode, Log Log,
            ProjectCreationStatus Status)
            : this(DBPath, ProjectName, new CBMProjectDataSet(DBPath, Status), lookup, userdata,
                mapping, AddDataMode, Log, Status)
        {
        }

        private ProjectCreator(string DBPath, string ProjectName, CBMProjectDataSet ProjectDataset,
            CBMDefaultsLookup lookup, UserDataSet userdata, MappingOptions mapping, bool AddDataMode,
            Log Log, ProjectCreationStatus Status)
            : base(mapping, ProjectDataset, new DefaultRows(lookup), userdata,
                new ClassifierIndexing(userdata), lookup, new ProjectCreationLookups(ProjectDataset, Log),
                AddDataMode, Log, Status)
        {
            this.projectpath = DBPath;
            this.ProjectName = ProjectName;
        }

        /// <summary>
        /// Runs the writers in an order that fills each lookup before it is read, then saves
        /// every change. A ProjectCreationException stops it; its message is logged, shown as a
        /// status line and thrown on, and a new project file is deleted.
        /// </summary>
        public void CreateProject()
        {
            try
            {
                Status.AppendStatus(AddDataMode ? StartingProjectAppend : StartingProjectCreation);
                classifierIndexing.OptimizeOutSpatialUnitWildcardValues(mapping);
                classifierIndexing.BuildIndexes();
                if (!AddDataMode)
                {
                    WriteSchema();
                }
                new AgeClassWriter(this).WriteAgeClasses();
                new ClassifierWriter(this).WriteClassifiers();
                SpatialUnitWriter SPUWriter = new SpatialUnitWriter(this);
                SPUWriter.WriteSpatialUnits();
                new DisturbanceTypeWriter(this).WriteDisturbanceTypes();
                if (AddDataMode)
                {
                    new SpeciesTypeWriter(this).AppendSpeciesTypes();
                }
                else
                {
                    new SpeciesTypeWriter(this).WriteSpeciesTypes();
                }
                new GrowthCurveWriter(this).WriteGrowthCurves();
                new InventoryWriter(this, SPUWriter).WriteInventory();
                new TransitionRuleWriter(this).WriteTransitionRules();
                new DisturbanceGroupScenarioWriter(this, SPUWriter).WriteDisturbanceGroupScenarios();
                new SPUGroupTRScenarioWriter(this, SPUWriter).WriteSPUGroupTRScenarios();
                new DisturbanceEventWriter(this, SPUWriter).WriteDisturbanceEvents();
                new DMScenarioWriter(this).WriteDMScenarios();
                new ClimateScenarioWriter(this).WriteClimateScenario();
                new SPUGroupErScenarioWriter(this).WriteSPUGroupERScenario();
                RunWriter runWriter = new RunWriter(this);
                runWriter.WriteRunTables();
                new DomAndPeatWriter(this).WriteDOMAndPeatParameters();
                runWriter.WriteStandInitialization();
                new SimulationWriter(this).WriteSimulation();

                Status.AppendStatus(WritingChangesToDatabaseStatusString);
                ProjectDataset.UpdateAllChanges();
                Status.AppendStatus(DoneStatusString);
            }
            catch (ProjectCreationException ex)
            {
                Log.WriteLine(ex.Message);
                Status.AppendStatus(ex.Message);
                if (!AddDataMode)
                {
                    // nothing was saved: drop the new file, so that a corrected try starts anew
                    ProjectDataset.Close();
                    File.Delete(projectpath);
                }
                throw;
            }
            finally
            {
                ProjectDataset.Close();
            }
        }

        /// <summary>
        /// Creates the project's tables from the schema embedded in this assembly.
        /// </summary>
        private void WriteSchema()
        {
            string schema;
            using (StreamReader reader = new StreamReader(GetType().Assembly.GetManifestResourceStream(
                "CBMSIT.ProjectCreation.ProjectSchema.sql")))
            {
                schema = reader.ReadToEnd();
            }
            new CBMDBObject(projectpath).ExecuteSQLScript(schema);
        }
    }
}
