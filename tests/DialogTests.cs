/*
 * Drives the import dialog as a user would: text boxes point at shared test files, ImportFiles
 * parses them and enables the mapping group, the grids and combo boxes are filled in, and
 * CreateProject writes the project database. Each test works in its own temporary folder and reads
 * the result back with SQL. The cases are a normal create followed by add-data mode, a bad import
 * row, an unmapped value, and a mapping that names no default spatial unit. A separate test checks
 * that MDIInterface rejects an unknown parameter.
 */
using System;
using System.IO;
using System.Windows.Forms;
using CBMSIT.Controllers;
using CBMSIT.Views;
using Interfaces;
using Xunit;

namespace CBMSIT.Tests
{
    public class MDIInterfaceTests
    {
        [Fact]
        public void RunRejectsAnUnknownParameterBeforeOpeningTheDialog()
        {
            MDIInterface tool = new MDIInterface();
            ILog log = null;
            // Run checks its last argument before it builds a dialog, so newForm is still null
            // after the exception.
            Assert.Throws<ArgumentException>(() => tool.Run("p.mdb", "aidb.mdb", ref log, "Other"));
            Assert.Null(tool.newForm);
        }
    }

    /// <summary>
    /// xUnit runs the classes of one named collection one after another, so these tests never
    /// overlap with other tests in ErrorPool.
    /// </summary>
    [Collection("ErrorPool")]
    public class DialogTests
    {
        static readonly string Data = TextImportTests.DataDir;

        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets a fresh folder with its own
        /// aidb.mdb and p.mdb.
        /// </summary>
        readonly string dir = Directory.CreateDirectory(
            Path.Combine(Path.GetTempPath(), "dialog-" + Guid.NewGuid().ToString("N"))).FullName;

        frmCBMSIT NewDialog(bool addDataMode, string inventory, string transitions)
        {
            string aidb = Path.Combine(dir, "aidb.mdb");
            // The defaults database is built once per folder, so a second dialog in the same test
            // reuses it.
            if (!File.Exists(aidb))
                TestDatabases.CreateDefaults(aidb);
            frmCBMSIT form = new frmCBMSIT(Path.Combine(dir, "p.mdb"), aidb, addDataMode);
            form.txtClassifiers.Text = Path.Combine(Data, "classifiers.txt");
            form.txtAgeClasses.Text = Path.Combine(Data, "ageclasses.txt");
            form.txtDisturbanceTypes.Text = Path.Combine(Data, "disturbancetypes.txt");
            form.txtInventory.Text = inventory;
            form.txtDisturbanceEvents.Text = Path.Combine(Data, "events.txt");
            form.txtTransitionRules.Text = transitions;
            form.txtYields.Text = Path.Combine(Data, "yields.txt");
            return form;
        }

        /// <summary>Picks a default in the last column of each row, in row order.</summary>
        static void Map(DataGridView grid, params string[] defaults)
        {
            // Rows past the given defaults keep their values, and passing more defaults than the
            // grid has rows throws.
            for (int i = 0; i < defaults.Length; i++)
                grid.Rows[i].Cells[grid.Columns.Count - 1].Value = defaults[i];
        }

        /// <summary>Imports the shared file set and maps it as a user would.</summary>
        frmCBMSIT ImportAndMap(bool addDataMode, string inventory, string transitions)
        {
            frmCBMSIT form = NewDialog(addDataMode, inventory, transitions);
            // The status text is the failure message, so a failed import shows the errors it
            // listed.
            Assert.True(form.ImportFiles(), form.txtStatus.Text);
            Assert.True(form.grpMapping.Enabled);
            form.cboSPUMode.SelectedIndex = 1; // joined admin-eco classifier
            form.cboSPUClassifier.SelectedIndex = 1; // Region
            Map(form.dgvSpatialUnits, "Northland - Lowlands", "Northland - Uplands");
            form.cboSpeciesClassifier.SelectedIndex = 0; // Species
            Map(form.dgvSpecies, "Spruce", "Aspen");
            Map(form.dgvDisturbanceTypes, "Wildfire", "Clearcut");
            return form;
        }

        string Scalar(string sql)
        {
            // Opens the project file again for each query, so it sees whatever CreateProject
            // wrote.
            return new CBMDBObject(Path.Combine(dir, "p.mdb")).ReturnSQLScalar(sql);
        }

        [Fact]
        public void ImportMapAndCreateWritesTheProjectThenAddDataModeAddsToIt()
        {
            string inventory = Path.Combine(Data, "inventory.txt");
            string transitions = Path.Combine(Data, "transitions.txt");
            frmCBMSIT form = ImportAndMap(false, inventory, transitions);
            Assert.Equal(2, form.dgvDisturbanceTypes.Rows.Count);

            Assert.True(form.CreateProject(), form.txtStatus.Text);
            Assert.Equal("3", Scalar("SELECT COUNT(*) FROM tblInventory"));

            // A second dialog on the same p.mdb in add-data mode imports the same inventory,
            // taking the count from 3 to 6.
            frmCBMSIT add = ImportAndMap(true, inventory, transitions);
            Assert.Equal("Add", add.btnCreate.Text);
            Assert.True(add.CreateProject(), add.txtStatus.Text);
            Assert.Equal("6", Scalar("SELECT COUNT(*) FROM tblInventory"));
        }

        [Fact]
        public void ABadRowIsListedWithItsFileAndLineAndNothingIsKept()
        {
            string bad = Path.Combine(dir, "inventory.txt");
            File.WriteAllText(bad, "SW R1 false 30 lots 0 0 fire fire\n");
            frmCBMSIT form = NewDialog(false, bad, "");

            Assert.False(form.ImportFiles());
            Assert.Contains(bad + ", line 1: ", form.txtStatus.Text);
            // A failed import leaves mapping disabled and userData null, so nothing from the file
            // is kept.
            Assert.False(form.grpMapping.Enabled);
            Assert.Null(form.userData);
        }

        [Fact]
        public void AnUnmappedValueIsShownAndNothingIsWritten()
        {
            // the initialized layout, and no transition rules
            frmCBMSIT form = ImportAndMap(false, Path.Combine(Data, "initinventory.txt"), "");
            Assert.Null(form.userData.Inventories);
            Assert.Equal(2, form.userData.InitializedInventory.Count);
            Assert.Null(form.userData.TransitionRules);
            // Clears the species default for row 1, which the status must then name as Hardwood.
            form.dgvSpecies.Rows[1].Cells[1].Value = null;

            Assert.False(form.CreateProject());
            Assert.Contains("Hardwood", form.txtStatus.Text);
            // No project file exists afterwards, so the unmapped value is caught before anything
            // is written.
            Assert.False(File.Exists(Path.Combine(dir, "p.mdb")));
        }

        [Fact]
        public void AProjectCreationErrorIsShownAndTheDialogStaysOpen()
        {
            frmCBMSIT form = ImportAndMap(false, Path.Combine(Data, "inventory.txt"), "");
            // Southland with Uplands is no default spatial unit
            form.cboSPUMode.SelectedIndex = 2;
            form.cboAdminClassifier.SelectedIndex = 0;
            form.cboEcoClassifier.SelectedIndex = 1;
            // Each of the four rows takes a default in row order, and the pairing that results is
            // Southland with Uplands, which the expected message names.
            Map(form.dgvSpatialUnits, "Southland", "Southland", "Uplands", "Uplands");

            Assert.False(form.CreateProject());
            Assert.EndsWith(string.Format(Global.StringUtilities.GetStringResource(
                "missingAdminEcoCombination"), "Southland", "Uplands"), form.txtStatus.Text.Trim());
            // The create button stays enabled, so the mapping can be changed and creation tried
            // again.
            Assert.True(form.btnCreate.Enabled);
        }
    }
}
