/*
 * Runs the dialog in three steps: the user picks the input text files, imports them into a
 * UserDataSet, then maps classifiers and disturbance types to defaults and writes the project.
 * ImportFiles resets the shared state first: the static ParseException.ErrorPool, the status box
 * and userData. It enables the mapping group and the create button again only after an import with
 * no errors. FillMapping builds the defaults lookup from aidbPath once, fills the combo boxes, and
 * the change handlers refill the grids. BuildMappingOptions reads those grids back, and
 * CreateProject validates the result and runs ProjectCreator on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using CBMSIT.Mapping;
using CBMSIT.ProjectCreation;
using CBMSIT.TextImport;
using CBMSIT.UserData;

namespace CBMSIT.Views
{
    /// <summary>
    /// The tool's dialog: imports the text files, maps the imported data to the defaults of the
    /// database at AIDBPath, and creates the project at DBPath (or adds to it in AddDataMode).
    /// Closes with OK once the project is written, so MDIInterface.Run returns true.
    /// </summary>
    public partial class frmCBMSIT : Form
    {
        /// <summary>
        /// Set once in the constructor and passed unchanged to the defaults lookup and
        /// ProjectCreator.
        /// </summary>
        private string dbPath;
        private string aidbPath;
        private bool addDataMode;

        /// <summary>
        /// The data of the last import that had no errors; null until then.
        /// </summary>
        internal UserDataSet userData;
        /// <summary>
        /// Stays null until the first import with no errors. FillSpatialUnitGrid checks it and
        /// leaves its grid empty before then.
        /// </summary>
        private CBMDefaultsLookup lookup;
        /// <summary>
        /// Created in the same step as lookup, so the two are either both null or both set.
        /// </summary>
        private DefaultRows defaultRows;

        public frmCBMSIT(string DBPath, string AIDBPath, bool AddDataMode)
        {
            InitializeComponent();
            dbPath = DBPath;
            aidbPath = AIDBPath;
            addDataMode = AddDataMode;

            // Loads the icon from an embedded resource by its manifest name, which must match the
            // resource's name exactly.
            this.Icon = new Icon(typeof(frmCBMSIT).Assembly.GetManifestResourceStream("CBMSIT.Views.CBMGIT.ico"));
            if (addDataMode)
            {
                btnCreate.Text = "Add";
            }
            // The project name defaults to the database file's name without its extension, so
            // "Forest.mdb" gives "Forest".
            txtProjectName.Text = Path.GetFileNameWithoutExtension(dbPath);

            // Each browse button's Tag holds its text box, so the one handler btnBrowse_Click
            // serves all seven buttons.
            btnBrowseClassifiers.Tag = txtClassifiers;
            btnBrowseAgeClasses.Tag = txtAgeClasses;
            btnBrowseDisturbanceTypes.Tag = txtDisturbanceTypes;
            btnBrowseInventory.Tag = txtInventory;
            btnBrowseDisturbanceEvents.Tag = txtDisturbanceEvents;
            btnBrowseTransitionRules.Tag = txtTransitionRules;
            btnBrowseYields.Tag = txtYields;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The sender must be one of the buttons tagged in the constructor, or the cast of its
            // Tag fails.
            TextBox box = (TextBox)((Button)sender).Tag;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // The dialog opens on the path already in the box.
                dialog.FileName = box.Text;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // The box changes only on OK; a cancelled dialog keeps the old path.
                    box.Text = dialog.FileName;
                }
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                // Only these two exception types are caught and shown; any other exception leaves
                // the handler.
                ImportFiles();
            }
            catch (IOException ex)
            {
                AppendStatus(ex.Message);
            }
            catch (ArgumentException ex)
            {
                // an empty path box
                AppendStatus(ex.Message);
            }
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            // The dialog stays open on failure, so the user can read the status lines, change the
            // mapping and try again.
            if (CreateProject())
            {
                this.DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Imports the files named in the path boxes, in the order their lookups need. Lists each
        /// pooled parse error in the status box; with none, keeps the data and fills the mapping
        /// part. Returns true when the files imported without errors.
        /// </summary>
        internal bool ImportFiles()
        {
            txtStatus.Clear();
            // The pool is static and shared, so it is emptied first; otherwise errors from an
            // earlier import would be listed again.
            ParseException.ErrorPool.Clear();
            grpMapping.Enabled = false;
            btnCreate.Enabled = false;
            // Clearing userData and disabling the mapping controls means a failed import leaves no
            // earlier data that could be used to create a project.
            userData = null;

            TextImporter importer = new TextImporter();
            UserDataSet data = new UserDataSet();
            // The pool is read only after every file has been parsed, so one click can report
            // errors in several files.
            data.Classifiers = importer.ParseClassifiers(txtClassifiers.Text);
            data.AgeClasses = importer.ParseAgeClasses(txtAgeClasses.Text);
            data.DisturbanceTypes = importer.ParseDisturbanceTypes(txtDisturbanceTypes.Text);
            // The detected file type decides which property is filled: either InitializedInventory
            // or Inventories is set, never both.
            if (importer.IdentifyInventoryFile(txtInventory.Text) == InventoryFileType.InitializedInventory)
            {
                data.InitializedInventory = importer.ParseInitializedInventory(txtInventory.Text);
            }
            else
            {
                data.Inventories = importer.ParseInventory(txtInventory.Text);
            }
            data.DisturbanceEvents = importer.ParseDisturbanceEvents(txtDisturbanceEvents.Text);
            // The transition rules file is optional; an empty box gives null data instead of being
            // parsed.
            if (txtTransitionRules.Text == "")
            {
                data.TransitionRules = null;
            }
            else
            {
                data.TransitionRules = importer.ParseTransitionRules(txtTransitionRules.Text);
            }
            data.Yields = importer.ParseYields(txtYields.Text);

            if (ParseException.ErrorPool.Count > 0)
            {
                foreach (ParseException ex in ParseException.ErrorPool)
                {
                    AppendStatus(string.Format("{0}, line {1}: {2}", ex.file, ex.LineNumber, ex.Message));
                }
                return false;
            }

            // userData is set only here, after a pass with no errors.
            userData = data;
            FillMapping();
            grpMapping.Enabled = true;
            btnCreate.Enabled = true;
            return true;
        }

        /// <summary>
        /// Fills the mapping controls from the imported data and the defaults database.
        /// </summary>
        private void FillMapping()
        {
            // The defaults database is read only once. Later imports reuse the same lookup and
            // default rows.
            if (lookup == null)
            {
                lookup = new CBMDefaultsLookup(aidbPath);
                defaultRows = new DefaultRows(lookup);
            }

            cboDefaultSPU.Items.Clear();
            cboDefaultSPU.Items.AddRange(lookup.DefaultSPUIDsByName.Keys.ToArray());

            // All five boxes are emptied so that a second import does not add its classifiers
            // twice.
            foreach (ComboBox box in new ComboBox[] { cboSPUClassifier, cboAdminClassifier, cboEcoClassifier, cboSpeciesClassifier, cboNonForestClassifier })
            {
                box.Items.Clear();
            }
            // the non-forest classifier is optional: its first item chooses none
            cboNonForestClassifier.Items.Add("(none)");
            // The same Classifier objects go into every box. BuildMappingOptions reads them back
            // with "as Classifier", so the "(none)" string gives null.
            foreach (Classifier c in userData.Classifiers)
            {
                cboSPUClassifier.Items.Add(c);
                cboAdminClassifier.Items.Add(c);
                cboEcoClassifier.Items.Add(c);
                cboSpeciesClassifier.Items.Add(c);
                cboNonForestClassifier.Items.Add(c);
            }
            // Clearing the items reset the selection, so choosing index 0 raises the change
            // handler. With no Classifier, that handler empties the non-forest grid and its
            // column's items.
            cboNonForestClassifier.SelectedIndex = 0;

            // The species and non-forest grids refill only when the user picks a classifier. The
            // spatial unit grid is refilled at the end of this method.
            dgvSpatialUnits.Rows.Clear();
            dgvSpecies.Rows.Clear();
            dgvNonForest.Rows.Clear();

            dgvDisturbanceTypes.Rows.Clear();
            colDisturbanceTypeDefault.Items.Clear();
            // All disturbance type rows share one list of defaults through the column's Items.
            colDisturbanceTypeDefault.Items.AddRange(defaultRows.DefaultDisturbanceTypeRowsByName.Keys.ToArray());
            foreach (DisturbanceType dt in userData.DisturbanceTypes)
            {
                // The second cell starts as null, meaning no default is chosen; AddMappedRow skips
                // such a row.
                dgvDisturbanceTypes.Rows.Add(dt.Name, null);
            }

            // On the first import, setting index 0 raises the change handler. Later imports
            // already have an index, so setting it again would raise nothing, and the handler is
            // called directly to rebuild the grid from the new classifiers.
            if (cboSPUMode.SelectedIndex == -1)
            {
                cboSPUMode.SelectedIndex = 0;
            }
            else
            {
                cboSPUMode_SelectedIndexChanged(cboSPUMode, EventArgs.Empty);
            }
        }

        private void cboSPUMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The order of items in cboSPUMode must match the enum's numeric values. Index -1
            // matches no member, so all four boxes are disabled and the grid stays empty.
            SpatialUnitClassifierMode mode = (SpatialUnitClassifierMode)cboSPUMode.SelectedIndex;
            cboDefaultSPU.Enabled = mode == SpatialUnitClassifierMode.SingleDefaultSpatialUnit;
            cboSPUClassifier.Enabled = mode == SpatialUnitClassifierMode.JoinedAdminEcoClassifier;
            cboAdminClassifier.Enabled = mode == SpatialUnitClassifierMode.SeperateAdminEcoClassifiers;
            cboEcoClassifier.Enabled = mode == SpatialUnitClassifierMode.SeperateAdminEcoClassifiers;
            FillSpatialUnitGrid();
        }

        private void cboSpatialUnitClassifier_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillSpatialUnitGrid();
        }

        /// <summary>
        /// One row per value description of the classifiers that the spatial unit mode uses, each
        /// offering the defaults that its classifier maps to. The row's Tag names the mapping it
        /// goes to.
        /// </summary>
        private void FillSpatialUnitGrid()
        {
            dgvSpatialUnits.Rows.Clear();
            if (lookup == null)
            {
                return;
            }
            switch ((SpatialUnitClassifierMode)cboSPUMode.SelectedIndex)
            {
                case SpatialUnitClassifierMode.JoinedAdminEcoClassifier:
                    AddSpatialUnitRows(cboSPUClassifier.SelectedItem as Classifier, "SPU",
                        lookup.DefaultSPUIDsByName.Keys);
                    break;
                // Admin rows and then eco rows go into the same grid, and each row's Tag tells
                // them apart.
                case SpatialUnitClassifierMode.SeperateAdminEcoClassifiers:
                    AddSpatialUnitRows(cboAdminClassifier.SelectedItem as Classifier, "Admin",
                        lookup.tblAdminBoundaryDefault.Rows.Cast<System.Data.DataRow>().Select(r => r["AdminBoundaryName"].ToString()));
                    AddSpatialUnitRows(cboEcoClassifier.SelectedItem as Classifier, "Eco",
                        lookup.tblEcoBoundaryDefault.Rows.Cast<System.Data.DataRow>().Select(r => r["EcoBoundaryName"].ToString()));
                    break;
            }
        }

        private void AddSpatialUnitRows(Classifier classifier, string mappingName, IEnumerable<string> defaults)
        {
            if (classifier == null)
            {
                return;
            }
            // The defaults are turned into an array once, so every row gets the same items.
            object[] items = defaults.ToArray();
            // Values that share a description give only one row, because the mapping is keyed by
            // description.
            foreach (string description in classifier.ClassifierValues.Select(cv => cv.Description).Distinct())
            {
                int i = dgvSpatialUnits.Rows.Add(classifier.Name, description, null);
                DataGridViewRow row = dgvSpatialUnits.Rows[i];
                row.Tag = mappingName;
                ((DataGridViewComboBoxCell)row.Cells[colSPUDefault.Index]).Items.AddRange(items);
            }
        }

        private void cboSpeciesClassifier_SelectedIndexChanged(object sender, EventArgs e)
        {
            // a species value may map to a species type or a non-forest type
            FillValueGrid(dgvSpecies, colSpeciesDefault, cboSpeciesClassifier.SelectedItem as Classifier,
                defaultRows.DefaultSpeciesTypeRowsByName.Keys.Concat(defaultRows.DefaultNonForestTypeRowsByName.Keys));
        }

        private void cboNonForestClassifier_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Non-forest values may map only to non-forest types, unlike species values.
            FillValueGrid(dgvNonForest, colNonForestDefault, cboNonForestClassifier.SelectedItem as Classifier,
                defaultRows.DefaultNonForestTypeRowsByName.Keys);
        }

        /// <summary>
        /// One row per value description of the classifier, offering the given defaults.
        /// </summary>
        private void FillValueGrid(DataGridView grid, DataGridViewComboBoxColumn column, Classifier classifier, IEnumerable<string> defaults)
        {
            grid.Rows.Clear();
            // The column's items are cleared as well, so choosing no classifier leaves no old
            // defaults behind.
            column.Items.Clear();
            if (classifier == null)
            {
                return;
            }
            column.Items.AddRange(defaults.ToArray());
            foreach (string description in classifier.ClassifierValues.Select(cv => cv.Description).Distinct())
            {
                grid.Rows.Add(description, null);
            }
        }

        /// <summary>
        /// The mapping that the controls hold. A grid row left without a default is left out of
        /// its mapping, so MappingValidator reports it.
        /// </summary>
        internal MappingOptions BuildMappingOptions()
        {
            MappingOptions mapping = new MappingOptions();
            SpatialUnitOptions spu = mapping.SpatialUnitOptions;
            spu.ClassifierMode = (SpatialUnitClassifierMode)cboSPUMode.SelectedIndex;
            switch (spu.ClassifierMode)
            {
                case SpatialUnitClassifierMode.SingleDefaultSpatialUnit:
                    // With nothing selected, SingleDefaultSpatialUnit keeps its default value for
                    // the validator to check.
                    if (cboDefaultSPU.SelectedItem != null)
                    {
                        spu.SingleDefaultSpatialUnit = cboDefaultSPU.SelectedItem.ToString();
                    }
                    break;
                case SpatialUnitClassifierMode.JoinedAdminEcoClassifier:
                    spu.SPUClassifier = cboSPUClassifier.SelectedItem as Classifier;
                    break;
                case SpatialUnitClassifierMode.SeperateAdminEcoClassifiers:
                    spu.AdminClassifier = cboAdminClassifier.SelectedItem as Classifier;
                    spu.EcoClassifier = cboEcoClassifier.SelectedItem as Classifier;
                    break;
            }
            foreach (DataGridViewRow row in dgvSpatialUnits.Rows)
            {
                Dictionary<string, string> target;
                // The Tag comes from AddSpatialUnitRows. Any Tag other than "SPU" or "Admin" goes
                // to the eco mapping.
                switch ((string)row.Tag)
                {
                    case "SPU": target = spu.SPUClassifierMapping; break;
                    case "Admin": target = spu.AdminClassifierMapping; break;
                    default: target = spu.EcoClassifierMapping; break;
                }
                AddMappedRow(target, row, colSPUValue, colSPUDefault);
            }

            mapping.SpeciesOptions.SpeciesClassifier = cboSpeciesClassifier.SelectedItem as Classifier;
            foreach (DataGridViewRow row in dgvSpecies.Rows)
            {
                AddMappedRow(mapping.SpeciesOptions.SpeciesTypeMappings, row, colSpeciesValue, colSpeciesDefault);
            }

            // Choosing "(none)" gives null here, so the non-forest options keep the values
            // MappingOptions starts with.
            Classifier nonForest = cboNonForestClassifier.SelectedItem as Classifier;
            if (nonForest != null)
            {
                mapping.SpeciesOptions.SpeciesANDNonForestClassifier = false;
                mapping.NonForestOptions.HasClassifier = true;
                mapping.NonForestOptions.NonForestClassifier = nonForest;
                foreach (DataGridViewRow row in dgvNonForest.Rows)
                {
                    AddMappedRow(mapping.NonForestOptions.NonForestTypeMapping, row, colNonForestValue, colNonForestDefault);
                }
            }

            foreach (DataGridViewRow row in dgvDisturbanceTypes.Rows)
            {
                AddMappedRow(mapping.DisturbanceTypeOptions.Mapping, row, colDisturbanceTypeName, colDisturbanceTypeDefault);
            }
            return mapping;
        }

        private void AddMappedRow(Dictionary<string, string> target, DataGridViewRow row, DataGridViewColumn keyColumn, DataGridViewColumn defaultColumn)
        {
            // A null or empty value means the row has no default, and the row is left out of the
            // mapping.
            object chosen = row.Cells[defaultColumn.Index].Value;
            if (chosen != null && chosen.ToString() != "")
            {
                // The indexer overwrites an existing key: if two disturbance type rows share a
                // name, the later row's default wins.
                target[row.Cells[keyColumn.Index].Value.ToString()] = chosen.ToString();
            }
        }

        /// <summary>
        /// Validates the mapping and, when it holds no errors, runs ProjectCreator on DBPath in
        /// the dialog's mode, showing its status. Returns true when the project was written; a
        /// mapping error or a ProjectCreationException leaves its message in the status box and
        /// gives false.
        /// </summary>
        internal bool CreateProject()
        {
            txtStatus.Clear();
            MappingOptions mapping = BuildMappingOptions();
            MappingValidator validator = new MappingValidator(userData, mapping);
            // Each validator returns its messages as text, and an empty result means no errors.
            // TrimEnd removes the line break after the last message.
            string errors = validator.ValidateSPUMapping()
                + validator.ValidateDisturbanceTypeMapping()
                + validator.ValidateSpeciesMapping()
                + validator.ValidateNonForestTypeMapping();
            if (errors != "")
            {
                AppendStatus(errors.TrimEnd());
                return false;
            }

            ProjectCreationStatus status = new ProjectCreationStatus();
            // These handlers show status lines and progress while the project is being created.
            status.StatusAppended += AppendStatus;
            status.SubTaskChanged += SetSubTask;
            // The log goes next to the database with a .log extension, so "Forest.mdb" gives
            // "Forest.log".
            Log log = new Log(Path.ChangeExtension(dbPath, ".log"));
            // The button is disabled during the run, so a second click cannot start another run.
            // The finally block enables it again on any outcome.
            btnCreate.Enabled = false;
            try
            {
                ProjectCreator creator = new ProjectCreator(dbPath, txtProjectName.Text, lookup, userData,
                    mapping, addDataMode, log, status);
                creator.CreateProject();
            }
            catch (ProjectCreationException)
            {
                // ProjectCreator has shown the message as its last status line
                return false;
            }
            finally
            {
                btnCreate.Enabled = true;
            }
            // Reached only when CreateProject returns without throwing.
            return true;
        }

        /// <summary>
        /// Adds a line to the status box. Project creation runs on this thread, so the box is
        /// repainted at once.
        /// </summary>
        private void AppendStatus(string Status)
        {
            txtStatus.AppendText(Status + Environment.NewLine);
            // Update repaints the box at once, since the busy UI thread would not otherwise paint
            // until creation ends.
            txtStatus.Update();
        }

        private void SetSubTask(string Label, int Percent)
        {
            lblSubTask.Text = Label;
            // The value is clamped, because setting a value outside the bar's range throws. With a
            // range of 0 to 100, 120 becomes 100 and -5 becomes 0.
            progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, Percent));
            // Both controls are repainted at once for the same reason as in AppendStatus.
            lblSubTask.Update();
            progressBar.Update();
        }
    }
}
