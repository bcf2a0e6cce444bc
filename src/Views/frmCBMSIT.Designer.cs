namespace CBMSIT.Views
{
    partial class frmCBMSIT
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpInputFiles = new System.Windows.Forms.GroupBox();
            this.lblClassifiers = new System.Windows.Forms.Label();
            this.txtClassifiers = new System.Windows.Forms.TextBox();
            this.btnBrowseClassifiers = new System.Windows.Forms.Button();
            this.lblAgeClasses = new System.Windows.Forms.Label();
            this.txtAgeClasses = new System.Windows.Forms.TextBox();
            this.btnBrowseAgeClasses = new System.Windows.Forms.Button();
            this.lblDisturbanceTypes = new System.Windows.Forms.Label();
            this.txtDisturbanceTypes = new System.Windows.Forms.TextBox();
            this.btnBrowseDisturbanceTypes = new System.Windows.Forms.Button();
            this.lblInventory = new System.Windows.Forms.Label();
            this.txtInventory = new System.Windows.Forms.TextBox();
            this.btnBrowseInventory = new System.Windows.Forms.Button();
            this.lblDisturbanceEvents = new System.Windows.Forms.Label();
            this.txtDisturbanceEvents = new System.Windows.Forms.TextBox();
            this.btnBrowseDisturbanceEvents = new System.Windows.Forms.Button();
            this.lblTransitionRules = new System.Windows.Forms.Label();
            this.txtTransitionRules = new System.Windows.Forms.TextBox();
            this.btnBrowseTransitionRules = new System.Windows.Forms.Button();
            this.lblYields = new System.Windows.Forms.Label();
            this.txtYields = new System.Windows.Forms.TextBox();
            this.btnBrowseYields = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.grpMapping = new System.Windows.Forms.GroupBox();
            this.lblSPUMode = new System.Windows.Forms.Label();
            this.cboSPUMode = new System.Windows.Forms.ComboBox();
            this.lblDefaultSPU = new System.Windows.Forms.Label();
            this.cboDefaultSPU = new System.Windows.Forms.ComboBox();
            this.lblSPUClassifier = new System.Windows.Forms.Label();
            this.cboSPUClassifier = new System.Windows.Forms.ComboBox();
            this.lblAdminClassifier = new System.Windows.Forms.Label();
            this.cboAdminClassifier = new System.Windows.Forms.ComboBox();
            this.lblEcoClassifier = new System.Windows.Forms.Label();
            this.cboEcoClassifier = new System.Windows.Forms.ComboBox();
            this.dgvSpatialUnits = new System.Windows.Forms.DataGridView();
            this.lblSpeciesClassifier = new System.Windows.Forms.Label();
            this.cboSpeciesClassifier = new System.Windows.Forms.ComboBox();
            this.dgvSpecies = new System.Windows.Forms.DataGridView();
            this.lblNonForestClassifier = new System.Windows.Forms.Label();
            this.cboNonForestClassifier = new System.Windows.Forms.ComboBox();
            this.dgvNonForest = new System.Windows.Forms.DataGridView();
            this.lblDisturbanceTypeMapping = new System.Windows.Forms.Label();
            this.dgvDisturbanceTypes = new System.Windows.Forms.DataGridView();
            this.grpCreate = new System.Windows.Forms.GroupBox();
            this.lblProjectName = new System.Windows.Forms.Label();
            this.txtProjectName = new System.Windows.Forms.TextBox();
            this.btnCreate = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblSubTask = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.txtStatus = new System.Windows.Forms.TextBox();
            this.colSPUClassifier = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSPUValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSPUDefault = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colSpeciesValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSpeciesDefault = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colNonForestValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNonForestDefault = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colDisturbanceTypeName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDisturbanceTypeDefault = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.grpInputFiles.SuspendLayout();
            this.grpMapping.SuspendLayout();
            this.grpCreate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSpatialUnits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSpecies)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNonForest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDisturbanceTypes)).BeginInit();
            this.SuspendLayout();
            //
            // grpInputFiles
            //
            this.grpInputFiles.Controls.Add(this.lblClassifiers);
            this.grpInputFiles.Controls.Add(this.txtClassifiers);
            this.grpInputFiles.Controls.Add(this.btnBrowseClassifiers);
            this.grpInputFiles.Controls.Add(this.lblAgeClasses);
            this.grpInputFiles.Controls.Add(this.txtAgeClasses);
            this.grpInputFiles.Controls.Add(this.btnBrowseAgeClasses);
            this.grpInputFiles.Controls.Add(this.lblDisturbanceTypes);
            this.grpInputFiles.Controls.Add(this.txtDisturbanceTypes);
            this.grpInputFiles.Controls.Add(this.btnBrowseDisturbanceTypes);
            this.grpInputFiles.Controls.Add(this.lblInventory);
            this.grpInputFiles.Controls.Add(this.txtInventory);
            this.grpInputFiles.Controls.Add(this.btnBrowseInventory);
            this.grpInputFiles.Controls.Add(this.lblDisturbanceEvents);
            this.grpInputFiles.Controls.Add(this.txtDisturbanceEvents);
            this.grpInputFiles.Controls.Add(this.btnBrowseDisturbanceEvents);
            this.grpInputFiles.Controls.Add(this.lblTransitionRules);
            this.grpInputFiles.Controls.Add(this.txtTransitionRules);
            this.grpInputFiles.Controls.Add(this.btnBrowseTransitionRules);
            this.grpInputFiles.Controls.Add(this.lblYields);
            this.grpInputFiles.Controls.Add(this.txtYields);
            this.grpInputFiles.Controls.Add(this.btnBrowseYields);
            this.grpInputFiles.Controls.Add(this.btnImport);
            this.grpInputFiles.Location = new System.Drawing.Point(12, 12);
            this.grpInputFiles.Name = "grpInputFiles";
            this.grpInputFiles.Size = new System.Drawing.Size(860, 247);
            this.grpInputFiles.TabIndex = 0;
            this.grpInputFiles.TabStop = false;
            this.grpInputFiles.Text = "Input files";
            //
            // lblClassifiers
            //
            this.lblClassifiers.AutoSize = true;
            this.lblClassifiers.Location = new System.Drawing.Point(10, 25);
            this.lblClassifiers.Name = "lblClassifiers";
            this.lblClassifiers.Size = new System.Drawing.Size(120, 13);
            this.lblClassifiers.TabIndex = 0;
            this.lblClassifiers.Text = "Classifiers:";
            //
            // txtClassifiers
            //
            this.txtClassifiers.Location = new System.Drawing.Point(135, 22);
            this.txtClassifiers.Name = "txtClassifiers";
            this.txtClassifiers.Size = new System.Drawing.Size(650, 20);
            this.txtClassifiers.TabIndex = 1;
            //
            // btnBrowseClassifiers
            //
            this.btnBrowseClassifiers.Location = new System.Drawing.Point(791, 21);
            this.btnBrowseClassifiers.Name = "btnBrowseClassifiers";
            this.btnBrowseClassifiers.Size = new System.Drawing.Size(30, 22);
            this.btnBrowseClassifiers.TabIndex = 2;
            this.btnBrowseClassifiers.Text = "...";
            this.btnBrowseClassifiers.UseVisualStyleBackColor = true;
            this.btnBrowseClassifiers.Click += new System.EventHandler(this.btnBrowse_Click);
            //
            // lblAgeClasses
            //
            this.lblAgeClasses.AutoSize = true;
            this.lblAgeClasses.Location = new System.Drawing.Point(10, 53);
            this.lblAgeClasses.Name = "lblAgeClasses";
            this.lblAgeClasses.Size = new System.Drawing.Size(120, 13);
            this.lblAgeClasses.TabIndex = 3;
            this.lblAgeClasses.Text = "Age classes:";
            //
            // txtAgeClasses
            //
            this.txtAgeClasses.Location = new System.Drawing.Point(135, 50);
            this.txtAgeClasses.Name = "txtAgeClasses";
            this.txtAgeClasses.Size = new System.Drawing.Size(650, 20);
            this.txtAgeClasses.TabIndex = 4;
            //
            // btnBrowseAgeClasses
            //
            this.btnBrowseAgeClasses.Location = new System.Drawing.Point(791, 49);
            this.btnBrowseAgeClasses.Name = "btnBrowseAgeClasses";
            this.btnBrowseAgeClasses.Size = new System.Drawing.Size(30, 22);
            this.btnBrowseAgeClasses.TabIndex = 5;
            this.btnBrowseAgeClasses.Text = "...";
            this.btnBrowseAgeClasses.UseVisualStyleBackColor = true;
            this.btnBrowseAgeClasses.Click += new System.EventHandler(this.btnBrowse_Click);
            //
            // lblDisturbanceTypes
            //
            this.lblDisturbanceTypes.AutoSize = true;
            this.lblDisturbanceTypes.Location = new System.Drawing.Point(10, 81);
            this.lblDisturbanceTypes.Name = "lblDisturbanceTypes";
            this.lblDisturbanceTypes.Size = new System.Drawing.Size(120, 13);
            this.lblDisturbanceTypes.TabIndex = 6;
            this.lblDisturbanceTypes.Text = "Disturbance types:";
            //
            // txtDisturbanceTypes
            //
            this.txtDisturbanceTypes.Location = new System.Drawing.Point(135, 78);
            this.txtDisturbanceTypes.Name = "txtDisturbanceTypes";
            this.txtDisturbanceTypes.Size = new System.Drawing.Size(650, 20);
            this.txtDisturbanceTypes.TabIndex = 7;
            //
            // btnBrowseDisturbanceTypes
            //
            this.btnBrowseDisturbanceTypes.Location = new System.Drawing.Point(791, 77);
            this.btnBrowseDisturbanceTypes.Name = "btnBrowseDisturbanceTypes";
            this.btnBrowseDisturbanceTypes.Size = new System.Drawing.Size(30, 22);
            this.btnBrowseDisturbanceTypes.TabIndex = 8;
            this.btnBrowseDisturbanceTypes.Text = "...";
            this.btnBrowseDisturbanceTypes.UseVisualStyleBackColor = true;
            this.btnBrowseDisturbanceTypes.Click += new System.EventHandler(this.btnBrowse_Click);
            //
            // lblInventory
            //
            this.lblInventory.AutoSize = true;
            this.lblInventory.Location = new System.Drawing.Point(10, 109);
            this.lblInventory.Name = "lblInventory";
            this.lblInventory.Size = new System.Drawing.Size(120, 13);
            this.lblInventory.TabIndex = 9;
            this.lblInventory.Text = "Inventory:";
            //
            // txtInventory
            //
            this.txtInventory.Location = new System.Drawing.Point(135, 106);
            this.txtInventory.Name = "txtInventory";
            this.txtInventory.Size = new System.Drawing.Size(650, 20);
            this.txtInventory.TabIndex = 10;
            //
            // btnBrowseInventory
            //
            this.btnBrowseInventory.Location = new System.Drawing.Point(791, 105);
            this.btnBrowseInventory.Name = "btnBrowseInventory";
            this.btnBrowseInventory.Size = new System.Drawing.Size(30, 22);
            this.btnBrowseInventory.TabIndex = 11;
            this.btnBrowseInventory.Text = "...";
            this.btnBrowseInventory.UseVisualStyleBackColor = true;
            this.btnBrowseInventory.Click += new System.EventHandler(this.btnBrowse_Click);
            //
            // lblDisturbanceEvents
            //
            this.lblDisturbanceEvents.AutoSize = true;
            this.lblDisturbanceEvents.Location = new System.Drawing.Point(10, 137);
            this.lblDisturbanceEvents.Name = "lblDisturbanceEvents";
            this.lblDisturbanceEvents.Size = new System.Drawing.Size(120, 13);
            this.lblDisturbanceEvents.TabIndex = 12;
            this.lblDisturbanceEvents.Text = "Disturbance events:";
            //
            // txtDisturbanceEvents
            //
            this.txtDisturbanceEvents.Location = new System.Drawing.Point(135, 134);
            this.txtDisturbanceEvents.Name = "txtDisturbanceEvents";
            this.txtDisturbanceEvents.Size = new System.Drawing.Size(650, 20);
            this.txtDisturbanceEvents.TabIndex = 13;
            //
            // btnBrowseDisturbanceEvents
            //
            this.btnBrowseDisturbanceEvents.Location = new System.Drawing.Point(791, 133);
            this.btnBrowseDisturbanceEvents.Name = "btnBrowseDisturbanceEvents";
            this.btnBrowseDisturbanceEvents.Size = new System.Drawing.Size(30, 22);
            this.btnBrowseDisturbanceEvents.TabIndex = 14;
            this.btnBrowseDisturbanceEvents.Text = "...";
            this.btnBrowseDisturbanceEvents.UseVisualStyleBackColor = true;
            this.btnBrowseDisturbanceEvents.Click += new System.EventHandler(this.btnBrowse_Click);
            //
            // lblTransitionRules
            //
            this.lblTransitionRules.AutoSize = true;
            this.lblTransitionRules.Location = new System.Drawing.Point(10, 165);
            this.lblTransitionRules.Name = "lblTransitionRules";
            this.lblTransitionRules.Size = new System.Drawing.Size(120, 13);
            this.lblTransitionRules.TabIndex = 15;
            this.lblTransitionRules.Text = "Transition rules:";
            //
            // txtTransitionRules
            //
            this.txtTransitionRules.Location = new System.Drawing.Point(135, 162);
            this.txtTransitionRules.Name = "txtTransitionRules";
            this.txtTransitionRules.Size = new System.Drawing.Size(650, 20);
            this.txtTransitionRules.TabIndex = 16;
            //
            // btnBrowseTransitionRules
            //
            this.btnBrowseTransitionRules.Location = new System.Drawing.Point(791, 161);
            this.btnBrowseTransitionRules.Name = "btnBrowseTransitionRules";
            this.btnBrowseTransitionRules.Size = new System.Drawing.Size(30, 22);
            this.btnBrowseTransitionRules.TabIndex = 17;
            this.btnBrowseTransitionRules.Text = "...";
            this.btnBrowseTransitionRules.UseVisualStyleBackColor = true;
            this.btnBrowseTransitionRules.Click += new System.EventHandler(this.btnBrowse_Click);
            //
            // lblYields
            //
            this.lblYields.AutoSize = true;
            this.lblYields.Location = new System.Drawing.Point(10, 193);
            this.lblYields.Name = "lblYields";
            this.lblYields.Size = new System.Drawing.Size(120, 13);
            this.lblYields.TabIndex = 18;
            this.lblYields.Text = "Yields:";
            //
            // txtYields
            //
            this.txtYields.Location = new System.Drawing.Point(135, 190);
            this.txtYields.Name = "txtYields";
            this.txtYields.Size = new System.Drawing.Size(650, 20);
            this.txtYields.TabIndex = 19;
            //
            // btnBrowseYields
            //
            this.btnBrowseYields.Location = new System.Drawing.Point(791, 189);
            this.btnBrowseYields.Name = "btnBrowseYields";
            this.btnBrowseYields.Size = new System.Drawing.Size(30, 22);
            this.btnBrowseYields.TabIndex = 20;
            this.btnBrowseYields.Text = "...";
            this.btnBrowseYields.UseVisualStyleBackColor = true;
            this.btnBrowseYields.Click += new System.EventHandler(this.btnBrowse_Click);
            //
            // btnImport
            //
            this.btnImport.Location = new System.Drawing.Point(706, 214);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(115, 23);
            this.btnImport.TabIndex = 21;
            this.btnImport.Text = "Import";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            //
            // grpMapping
            //
            this.grpMapping.Controls.Add(this.lblSPUMode);
            this.grpMapping.Controls.Add(this.cboSPUMode);
            this.grpMapping.Controls.Add(this.lblDefaultSPU);
            this.grpMapping.Controls.Add(this.cboDefaultSPU);
            this.grpMapping.Controls.Add(this.lblSPUClassifier);
            this.grpMapping.Controls.Add(this.cboSPUClassifier);
            this.grpMapping.Controls.Add(this.lblAdminClassifier);
            this.grpMapping.Controls.Add(this.cboAdminClassifier);
            this.grpMapping.Controls.Add(this.lblEcoClassifier);
            this.grpMapping.Controls.Add(this.cboEcoClassifier);
            this.grpMapping.Controls.Add(this.dgvSpatialUnits);
            this.grpMapping.Controls.Add(this.lblSpeciesClassifier);
            this.grpMapping.Controls.Add(this.cboSpeciesClassifier);
            this.grpMapping.Controls.Add(this.dgvSpecies);
            this.grpMapping.Controls.Add(this.lblNonForestClassifier);
            this.grpMapping.Controls.Add(this.cboNonForestClassifier);
            this.grpMapping.Controls.Add(this.dgvNonForest);
            this.grpMapping.Controls.Add(this.lblDisturbanceTypeMapping);
            this.grpMapping.Controls.Add(this.dgvDisturbanceTypes);
            this.grpMapping.Enabled = false;
            this.grpMapping.Location = new System.Drawing.Point(12, 265);
            this.grpMapping.Name = "grpMapping";
            this.grpMapping.Size = new System.Drawing.Size(860, 400);
            this.grpMapping.TabIndex = 1;
            this.grpMapping.TabStop = false;
            this.grpMapping.Text = "Mapping";
            //
            // lblSPUMode
            //
            this.lblSPUMode.AutoSize = true;
            this.lblSPUMode.Location = new System.Drawing.Point(10, 25);
            this.lblSPUMode.Name = "lblSPUMode";
            this.lblSPUMode.Size = new System.Drawing.Size(120, 13);
            this.lblSPUMode.TabIndex = 0;
            this.lblSPUMode.Text = "Spatial unit mode:";
            //
            // cboSPUMode
            //
            this.cboSPUMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSPUMode.FormattingEnabled = true;
            this.cboSPUMode.Location = new System.Drawing.Point(135, 22);
            this.cboSPUMode.Name = "cboSPUMode";
            this.cboSPUMode.Size = new System.Drawing.Size(280, 21);
            this.cboSPUMode.TabIndex = 1;
            this.cboSPUMode.SelectedIndexChanged += new System.EventHandler(this.cboSPUMode_SelectedIndexChanged);
            this.cboSPUMode.Items.AddRange(new object[] {
            "Single default spatial unit",
            "Joined admin-eco classifier",
            "Separate admin and eco classifiers"});
            //
            // lblDefaultSPU
            //
            this.lblDefaultSPU.AutoSize = true;
            this.lblDefaultSPU.Location = new System.Drawing.Point(10, 52);
            this.lblDefaultSPU.Name = "lblDefaultSPU";
            this.lblDefaultSPU.Size = new System.Drawing.Size(120, 13);
            this.lblDefaultSPU.TabIndex = 2;
            this.lblDefaultSPU.Text = "Default spatial unit:";
            //
            // cboDefaultSPU
            //
            this.cboDefaultSPU.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDefaultSPU.FormattingEnabled = true;
            this.cboDefaultSPU.Location = new System.Drawing.Point(135, 49);
            this.cboDefaultSPU.Name = "cboDefaultSPU";
            this.cboDefaultSPU.Size = new System.Drawing.Size(280, 21);
            this.cboDefaultSPU.TabIndex = 3;
            //
            // lblSPUClassifier
            //
            this.lblSPUClassifier.AutoSize = true;
            this.lblSPUClassifier.Location = new System.Drawing.Point(10, 79);
            this.lblSPUClassifier.Name = "lblSPUClassifier";
            this.lblSPUClassifier.Size = new System.Drawing.Size(120, 13);
            this.lblSPUClassifier.TabIndex = 4;
            this.lblSPUClassifier.Text = "SPU classifier:";
            //
            // cboSPUClassifier
            //
            this.cboSPUClassifier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSPUClassifier.Enabled = false;
            this.cboSPUClassifier.FormattingEnabled = true;
            this.cboSPUClassifier.Location = new System.Drawing.Point(135, 76);
            this.cboSPUClassifier.Name = "cboSPUClassifier";
            this.cboSPUClassifier.Size = new System.Drawing.Size(280, 21);
            this.cboSPUClassifier.TabIndex = 5;
            this.cboSPUClassifier.SelectedIndexChanged += new System.EventHandler(this.cboSpatialUnitClassifier_SelectedIndexChanged);
            //
            // lblAdminClassifier
            //
            this.lblAdminClassifier.AutoSize = true;
            this.lblAdminClassifier.Location = new System.Drawing.Point(10, 106);
            this.lblAdminClassifier.Name = "lblAdminClassifier";
            this.lblAdminClassifier.Size = new System.Drawing.Size(120, 13);
            this.lblAdminClassifier.TabIndex = 6;
            this.lblAdminClassifier.Text = "Admin classifier:";
            //
            // cboAdminClassifier
            //
            this.cboAdminClassifier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAdminClassifier.Enabled = false;
            this.cboAdminClassifier.FormattingEnabled = true;
            this.cboAdminClassifier.Location = new System.Drawing.Point(135, 103);
            this.cboAdminClassifier.Name = "cboAdminClassifier";
            this.cboAdminClassifier.Size = new System.Drawing.Size(280, 21);
            this.cboAdminClassifier.TabIndex = 7;
            this.cboAdminClassifier.SelectedIndexChanged += new System.EventHandler(this.cboSpatialUnitClassifier_SelectedIndexChanged);
            //
            // lblEcoClassifier
            //
            this.lblEcoClassifier.AutoSize = true;
            this.lblEcoClassifier.Location = new System.Drawing.Point(10, 133);
            this.lblEcoClassifier.Name = "lblEcoClassifier";
            this.lblEcoClassifier.Size = new System.Drawing.Size(120, 13);
            this.lblEcoClassifier.TabIndex = 8;
            this.lblEcoClassifier.Text = "Eco classifier:";
            //
            // cboEcoClassifier
            //
            this.cboEcoClassifier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEcoClassifier.Enabled = false;
            this.cboEcoClassifier.FormattingEnabled = true;
            this.cboEcoClassifier.Location = new System.Drawing.Point(135, 130);
            this.cboEcoClassifier.Name = "cboEcoClassifier";
            this.cboEcoClassifier.Size = new System.Drawing.Size(280, 21);
            this.cboEcoClassifier.TabIndex = 9;
            this.cboEcoClassifier.SelectedIndexChanged += new System.EventHandler(this.cboSpatialUnitClassifier_SelectedIndexChanged);
            //
            // dgvSpatialUnits
            //
            this.dgvSpatialUnits.AllowUserToAddRows = false;
            this.dgvSpatialUnits.AllowUserToDeleteRows = false;
            this.dgvSpatialUnits.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvSpatialUnits.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSpatialUnits.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSPUClassifier, this.colSPUValue, this.colSPUDefault});
            this.dgvSpatialUnits.Location = new System.Drawing.Point(10, 160);
            this.dgvSpatialUnits.Name = "dgvSpatialUnits";
            this.dgvSpatialUnits.RowHeadersVisible = false;
            this.dgvSpatialUnits.Size = new System.Drawing.Size(405, 230);
            this.dgvSpatialUnits.TabIndex = 10;
            //
            // colSPUClassifier
            //
            this.colSPUClassifier.HeaderText = "Classifier";
            this.colSPUClassifier.Name = "colSPUClassifier";
            this.colSPUClassifier.ReadOnly = true;
            //
            // colSPUValue
            //
            this.colSPUValue.HeaderText = "Value";
            this.colSPUValue.Name = "colSPUValue";
            this.colSPUValue.ReadOnly = true;
            //
            // colSPUDefault
            //
            this.colSPUDefault.HeaderText = "Default";
            this.colSPUDefault.Name = "colSPUDefault";
            //
            // lblSpeciesClassifier
            //
            this.lblSpeciesClassifier.AutoSize = true;
            this.lblSpeciesClassifier.Location = new System.Drawing.Point(435, 25);
            this.lblSpeciesClassifier.Name = "lblSpeciesClassifier";
            this.lblSpeciesClassifier.Size = new System.Drawing.Size(120, 13);
            this.lblSpeciesClassifier.TabIndex = 11;
            this.lblSpeciesClassifier.Text = "Species classifier:";
            //
            // cboSpeciesClassifier
            //
            this.cboSpeciesClassifier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSpeciesClassifier.FormattingEnabled = true;
            this.cboSpeciesClassifier.Location = new System.Drawing.Point(570, 22);
            this.cboSpeciesClassifier.Name = "cboSpeciesClassifier";
            this.cboSpeciesClassifier.Size = new System.Drawing.Size(280, 21);
            this.cboSpeciesClassifier.TabIndex = 12;
            this.cboSpeciesClassifier.SelectedIndexChanged += new System.EventHandler(this.cboSpeciesClassifier_SelectedIndexChanged);
            //
            // dgvSpecies
            //
            this.dgvSpecies.AllowUserToAddRows = false;
            this.dgvSpecies.AllowUserToDeleteRows = false;
            this.dgvSpecies.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvSpecies.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSpecies.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSpeciesValue, this.colSpeciesDefault});
            this.dgvSpecies.Location = new System.Drawing.Point(435, 49);
            this.dgvSpecies.Name = "dgvSpecies";
            this.dgvSpecies.RowHeadersVisible = false;
            this.dgvSpecies.Size = new System.Drawing.Size(415, 105);
            this.dgvSpecies.TabIndex = 13;
            //
            // colSpeciesValue
            //
            this.colSpeciesValue.HeaderText = "Value";
            this.colSpeciesValue.Name = "colSpeciesValue";
            this.colSpeciesValue.ReadOnly = true;
            //
            // colSpeciesDefault
            //
            this.colSpeciesDefault.HeaderText = "Default";
            this.colSpeciesDefault.Name = "colSpeciesDefault";
            //
            // lblNonForestClassifier
            //
            this.lblNonForestClassifier.AutoSize = true;
            this.lblNonForestClassifier.Location = new System.Drawing.Point(435, 163);
            this.lblNonForestClassifier.Name = "lblNonForestClassifier";
            this.lblNonForestClassifier.Size = new System.Drawing.Size(120, 13);
            this.lblNonForestClassifier.TabIndex = 14;
            this.lblNonForestClassifier.Text = "Non-forest classifier:";
            //
            // cboNonForestClassifier
            //
            this.cboNonForestClassifier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboNonForestClassifier.FormattingEnabled = true;
            this.cboNonForestClassifier.Location = new System.Drawing.Point(570, 160);
            this.cboNonForestClassifier.Name = "cboNonForestClassifier";
            this.cboNonForestClassifier.Size = new System.Drawing.Size(280, 21);
            this.cboNonForestClassifier.TabIndex = 15;
            this.cboNonForestClassifier.SelectedIndexChanged += new System.EventHandler(this.cboNonForestClassifier_SelectedIndexChanged);
            //
            // dgvNonForest
            //
            this.dgvNonForest.AllowUserToAddRows = false;
            this.dgvNonForest.AllowUserToDeleteRows = false;
            this.dgvNonForest.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvNonForest.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvNonForest.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colNonForestValue, this.colNonForestDefault});
            this.dgvNonForest.Location = new System.Drawing.Point(435, 187);
            this.dgvNonForest.Name = "dgvNonForest";
            this.dgvNonForest.RowHeadersVisible = false;
            this.dgvNonForest.Size = new System.Drawing.Size(415, 80);
            this.dgvNonForest.TabIndex = 16;
            //
            // colNonForestValue
            //
            this.colNonForestValue.HeaderText = "Value";
            this.colNonForestValue.Name = "colNonForestValue";
            this.colNonForestValue.ReadOnly = true;
            //
            // colNonForestDefault
            //
            this.colNonForestDefault.HeaderText = "Default";
            this.colNonForestDefault.Name = "colNonForestDefault";
            //
            // lblDisturbanceTypeMapping
            //
            this.lblDisturbanceTypeMapping.AutoSize = true;
            this.lblDisturbanceTypeMapping.Location = new System.Drawing.Point(435, 275);
            this.lblDisturbanceTypeMapping.Name = "lblDisturbanceTypeMapping";
            this.lblDisturbanceTypeMapping.Size = new System.Drawing.Size(120, 13);
            this.lblDisturbanceTypeMapping.TabIndex = 17;
            this.lblDisturbanceTypeMapping.Text = "Disturbance types:";
            //
            // dgvDisturbanceTypes
            //
            this.dgvDisturbanceTypes.AllowUserToAddRows = false;
            this.dgvDisturbanceTypes.AllowUserToDeleteRows = false;
            this.dgvDisturbanceTypes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvDisturbanceTypes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDisturbanceTypes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDisturbanceTypeName, this.colDisturbanceTypeDefault});
            this.dgvDisturbanceTypes.Location = new System.Drawing.Point(435, 292);
            this.dgvDisturbanceTypes.Name = "dgvDisturbanceTypes";
            this.dgvDisturbanceTypes.RowHeadersVisible = false;
            this.dgvDisturbanceTypes.Size = new System.Drawing.Size(415, 98);
            this.dgvDisturbanceTypes.TabIndex = 18;
            //
            // colDisturbanceTypeName
            //
            this.colDisturbanceTypeName.HeaderText = "Disturbance type";
            this.colDisturbanceTypeName.Name = "colDisturbanceTypeName";
            this.colDisturbanceTypeName.ReadOnly = true;
            //
            // colDisturbanceTypeDefault
            //
            this.colDisturbanceTypeDefault.HeaderText = "Default";
            this.colDisturbanceTypeDefault.Name = "colDisturbanceTypeDefault";
            //
            // grpCreate
            //
            this.grpCreate.Controls.Add(this.lblProjectName);
            this.grpCreate.Controls.Add(this.txtProjectName);
            this.grpCreate.Controls.Add(this.btnCreate);
            this.grpCreate.Controls.Add(this.btnCancel);
            this.grpCreate.Controls.Add(this.lblSubTask);
            this.grpCreate.Controls.Add(this.progressBar);
            this.grpCreate.Controls.Add(this.txtStatus);
            this.grpCreate.Location = new System.Drawing.Point(12, 671);
            this.grpCreate.Name = "grpCreate";
            this.grpCreate.Size = new System.Drawing.Size(860, 200);
            this.grpCreate.TabIndex = 2;
            this.grpCreate.TabStop = false;
            this.grpCreate.Text = "Project";
            //
            // lblProjectName
            //
            this.lblProjectName.AutoSize = true;
            this.lblProjectName.Location = new System.Drawing.Point(10, 25);
            this.lblProjectName.Name = "lblProjectName";
            this.lblProjectName.Size = new System.Drawing.Size(120, 13);
            this.lblProjectName.TabIndex = 0;
            this.lblProjectName.Text = "Project name:";
            //
            // txtProjectName
            //
            this.txtProjectName.Location = new System.Drawing.Point(135, 22);
            this.txtProjectName.Name = "txtProjectName";
            this.txtProjectName.Size = new System.Drawing.Size(400, 20);
            this.txtProjectName.TabIndex = 1;
            //
            // btnCreate
            //
            this.btnCreate.Enabled = false;
            this.btnCreate.Location = new System.Drawing.Point(694, 20);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(75, 23);
            this.btnCreate.TabIndex = 2;
            this.btnCreate.Text = "Create";
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            //
            // btnCancel
            //
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(775, 20);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // lblSubTask
            //
            this.lblSubTask.AutoSize = true;
            this.lblSubTask.Location = new System.Drawing.Point(10, 55);
            this.lblSubTask.Name = "lblSubTask";
            this.lblSubTask.Size = new System.Drawing.Size(0, 13);
            this.lblSubTask.TabIndex = 4;
            //
            // progressBar
            //
            this.progressBar.Location = new System.Drawing.Point(10, 72);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(840, 18);
            this.progressBar.TabIndex = 5;
            //
            // txtStatus
            //
            this.txtStatus.Location = new System.Drawing.Point(10, 98);
            this.txtStatus.Multiline = true;
            this.txtStatus.Name = "txtStatus";
            this.txtStatus.ReadOnly = true;
            this.txtStatus.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtStatus.Size = new System.Drawing.Size(840, 92);
            this.txtStatus.TabIndex = 6;
            this.txtStatus.WordWrap = false;
            //
            // frmCBMSIT
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(884, 883);
            this.Controls.Add(this.grpInputFiles);
            this.Controls.Add(this.grpMapping);
            this.Controls.Add(this.grpCreate);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCBMSIT";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CBM Standard Import Tool";
            ((System.ComponentModel.ISupportInitialize)(this.dgvSpatialUnits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSpecies)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNonForest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDisturbanceTypes)).EndInit();
            this.grpInputFiles.ResumeLayout(false);
            this.grpInputFiles.PerformLayout();
            this.grpMapping.ResumeLayout(false);
            this.grpMapping.PerformLayout();
            this.grpCreate.ResumeLayout(false);
            this.grpCreate.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpInputFiles;
        private System.Windows.Forms.Label lblClassifiers;
        internal System.Windows.Forms.TextBox txtClassifiers;
        private System.Windows.Forms.Button btnBrowseClassifiers;
        private System.Windows.Forms.Label lblAgeClasses;
        internal System.Windows.Forms.TextBox txtAgeClasses;
        private System.Windows.Forms.Button btnBrowseAgeClasses;
        private System.Windows.Forms.Label lblDisturbanceTypes;
        internal System.Windows.Forms.TextBox txtDisturbanceTypes;
        private System.Windows.Forms.Button btnBrowseDisturbanceTypes;
        private System.Windows.Forms.Label lblInventory;
        internal System.Windows.Forms.TextBox txtInventory;
        private System.Windows.Forms.Button btnBrowseInventory;
        private System.Windows.Forms.Label lblDisturbanceEvents;
        internal System.Windows.Forms.TextBox txtDisturbanceEvents;
        private System.Windows.Forms.Button btnBrowseDisturbanceEvents;
        private System.Windows.Forms.Label lblTransitionRules;
        internal System.Windows.Forms.TextBox txtTransitionRules;
        private System.Windows.Forms.Button btnBrowseTransitionRules;
        private System.Windows.Forms.Label lblYields;
        internal System.Windows.Forms.TextBox txtYields;
        private System.Windows.Forms.Button btnBrowseYields;
        private System.Windows.Forms.Button btnImport;
        internal System.Windows.Forms.GroupBox grpMapping;
        private System.Windows.Forms.Label lblSPUMode;
        internal System.Windows.Forms.ComboBox cboSPUMode;
        private System.Windows.Forms.Label lblDefaultSPU;
        internal System.Windows.Forms.ComboBox cboDefaultSPU;
        private System.Windows.Forms.Label lblSPUClassifier;
        internal System.Windows.Forms.ComboBox cboSPUClassifier;
        private System.Windows.Forms.Label lblAdminClassifier;
        internal System.Windows.Forms.ComboBox cboAdminClassifier;
        private System.Windows.Forms.Label lblEcoClassifier;
        internal System.Windows.Forms.ComboBox cboEcoClassifier;
        internal System.Windows.Forms.DataGridView dgvSpatialUnits;
        private System.Windows.Forms.Label lblSpeciesClassifier;
        internal System.Windows.Forms.ComboBox cboSpeciesClassifier;
        internal System.Windows.Forms.DataGridView dgvSpecies;
        private System.Windows.Forms.Label lblNonForestClassifier;
        internal System.Windows.Forms.ComboBox cboNonForestClassifier;
        internal System.Windows.Forms.DataGridView dgvNonForest;
        private System.Windows.Forms.Label lblDisturbanceTypeMapping;
        internal System.Windows.Forms.DataGridView dgvDisturbanceTypes;
        private System.Windows.Forms.GroupBox grpCreate;
        private System.Windows.Forms.Label lblProjectName;
        internal System.Windows.Forms.TextBox txtProjectName;
        internal System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblSubTask;
        private System.Windows.Forms.ProgressBar progressBar;
        internal System.Windows.Forms.TextBox txtStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSPUClassifier;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSPUValue;
        private System.Windows.Forms.DataGridViewComboBoxColumn colSPUDefault;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSpeciesValue;
        private System.Windows.Forms.DataGridViewComboBoxColumn colSpeciesDefault;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNonForestValue;
        private System.Windows.Forms.DataGridViewComboBoxColumn colNonForestDefault;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDisturbanceTypeName;
        private System.Windows.Forms.DataGridViewComboBoxColumn colDisturbanceTypeDefault;
    }
}
