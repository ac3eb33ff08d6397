/*
 * Plots chosen data sets against one set picked as X in a chart window, and reports mouse activity
 * on plotted points. Load checks the caller's sets, fills the X combo box and the Y check list,
 * then sets _loaded and draws once. Each later control change (X choice, Y checks, plot-type edit,
 * reorder box) calls UpdatePlots, which rebuilds every series from scratch. Each chart point
 * carries a DataPointInfo tag with its set and unsorted index, which the mouse handlers read back
 * to raise click, enter and leave events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Linq;
using DASY.UI.Controls;

namespace DASY.UI
{
  internal class XyPlotForm : Form
  {
    /// <summary>
    /// Filled by the caller through DataSets before the form loads; export writes all of these,
    /// checked or not.
    /// </summary>
    private readonly List<DataSet> _dataSets = new List<DataSet>();
    /// <summary>
    /// The checked Y sets as of the last redraw.
    /// </summary>
    private readonly List<DataSet> _dataSetsY = new List<DataSet>();
    /// <summary>
    /// Indexed by PlotType value, so its order must match the enum: it gives the list's Type text
    /// and the edit choices whose index is cast back to PlotType.
    /// </summary>
    private readonly string[] _plotTypes = { "Line", "Points" };
    /// <summary>
    /// Point under the cursor at the last mouse move, or null; lets a leave event fire once when
    /// the cursor moves off it.
    /// </summary>
    private DataPoint _currentDataPoint;
    private DataSet _dataSetX;
    /// <summary>
    /// Stays false while Load fills the controls, so the change handlers fired by that filling do
    /// not draw half-built plots.
    /// </summary>
    private bool _loaded;

    private IContainer components;
    private ComboBox xComboBox;
    private Label xLabel;
    private Label yLabel;
    private SplitContainer splitContainer;
    private MyListView yListView;
    private ColumnHeader nameColumnHeader;
    private ColumnHeader typeColumnHeader;
    private CheckBox reorderCheckBox;
    private Button exportButton;

    public XyPlotForm()
    {
      InitializeComponent();
    }

    public Chart Chart { get; private set; }
    public List<DataSet> DataSets { get { return _dataSets; } }
    /// <summary>
    /// Set to 2 in Load and applied as each series' border width.
    /// </summary>
    private int LineThickness { get; set; }
    private bool ReorderIfNecessary { get; set; }
    public event DataPointMouseEventHandler DataPointMouseClick;

    public event DataPointMouseEventHandler DataPointMouseEnter;

    public event DataPointMouseEventHandler DataPointMouseLeave;

    /// <summary>
    /// When subscribed, replaces the built-in semicolon-separated file export.
    /// </summary>
    public event ExportDataEventHandler ExportData;

    private void UpdatePlots()
    {
      if (!_loaded)
        return;

      // Cleared first, so every early return below leaves an empty chart.
      Chart.Series.Clear();
      Chart.Legends.Clear();

      if (xComboBox.SelectedItem == null)
      {
        Helper.Information("XY plot", "Select X data.");
        return;
      }

      _dataSetX = (DataSet) xComboBox.SelectedItem;
      _dataSetsY.Clear();

      var checkedItems = yListView.Items.Cast<ListViewItem>().Where(lvi => lvi.Checked).ToList();

      // No checked Y set leaves the chart empty, without a message.
      if (checkedItems.Count == 0)
        return;
      var legend = new Legend("Legend");
      Chart.Legends.Add(legend);

      // Maps plot position to original index. With reordering, indexes are sorted by X so lines
      // run left to right: X {3, 1, 2} gives {1, 2, 0}. OrderBy is stable, so equal X values keep
      // their order. The same map serves every Y set, which is valid only because Load requires
      // equal lengths.
      var sortedIndexes = !ReorderIfNecessary
        ? Enumerable.Range(0, _dataSetX.Points.Count).ToList()
        : _dataSetX.Points
            .Select((p, i) => new {Value = p, Index = i})
            .OrderBy(pi => pi.Value)
            .Select(pi => pi.Index)
            .ToList();

      _dataSetsY.AddRange(checkedItems.Select(lvi => (DataSet) lvi.Tag));
      // Min and Max are safe because Load rejects an empty list of sets and sets with no points.
      var minX = _dataSetX.Points.Min();
      var maxX = _dataSetX.Points.Max();
      var minY = double.NaN;
      var maxY = double.NaN;

      // NaN means no set seen yet, so the first set sets the Y range and later sets only widen it.
      foreach (var dataSet in _dataSetsY)
      {
        var tmp = dataSet.Points.Max();
        if (double.IsNaN(maxY) || tmp > maxY)
          maxY = tmp;

        tmp = dataSet.Points.Min();
        if (double.IsNaN(minY) || tmp < minY)
          minY = tmp;

        var series = new Series(dataSet.Name)
        {
          ChartType = dataSet.PlotType == PlotType.Line ? SeriesChartType.Line : SeriesChartType.Point,
        };

        for (int i = 0; i < dataSet.Points.Count; i++)
        {
          // i walks plot order; dataIndex is the original position, used both to read X and Y and
          // to report back through the tag, so events get the index in the unsorted data.
          var dataIndex = sortedIndexes[i];

          var tag = new DataPointInfo()
          {
            DataSet = dataSet,
            Index = dataIndex
          };

          series.Points.Add(new DataPoint(_dataSetX.Points[dataIndex], dataSet.Points[dataIndex]) {Tag = tag});
        }

        series.BorderWidth = LineThickness;
        series.Legend = "Legend";
        series.IsVisibleInLegend = true;
        Chart.Series.Add(series);
      }

      Chart.ChartAreas[0].AxisX.Title = _dataSetX.Name;
      // Each axis range always includes zero. Bounds go through a long cast, which truncates
      // toward zero, then move one step outward: minX -2.5 gives -3 and maxX 4.2 gives 5. All-zero
      // X gives an axis of 0 to 1.
      if (minX >= 0)
      {
        Chart.ChartAreas[0].AxisX.Minimum = 0;
      }
      else
      {
        Chart.ChartAreas[0].AxisX.Minimum = (long) minX - 1;
      }
      if (maxX <= 0 && minX < 0)
      {
        Chart.ChartAreas[0].AxisX.Maximum = 0;
      }
      else
      {
        Chart.ChartAreas[0].AxisX.Maximum = (long) maxX + 1;
      }
      if (minY >= 0)
      {
        Chart.ChartAreas[0].AxisY.Minimum = 0;
      }
      else
      {
        Chart.ChartAreas[0].AxisY.Minimum = (long) minY - 1;
      }
      if (maxY <= 0 && minY < 0)
      {
        Chart.ChartAreas[0].AxisY.Maximum = 0;
      }
      else
      {
        Chart.ChartAreas[0].AxisY.Maximum = (long) maxY + 1;
      }

      // Axis bounds just changed, so the cursor step is recomputed from them.
      UpdateSelectionInterval();
    }

    /// <summary>
    /// Sets the selection step to a thousandth of the current visible range, so selection precision
    /// scales with zoom: a view from 0 to 5 gives 0.005.
    /// </summary>
    private void UpdateSelectionInterval()
    {
      Chart.ChartAreas[0].CursorX.Interval = (Chart.ChartAreas[0].AxisX.ScaleView.ViewMaximum - Chart.ChartAreas[0].AxisX.ScaleView.ViewMinimum)/1000;
      Chart.ChartAreas[0].CursorY.Interval = (Chart.ChartAreas[0].AxisY.ScaleView.ViewMaximum - Chart.ChartAreas[0].AxisY.ScaleView.ViewMinimum)/1000;
    }

    #region Form/control actions

    private void XYPlotForm_Load(object sender, EventArgs e)
    {
      reorderCheckBox.Checked = ReorderIfNecessary;
      LineThickness = 2;
      xComboBox.Items.Clear();
      yListView.Items.Clear();

      // All is true on an empty list, so having no sets also closes the form. Passing this and the
      // length check means every set has points.
      if (_dataSets.All(ds => ds.Points.Count == 0))
      {
        Helper.Information("XY plot", "No data to plot.");
        Close();
        return;
      }

      // First is safe here because an empty list already returned above.
      int count = _dataSets.First().Points.Count;

      if (_dataSets.Any(ds => ds.Points.Count != count))
      {
        Helper.Error("XY plot", "All data sets must have the same length.");
        Close();
        return;
      }

      var sets = _dataSets.ToList();

      sets.ForEach(ds => xComboBox.Items.Add(ds));
      // Fires SelectedIndexChanged, but _loaded is still false, so nothing is drawn yet.
      xComboBox.SelectedIndex = 0;

      foreach (DataSet dataSet in sets)
      {
        var lvi = new ListViewItem(new[] {dataSet.Name, _plotTypes[(int) dataSet.PlotType]}) {Tag = dataSet};
        yListView.Items.Add(lvi);
      }

      // Checks the second set by default so the first, now X, is not plotted against itself; a
      // lone set is plotted against itself.
      if (yListView.Items.Count > 1)
        yListView.Items[1].Checked = true;
      else if (yListView.Items.Count > 0)
        yListView.Items[0].Checked = true;

      // Redraws once, explicitly, after all controls are filled.
      _loaded = true;
      UpdatePlots();
    }

    private void chart_MouseClick(object sender, MouseEventArgs e)
    {
      if (DataPointMouseClick == null) return;

      // Every point UpdatePlots adds carries a DataPointInfo tag, so the cast below holds for any
      // hit point.
      var result = Chart.HitTest(e.Location.X, e.Location.Y, ChartElementType.DataPoint);

      var dataPoint = result.Object as DataPoint;

      if (dataPoint != null)
      {
        var dataPointInfo = (DataPointInfo) dataPoint.Tag;

        DataPointMouseClick.Invoke(sender, new DataPointMouseEventArgs(Chart, _dataSetX, 
          dataPointInfo.DataSet, dataPointInfo.Index, dataPoint, e));
      }
    }

    private void chart_MouseMove(object sender, MouseEventArgs e)
    {
      if (DataPointMouseEnter == null && DataPointMouseLeave == null) return;

      var result = Chart.HitTest(e.Location.X, e.Location.Y, ChartElementType.DataPoint);

      var dataPoint = result.Object as DataPoint;

      // Leaving a point for empty space raises only leave; going straight to another point raises
      // leave for the old one, then enter for the new one.
      if (_currentDataPoint != null)
      {
        if (_currentDataPoint.Equals(dataPoint))
          return;

        if (DataPointMouseLeave != null)
        {
          var dataPointInfo = (DataPointInfo) _currentDataPoint.Tag;

          DataPointMouseLeave.Invoke(sender, new DataPointMouseEventArgs(Chart, _dataSetX,
            dataPointInfo.DataSet, dataPointInfo.Index, _currentDataPoint, e));
        }
      }

      if (dataPoint != null && DataPointMouseEnter != null)
      {
        var dataPointInfo = (DataPointInfo) dataPoint.Tag;

        DataPointMouseEnter.Invoke(sender, new DataPointMouseEventArgs(Chart, _dataSetX,
          dataPointInfo.DataSet, dataPointInfo.Index, dataPoint, e));
      }

      _currentDataPoint = dataPoint;
    }

    /// <summary>
    /// Zooming or selecting changes the visible range, so the cursor step follows it.
    /// </summary>
    private void chart_SelectionRangeChanged(object sender, CursorEventArgs e)
    {
      UpdateSelectionInterval();
    }

    private void exportButton_Click(object sender, EventArgs e)
    {
      if (ExportData != null)
      {
        ExportData();
      }
      else
      {
        var dialog = new SaveFileDialog()
        {
          Title = "Export data",
          Filter = "CSV Files (*.csv)|*.csv|Text Files (*.txt)|*.txt"
        };

        using (dialog)
        {
          if (dialog.ShowDialog() != DialogResult.OK)
            return;

          using (var sw = new StreamWriter(dialog.FileName))
          {
            // Header row of set names, then one row per index in unsorted order with
            // invariant-culture numbers. Sets A {1.5, 2} and B {3, 4} give "A;B", "1.5;3", "2;4".
            sw.WriteLine(_dataSets.Select(ds => ds.Name).Aggregate((w, n) => w + ";" + n));
            for (int i = 0; i < _dataSets[0].Points.Count; i++)
            {
              sw.WriteLine(_dataSets.Select(ds => ds.Points[i].ToString(CultureInfo.InvariantCulture))
                .Aggregate((w, n) => w + ";" + n));
            }
          }
        }
      }
    }

    private void reorderCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      ReorderIfNecessary = reorderCheckBox.Checked;
      UpdatePlots();
    }

    private void xComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      UpdatePlots();
    }

    /// <summary>
    /// NewValueIndex is a position in _plotTypes, cast to PlotType. The change is made on the
    /// caller's DataSet object itself.
    /// </summary>
    private void yListView_AfterFieldEdit(object sender, AfterFieldEditEventArgs e)
    {
      var dataSet = ((DataSet) e.Item.Tag);
      dataSet.PlotType = (PlotType) e.NewValueIndex;
      UpdatePlots();
    }

    private void yListView_BeforeFieldEdit(object sender, BeforeFieldEditEventArgs e)
    {
      // Only the Type column is editable, through a combo box of plot type names.
      if (e.Column == 1)
      {
        e.FieldType = MyListView.FieldType.ComboBox;
        e.FieldItems = _plotTypes;
      }
      else e.FieldType = MyListView.FieldType.None;
    }

    private void yListView_ItemChecked(object sender, ItemCheckedEventArgs e)
    {
      UpdatePlots();
    }

    #endregion
    #region Windows Form Designer generated code

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Creates the controls and wires every event handler above; without this wiring no redraw or
    /// mouse event would run.
    /// </summary>
    private void InitializeComponent()
    {
      var chartArea1 = new ChartArea();
      this.xComboBox = new ComboBox();
      this.xLabel = new Label();
      this.yLabel = new Label();
      this.Chart = new Chart();
      this.splitContainer = new SplitContainer();
      this.reorderCheckBox = new CheckBox();
      this.yListView = new MyListView();
      this.nameColumnHeader = new ColumnHeader();
      this.typeColumnHeader = new ColumnHeader();
      this.exportButton = new Button();
      ((ISupportInitialize) (this.Chart)).BeginInit();
      ((ISupportInitialize) (this.splitContainer)).BeginInit();
      this.splitContainer.Panel1.SuspendLayout();
      this.splitContainer.Panel2.SuspendLayout();
      this.splitContainer.SuspendLayout();
      this.SuspendLayout();
      // 
      // xComboBox
      // 
      this.xComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.xComboBox.DisplayMember = "Name";
      this.xComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      this.xComboBox.FormattingEnabled = true;
      this.xComboBox.Location = new Point(0, 24);
      this.xComboBox.Margin = new Padding(0, 3, 0, 3);
      this.xComboBox.Name = "xComboBox";
      this.xComboBox.Size = new Size(216, 21);
      this.xComboBox.TabIndex = 0;
      this.xComboBox.SelectedIndexChanged += new EventHandler(this.xComboBox_SelectedIndexChanged);
      // 
      // xLabel
      // 
      this.xLabel.AutoSize = true;
      this.xLabel.Location = new Point(3, 5);
      this.xLabel.Margin = new Padding(3, 5, 3, 3);
      this.xLabel.Name = "xLabel";
      this.xLabel.Size = new Size(17, 13);
      this.xLabel.TabIndex = 1;
      this.xLabel.Text = "X:";
      // 
      // yLabel
      // 
      this.yLabel.AutoSize = true;
      this.yLabel.Location = new Point(3, 76);
      this.yLabel.Margin = new Padding(3, 5, 3, 3);
      this.yLabel.Name = "yLabel";
      this.yLabel.Size = new Size(17, 13);
      this.yLabel.TabIndex = 3;
      this.yLabel.Text = "Y:";
      // 
      // Chart
      // 
      this.Chart.BorderlineColor = SystemColors.ControlDarkDark;
      this.Chart.BorderlineDashStyle = ChartDashStyle.Solid;
      chartArea1.CursorX.IsUserSelectionEnabled = true;
      chartArea1.CursorY.IsUserSelectionEnabled = true;
      chartArea1.Name = "ChartArea1";
      this.Chart.ChartAreas.Add(chartArea1);
      this.Chart.Dock = DockStyle.Fill;
      this.Chart.Location = new Point(0, 0);
      this.Chart.Name = "Chart";
      this.Chart.Size = new Size(524, 503);
      this.Chart.TabIndex = 4;
      this.Chart.SelectionRangeChanged += new EventHandler<CursorEventArgs>(this.chart_SelectionRangeChanged);
      this.Chart.MouseClick += new MouseEventHandler(this.chart_MouseClick);
      this.Chart.MouseMove += new MouseEventHandler(this.chart_MouseMove);
      // 
      // splitContainer
      // 
      this.splitContainer.Dock = DockStyle.Fill;
      this.splitContainer.FixedPanel = FixedPanel.Panel1;
      this.splitContainer.Location = new Point(3, 3);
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
      this.splitContainer.Panel2.Controls.Add(this.Chart);
      this.splitContainer.Size = new Size(744, 503);
      this.splitContainer.SplitterDistance = 216;
      this.splitContainer.TabIndex = 5;
      // 
      // reorderCheckBox
      // 
      this.reorderCheckBox.AutoSize = true;
      this.reorderCheckBox.Location = new Point(3, 51);
      this.reorderCheckBox.Name = "reorderCheckBox";
      this.reorderCheckBox.Size = new Size(123, 17);
      this.reorderCheckBox.TabIndex = 5;
      this.reorderCheckBox.Text = "Reorder if necessary";
      this.reorderCheckBox.UseVisualStyleBackColor = true;
      this.reorderCheckBox.CheckedChanged += new EventHandler(this.reorderCheckBox_CheckedChanged);
      // 
      // yListView
      // 
      this.yListView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.yListView.BorderStyle = BorderStyle.FixedSingle;
      this.yListView.CheckBoxes = true;
      this.yListView.Columns.AddRange(new[] {this.nameColumnHeader, this.typeColumnHeader});
      this.yListView.EditInPlace = true;
      this.yListView.FullRowSelect = true;
      this.yListView.HideSelection = false;
      this.yListView.Location = new Point(0, 95);
      this.yListView.Margin = new Padding(0, 3, 0, 3);
      this.yListView.MultiSelect = false;
      this.yListView.Name = "yListView";
      this.yListView.Size = new Size(216, 408);
      this.yListView.SortByColumn = 0;
      this.yListView.Sorted = false;
      this.yListView.TabIndex = 4;
      this.yListView.UseCompatibleStateImageBehavior = false;
      this.yListView.View = View.Details;
      this.yListView.AfterFieldEdit += new MyListView.AfterFieldEditEventHandler(this.yListView_AfterFieldEdit);
      this.yListView.BeforeFieldEdit += new MyListView.BeforeFieldEditEventHandler(this.yListView_BeforeFieldEdit);
      this.yListView.ItemChecked += new ItemCheckedEventHandler(this.yListView_ItemChecked);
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
      this.exportButton.Location = new Point(138, 66);
      this.exportButton.Name = "exportButton";
      this.exportButton.Size = new Size(75, 23);
      this.exportButton.TabIndex = 6;
      this.exportButton.Text = "Export";
      this.exportButton.UseVisualStyleBackColor = true;
      this.exportButton.Click += new EventHandler(this.exportButton_Click);
      // 
      // XyPlotForm
      // 
      this.AutoScaleMode = AutoScaleMode.None;
      this.ClientSize = new Size(750, 509);
      this.Controls.Add(this.splitContainer);
      this.Name = "XyPlotForm";
      this.Padding = new Padding(3);
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "XY Plot";
      this.Load += new EventHandler(this.XYPlotForm_Load);
      ((ISupportInitialize) (this.Chart)).EndInit();
      this.splitContainer.Panel1.ResumeLayout(false);
      this.splitContainer.Panel1.PerformLayout();
      this.splitContainer.Panel2.ResumeLayout(false);
      ((ISupportInitialize) (this.splitContainer)).EndInit();
      this.splitContainer.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion
    #region Data

    // Built on XYPlotForm's data set, so DataPointMouseEventArgs takes it as it is.
    public class DataSet : XYPlotForm.DataSet
    {
      /// <summary>
      /// Declared with new, so it hides any base member of that name; this form reads and writes
      /// only this one.
      /// </summary>
      public new PlotType PlotType { get; set; }
    }

    /// <summary>
    /// Values double as indexes into _plotTypes.
    /// </summary>
    public enum PlotType
    {
      Line = 0,
      Points = 1
    }

    public delegate void DataPointMouseEventHandler(object sender, DataPointMouseEventArgs e);

    public delegate void ExportDataEventHandler();

    #endregion
    #region Nested type: DataPointInfo

    /// <summary>
    /// Tag on each chart point: the Y set it came from and its index in the unsorted data, so
    /// handlers can read both the X and Y values at that index.
    /// </summary>
    private struct DataPointInfo
    {
      public DataSet DataSet;
      public int Index;
    }
    #endregion
  }
}
