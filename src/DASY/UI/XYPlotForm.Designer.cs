namespace DASY.UI
{
    partial class XYPlotForm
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
            if( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            this.xComboBox = new System.Windows.Forms.ComboBox();
            this.xLabel = new System.Windows.Forms.Label();
            this.yLabel = new System.Windows.Forms.Label();
            this.chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.reorderCheckBox = new System.Windows.Forms.CheckBox();
            this.yListView = new DASY.UI.Controls.MyListView();
            this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.typeColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.exportButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // xComboBox
            // 
            this.xComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.xComboBox.DisplayMember = "Name";
            this.xComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.xComboBox.FormattingEnabled = true;
            this.xComboBox.Location = new System.Drawing.Point(0, 24);
            this.xComboBox.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.xComboBox.Name = "xComboBox";
            this.xComboBox.Size = new System.Drawing.Size(216, 21);
            this.xComboBox.TabIndex = 0;
            this.xComboBox.SelectedIndexChanged += new System.EventHandler(this.xComboBox_SelectedIndexChanged);
            // 
            // xLabel
            // 
            this.xLabel.AutoSize = true;
            this.xLabel.Location = new System.Drawing.Point(3, 5);
            this.xLabel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.xLabel.Name = "xLabel";
            this.xLabel.Size = new System.Drawing.Size(17, 13);
            this.xLabel.TabIndex = 1;
            this.xLabel.Text = "X:";
            // 
            // yLabel
            // 
            this.yLabel.AutoSize = true;
            this.yLabel.Location = new System.Drawing.Point(3, 76);
            this.yLabel.Margin = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.yLabel.Name = "yLabel";
            this.yLabel.Size = new System.Drawing.Size(17, 13);
            this.yLabel.TabIndex = 3;
            this.yLabel.Text = "Y:";
            // 
            // chart
            // 
            this.chart.BorderlineColor = System.Drawing.SystemColors.ControlDarkDark;
            this.chart.BorderlineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Solid;
            chartArea1.CursorX.IsUserSelectionEnabled = true;
            chartArea1.CursorY.IsUserSelectionEnabled = true;
            chartArea1.Name = "ChartArea1";
            this.chart.ChartAreas.Add(chartArea1);
            this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chart.Location = new System.Drawing.Point(0, 0);
            this.chart.Name = "chart";
            this.chart.Size = new System.Drawing.Size(524, 503);
            this.chart.TabIndex = 4;
            this.chart.SelectionRangeChanged += new System.EventHandler<System.Windows.Forms.DataVisualization.Charting.CursorEventArgs>(this.chart_SelectionRangeChanged);
            this.chart.MouseClick += new System.Windows.Forms.MouseEventHandler(this.chart_MouseClick);
            this.chart.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chart_MouseMove);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer.Location = new System.Drawing.Point(3, 3);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.exportButton);
            this.splitContainer.Panel1.Controls.Add(this.reorderCheckBox);
            this.splitContainer.Panel1.Controls.Add(this.yListView);
            this.splitContainer.Panel1.Controls.Add(this.xLabel);
            this.splitContainer.Panel1.Controls.Add(this.xComboBox);
            this.splitContainer.Panel1.Controls.Add(this.yLabel);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.chart);
            this.splitContainer.Size = new System.Drawing.Size(744, 503);
            this.splitContainer.SplitterDistance = 216;
            this.splitContainer.TabIndex = 5;
            // 
            // reorderCheckBox
            // 
            this.reorderCheckBox.AutoSize = true;
            this.reorderCheckBox.Location = new System.Drawing.Point(3, 51);
            this.reorderCheckBox.Name = "reorderCheckBox";
            this.reorderCheckBox.Size = new System.Drawing.Size(123, 17);
            this.reorderCheckBox.TabIndex = 5;
            this.reorderCheckBox.Text = "Reorder if necessary";
            this.reorderCheckBox.UseVisualStyleBackColor = true;
            this.reorderCheckBox.CheckedChanged += new System.EventHandler(this.reorderCheckBox_CheckedChanged);
            // 
            // yListView
            // 
            this.yListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.yListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.yListView.CheckBoxes = true;
            this.yListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.nameColumnHeader,
            this.typeColumnHeader});
            this.yListView.EditInPlace = true;
            this.yListView.FullRowSelect = true;
            this.yListView.HideSelection = false;
            this.yListView.Location = new System.Drawing.Point(0, 95);
            this.yListView.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.yListView.MultiSelect = false;
            this.yListView.Name = "yListView";
            this.yListView.Size = new System.Drawing.Size(216, 408);
            this.yListView.SortByColumn = 0;
            this.yListView.Sorted = false;
            this.yListView.TabIndex = 4;
            this.yListView.UseCompatibleStateImageBehavior = false;
            this.yListView.View = System.Windows.Forms.View.Details;
            this.yListView.AfterFieldEdit += new DASY.UI.Controls.MyListView.AfterFieldEditEventHandler(this.yListView_AfterFieldEdit);
            this.yListView.BeforeFieldEdit += new DASY.UI.Controls.MyListView.BeforeFieldEditEventHandler(this.yListView_BeforeFieldEdit);
            this.yListView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.yListView_ItemChecked);
            // 
            // nameColumnHeader
            // 
            this.nameColumnHeader.Text = "Name";
            this.nameColumnHeader.Width = 130;
            // 
            // typeColumnHeader
            // 
            this.typeColumnHeader.Text = "Type";
            // 
            // exportButton
            // 
            this.exportButton.Location = new System.Drawing.Point(138, 66);
            this.exportButton.Name = "exportButton";
            this.exportButton.Size = new System.Drawing.Size(75, 23);
            this.exportButton.TabIndex = 6;
            this.exportButton.Text = "Export";
            this.exportButton.UseVisualStyleBackColor = true;
            this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
            // 
            // XYPlotForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(750, 509);
            this.Controls.Add(this.splitContainer);
            this.Name = "XYPlotForm";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "XY Plot";
            this.Load += new System.EventHandler(this.XYPlotForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox xComboBox;
        private System.Windows.Forms.Label xLabel;
        private System.Windows.Forms.Label yLabel;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart;
        private System.Windows.Forms.SplitContainer splitContainer;
        private DASY.UI.Controls.MyListView yListView;
        private System.Windows.Forms.ColumnHeader nameColumnHeader;
        private System.Windows.Forms.ColumnHeader typeColumnHeader;
        private System.Windows.Forms.CheckBox reorderCheckBox;
        private System.Windows.Forms.Button exportButton;
    }
}
