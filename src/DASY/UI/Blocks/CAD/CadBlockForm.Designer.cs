namespace DASY.UI.Blocks.CAD
{
    internal partial class CadBlockForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.fileTextBox = new System.Windows.Forms.TextBox();
            this.fileLabel = new System.Windows.Forms.Label();
            this.openButton = new System.Windows.Forms.Button();
            this.inputSplitContainer = new System.Windows.Forms.SplitContainer();
            this.writableCadLabel = new System.Windows.Forms.Label();
            this.writableCadParametersListView = new DASY.UI.Controls.MyListView();
            this.writableCadParameterColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.writableCadValueColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.writableCadUnitsColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.writableCadDescriptionColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.inputDasyLabel = new System.Windows.Forms.Label();
            this.inputDasyParametersListView = new DASY.UI.Controls.MyListView();
            this.inputDasyParameterColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.inputDasyValueColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.inputDasyUnitsColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.inputDasyDescriptionColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.noteLabel = new System.Windows.Forms.Label();
            this.inputGroupBox = new System.Windows.Forms.GroupBox();
            this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.outputGroupBox = new System.Windows.Forms.GroupBox();
            this.outputSplitContainer = new System.Windows.Forms.SplitContainer();
            this.readOnlyCadLabel = new System.Windows.Forms.Label();
            this.readOnlyCadParametersListView = new DASY.UI.Controls.MyListView();
            this.readOnlyCadParameterColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.readOnlyCadValueColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.readOnlyCadUnitsColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.readOnlyCadDescriptionColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.outputDasyLabel = new System.Windows.Forms.Label();
            this.outputDasyParametersListView = new DASY.UI.Controls.MyListView();
            this.outputDasyParameterColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.outputDasyValueColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.outputDasyUnitsColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.outputDasyDescriptionColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.cadSystemLabel = new System.Windows.Forms.Label();
            this.cadSystemComboBox = new System.Windows.Forms.ComboBox();
            this.massCheckBox = new System.Windows.Forms.CheckBox();
            this.massGroupBox = new System.Windows.Forms.GroupBox();
            this.volumeTextBox = new System.Windows.Forms.TextBox();
            this.volumeCheckBox = new System.Windows.Forms.CheckBox();
            this.cgzTextBox = new System.Windows.Forms.TextBox();
            this.cgzCheckBox = new System.Windows.Forms.CheckBox();
            this.cgyTextBox = new System.Windows.Forms.TextBox();
            this.cgyCheckBox = new System.Windows.Forms.CheckBox();
            this.cgxTextBox = new System.Windows.Forms.TextBox();
            this.cgxCheckBox = new System.Windows.Forms.CheckBox();
            this.massTextBox = new System.Windows.Forms.TextBox();
            this.inertiaGroupBox = new System.Windows.Forms.GroupBox();
            this.izzTextBox = new System.Windows.Forms.TextBox();
            this.izzCheckBox = new System.Windows.Forms.CheckBox();
            this.iyzTextBox = new System.Windows.Forms.TextBox();
            this.iyzCheckBox = new System.Windows.Forms.CheckBox();
            this.ixzTextBox = new System.Windows.Forms.TextBox();
            this.ixzCheckBox = new System.Windows.Forms.CheckBox();
            this.iyyTextBox = new System.Windows.Forms.TextBox();
            this.ixyTextBox = new System.Windows.Forms.TextBox();
            this.iyyCheckBox = new System.Windows.Forms.CheckBox();
            this.ixyCheckBox = new System.Windows.Forms.CheckBox();
            this.ixxTextBox = new System.Windows.Forms.TextBox();
            this.ixxCheckBox = new System.Windows.Forms.CheckBox();
            this.cgInertiaGroupBox = new System.Windows.Forms.GroupBox();
            this.cgIzzTextBox = new System.Windows.Forms.TextBox();
            this.cgIzzCheckBox = new System.Windows.Forms.CheckBox();
            this.cgIyzTextBox = new System.Windows.Forms.TextBox();
            this.cgIyzCheckBox = new System.Windows.Forms.CheckBox();
            this.cgIxzTextBox = new System.Windows.Forms.TextBox();
            this.cgIxzCheckBox = new System.Windows.Forms.CheckBox();
            this.cgIyyTextBox = new System.Windows.Forms.TextBox();
            this.cgIxyTextBox = new System.Windows.Forms.TextBox();
            this.cgIyyCheckBox = new System.Windows.Forms.CheckBox();
            this.cgIxyCheckBox = new System.Windows.Forms.CheckBox();
            this.cgIxxTextBox = new System.Windows.Forms.TextBox();
            this.cgIxxCheckBox = new System.Windows.Forms.CheckBox();
            this.principalGroupBox = new System.Windows.Forms.GroupBox();
            this.i3TextBox = new System.Windows.Forms.TextBox();
            this.i3CheckBox = new System.Windows.Forms.CheckBox();
            this.i2TextBox = new System.Windows.Forms.TextBox();
            this.i2CheckBox = new System.Windows.Forms.CheckBox();
            this.i1TextBox = new System.Windows.Forms.TextBox();
            this.i1CheckBox = new System.Windows.Forms.CheckBox();
            this.r1zTextBox = new System.Windows.Forms.TextBox();
            this.r1zCheckBox = new System.Windows.Forms.CheckBox();
            this.r1yTextBox = new System.Windows.Forms.TextBox();
            this.r1yCheckBox = new System.Windows.Forms.CheckBox();
            this.r1xTextBox = new System.Windows.Forms.TextBox();
            this.r1xCheckBox = new System.Windows.Forms.CheckBox();
            this.r2zTextBox = new System.Windows.Forms.TextBox();
            this.r2zCheckBox = new System.Windows.Forms.CheckBox();
            this.r2yTextBox = new System.Windows.Forms.TextBox();
            this.r2yCheckBox = new System.Windows.Forms.CheckBox();
            this.r2xTextBox = new System.Windows.Forms.TextBox();
            this.r2xCheckBox = new System.Windows.Forms.CheckBox();
            this.r3zTextBox = new System.Windows.Forms.TextBox();
            this.r3zCheckBox = new System.Windows.Forms.CheckBox();
            this.r3yTextBox = new System.Windows.Forms.TextBox();
            this.r3yCheckBox = new System.Windows.Forms.CheckBox();
            this.r3xTextBox = new System.Windows.Forms.TextBox();
            this.r3xCheckBox = new System.Windows.Forms.CheckBox();
            this.rotationMatrixGroupBox = new System.Windows.Forms.GroupBox();
            this.useCacheCheckBox = new System.Windows.Forms.CheckBox();
            this.ignoreUpdateErrorsCheckBox = new System.Windows.Forms.CheckBox();
            this.useResponseSurfaceCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.inputSplitContainer)).BeginInit();
            this.inputSplitContainer.Panel1.SuspendLayout();
            this.inputSplitContainer.Panel2.SuspendLayout();
            this.inputSplitContainer.SuspendLayout();
            this.inputGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).BeginInit();
            this.mainSplitContainer.Panel1.SuspendLayout();
            this.mainSplitContainer.Panel2.SuspendLayout();
            this.mainSplitContainer.SuspendLayout();
            this.outputGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.outputSplitContainer)).BeginInit();
            this.outputSplitContainer.Panel1.SuspendLayout();
            this.outputSplitContainer.Panel2.SuspendLayout();
            this.outputSplitContainer.SuspendLayout();
            this.massGroupBox.SuspendLayout();
            this.inertiaGroupBox.SuspendLayout();
            this.cgInertiaGroupBox.SuspendLayout();
            this.principalGroupBox.SuspendLayout();
            this.rotationMatrixGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // fileTextBox
            // 
            this.fileTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.fileTextBox.Location = new System.Drawing.Point(268, 8);
            this.fileTextBox.Name = "fileTextBox";
            this.fileTextBox.ReadOnly = true;
            this.fileTextBox.Size = new System.Drawing.Size(439, 20);
            this.fileTextBox.TabIndex = 1;
            // 
            // fileLabel
            // 
            this.fileLabel.AutoSize = true;
            this.fileLabel.Location = new System.Drawing.Point(236, 11);
            this.fileLabel.Name = "fileLabel";
            this.fileLabel.Size = new System.Drawing.Size(26, 13);
            this.fileLabel.TabIndex = 0;
            this.fileLabel.Text = "File:";
            // 
            // openButton
            // 
            this.openButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.openButton.Enabled = false;
            this.openButton.Location = new System.Drawing.Point(713, 6);
            this.openButton.Name = "openButton";
            this.openButton.Size = new System.Drawing.Size(75, 23);
            this.openButton.TabIndex = 2;
            this.openButton.Text = "Open";
            this.openButton.UseVisualStyleBackColor = true;
            this.openButton.Click += new System.EventHandler(this.openButton_Click);
            // 
            // inputSplitContainer
            // 
            this.inputSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputSplitContainer.Location = new System.Drawing.Point(3, 16);
            this.inputSplitContainer.Name = "inputSplitContainer";
            // 
            // inputSplitContainer.Panel1
            // 
            this.inputSplitContainer.Panel1.Controls.Add(this.writableCadLabel);
            this.inputSplitContainer.Panel1.Controls.Add(this.writableCadParametersListView);
            this.inputSplitContainer.Panel1.Resize += new System.EventHandler(this.inputSplitContainer_Panel1_Resize);
            // 
            // inputSplitContainer.Panel2
            // 
            this.inputSplitContainer.Panel2.Controls.Add(this.inputDasyLabel);
            this.inputSplitContainer.Panel2.Controls.Add(this.inputDasyParametersListView);
            this.inputSplitContainer.Size = new System.Drawing.Size(776, 189);
            this.inputSplitContainer.SplitterDistance = 383;
            this.inputSplitContainer.TabIndex = 0;
            // 
            // writableCadLabel
            // 
            this.writableCadLabel.AutoSize = true;
            this.writableCadLabel.Location = new System.Drawing.Point(3, 0);
            this.writableCadLabel.Name = "writableCadLabel";
            this.writableCadLabel.Size = new System.Drawing.Size(61, 13);
            this.writableCadLabel.TabIndex = 0;
            this.writableCadLabel.Text = "CAD Model";
            // 
            // writableCadParametersListView
            // 
            this.writableCadParametersListView.AllowDrop = true;
            this.writableCadParametersListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.writableCadParametersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.writableCadParameterColumnHeader,
            this.writableCadValueColumnHeader,
            this.writableCadUnitsColumnHeader,
            this.writableCadDescriptionColumnHeader});
            this.writableCadParametersListView.EditInPlace = false;
            this.writableCadParametersListView.FullRowSelect = true;
            this.writableCadParametersListView.Location = new System.Drawing.Point(0, 16);
            this.writableCadParametersListView.Name = "writableCadParametersListView";
            this.writableCadParametersListView.Size = new System.Drawing.Size(380, 170);
            this.writableCadParametersListView.SortByColumn = 0;
            this.writableCadParametersListView.Sorted = true;
            this.writableCadParametersListView.TabIndex = 1;
            this.writableCadParametersListView.UseCompatibleStateImageBehavior = false;
            this.writableCadParametersListView.View = System.Windows.Forms.View.Details;
            this.writableCadParametersListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnItemDrag);
            this.writableCadParametersListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this.writableCadParametersListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
            this.writableCadParametersListView.Resize += new System.EventHandler(this.writableCadParametersListView_Resize);
            // 
            // writableCadParameterColumnHeader
            // 
            this.writableCadParameterColumnHeader.Text = "Parameter";
            this.writableCadParameterColumnHeader.Width = 100;
            // 
            // writableCadValueColumnHeader
            // 
            this.writableCadValueColumnHeader.Text = "Value";
            // 
            // writableCadUnitsColumnHeader
            // 
            this.writableCadUnitsColumnHeader.Text = "Units";
            // 
            // writableCadDescriptionColumnHeader
            // 
            this.writableCadDescriptionColumnHeader.Text = "Description";
            this.writableCadDescriptionColumnHeader.Width = 130;
            // 
            // inputDasyLabel
            // 
            this.inputDasyLabel.AutoSize = true;
            this.inputDasyLabel.Location = new System.Drawing.Point(3, 0);
            this.inputDasyLabel.Name = "inputDasyLabel";
            this.inputDasyLabel.Size = new System.Drawing.Size(66, 13);
            this.inputDasyLabel.TabIndex = 0;
            this.inputDasyLabel.Text = "DASY Block";
            // 
            // inputDasyParametersListView
            // 
            this.inputDasyParametersListView.AllowDrop = true;
            this.inputDasyParametersListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.inputDasyParametersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.inputDasyParameterColumnHeader,
            this.inputDasyValueColumnHeader,
            this.inputDasyUnitsColumnHeader,
            this.inputDasyDescriptionColumnHeader});
            this.inputDasyParametersListView.EditInPlace = false;
            this.inputDasyParametersListView.FullRowSelect = true;
            this.inputDasyParametersListView.Location = new System.Drawing.Point(3, 16);
            this.inputDasyParametersListView.Name = "inputDasyParametersListView";
            this.inputDasyParametersListView.Size = new System.Drawing.Size(386, 170);
            this.inputDasyParametersListView.SortByColumn = 0;
            this.inputDasyParametersListView.Sorted = true;
            this.inputDasyParametersListView.TabIndex = 1;
            this.inputDasyParametersListView.UseCompatibleStateImageBehavior = false;
            this.inputDasyParametersListView.View = System.Windows.Forms.View.Details;
            this.inputDasyParametersListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnItemDrag);
            this.inputDasyParametersListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this.inputDasyParametersListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
            this.inputDasyParametersListView.Resize += new System.EventHandler(this.inputDasyParametersListView_Resize);
            // 
            // inputDasyParameterColumnHeader
            // 
            this.inputDasyParameterColumnHeader.Text = "Parameter";
            this.inputDasyParameterColumnHeader.Width = 100;
            // 
            // inputDasyValueColumnHeader
            // 
            this.inputDasyValueColumnHeader.Text = "Value";
            // 
            // inputDasyUnitsColumnHeader
            // 
            this.inputDasyUnitsColumnHeader.Text = "Units";
            // 
            // inputDasyDescriptionColumnHeader
            // 
            this.inputDasyDescriptionColumnHeader.Text = "Description";
            this.inputDasyDescriptionColumnHeader.Width = 130;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(632, 623);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(713, 623);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // noteLabel
            // 
            this.noteLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.noteLabel.AutoSize = true;
            this.noteLabel.Location = new System.Drawing.Point(6, 628);
            this.noteLabel.Name = "noteLabel";
            this.noteLabel.Size = new System.Drawing.Size(271, 13);
            this.noteLabel.TabIndex = 4;
            this.noteLabel.Text = "Note: Drag parameters from CAD Model to DASY Block.";
            // 
            // inputGroupBox
            // 
            this.inputGroupBox.Controls.Add(this.inputSplitContainer);
            this.inputGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inputGroupBox.Location = new System.Drawing.Point(0, 0);
            this.inputGroupBox.Name = "inputGroupBox";
            this.inputGroupBox.Size = new System.Drawing.Size(782, 208);
            this.inputGroupBox.TabIndex = 0;
            this.inputGroupBox.TabStop = false;
            this.inputGroupBox.Text = "Input Parameters:";
            // 
            // mainSplitContainer
            // 
            this.mainSplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.mainSplitContainer.Location = new System.Drawing.Point(6, 35);
            this.mainSplitContainer.Name = "mainSplitContainer";
            this.mainSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // mainSplitContainer.Panel1
            // 
            this.mainSplitContainer.Panel1.Controls.Add(this.inputGroupBox);
            // 
            // mainSplitContainer.Panel2
            // 
            this.mainSplitContainer.Panel2.Controls.Add(this.outputGroupBox);
            this.mainSplitContainer.Size = new System.Drawing.Size(782, 426);
            this.mainSplitContainer.SplitterDistance = 208;
            this.mainSplitContainer.TabIndex = 3;
            // 
            // outputGroupBox
            // 
            this.outputGroupBox.Controls.Add(this.outputSplitContainer);
            this.outputGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outputGroupBox.Location = new System.Drawing.Point(0, 0);
            this.outputGroupBox.Name = "outputGroupBox";
            this.outputGroupBox.Size = new System.Drawing.Size(782, 214);
            this.outputGroupBox.TabIndex = 0;
            this.outputGroupBox.TabStop = false;
            this.outputGroupBox.Text = "Output Parameters:";
            // 
            // outputSplitContainer
            // 
            this.outputSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outputSplitContainer.Location = new System.Drawing.Point(3, 16);
            this.outputSplitContainer.Name = "outputSplitContainer";
            // 
            // outputSplitContainer.Panel1
            // 
            this.outputSplitContainer.Panel1.Controls.Add(this.readOnlyCadLabel);
            this.outputSplitContainer.Panel1.Controls.Add(this.readOnlyCadParametersListView);
            this.outputSplitContainer.Panel1.Resize += new System.EventHandler(this.outputSplitContainer_Panel1_Resize);
            // 
            // outputSplitContainer.Panel2
            // 
            this.outputSplitContainer.Panel2.Controls.Add(this.outputDasyLabel);
            this.outputSplitContainer.Panel2.Controls.Add(this.outputDasyParametersListView);
            this.outputSplitContainer.Size = new System.Drawing.Size(776, 195);
            this.outputSplitContainer.SplitterDistance = 383;
            this.outputSplitContainer.TabIndex = 0;
            // 
            // readOnlyCadLabel
            // 
            this.readOnlyCadLabel.AutoSize = true;
            this.readOnlyCadLabel.Location = new System.Drawing.Point(3, 0);
            this.readOnlyCadLabel.Name = "readOnlyCadLabel";
            this.readOnlyCadLabel.Size = new System.Drawing.Size(61, 13);
            this.readOnlyCadLabel.TabIndex = 0;
            this.readOnlyCadLabel.Text = "CAD Model";
            // 
            // readOnlyCadParametersListView
            // 
            this.readOnlyCadParametersListView.AllowDrop = true;
            this.readOnlyCadParametersListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.readOnlyCadParametersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.readOnlyCadParameterColumnHeader,
            this.readOnlyCadValueColumnHeader,
            this.readOnlyCadUnitsColumnHeader,
            this.readOnlyCadDescriptionColumnHeader});
            this.readOnlyCadParametersListView.EditInPlace = false;
            this.readOnlyCadParametersListView.FullRowSelect = true;
            this.readOnlyCadParametersListView.Location = new System.Drawing.Point(0, 16);
            this.readOnlyCadParametersListView.Name = "readOnlyCadParametersListView";
            this.readOnlyCadParametersListView.Size = new System.Drawing.Size(380, 176);
            this.readOnlyCadParametersListView.SortByColumn = 0;
            this.readOnlyCadParametersListView.Sorted = true;
            this.readOnlyCadParametersListView.TabIndex = 1;
            this.readOnlyCadParametersListView.UseCompatibleStateImageBehavior = false;
            this.readOnlyCadParametersListView.View = System.Windows.Forms.View.Details;
            this.readOnlyCadParametersListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnItemDrag);
            this.readOnlyCadParametersListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this.readOnlyCadParametersListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
            this.readOnlyCadParametersListView.Resize += new System.EventHandler(this.readOnlyCadParametersListView_Resize);
            // 
            // readOnlyCadParameterColumnHeader
            // 
            this.readOnlyCadParameterColumnHeader.Text = "Parameter";
            this.readOnlyCadParameterColumnHeader.Width = 100;
            // 
            // readOnlyCadValueColumnHeader
            // 
            this.readOnlyCadValueColumnHeader.Text = "Value";
            // 
            // readOnlyCadUnitsColumnHeader
            // 
            this.readOnlyCadUnitsColumnHeader.Text = "Units";
            // 
            // readOnlyCadDescriptionColumnHeader
            // 
            this.readOnlyCadDescriptionColumnHeader.Text = "Description";
            this.readOnlyCadDescriptionColumnHeader.Width = 130;
            // 
            // outputDasyLabel
            // 
            this.outputDasyLabel.AutoSize = true;
            this.outputDasyLabel.Location = new System.Drawing.Point(3, 0);
            this.outputDasyLabel.Name = "outputDasyLabel";
            this.outputDasyLabel.Size = new System.Drawing.Size(66, 13);
            this.outputDasyLabel.TabIndex = 0;
            this.outputDasyLabel.Text = "DASY Block";
            // 
            // outputDasyParametersListView
            // 
            this.outputDasyParametersListView.AllowDrop = true;
            this.outputDasyParametersListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.outputDasyParametersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.outputDasyParameterColumnHeader,
            this.outputDasyValueColumnHeader,
            this.outputDasyUnitsColumnHeader,
            this.outputDasyDescriptionColumnHeader});
            this.outputDasyParametersListView.EditInPlace = false;
            this.outputDasyParametersListView.FullRowSelect = true;
            this.outputDasyParametersListView.Location = new System.Drawing.Point(3, 16);
            this.outputDasyParametersListView.Name = "outputDasyParametersListView";
            this.outputDasyParametersListView.Size = new System.Drawing.Size(386, 176);
            this.outputDasyParametersListView.SortByColumn = 0;
            this.outputDasyParametersListView.Sorted = true;
            this.outputDasyParametersListView.TabIndex = 1;
            this.outputDasyParametersListView.UseCompatibleStateImageBehavior = false;
            this.outputDasyParametersListView.View = System.Windows.Forms.View.Details;
            this.outputDasyParametersListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnItemDrag);
            this.outputDasyParametersListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this.outputDasyParametersListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
            this.outputDasyParametersListView.Resize += new System.EventHandler(this.outputDasyParametersListView_Resize);
            // 
            // outputDasyParameterColumnHeader
            // 
            this.outputDasyParameterColumnHeader.Text = "Parameter";
            this.outputDasyParameterColumnHeader.Width = 100;
            // 
            // outputDasyValueColumnHeader
            // 
            this.outputDasyValueColumnHeader.Text = "Value";
            // 
            // outputDasyUnitsColumnHeader
            // 
            this.outputDasyUnitsColumnHeader.Text = "Units";
            // 
            // outputDasyDescriptionColumnHeader
            // 
            this.outputDasyDescriptionColumnHeader.Text = "Description";
            this.outputDasyDescriptionColumnHeader.Width = 130;
            // 
            // cadSystemLabel
            // 
            this.cadSystemLabel.AutoSize = true;
            this.cadSystemLabel.Location = new System.Drawing.Point(6, 11);
            this.cadSystemLabel.Name = "cadSystemLabel";
            this.cadSystemLabel.Size = new System.Drawing.Size(69, 13);
            this.cadSystemLabel.TabIndex = 7;
            this.cadSystemLabel.Text = "CAD System:";
            // 
            // cadSystemComboBox
            // 
            this.cadSystemComboBox.DisplayMember = "Name";
            this.cadSystemComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cadSystemComboBox.FormattingEnabled = true;
            this.cadSystemComboBox.Location = new System.Drawing.Point(81, 8);
            this.cadSystemComboBox.Name = "cadSystemComboBox";
            this.cadSystemComboBox.Size = new System.Drawing.Size(130, 21);
            this.cadSystemComboBox.TabIndex = 8;
            this.cadSystemComboBox.SelectedIndexChanged += new System.EventHandler(this.cadSystemComboBox_SelectedIndexChanged);
            // 
            // massCheckBox
            // 
            this.massCheckBox.AutoSize = true;
            this.massCheckBox.Location = new System.Drawing.Point(6, 21);
            this.massCheckBox.Name = "massCheckBox";
            this.massCheckBox.Size = new System.Drawing.Size(54, 17);
            this.massCheckBox.TabIndex = 9;
            this.massCheckBox.Tag = "Mass";
            this.massCheckBox.Text = "Mass:";
            this.massCheckBox.UseVisualStyleBackColor = true;
            this.massCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // massGroupBox
            // 
            this.massGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.massGroupBox.Controls.Add(this.volumeTextBox);
            this.massGroupBox.Controls.Add(this.volumeCheckBox);
            this.massGroupBox.Controls.Add(this.cgzTextBox);
            this.massGroupBox.Controls.Add(this.cgzCheckBox);
            this.massGroupBox.Controls.Add(this.cgyTextBox);
            this.massGroupBox.Controls.Add(this.cgyCheckBox);
            this.massGroupBox.Controls.Add(this.cgxTextBox);
            this.massGroupBox.Controls.Add(this.cgxCheckBox);
            this.massGroupBox.Controls.Add(this.massTextBox);
            this.massGroupBox.Controls.Add(this.massCheckBox);
            this.massGroupBox.Location = new System.Drawing.Point(6, 467);
            this.massGroupBox.Name = "massGroupBox";
            this.massGroupBox.Size = new System.Drawing.Size(194, 150);
            this.massGroupBox.TabIndex = 10;
            this.massGroupBox.TabStop = false;
            this.massGroupBox.Text = "Mass:";
            // 
            // volumeTextBox
            // 
            this.volumeTextBox.Enabled = false;
            this.volumeTextBox.Location = new System.Drawing.Point(128, 45);
            this.volumeTextBox.Name = "volumeTextBox";
            this.volumeTextBox.Size = new System.Drawing.Size(60, 20);
            this.volumeTextBox.TabIndex = 19;
            this.volumeTextBox.Tag = "Volume";
            this.volumeTextBox.Text = "volume";
            // 
            // volumeCheckBox
            // 
            this.volumeCheckBox.AutoSize = true;
            this.volumeCheckBox.Location = new System.Drawing.Point(6, 47);
            this.volumeCheckBox.Name = "volumeCheckBox";
            this.volumeCheckBox.Size = new System.Drawing.Size(64, 17);
            this.volumeCheckBox.TabIndex = 18;
            this.volumeCheckBox.Tag = "Volume";
            this.volumeCheckBox.Text = "Volume:";
            this.volumeCheckBox.UseVisualStyleBackColor = true;
            this.volumeCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // cgzTextBox
            // 
            this.cgzTextBox.Enabled = false;
            this.cgzTextBox.Location = new System.Drawing.Point(128, 123);
            this.cgzTextBox.Name = "cgzTextBox";
            this.cgzTextBox.Size = new System.Drawing.Size(60, 20);
            this.cgzTextBox.TabIndex = 17;
            this.cgzTextBox.Tag = "CenterOfGravityZ";
            this.cgzTextBox.Text = "cgz";
            // 
            // cgzCheckBox
            // 
            this.cgzCheckBox.AutoSize = true;
            this.cgzCheckBox.Location = new System.Drawing.Point(6, 125);
            this.cgzCheckBox.Name = "cgzCheckBox";
            this.cgzCheckBox.Size = new System.Drawing.Size(116, 17);
            this.cgzCheckBox.TabIndex = 16;
            this.cgzCheckBox.Tag = "CenterOfGravityZ";
            this.cgzCheckBox.Text = "Center of gravity Z:";
            this.cgzCheckBox.UseVisualStyleBackColor = true;
            this.cgzCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // cgyTextBox
            // 
            this.cgyTextBox.Enabled = false;
            this.cgyTextBox.Location = new System.Drawing.Point(128, 97);
            this.cgyTextBox.Name = "cgyTextBox";
            this.cgyTextBox.Size = new System.Drawing.Size(60, 20);
            this.cgyTextBox.TabIndex = 15;
            this.cgyTextBox.Tag = "CenterOfGravityY";
            this.cgyTextBox.Text = "cgy";
            // 
            // cgyCheckBox
            // 
            this.cgyCheckBox.AutoSize = true;
            this.cgyCheckBox.Location = new System.Drawing.Point(6, 99);
            this.cgyCheckBox.Name = "cgyCheckBox";
            this.cgyCheckBox.Size = new System.Drawing.Size(116, 17);
            this.cgyCheckBox.TabIndex = 14;
            this.cgyCheckBox.Tag = "CenterOfGravityY";
            this.cgyCheckBox.Text = "Center of gravity Y:";
            this.cgyCheckBox.UseVisualStyleBackColor = true;
            this.cgyCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // cgxTextBox
            // 
            this.cgxTextBox.Enabled = false;
            this.cgxTextBox.Location = new System.Drawing.Point(128, 71);
            this.cgxTextBox.Name = "cgxTextBox";
            this.cgxTextBox.Size = new System.Drawing.Size(60, 20);
            this.cgxTextBox.TabIndex = 13;
            this.cgxTextBox.Tag = "CenterOfGravityX";
            this.cgxTextBox.Text = "cgx";
            // 
            // cgxCheckBox
            // 
            this.cgxCheckBox.AutoSize = true;
            this.cgxCheckBox.Location = new System.Drawing.Point(6, 73);
            this.cgxCheckBox.Name = "cgxCheckBox";
            this.cgxCheckBox.Size = new System.Drawing.Size(116, 17);
            this.cgxCheckBox.TabIndex = 12;
            this.cgxCheckBox.Tag = "CenterOfGravityX";
            this.cgxCheckBox.Text = "Center of gravity X:";
            this.cgxCheckBox.UseVisualStyleBackColor = true;
            this.cgxCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // massTextBox
            // 
            this.massTextBox.Enabled = false;
            this.massTextBox.Location = new System.Drawing.Point(128, 19);
            this.massTextBox.Name = "massTextBox";
            this.massTextBox.Size = new System.Drawing.Size(60, 20);
            this.massTextBox.TabIndex = 10;
            this.massTextBox.Tag = "Mass";
            this.massTextBox.Text = "mass";
            // 
            // inertiaGroupBox
            // 
            this.inertiaGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.inertiaGroupBox.Controls.Add(this.izzTextBox);
            this.inertiaGroupBox.Controls.Add(this.izzCheckBox);
            this.inertiaGroupBox.Controls.Add(this.iyzTextBox);
            this.inertiaGroupBox.Controls.Add(this.iyzCheckBox);
            this.inertiaGroupBox.Controls.Add(this.ixzTextBox);
            this.inertiaGroupBox.Controls.Add(this.ixzCheckBox);
            this.inertiaGroupBox.Controls.Add(this.iyyTextBox);
            this.inertiaGroupBox.Controls.Add(this.ixyTextBox);
            this.inertiaGroupBox.Controls.Add(this.iyyCheckBox);
            this.inertiaGroupBox.Controls.Add(this.ixyCheckBox);
            this.inertiaGroupBox.Controls.Add(this.ixxTextBox);
            this.inertiaGroupBox.Controls.Add(this.ixxCheckBox);
            this.inertiaGroupBox.Location = new System.Drawing.Point(206, 467);
            this.inertiaGroupBox.Name = "inertiaGroupBox";
            this.inertiaGroupBox.Size = new System.Drawing.Size(288, 72);
            this.inertiaGroupBox.TabIndex = 11;
            this.inertiaGroupBox.TabStop = false;
            this.inertiaGroupBox.Text = "Inertia tensor:";
            // 
            // izzTextBox
            // 
            this.izzTextBox.Enabled = false;
            this.izzTextBox.Location = new System.Drawing.Point(242, 45);
            this.izzTextBox.Name = "izzTextBox";
            this.izzTextBox.Size = new System.Drawing.Size(40, 20);
            this.izzTextBox.TabIndex = 14;
            this.izzTextBox.Tag = "InertiaZz";
            this.izzTextBox.Text = "Izz";
            // 
            // izzCheckBox
            // 
            this.izzCheckBox.AutoSize = true;
            this.izzCheckBox.Location = new System.Drawing.Point(194, 47);
            this.izzCheckBox.Name = "izzCheckBox";
            this.izzCheckBox.Size = new System.Drawing.Size(42, 17);
            this.izzCheckBox.TabIndex = 13;
            this.izzCheckBox.Tag = "InertiaZz";
            this.izzCheckBox.Text = "Izz:";
            this.izzCheckBox.UseVisualStyleBackColor = true;
            this.izzCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // iyzTextBox
            // 
            this.iyzTextBox.Enabled = false;
            this.iyzTextBox.Location = new System.Drawing.Point(148, 45);
            this.iyzTextBox.Name = "iyzTextBox";
            this.iyzTextBox.Size = new System.Drawing.Size(40, 20);
            this.iyzTextBox.TabIndex = 18;
            this.iyzTextBox.Tag = "InertiaYz";
            this.iyzTextBox.Text = "Iyz";
            // 
            // iyzCheckBox
            // 
            this.iyzCheckBox.AutoSize = true;
            this.iyzCheckBox.Location = new System.Drawing.Point(100, 47);
            this.iyzCheckBox.Name = "iyzCheckBox";
            this.iyzCheckBox.Size = new System.Drawing.Size(42, 17);
            this.iyzCheckBox.TabIndex = 17;
            this.iyzCheckBox.Tag = "InertiaYz";
            this.iyzCheckBox.Text = "Iyz:";
            this.iyzCheckBox.UseVisualStyleBackColor = true;
            this.iyzCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // ixzTextBox
            // 
            this.ixzTextBox.Enabled = false;
            this.ixzTextBox.Location = new System.Drawing.Point(242, 19);
            this.ixzTextBox.Name = "ixzTextBox";
            this.ixzTextBox.Size = new System.Drawing.Size(40, 20);
            this.ixzTextBox.TabIndex = 14;
            this.ixzTextBox.Tag = "InertiaXz";
            this.ixzTextBox.Text = "Ixz";
            // 
            // ixzCheckBox
            // 
            this.ixzCheckBox.AutoSize = true;
            this.ixzCheckBox.Location = new System.Drawing.Point(194, 21);
            this.ixzCheckBox.Name = "ixzCheckBox";
            this.ixzCheckBox.Size = new System.Drawing.Size(42, 17);
            this.ixzCheckBox.TabIndex = 13;
            this.ixzCheckBox.Tag = "InertiaXz";
            this.ixzCheckBox.Text = "Ixz:";
            this.ixzCheckBox.UseVisualStyleBackColor = true;
            this.ixzCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // iyyTextBox
            // 
            this.iyyTextBox.Enabled = false;
            this.iyyTextBox.Location = new System.Drawing.Point(54, 45);
            this.iyyTextBox.Name = "iyyTextBox";
            this.iyyTextBox.Size = new System.Drawing.Size(40, 20);
            this.iyyTextBox.TabIndex = 14;
            this.iyyTextBox.Tag = "InertiaYy";
            this.iyyTextBox.Text = "Iyy";
            // 
            // ixyTextBox
            // 
            this.ixyTextBox.Enabled = false;
            this.ixyTextBox.Location = new System.Drawing.Point(148, 19);
            this.ixyTextBox.Name = "ixyTextBox";
            this.ixyTextBox.Size = new System.Drawing.Size(40, 20);
            this.ixyTextBox.TabIndex = 14;
            this.ixyTextBox.Tag = "InertiaXy";
            this.ixyTextBox.Text = "Ixy";
            // 
            // iyyCheckBox
            // 
            this.iyyCheckBox.AutoSize = true;
            this.iyyCheckBox.Location = new System.Drawing.Point(6, 47);
            this.iyyCheckBox.Name = "iyyCheckBox";
            this.iyyCheckBox.Size = new System.Drawing.Size(42, 17);
            this.iyyCheckBox.TabIndex = 13;
            this.iyyCheckBox.Tag = "InertiaYy";
            this.iyyCheckBox.Text = "Iyy:";
            this.iyyCheckBox.UseVisualStyleBackColor = true;
            this.iyyCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // ixyCheckBox
            // 
            this.ixyCheckBox.AutoSize = true;
            this.ixyCheckBox.Location = new System.Drawing.Point(100, 21);
            this.ixyCheckBox.Name = "ixyCheckBox";
            this.ixyCheckBox.Size = new System.Drawing.Size(42, 17);
            this.ixyCheckBox.TabIndex = 13;
            this.ixyCheckBox.Tag = "InertiaXy";
            this.ixyCheckBox.Text = "Ixy:";
            this.ixyCheckBox.UseVisualStyleBackColor = true;
            this.ixyCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // ixxTextBox
            // 
            this.ixxTextBox.Enabled = false;
            this.ixxTextBox.Location = new System.Drawing.Point(54, 19);
            this.ixxTextBox.Name = "ixxTextBox";
            this.ixxTextBox.Size = new System.Drawing.Size(40, 20);
            this.ixxTextBox.TabIndex = 12;
            this.ixxTextBox.Tag = "InertiaXx";
            this.ixxTextBox.Text = "Ixx";
            // 
            // ixxCheckBox
            // 
            this.ixxCheckBox.AutoSize = true;
            this.ixxCheckBox.Location = new System.Drawing.Point(6, 21);
            this.ixxCheckBox.Name = "ixxCheckBox";
            this.ixxCheckBox.Size = new System.Drawing.Size(42, 17);
            this.ixxCheckBox.TabIndex = 11;
            this.ixxCheckBox.Tag = "InertiaXx";
            this.ixxCheckBox.Text = "Ixx:";
            this.ixxCheckBox.UseVisualStyleBackColor = true;
            this.ixxCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // cgInertiaGroupBox
            // 
            this.cgInertiaGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cgInertiaGroupBox.Controls.Add(this.cgIzzTextBox);
            this.cgInertiaGroupBox.Controls.Add(this.cgIzzCheckBox);
            this.cgInertiaGroupBox.Controls.Add(this.cgIyzTextBox);
            this.cgInertiaGroupBox.Controls.Add(this.cgIyzCheckBox);
            this.cgInertiaGroupBox.Controls.Add(this.cgIxzTextBox);
            this.cgInertiaGroupBox.Controls.Add(this.cgIxzCheckBox);
            this.cgInertiaGroupBox.Controls.Add(this.cgIyyTextBox);
            this.cgInertiaGroupBox.Controls.Add(this.cgIxyTextBox);
            this.cgInertiaGroupBox.Controls.Add(this.cgIyyCheckBox);
            this.cgInertiaGroupBox.Controls.Add(this.cgIxyCheckBox);
            this.cgInertiaGroupBox.Controls.Add(this.cgIxxTextBox);
            this.cgInertiaGroupBox.Controls.Add(this.cgIxxCheckBox);
            this.cgInertiaGroupBox.Location = new System.Drawing.Point(206, 545);
            this.cgInertiaGroupBox.Name = "cgInertiaGroupBox";
            this.cgInertiaGroupBox.Size = new System.Drawing.Size(288, 72);
            this.cgInertiaGroupBox.TabIndex = 12;
            this.cgInertiaGroupBox.TabStop = false;
            this.cgInertiaGroupBox.Text = "Inertia tensor at center of gravity:";
            // 
            // cgIzzTextBox
            // 
            this.cgIzzTextBox.Enabled = false;
            this.cgIzzTextBox.Location = new System.Drawing.Point(242, 45);
            this.cgIzzTextBox.Name = "cgIzzTextBox";
            this.cgIzzTextBox.Size = new System.Drawing.Size(40, 20);
            this.cgIzzTextBox.TabIndex = 14;
            this.cgIzzTextBox.Tag = "InertiaCgZz";
            this.cgIzzTextBox.Text = "Izz";
            // 
            // cgIzzCheckBox
            // 
            this.cgIzzCheckBox.AutoSize = true;
            this.cgIzzCheckBox.Location = new System.Drawing.Point(194, 47);
            this.cgIzzCheckBox.Name = "cgIzzCheckBox";
            this.cgIzzCheckBox.Size = new System.Drawing.Size(42, 17);
            this.cgIzzCheckBox.TabIndex = 13;
            this.cgIzzCheckBox.Tag = "InertiaCgZz";
            this.cgIzzCheckBox.Text = "Izz:";
            this.cgIzzCheckBox.UseVisualStyleBackColor = true;
            this.cgIzzCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // cgIyzTextBox
            // 
            this.cgIyzTextBox.Enabled = false;
            this.cgIyzTextBox.Location = new System.Drawing.Point(148, 45);
            this.cgIyzTextBox.Name = "cgIyzTextBox";
            this.cgIyzTextBox.Size = new System.Drawing.Size(40, 20);
            this.cgIyzTextBox.TabIndex = 18;
            this.cgIyzTextBox.Tag = "InertiaCgYz";
            this.cgIyzTextBox.Text = "Iyz";
            // 
            // cgIyzCheckBox
            // 
            this.cgIyzCheckBox.AutoSize = true;
            this.cgIyzCheckBox.Location = new System.Drawing.Point(100, 47);
            this.cgIyzCheckBox.Name = "cgIyzCheckBox";
            this.cgIyzCheckBox.Size = new System.Drawing.Size(42, 17);
            this.cgIyzCheckBox.TabIndex = 17;
            this.cgIyzCheckBox.Tag = "InertiaCgYz";
            this.cgIyzCheckBox.Text = "Iyz:";
            this.cgIyzCheckBox.UseVisualStyleBackColor = true;
            this.cgIyzCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // cgIxzTextBox
            // 
            this.cgIxzTextBox.Enabled = false;
            this.cgIxzTextBox.Location = new System.Drawing.Point(242, 19);
            this.cgIxzTextBox.Name = "cgIxzTextBox";
            this.cgIxzTextBox.Size = new System.Drawing.Size(40, 20);
            this.cgIxzTextBox.TabIndex = 14;
            this.cgIxzTextBox.Tag = "InertiaCgXz";
            this.cgIxzTextBox.Text = "Ixz";
            // 
            // cgIxzCheckBox
            // 
            this.cgIxzCheckBox.AutoSize = true;
            this.cgIxzCheckBox.Location = new System.Drawing.Point(194, 21);
            this.cgIxzCheckBox.Name = "cgIxzCheckBox";
            this.cgIxzCheckBox.Size = new System.Drawing.Size(42, 17);
            this.cgIxzCheckBox.TabIndex = 13;
            this.cgIxzCheckBox.Tag = "InertiaCgXz";
            this.cgIxzCheckBox.Text = "Ixz:";
            this.cgIxzCheckBox.UseVisualStyleBackColor = true;
            this.cgIxzCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // cgIyyTextBox
            // 
            this.cgIyyTextBox.Enabled = false;
            this.cgIyyTextBox.Location = new System.Drawing.Point(54, 45);
            this.cgIyyTextBox.Name = "cgIyyTextBox";
            this.cgIyyTextBox.Size = new System.Drawing.Size(40, 20);
            this.cgIyyTextBox.TabIndex = 14;
            this.cgIyyTextBox.Tag = "InertiaCgYy";
            this.cgIyyTextBox.Text = "Iyy";
            // 
            // cgIxyTextBox
            // 
            this.cgIxyTextBox.Enabled = false;
            this.cgIxyTextBox.Location = new System.Drawing.Point(148, 19);
            this.cgIxyTextBox.Name = "cgIxyTextBox";
            this.cgIxyTextBox.Size = new System.Drawing.Size(40, 20);
            this.cgIxyTextBox.TabIndex = 14;
            this.cgIxyTextBox.Tag = "InertiaCgXy";
            this.cgIxyTextBox.Text = "Ixy";
            // 
            // cgIyyCheckBox
            // 
            this.cgIyyCheckBox.AutoSize = true;
            this.cgIyyCheckBox.Location = new System.Drawing.Point(6, 47);
            this.cgIyyCheckBox.Name = "cgIyyCheckBox";
            this.cgIyyCheckBox.Size = new System.Drawing.Size(42, 17);
            this.cgIyyCheckBox.TabIndex = 13;
            this.cgIyyCheckBox.Tag = "InertiaCgYy";
            this.cgIyyCheckBox.Text = "Iyy:";
            this.cgIyyCheckBox.UseVisualStyleBackColor = true;
            this.cgIyyCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // cgIxyCheckBox
            // 
            this.cgIxyCheckBox.AutoSize = true;
            this.cgIxyCheckBox.Location = new System.Drawing.Point(100, 21);
            this.cgIxyCheckBox.Name = "cgIxyCheckBox";
            this.cgIxyCheckBox.Size = new System.Drawing.Size(42, 17);
            this.cgIxyCheckBox.TabIndex = 13;
            this.cgIxyCheckBox.Tag = "InertiaCgXy";
            this.cgIxyCheckBox.Text = "Ixy:";
            this.cgIxyCheckBox.UseVisualStyleBackColor = true;
            this.cgIxyCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // cgIxxTextBox
            // 
            this.cgIxxTextBox.Enabled = false;
            this.cgIxxTextBox.Location = new System.Drawing.Point(54, 19);
            this.cgIxxTextBox.Name = "cgIxxTextBox";
            this.cgIxxTextBox.Size = new System.Drawing.Size(40, 20);
            this.cgIxxTextBox.TabIndex = 12;
            this.cgIxxTextBox.Tag = "InertiaCgXx";
            this.cgIxxTextBox.Text = "Ixx";
            // 
            // cgIxxCheckBox
            // 
            this.cgIxxCheckBox.AutoSize = true;
            this.cgIxxCheckBox.Location = new System.Drawing.Point(6, 21);
            this.cgIxxCheckBox.Name = "cgIxxCheckBox";
            this.cgIxxCheckBox.Size = new System.Drawing.Size(42, 17);
            this.cgIxxCheckBox.TabIndex = 11;
            this.cgIxxCheckBox.Tag = "InertiaCgXx";
            this.cgIxxCheckBox.Text = "Ixx:";
            this.cgIxxCheckBox.UseVisualStyleBackColor = true;
            this.cgIxxCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // principalGroupBox
            // 
            this.principalGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.principalGroupBox.Controls.Add(this.i3TextBox);
            this.principalGroupBox.Controls.Add(this.i3CheckBox);
            this.principalGroupBox.Controls.Add(this.i2TextBox);
            this.principalGroupBox.Controls.Add(this.i2CheckBox);
            this.principalGroupBox.Controls.Add(this.i1TextBox);
            this.principalGroupBox.Controls.Add(this.i1CheckBox);
            this.principalGroupBox.Location = new System.Drawing.Point(500, 467);
            this.principalGroupBox.Name = "principalGroupBox";
            this.principalGroupBox.Size = new System.Drawing.Size(288, 46);
            this.principalGroupBox.TabIndex = 13;
            this.principalGroupBox.TabStop = false;
            this.principalGroupBox.Text = "Principal moments of inertia:";
            // 
            // i3TextBox
            // 
            this.i3TextBox.Enabled = false;
            this.i3TextBox.Location = new System.Drawing.Point(242, 19);
            this.i3TextBox.Name = "i3TextBox";
            this.i3TextBox.Size = new System.Drawing.Size(40, 20);
            this.i3TextBox.TabIndex = 14;
            this.i3TextBox.Tag = "Inertia3";
            this.i3TextBox.Text = "I3";
            // 
            // i3CheckBox
            // 
            this.i3CheckBox.AutoSize = true;
            this.i3CheckBox.Location = new System.Drawing.Point(194, 21);
            this.i3CheckBox.Name = "i3CheckBox";
            this.i3CheckBox.Size = new System.Drawing.Size(38, 17);
            this.i3CheckBox.TabIndex = 13;
            this.i3CheckBox.Tag = "Inertia3";
            this.i3CheckBox.Text = "I3:";
            this.i3CheckBox.UseVisualStyleBackColor = true;
            this.i3CheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // i2TextBox
            // 
            this.i2TextBox.Enabled = false;
            this.i2TextBox.Location = new System.Drawing.Point(148, 19);
            this.i2TextBox.Name = "i2TextBox";
            this.i2TextBox.Size = new System.Drawing.Size(40, 20);
            this.i2TextBox.TabIndex = 14;
            this.i2TextBox.Tag = "Inertia2";
            this.i2TextBox.Text = "I2";
            // 
            // i2CheckBox
            // 
            this.i2CheckBox.AutoSize = true;
            this.i2CheckBox.Location = new System.Drawing.Point(100, 21);
            this.i2CheckBox.Name = "i2CheckBox";
            this.i2CheckBox.Size = new System.Drawing.Size(38, 17);
            this.i2CheckBox.TabIndex = 13;
            this.i2CheckBox.Tag = "Inertia2";
            this.i2CheckBox.Text = "I2:";
            this.i2CheckBox.UseVisualStyleBackColor = true;
            this.i2CheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // i1TextBox
            // 
            this.i1TextBox.Enabled = false;
            this.i1TextBox.Location = new System.Drawing.Point(54, 19);
            this.i1TextBox.Name = "i1TextBox";
            this.i1TextBox.Size = new System.Drawing.Size(40, 20);
            this.i1TextBox.TabIndex = 12;
            this.i1TextBox.Tag = "Inertia1";
            this.i1TextBox.Text = "I1";
            // 
            // i1CheckBox
            // 
            this.i1CheckBox.AutoSize = true;
            this.i1CheckBox.Location = new System.Drawing.Point(6, 21);
            this.i1CheckBox.Name = "i1CheckBox";
            this.i1CheckBox.Size = new System.Drawing.Size(38, 17);
            this.i1CheckBox.TabIndex = 11;
            this.i1CheckBox.Tag = "Inertia1";
            this.i1CheckBox.Text = "I1:";
            this.i1CheckBox.UseVisualStyleBackColor = true;
            this.i1CheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // r1zTextBox
            // 
            this.r1zTextBox.Enabled = false;
            this.r1zTextBox.Location = new System.Drawing.Point(242, 19);
            this.r1zTextBox.Name = "r1zTextBox";
            this.r1zTextBox.Size = new System.Drawing.Size(40, 20);
            this.r1zTextBox.TabIndex = 14;
            this.r1zTextBox.Tag = "Rotation1Z";
            this.r1zTextBox.Text = "R1z";
            // 
            // r1zCheckBox
            // 
            this.r1zCheckBox.AutoSize = true;
            this.r1zCheckBox.Location = new System.Drawing.Point(194, 21);
            this.r1zCheckBox.Name = "r1zCheckBox";
            this.r1zCheckBox.Size = new System.Drawing.Size(48, 17);
            this.r1zCheckBox.TabIndex = 13;
            this.r1zCheckBox.Tag = "Rotation1Z";
            this.r1zCheckBox.Text = "R1z:";
            this.r1zCheckBox.UseVisualStyleBackColor = true;
            this.r1zCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // r1yTextBox
            // 
            this.r1yTextBox.Enabled = false;
            this.r1yTextBox.Location = new System.Drawing.Point(148, 19);
            this.r1yTextBox.Name = "r1yTextBox";
            this.r1yTextBox.Size = new System.Drawing.Size(40, 20);
            this.r1yTextBox.TabIndex = 18;
            this.r1yTextBox.Tag = "Rotation1Y";
            this.r1yTextBox.Text = "R1y";
            // 
            // r1yCheckBox
            // 
            this.r1yCheckBox.AutoSize = true;
            this.r1yCheckBox.Location = new System.Drawing.Point(100, 21);
            this.r1yCheckBox.Name = "r1yCheckBox";
            this.r1yCheckBox.Size = new System.Drawing.Size(48, 17);
            this.r1yCheckBox.TabIndex = 17;
            this.r1yCheckBox.Tag = "Rotation1Y";
            this.r1yCheckBox.Text = "R1y:";
            this.r1yCheckBox.UseVisualStyleBackColor = true;
            this.r1yCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // r1xTextBox
            // 
            this.r1xTextBox.Enabled = false;
            this.r1xTextBox.Location = new System.Drawing.Point(54, 19);
            this.r1xTextBox.Name = "r1xTextBox";
            this.r1xTextBox.Size = new System.Drawing.Size(40, 20);
            this.r1xTextBox.TabIndex = 14;
            this.r1xTextBox.Tag = "Rotation1X";
            this.r1xTextBox.Text = "R1x";
            // 
            // r1xCheckBox
            // 
            this.r1xCheckBox.AutoSize = true;
            this.r1xCheckBox.Location = new System.Drawing.Point(6, 21);
            this.r1xCheckBox.Name = "r1xCheckBox";
            this.r1xCheckBox.Size = new System.Drawing.Size(48, 17);
            this.r1xCheckBox.TabIndex = 13;
            this.r1xCheckBox.Tag = "Rotation1X";
            this.r1xCheckBox.Text = "R1x:";
            this.r1xCheckBox.UseVisualStyleBackColor = true;
            this.r1xCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // r2zTextBox
            // 
            this.r2zTextBox.Enabled = false;
            this.r2zTextBox.Location = new System.Drawing.Point(242, 45);
            this.r2zTextBox.Name = "r2zTextBox";
            this.r2zTextBox.Size = new System.Drawing.Size(40, 20);
            this.r2zTextBox.TabIndex = 21;
            this.r2zTextBox.Tag = "Rotation2Z";
            this.r2zTextBox.Text = "R2z";
            // 
            // r2zCheckBox
            // 
            this.r2zCheckBox.AutoSize = true;
            this.r2zCheckBox.Location = new System.Drawing.Point(194, 47);
            this.r2zCheckBox.Name = "r2zCheckBox";
            this.r2zCheckBox.Size = new System.Drawing.Size(48, 17);
            this.r2zCheckBox.TabIndex = 19;
            this.r2zCheckBox.Tag = "Rotation2Z";
            this.r2zCheckBox.Text = "R2z:";
            this.r2zCheckBox.UseVisualStyleBackColor = true;
            this.r2zCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // r2yTextBox
            // 
            this.r2yTextBox.Enabled = false;
            this.r2yTextBox.Location = new System.Drawing.Point(148, 45);
            this.r2yTextBox.Name = "r2yTextBox";
            this.r2yTextBox.Size = new System.Drawing.Size(40, 20);
            this.r2yTextBox.TabIndex = 24;
            this.r2yTextBox.Tag = "Rotation2Y";
            this.r2yTextBox.Text = "R2y";
            // 
            // r2yCheckBox
            // 
            this.r2yCheckBox.AutoSize = true;
            this.r2yCheckBox.Location = new System.Drawing.Point(100, 47);
            this.r2yCheckBox.Name = "r2yCheckBox";
            this.r2yCheckBox.Size = new System.Drawing.Size(48, 17);
            this.r2yCheckBox.TabIndex = 23;
            this.r2yCheckBox.Tag = "Rotation2Y";
            this.r2yCheckBox.Text = "R2y:";
            this.r2yCheckBox.UseVisualStyleBackColor = true;
            this.r2yCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // r2xTextBox
            // 
            this.r2xTextBox.Enabled = false;
            this.r2xTextBox.Location = new System.Drawing.Point(54, 45);
            this.r2xTextBox.Name = "r2xTextBox";
            this.r2xTextBox.Size = new System.Drawing.Size(40, 20);
            this.r2xTextBox.TabIndex = 22;
            this.r2xTextBox.Tag = "Rotation2X";
            this.r2xTextBox.Text = "R2x";
            // 
            // r2xCheckBox
            // 
            this.r2xCheckBox.AutoSize = true;
            this.r2xCheckBox.Location = new System.Drawing.Point(6, 47);
            this.r2xCheckBox.Name = "r2xCheckBox";
            this.r2xCheckBox.Size = new System.Drawing.Size(48, 17);
            this.r2xCheckBox.TabIndex = 20;
            this.r2xCheckBox.Tag = "Rotation2X";
            this.r2xCheckBox.Text = "R2x:";
            this.r2xCheckBox.UseVisualStyleBackColor = true;
            this.r2xCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // r3zTextBox
            // 
            this.r3zTextBox.Enabled = false;
            this.r3zTextBox.Location = new System.Drawing.Point(242, 71);
            this.r3zTextBox.Name = "r3zTextBox";
            this.r3zTextBox.Size = new System.Drawing.Size(40, 20);
            this.r3zTextBox.TabIndex = 27;
            this.r3zTextBox.Tag = "Rotation3Z";
            this.r3zTextBox.Text = "R3z";
            // 
            // r3zCheckBox
            // 
            this.r3zCheckBox.AutoSize = true;
            this.r3zCheckBox.Location = new System.Drawing.Point(194, 73);
            this.r3zCheckBox.Name = "r3zCheckBox";
            this.r3zCheckBox.Size = new System.Drawing.Size(48, 17);
            this.r3zCheckBox.TabIndex = 25;
            this.r3zCheckBox.Tag = "Rotation3Z";
            this.r3zCheckBox.Text = "R3z:";
            this.r3zCheckBox.UseVisualStyleBackColor = true;
            this.r3zCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // r3yTextBox
            // 
            this.r3yTextBox.Enabled = false;
            this.r3yTextBox.Location = new System.Drawing.Point(148, 71);
            this.r3yTextBox.Name = "r3yTextBox";
            this.r3yTextBox.Size = new System.Drawing.Size(40, 20);
            this.r3yTextBox.TabIndex = 30;
            this.r3yTextBox.Tag = "Rotation3Y";
            this.r3yTextBox.Text = "R3y";
            // 
            // r3yCheckBox
            // 
            this.r3yCheckBox.AutoSize = true;
            this.r3yCheckBox.Location = new System.Drawing.Point(100, 73);
            this.r3yCheckBox.Name = "r3yCheckBox";
            this.r3yCheckBox.Size = new System.Drawing.Size(48, 17);
            this.r3yCheckBox.TabIndex = 29;
            this.r3yCheckBox.Tag = "Rotation3Y";
            this.r3yCheckBox.Text = "R3y:";
            this.r3yCheckBox.UseVisualStyleBackColor = true;
            this.r3yCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // r3xTextBox
            // 
            this.r3xTextBox.Enabled = false;
            this.r3xTextBox.Location = new System.Drawing.Point(54, 71);
            this.r3xTextBox.Name = "r3xTextBox";
            this.r3xTextBox.Size = new System.Drawing.Size(40, 20);
            this.r3xTextBox.TabIndex = 28;
            this.r3xTextBox.Tag = "Rotation3X";
            this.r3xTextBox.Text = "R3x";
            // 
            // r3xCheckBox
            // 
            this.r3xCheckBox.AutoSize = true;
            this.r3xCheckBox.Location = new System.Drawing.Point(6, 73);
            this.r3xCheckBox.Name = "r3xCheckBox";
            this.r3xCheckBox.Size = new System.Drawing.Size(48, 17);
            this.r3xCheckBox.TabIndex = 26;
            this.r3xCheckBox.Tag = "Rotation3X";
            this.r3xCheckBox.Text = "R3x:";
            this.r3xCheckBox.UseVisualStyleBackColor = true;
            this.r3xCheckBox.CheckedChanged += new System.EventHandler(this.massPropertyCheckBox_CheckedChanged);
            // 
            // rotationMatrixGroupBox
            // 
            this.rotationMatrixGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.rotationMatrixGroupBox.Controls.Add(this.r3zTextBox);
            this.rotationMatrixGroupBox.Controls.Add(this.r1xCheckBox);
            this.rotationMatrixGroupBox.Controls.Add(this.r3zCheckBox);
            this.rotationMatrixGroupBox.Controls.Add(this.r1xTextBox);
            this.rotationMatrixGroupBox.Controls.Add(this.r3yTextBox);
            this.rotationMatrixGroupBox.Controls.Add(this.r1yCheckBox);
            this.rotationMatrixGroupBox.Controls.Add(this.r3yCheckBox);
            this.rotationMatrixGroupBox.Controls.Add(this.r1yTextBox);
            this.rotationMatrixGroupBox.Controls.Add(this.r3xTextBox);
            this.rotationMatrixGroupBox.Controls.Add(this.r1zCheckBox);
            this.rotationMatrixGroupBox.Controls.Add(this.r3xCheckBox);
            this.rotationMatrixGroupBox.Controls.Add(this.r1zTextBox);
            this.rotationMatrixGroupBox.Controls.Add(this.r2zTextBox);
            this.rotationMatrixGroupBox.Controls.Add(this.r2xCheckBox);
            this.rotationMatrixGroupBox.Controls.Add(this.r2zCheckBox);
            this.rotationMatrixGroupBox.Controls.Add(this.r2xTextBox);
            this.rotationMatrixGroupBox.Controls.Add(this.r2yTextBox);
            this.rotationMatrixGroupBox.Controls.Add(this.r2yCheckBox);
            this.rotationMatrixGroupBox.Location = new System.Drawing.Point(500, 519);
            this.rotationMatrixGroupBox.Name = "rotationMatrixGroupBox";
            this.rotationMatrixGroupBox.Size = new System.Drawing.Size(288, 98);
            this.rotationMatrixGroupBox.TabIndex = 14;
            this.rotationMatrixGroupBox.TabStop = false;
            this.rotationMatrixGroupBox.Text = "Rotation matrix to principial axes:";
            // 
            // useCacheCheckBox
            // 
            this.useCacheCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.useCacheCheckBox.AutoSize = true;
            this.useCacheCheckBox.Location = new System.Drawing.Point(413, 627);
            this.useCacheCheckBox.Name = "useCacheCheckBox";
            this.useCacheCheckBox.Size = new System.Drawing.Size(78, 17);
            this.useCacheCheckBox.TabIndex = 15;
            this.useCacheCheckBox.Text = "Use cache";
            this.useCacheCheckBox.UseVisualStyleBackColor = true;
            // 
            // ignoreUpdateErrorsCheckBox
            // 
            this.ignoreUpdateErrorsCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.ignoreUpdateErrorsCheckBox.AutoSize = true;
            this.ignoreUpdateErrorsCheckBox.Location = new System.Drawing.Point(286, 627);
            this.ignoreUpdateErrorsCheckBox.Name = "ignoreUpdateErrorsCheckBox";
            this.ignoreUpdateErrorsCheckBox.Size = new System.Drawing.Size(121, 17);
            this.ignoreUpdateErrorsCheckBox.TabIndex = 16;
            this.ignoreUpdateErrorsCheckBox.Text = "Ignore update errors";
            this.ignoreUpdateErrorsCheckBox.UseVisualStyleBackColor = true;
            // 
            // useResponseSurfaceCheckBox
            // 
            this.useResponseSurfaceCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.useResponseSurfaceCheckBox.AutoSize = true;
            this.useResponseSurfaceCheckBox.Location = new System.Drawing.Point(497, 627);
            this.useResponseSurfaceCheckBox.Name = "useResponseSurfaceCheckBox";
            this.useResponseSurfaceCheckBox.Size = new System.Drawing.Size(129, 17);
            this.useResponseSurfaceCheckBox.TabIndex = 17;
            this.useResponseSurfaceCheckBox.Text = "Use response surface";
            this.useResponseSurfaceCheckBox.UseVisualStyleBackColor = true;
            // 
            // CadBlockForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(794, 652);
            this.Controls.Add(this.useResponseSurfaceCheckBox);
            this.Controls.Add(this.ignoreUpdateErrorsCheckBox);
            this.Controls.Add(this.useCacheCheckBox);
            this.Controls.Add(this.rotationMatrixGroupBox);
            this.Controls.Add(this.principalGroupBox);
            this.Controls.Add(this.cgInertiaGroupBox);
            this.Controls.Add(this.inertiaGroupBox);
            this.Controls.Add(this.massGroupBox);
            this.Controls.Add(this.cadSystemComboBox);
            this.Controls.Add(this.cadSystemLabel);
            this.Controls.Add(this.mainSplitContainer);
            this.Controls.Add(this.noteLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.openButton);
            this.Controls.Add(this.fileLabel);
            this.Controls.Add(this.fileTextBox);
            this.MinimumSize = new System.Drawing.Size(810, 500);
            this.Name = "CadBlockForm";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CAD Model";
            this.inputSplitContainer.Panel1.ResumeLayout(false);
            this.inputSplitContainer.Panel1.PerformLayout();
            this.inputSplitContainer.Panel2.ResumeLayout(false);
            this.inputSplitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.inputSplitContainer)).EndInit();
            this.inputSplitContainer.ResumeLayout(false);
            this.inputGroupBox.ResumeLayout(false);
            this.mainSplitContainer.Panel1.ResumeLayout(false);
            this.mainSplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainSplitContainer)).EndInit();
            this.mainSplitContainer.ResumeLayout(false);
            this.outputGroupBox.ResumeLayout(false);
            this.outputSplitContainer.Panel1.ResumeLayout(false);
            this.outputSplitContainer.Panel1.PerformLayout();
            this.outputSplitContainer.Panel2.ResumeLayout(false);
            this.outputSplitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.outputSplitContainer)).EndInit();
            this.outputSplitContainer.ResumeLayout(false);
            this.massGroupBox.ResumeLayout(false);
            this.massGroupBox.PerformLayout();
            this.inertiaGroupBox.ResumeLayout(false);
            this.inertiaGroupBox.PerformLayout();
            this.cgInertiaGroupBox.ResumeLayout(false);
            this.cgInertiaGroupBox.PerformLayout();
            this.principalGroupBox.ResumeLayout(false);
            this.principalGroupBox.PerformLayout();
            this.rotationMatrixGroupBox.ResumeLayout(false);
            this.rotationMatrixGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox fileTextBox;
        private System.Windows.Forms.Label fileLabel;
        private System.Windows.Forms.Button openButton;
        private System.Windows.Forms.SplitContainer inputSplitContainer;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label writableCadLabel;
        private DASY.UI.Controls.MyListView writableCadParametersListView;
        private System.Windows.Forms.ColumnHeader writableCadParameterColumnHeader;
        private System.Windows.Forms.ColumnHeader writableCadValueColumnHeader;
        private System.Windows.Forms.ColumnHeader writableCadUnitsColumnHeader;
        private System.Windows.Forms.Label inputDasyLabel;
        private DASY.UI.Controls.MyListView inputDasyParametersListView;
        private System.Windows.Forms.ColumnHeader inputDasyParameterColumnHeader;
        private System.Windows.Forms.ColumnHeader inputDasyValueColumnHeader;
        private System.Windows.Forms.ColumnHeader inputDasyUnitsColumnHeader;
        private System.Windows.Forms.Label noteLabel;
        private System.Windows.Forms.GroupBox inputGroupBox;
        private System.Windows.Forms.SplitContainer mainSplitContainer;
        private System.Windows.Forms.GroupBox outputGroupBox;
        private System.Windows.Forms.SplitContainer outputSplitContainer;
        private System.Windows.Forms.Label readOnlyCadLabel;
        private DASY.UI.Controls.MyListView readOnlyCadParametersListView;
        private System.Windows.Forms.ColumnHeader readOnlyCadParameterColumnHeader;
        private System.Windows.Forms.ColumnHeader readOnlyCadValueColumnHeader;
        private System.Windows.Forms.ColumnHeader readOnlyCadUnitsColumnHeader;
        private System.Windows.Forms.Label outputDasyLabel;
        private DASY.UI.Controls.MyListView outputDasyParametersListView;
        private System.Windows.Forms.ColumnHeader outputDasyParameterColumnHeader;
        private System.Windows.Forms.ColumnHeader outputDasyValueColumnHeader;
        private System.Windows.Forms.ColumnHeader outputDasyUnitsColumnHeader;
        private System.Windows.Forms.Label cadSystemLabel;
        private System.Windows.Forms.ComboBox cadSystemComboBox;
        private System.Windows.Forms.ColumnHeader writableCadDescriptionColumnHeader;
        private System.Windows.Forms.ColumnHeader inputDasyDescriptionColumnHeader;
        private System.Windows.Forms.ColumnHeader readOnlyCadDescriptionColumnHeader;
        private System.Windows.Forms.ColumnHeader outputDasyDescriptionColumnHeader;
        private System.Windows.Forms.CheckBox massCheckBox;
        private System.Windows.Forms.GroupBox massGroupBox;
        private System.Windows.Forms.TextBox massTextBox;
        private System.Windows.Forms.TextBox cgzTextBox;
        private System.Windows.Forms.CheckBox cgzCheckBox;
        private System.Windows.Forms.TextBox cgyTextBox;
        private System.Windows.Forms.CheckBox cgyCheckBox;
        private System.Windows.Forms.TextBox cgxTextBox;
        private System.Windows.Forms.CheckBox cgxCheckBox;
        private System.Windows.Forms.GroupBox inertiaGroupBox;
        private System.Windows.Forms.TextBox izzTextBox;
        private System.Windows.Forms.CheckBox izzCheckBox;
        private System.Windows.Forms.TextBox iyzTextBox;
        private System.Windows.Forms.CheckBox iyzCheckBox;
        private System.Windows.Forms.TextBox ixzTextBox;
        private System.Windows.Forms.CheckBox ixzCheckBox;
        private System.Windows.Forms.TextBox iyyTextBox;
        private System.Windows.Forms.TextBox ixyTextBox;
        private System.Windows.Forms.CheckBox iyyCheckBox;
        private System.Windows.Forms.CheckBox ixyCheckBox;
        private System.Windows.Forms.TextBox ixxTextBox;
        private System.Windows.Forms.CheckBox ixxCheckBox;
        private System.Windows.Forms.TextBox volumeTextBox;
        private System.Windows.Forms.CheckBox volumeCheckBox;
        private System.Windows.Forms.GroupBox cgInertiaGroupBox;
        private System.Windows.Forms.TextBox cgIzzTextBox;
        private System.Windows.Forms.CheckBox cgIzzCheckBox;
        private System.Windows.Forms.TextBox cgIyzTextBox;
        private System.Windows.Forms.CheckBox cgIyzCheckBox;
        private System.Windows.Forms.TextBox cgIxzTextBox;
        private System.Windows.Forms.CheckBox cgIxzCheckBox;
        private System.Windows.Forms.TextBox cgIyyTextBox;
        private System.Windows.Forms.TextBox cgIxyTextBox;
        private System.Windows.Forms.CheckBox cgIyyCheckBox;
        private System.Windows.Forms.CheckBox cgIxyCheckBox;
        private System.Windows.Forms.TextBox cgIxxTextBox;
        private System.Windows.Forms.CheckBox cgIxxCheckBox;
        private System.Windows.Forms.GroupBox principalGroupBox;
        private System.Windows.Forms.TextBox r1zTextBox;
        private System.Windows.Forms.CheckBox r1zCheckBox;
        private System.Windows.Forms.TextBox r1yTextBox;
        private System.Windows.Forms.CheckBox r1yCheckBox;
        private System.Windows.Forms.TextBox i3TextBox;
        private System.Windows.Forms.CheckBox i3CheckBox;
        private System.Windows.Forms.TextBox r1xTextBox;
        private System.Windows.Forms.TextBox i2TextBox;
        private System.Windows.Forms.CheckBox r1xCheckBox;
        private System.Windows.Forms.CheckBox i2CheckBox;
        private System.Windows.Forms.TextBox i1TextBox;
        private System.Windows.Forms.CheckBox i1CheckBox;
        private System.Windows.Forms.TextBox r3zTextBox;
        private System.Windows.Forms.CheckBox r3zCheckBox;
        private System.Windows.Forms.TextBox r3yTextBox;
        private System.Windows.Forms.CheckBox r3yCheckBox;
        private System.Windows.Forms.TextBox r3xTextBox;
        private System.Windows.Forms.CheckBox r3xCheckBox;
        private System.Windows.Forms.TextBox r2zTextBox;
        private System.Windows.Forms.CheckBox r2zCheckBox;
        private System.Windows.Forms.TextBox r2yTextBox;
        private System.Windows.Forms.CheckBox r2yCheckBox;
        private System.Windows.Forms.TextBox r2xTextBox;
        private System.Windows.Forms.CheckBox r2xCheckBox;
        private System.Windows.Forms.GroupBox rotationMatrixGroupBox;
        private System.Windows.Forms.CheckBox useCacheCheckBox;
        private System.Windows.Forms.CheckBox ignoreUpdateErrorsCheckBox;
        private System.Windows.Forms.CheckBox useResponseSurfaceCheckBox;
    }
}
