/*
 * Plots chosen data sets against one X data set in a chart, letting the user pick X, tick Y sets,
 * switch each Y set between line and point display, and export. The caller fills DataSets before
 * showing the form; the load handler validates them, fills the X combo box and the Y list, sets
 * _loaded and draws once. From then on every control change calls UpdatePlots, which rebuilds all
 * series from scratch. Each plotted DataPoint carries a DataPointInfo tag, so the mouse handlers
 * can map a hit point back to its data set and raise the DataPoint events.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;

using DASY.UI;

namespace DASY.UI
{
    internal partial class XYPlotForm : Form
    {
        #region constructor

        public XYPlotForm()
        {
            InitializeComponent();
        }

        #endregion

        #region properties

        /// <summary>
        /// Gives code outside the form direct access to the chart control.
        /// </summary>
        public Chart Chart
        {
            get { return chart; }
        }

        /// <summary>
        /// Filled by the caller before the form loads. The load handler rejects an empty list, sets
        /// with no points and sets of unequal length.
        /// </summary>
        public List<DataSet> DataSets
        {
            get { return dataSets; }
        }

        private int LineThickness
        {
            get; set;
        }

        /// <summary>
        /// Mirrors reorderCheckBox; the load handler copies it into the box, and the box's change
        /// handler writes it back.
        /// </summary>
        private bool ReorderIfNecessary
        {
            get; set;
        }

        #endregion

        #region types

        public class DataSet
        {
            public string Name
            {
                get; set;
            }

            public PlotType PlotType
            {
                get; set;
            }

            public IList<double> Points
            {
                get; set;
            }
        }

        /// <summary>
        /// Stored in each DataPoint.Tag. Index is the position in the original Points lists, not
        /// the plotted order.
        /// </summary>
        private struct DataPointInfo
        {
            public DataSet DataSet;
            public int Index;
        }

        public event DataPointMouseEventHandler DataPointMouseClick;
        public event DataPointMouseEventHandler DataPointMouseEnter;
        public event DataPointMouseEventHandler DataPointMouseLeave;
        public delegate void DataPointMouseEventHandler(object sender, DataPointMouseEventArgs e);

        public event ExportDataEventHandler ExportData;
        public delegate void ExportDataEventHandler();

        /// <summary>
        /// The numeric values must match the order of the plotTypes strings, because both are
        /// converted into each other by index.
        /// </summary>
        public enum PlotType
        {
            Line,
            Points,
        }

        #endregion

        #region methods

        /// <summary>
        /// Rebuilds every series and the axis bounds each time. It is a no-op until the load
        /// handler sets _loaded, so control events raised while the form fills its lists draw
        /// nothing.
        /// </summary>
        private void UpdatePlots()
        {
            // Don't update plot until everything has been initialized:
            if( !_loaded ) {
                return;
            }

            chart.Series.Clear();
            chart.Legends.Clear();

            // Get the X series:
            if( xComboBox.SelectedItem == null ) {
                Helper.Information( "XY plot", "Select X data.", false, true );
                return;
            }
            dataSetX = (DataSet)xComboBox.SelectedItem;

            // Get all enumerated Y series:
            dataSetsY.Clear();
            // With no ticked Y sets it returns here, leaving the chart empty because series and
            // legends were already cleared.
            var items = yListView.Items.Cast<ListViewItem>().Where( lvi => lvi.Checked ).ToList();
            if( items.Count == 0 ) {
                return;
            }
            Legend legend = new Legend( "Legend" );
            chart.Legends.Add( legend );

            // Find the indices of ordered X series:
            List<int> orderedIndices =
                ReorderIfNecessary
                    ? dataSetX.Points.Select( ( p, i ) => new { Value = p, Index = i } ).OrderBy( pi => pi.Value ).Select( pi => pi.Index ).ToList()
                    : Enumerable.Range( 0, dataSetX.Points.Count ).ToList();

            dataSetsY.AddRange( items.Select( lvi => (DataSet)lvi.Tag ) );

            // Determine the chart bounds:
            double minX = dataSetX.Points.Min();
            double maxX = dataSetX.Points.Max();
            double minY = Double.NaN;
            double maxY = Double.NaN;

            // Plot data:
            foreach( var dataSetY in dataSetsY ) {
                double dataSetYMax = dataSetY.Points.Max();
                if( Double.IsNaN( maxY ) || dataSetYMax > maxY ) {
                    maxY = dataSetYMax;
                }

                double dataSetYMin = dataSetY.Points.Min();
                if( Double.IsNaN( minY ) || dataSetYMin < minY ) {
                    minY = dataSetYMin;
                }

                // Line sets are drawn as smoothed splines, Points sets as unconnected markers.
                Series series = new Series( dataSetY.Name ) {
                                    ChartType = dataSetY.PlotType == PlotType.Line ? SeriesChartType.Spline : SeriesChartType.Point,
                                };

                // Indexes orderedIndices and dataSetX by the Y set's count, which is safe only
                // because the load handler rejected sets of unequal length.
                for( int i = 0; i < dataSetY.Points.Count; i++ ) {
                    int pi = orderedIndices[i];
                    DataPointInfo dpi = new DataPointInfo {
                                            DataSet = dataSetY,
                                            Index = pi,
                                        };
                    series.Points.Add( new DataPoint( dataSetX.Points[ pi ], dataSetY.Points[ pi ] ) { Tag = dpi } );
                }
                series.BorderWidth = LineThickness;
                series.Legend = "Legend";
                series.IsVisibleInLegend = true;

                chart.Series.Add( series );
            }

            // Adjust the bounds:
            chart.ChartAreas[ 0 ].AxisX.Title = dataSetX.Name;
            // A bound that is not at zero is rounded outward past the data. (long) truncates
            // toward zero, so minX = -2.5 gives (long)-2.5 - 1 = -3, and maxX = 4.7 gives 5.
            if( minX >= 0 ) {
                chart.ChartAreas[0].AxisX.Minimum = 0;
            } else {
                chart.ChartAreas[0].AxisX.Minimum = (long)minX - 1;
            }
            // Data that is entirely negative ends at zero. An all-zero X set falls through to the
            // else branch and gets a maximum of 1.
            if( maxX <= 0 && minX < 0 ) {
                chart.ChartAreas[0].AxisX.Maximum = 0;
            } else {
                chart.ChartAreas[0].AxisX.Maximum = (long)maxX + 1;
            }

            if( minY >= 0 ) {
                chart.ChartAreas[0].AxisY.Minimum = 0;
            } else {
                chart.ChartAreas[0].AxisY.Minimum = (long)minY - 1;
            }
            if( maxY <= 0 && minY < 0 ) {
                chart.ChartAreas[0].AxisY.Maximum = 0;
            } else {
                chart.ChartAreas[0].AxisY.Maximum = (long)maxY + 1;
            }

            UpdateSelectionInterval();
        }

        /// <summary>
        /// The cursor step is a thousandth of the visible range, so a view from -3 to 5 gives
        /// 0.008. It is recomputed after every redraw and selection change, because both can alter
        /// the view.
        /// </summary>
        private void UpdateSelectionInterval()
        {
            // Let the user select with a precision of 1/1000 of the visible range:
            chart.ChartAreas[0].CursorX.Interval = ( chart.ChartAreas[ 0 ].AxisX.ScaleView.ViewMaximum - chart.ChartAreas[ 0 ].AxisX.ScaleView.ViewMinimum ) / 1000.0;
            chart.ChartAreas[0].CursorY.Interval = ( chart.ChartAreas[ 0 ].AxisY.ScaleView.ViewMaximum - chart.ChartAreas[ 0 ].AxisY.ScaleView.ViewMinimum ) / 1000.0;
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Setting SelectedIndex and Checked below fires events that call UpdatePlots. They do
        /// nothing while _loaded is false, so the single real draw happens at the end.
        /// </summary>
        private void XYPlotForm_Load( object sender, EventArgs e )
        {
            reorderCheckBox.Checked = ReorderIfNecessary;

            // Initialize:
            LineThickness = 2;

            // Add all data sets to both X and Y enumerated lists:
            xComboBox.Items.Clear();
            yListView.Items.Clear();

            // All() is also true for an empty list, so no data sets at all is reported as no data.
            if( dataSets.All( ds => ds.Points.Count == 0 ) ) {
                Helper.Information( "XY plot", "No data to plot.", false, true );
                Close();
                return;
            }

            int dataPointCount = dataSets.First().Points.Count;
            if( dataSets.Any( ds => ds.Points.Count != dataPointCount ) ) {
                Helper.Error( "XY plot", "All data sets must have the same length.", false, true );
                Close();
                return;
            }

            var list = dataSets.ToList();
			list.ForEach(ds => xComboBox.Items.Add( ds ) );
            // The first set becomes X by default.
            xComboBox.SelectedIndex = 0;

            foreach( var ds in list ) {
				// The second column shows the plot type name, looked up by the enum's numeric
				// value.
				var lvi = new ListViewItem( new [] { ds.Name, plotTypes[(int)ds.PlotType] } ) { Tag = ds };
                yListView.Items.Add( lvi );
            }
            // The second set is ticked as Y, so the default plot is not X against itself unless
            // there is only one set.
            if( yListView.Items.Count > 1 ) {
                yListView.Items[1].Checked = true;
            } else if( yListView.Items.Count > 0 ) {
                yListView.Items[0].Checked = true;
            }

            _loaded = true;
            UpdatePlots();
        }

        private void chart_MouseClick( object sender, MouseEventArgs e )
        {
            // Hit testing is skipped when nobody listens.
            if( DataPointMouseClick == null ) {
                return;
            }

            // Check whether the user clicked a data point:
            HitTestResult htr = chart.HitTest( e.Location.X, e.Location.Y, ChartElementType.DataPoint );
            DataPoint dp = htr.Object as DataPoint;

            if( dp != null ) {
                // Notify the client code that the user has clicked a data point:
                DataPointInfo dpi = (DataPointInfo)dp.Tag;
                DataPointMouseClick( sender, new DataPointMouseEventArgs( chart, dataSetX, dpi.DataSet, dpi.Index, dp, e ) );
            }
        }

        /// <summary>
        /// Tracks the hovered point in currentDataPoint, raising Leave for the old point and Enter
        /// for the new one only when the hit point changes. Moving within one point raises nothing.
        /// currentDataPoint is updated only while at least one of the two events has a subscriber.
        /// </summary>
        private void chart_MouseMove( object sender, MouseEventArgs e )
        {
            if( DataPointMouseEnter == null && DataPointMouseLeave == null ) {
                return;
            }

            // Check whether the user is hovering a data point:
            HitTestResult htr = chart.HitTest( e.Location.X, e.Location.Y, ChartElementType.DataPoint );
            DataPoint dp = htr.Object as DataPoint;

            if( currentDataPoint != null ) {
                // Same point as last time, so no events are raised.
                if( currentDataPoint.Equals( dp ) ) {
                    return;
                }
                if( DataPointMouseLeave != null ) {
                    DataPointInfo dpi = (DataPointInfo)currentDataPoint.Tag;
                    DataPointMouseLeave( sender, new DataPointMouseEventArgs( chart, dataSetX, dpi.DataSet, dpi.Index, currentDataPoint, e ) );
                }
            }
            if( dp != null && DataPointMouseEnter != null ) {
                // Notify the client code that the mouse has entered a data point:
                DataPointInfo dpi = (DataPointInfo)dp.Tag;
                DataPointMouseEnter( sender, new DataPointMouseEventArgs( chart, dataSetX, dpi.DataSet, dpi.Index, dp, e ) );
            }

            currentDataPoint = dp;
        }

        private void chart_SelectionRangeChanged( object sender, CursorEventArgs e )
        {
            UpdateSelectionInterval();
        }

        private void xComboBox_SelectedIndexChanged( object sender, EventArgs e )
        {
            UpdatePlots();
        }

        private void reorderCheckBox_CheckedChanged( object sender, EventArgs e )
        {
            ReorderIfNecessary = reorderCheckBox.Checked;
            UpdatePlots();
        }

        private void yListView_BeforeFieldEdit( object sender, DASY.UI.Controls.BeforeFieldEditEventArgs e )
        {
            // Only the Type column can be edited; it is offered as a combo box of the plotTypes
            // strings.
            if( e.Column != 1 ) {
                e.FieldType = DASY.UI.Controls.MyListView.FieldType.None;
                return;
            }
            e.FieldType = DASY.UI.Controls.MyListView.FieldType.ComboBox;
            e.FieldItems = plotTypes;
        }

        private void yListView_AfterFieldEdit( object sender, DASY.UI.Controls.AfterFieldEditEventArgs e )
        {
            DataSet ds = (DataSet)e.Item.Tag;
            // The chosen index maps straight to the enum, relying on plotTypes matching the
            // PlotType order.
            ds.PlotType = (PlotType)e.NewValueIndex;
            UpdatePlots();
        }

        private void yListView_ItemChecked( object sender, ItemCheckedEventArgs e )
        {
            UpdatePlots();
        }

        private void exportButton_Click( object sender, EventArgs e )
        {
            // A subscriber replaces the built-in export completely.
            if( ExportData != null ) {
                ExportData();
                return;
            }

            using( SaveFileDialog sfd = new SaveFileDialog {
                                            Title = "Export data",
                                            Filter = "CSV Files (*.csv)|*.csv|Text Files (*.txt)|*.txt",
                                        } ) {
                if( sfd.ShowDialog() != DialogResult.OK ) {
                    return;
                }
                
                using( StreamWriter sw = new StreamWriter( sfd.FileName ) ) {
                    // Writes a header row of all data set names joined by semicolons, then one row
                    // per point index. Every set is written, ticked or not, in its original
                    // unsorted order.
                    sw.WriteLine( dataSets.Select( ds => ds.Name ).Aggregate( ( w, n ) => w + ";" + n ) );
                    for( int i = 0; i < dataSets[0].Points.Count; i++ ) {
                        // Invariant culture keeps the decimal separator a period whatever the
                        // user's locale.
                        sw.WriteLine( dataSets.Select( ds => ds.Points[i].ToString( CultureInfo.InvariantCulture ) ).Aggregate( ( w, n ) => w + ";" + n ) );
                    }
                }
            }
        }
		#endregion

		#region Variables
		/// <summary>
		/// Owned by the form and exposed through DataSets. Its order sets the X combo order, the Y
		/// list order and the export column order.
		/// </summary>
		private readonly List<DataSet> dataSets = new List<DataSet>();
        /// <summary>
        /// Cleared and refilled from the ticked Y items on every UpdatePlots.
        /// </summary>
        private readonly List<DataSet> dataSetsY = new List<DataSet>();
        /// <summary>
        /// The X set from the most recent UpdatePlots; the mouse handlers pass it into the event
        /// arguments.
        /// </summary>
        private DataSet dataSetX = null;
        /// <summary>
        /// Display names, indexed by PlotType value.
        /// </summary>
        private readonly string[] plotTypes = new[] { "Line", "Points" };
        /// <summary>
        /// The data point under the mouse at the last move event, or null.
        /// </summary>
        private DataPoint currentDataPoint = null;
        /// <summary>
        /// Gates UpdatePlots; it is set only after the load handler has validated the data and
        /// filled both lists.
        /// </summary>
        private bool _loaded = false;
        #endregion
    }
}
