/*
 * Builds projects with ProjectCreator directly from imported user data and a mapping set up in
 * code, then queries the written database. The checks cover events, criteria, transition options,
 * disturbance matrices, climate, growth curves and simulation rows. Each test instance has its own
 * defaults file and project path, and Create and Read always work on that pair.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using CBMSIT.Controllers;
using CBMSIT.Mapping;
using CBMSIT.ProjectCreation;
using CBMSIT.UserData;
using Xunit;

namespace CBMSIT.Tests
{
    /// <summary>
    /// Project creation from the imported data/import file set onto the made-up defaults, in
    /// normal and add-data mode, and the ways it stops on bad data.
    /// </summary>
    public class ProjectCreationTests
    {
        /// <summary>
        /// Fields are set up again for each test instance, so every test starts with a fresh
        /// defaults file and a project path that has not been written yet.
        /// </summary>
        readonly string aidb = TestDatabases.CreateDefaults(TestDatabases.NewFile());
        readonly string project = TestDatabases.NewFile();

        /// <summary>
        /// Maps the data as a user would: Region is the spatial unit classifier, Species the
        /// species classifier.
        /// </summary>
        public static MappingOptions Map(UserDataSet data)
        {
            MappingOptions mapping = new MappingOptions();
            // Joined mode maps each Region value directly to a whole default spatial unit name;
            // the keys are classifier value descriptions and the values are default names.
            mapping.SpatialUnitOptions.ClassifierMode = SpatialUnitClassifierMode.JoinedAdminEcoClassifier;
            mapping.SpatialUnitOptions.SPUClassifier = data.Classifiers[1];
            mapping.SpatialUnitOptions.SPUClassifierMapping.Add("Region one", "Northland - Lowlands");
            mapping.SpatialUnitOptions.SPUClassifierMapping.Add("Region two", "Northland - Uplands");
            mapping.SpeciesOptions.SpeciesClassifier = data.Classifiers[0];
            mapping.SpeciesOptions.SpeciesTypeMappings.Add("Softwood", "Spruce");
            mapping.SpeciesOptions.SpeciesTypeMappings.Add("Hardwood", "Aspen");
            mapping.DisturbanceTypeOptions.Mapping.Add("Wildfire", "Wildfire");
            mapping.DisturbanceTypeOptions.Mapping.Add("Clear-cut harvest", "Clearcut");
            return mapping;
        }

        void Create(UserDataSet data, MappingOptions mapping, bool addDataMode)
        {
            // A new lookup is read from aidb on every call, and the log is written next to the
            // project file.
            new ProjectCreator(project, "Test", new CBMDefaultsLookup(aidb), data, mapping, addDataMode,
                new Log(project + ".log"), new ProjectCreationStatus()).CreateProject();
        }

        DataTable Read(string sql)
        {
            // Each read opens the project file again, so it sees everything Create has written.
            return new CBMDBObject(project).GetDataTable(sql);
        }

        [Fact]
        public void CreatesAProjectThenAddsDataToIt()
        {
            UserDataSet data = TextImportTests.Import("inventory.txt");
            Create(data, Map(data), false);

            DataTable events = Read("SELECT * FROM tblDisturbanceEvents ORDER BY DisturbanceEventID");
            // The first event gets -1 instead of a criteria id, while the next two get criteria 1
            // and 2.
            Assert.Equal(new object[] { -1L, 1L, 2L }, events.Rows.Cast<DataRow>().Select(r => r["CriteriaID"]).ToArray());
            DataTable criteria = Read("SELECT CriteriaTypeID, CRValue FROM tblDisturbanceEventCriteriaLookup WHERE CriteriaID = 1");
            // Criteria 1 has at least three rows; the first and third are checked as a type id and
            // a value.
            Assert.Equal(new object[] { 17L, 40.0 }, criteria.Rows[0].ItemArray);
            Assert.Equal(new object[] { 27L, 10.0 }, criteria.Rows[2].ItemArray);
            DataTable fireOption = Read("SELECT OptionID, ClassifierSetID, Proportion FROM tblTransitionRuleOptionsLookup ORDER BY OptionNumber");
            Assert.Equal(events.Rows[0]["OptionID"], fireOption.Rows[0]["OptionID"]);
            // The third option holds a proportion of 0.1, compared to six decimal places.
            Assert.Equal(0.1, (double)fireOption.Rows[2]["Proportion"], 6);
            // the remainder stays in the rule's source classifier set
            Assert.Equal("SW,?", Read("SELECT Name FROM tblClassifierSets WHERE ClassifierSetID = " + fireOption.Rows[2]["ClassifierSetID"]).Rows[0][0]);
            Assert.Equal("SW,?", Read("SELECT Name FROM tblClassifierSets WHERE ClassifierSetID = " + events.Rows[0]["ClassifierSetID"]).Rows[0][0]);

            // wildfire matrices come by spatial unit, clearcut ones by eco boundary
            DataTable matrices = Read("SELECT DISTINCT DMID FROM tblDMAssociation ORDER BY DMID");
            Assert.Equal(new object[] { 11L, 12L, 21L, 22L }, matrices.Rows.Cast<DataRow>().Select(r => r[0]).ToArray());
            Assert.Equal(10L, Read("SELECT MIN(TimeStep) FROM tblClimate").Rows[0][0]);
            Assert.Equal(3, Read("SELECT * FROM tblGCAssociation").Rows.Count);
            // The join returns a row only when the simulation's run and stand initialisation rows
            // both exist, and the first such row must be run 1 with stand 1.
            DataTable simulation = Read("SELECT s.RunID, s.StandInitID FROM tblSimulation s, tblRunTable r, tblStandInitialization i WHERE s.RunID = r.RunID AND s.StandInitID = i.StandInitID");
            Assert.Equal(new object[] { 1L, 1L }, simulation.Rows[0].ItemArray);

            // a species value mapped to a non-forest type still has its yields' growth curves
            data = TextImportTests.Import("initinventory.txt");
            MappingOptions mapping = Map(data);
            mapping.SpeciesOptions.SpeciesTypeMappings["Hardwood"] = "Grassland";
            // Add-data mode writes into the project that was just created rather than starting a
            // new file.
            Create(data, mapping, true);

            // Event ids carry on from the first project's three up to 6 instead of starting again.
            Assert.Equal(new object[] { 1L, 2L, 3L, 4L, 5L, 6L },
                Read("SELECT DisturbanceEventID FROM tblDisturbanceEvents ORDER BY DisturbanceEventID").Rows.Cast<DataRow>().Select(r => r[0]).ToArray());
            // Only the two initialized inventory records get SVL attributes, with ids 4 and 5
            // following the first three inventory rows.
            Assert.Equal(new object[] { 4L, 5L }, Read("SELECT InventoryID FROM tblSVLAttributes").Rows.Cast<DataRow>().Select(r => r[0]).ToArray());
            Assert.Equal(32.5, (double)Read("SELECT HWFineRootBiomassCarbon FROM tblSVLAttributes").Rows[0][0], 3);
            foreach (string table in new[] { "tblClassifiers", "tblClassifierValues", "tblAgeClass", "tblSPU", "tblSPUGroup", "tblDisturbanceType", "tblSpeciesType" })
            {
                // After both runs these tables hold 2 rows each, except for 4 classifier values, 3
                // age classes and 3 SPU groups.
                Assert.Equal(table == "tblClassifierValues" ? 4 : table == "tblAgeClass" ? 3 : table == "tblSPUGroup" ? 3 : 2,
                    Read("SELECT * FROM " + table).Rows.Count);
            }
            Assert.Equal(2L, Read("SELECT MAX(RunID) FROM tblSimulation").Rows[0][0]);
        }

        [Fact]
        public void AnEventTakesTheRuleOfItsMostSpecificClassifierSet()
        {
            UserDataSet data = TextImportTests.Import("inventory.txt");
            // The first event is pinned to R1 and rule 2 is narrowed to SW with R1 on fire, so
            // more than one fire rule matches the event; the narrower rule must win, and the test
            // expects OptionID 2.
            data.DisturbanceEvents[0].ClassifierValues[2] = "R1";
            TransitionRule rule = data.TransitionRules[2];
            rule.SourceClassifierValues = new System.Collections.Generic.Dictionary<int, string> { { 1, "SW" }, { 2, "R1" } };
            rule.DisturbanceType = "fire";
            Create(data, Map(data), false);

            Assert.Equal(2L, Read("SELECT OptionID FROM tblDisturbanceEvents WHERE DisturbanceEventID = 1").Rows[0][0]);
        }

        /// <summary>
        /// Single mode uses the name as the one spatial unit, while separate mode pairs each admin
        /// value with an eco value; a non-null error means creation must fail with exactly that
        /// message.
        /// </summary>
        [Theory]
        [InlineData(SpatialUnitClassifierMode.SingleDefaultSpatialUnit, "Southland - Lowlands", null)]
        [InlineData(SpatialUnitClassifierMode.SingleDefaultSpatialUnit, "Southland - Uplands", "The default spatial unit Southland - Uplands does not exist.")]
        [InlineData(SpatialUnitClassifierMode.SeperateAdminEcoClassifiers, "Southland", "No default spatial unit has the admin boundary Southland and the eco boundary Uplands.")]
        [InlineData(SpatialUnitClassifierMode.SeperateAdminEcoClassifiers, "Northland", null)]
        public void EachSpatialUnitModeMakesItsSpatialUnitsOrStops(SpatialUnitClassifierMode mode, string name, string error)
        {
            UserDataSet data = TextImportTests.Import("inventory.txt");
            MappingOptions mapping = Map(data);
            SpatialUnitOptions options = mapping.SpatialUnitOptions;
            options.ClassifierMode = mode;
            options.SingleDefaultSpatialUnit = name;
            // Region names the admin boundary, Species the eco boundary: R2 with HW is name - Uplands
            options.AdminClassifier = data.Classifiers[1];
            options.AdminClassifierMapping.Add("Region one", "Northland");
            // The name is also Region two's admin boundary, so in separate mode Southland forms a
            // pairing with Uplands that has no default.
            options.AdminClassifierMapping.Add("Region two", name);
            options.EcoClassifier = data.Classifiers[0];
            options.EcoClassifierMapping.Add("Softwood", "Lowlands");
            options.EcoClassifierMapping.Add("Hardwood", "Uplands");
            if (error != null)
            {
                Assert.Equal(error, Assert.Throws<ProjectCreationException>(() => Create(data, mapping, false)).Message);
                return;
            }
            Create(data, mapping, false);
            // Single mode makes one spatial unit and separate mode makes two.
            Assert.Equal(mode == SpatialUnitClassifierMode.SingleDefaultSpatialUnit ? 1 : 2,
                Read("SELECT * FROM tblSPU").Rows.Count);
        }

        [Fact]
        public void StopsOnTransitionRulesOver100PercentAndWildcardsInInventory()
        {
            UserDataSet data = TextImportTests.Import("inventory.txt");
            // Raising rule 1 to 50 percent pushes its destinations to a total of 1.1.
            data.TransitionRules[1].Percent = 50;
            Assert.StartsWith("The destinations of transition rule SW,? fire add up to a proportion of 1.1,",
                Assert.Throws<ProjectCreationException>(() => Create(data, Map(data), false)).Message);
            // Creation stops before the project file is made.
            Assert.False(File.Exists(project));

            data = TextImportTests.Import("inventory.txt");
            // A "?" in an inventory record's classifier value is rejected as a wildcard.
            data.Inventories[0].ClassifierValues[1] = "?";
            Assert.StartsWith("Wildcards may not be used in inventory",
                Assert.Throws<ProjectCreationException>(() => Create(data, Map(data), false)).Message);
        }
    }
}
