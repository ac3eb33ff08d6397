/*
 * Bundles mouse event data with the chart, X and Y data sets, index and data point it concerns;
 * the constructor sets every property, and none is settable from outside.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace DASY.UI {
    class DataPointMouseEventArgs {
        public DataPointMouseEventArgs(Chart chart, XYPlotForm.DataSet dataSetX, XYPlotForm.DataSet dataSetY, int index, DataPoint dataPoint, MouseEventArgs mouseEventArgs) {
            this.DataSetX = dataSetX;
            this.DataSetY = dataSetY;
            this.Index = index;
            this.DataPoint = dataPoint;
            this.MouseEventArgs = mouseEventArgs;
            this.Chart = chart;
        }

        public Chart Chart { get; private set; }
        public DataPoint DataPoint { get; private set; }
        public XYPlotForm.DataSet DataSetX { get; private set; }
        public XYPlotForm.DataSet DataSetY { get; private set; }
        /// <summary>
        /// Index is stored as given, with no range check against either data set.
        /// </summary>
        public int Index { get; private set; }
        public MouseEventArgs MouseEventArgs { get; private set; }
    }
}
