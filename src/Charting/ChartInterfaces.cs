/*
 * Defines the contracts a chart is drawn through. A chart holds an axis and indexed plots, and
 * each plot holds an axis, a renderer and indexed data sets. Each data set yields its points by
 * index. The chart and renderer Draw methods take a Graphics, a target rectangle and an ArrayList
 * for hit information.
 */
using System.Collections;
using System.Drawing;

namespace Charting
{
    /// <summary>
    /// The formatter receives the axis as well as the value, so a label can depend on the axis
    /// settings, such as its scale.
    /// </summary>
    public delegate string AxisLabelFormatter(IAxis axis, double value);

    public interface IAxis
    {
        ScaleKind Scale { get; }
        double Minimum { get; set; }
        double Maximum { get; set; }
        /// <summary>
        /// The seed bounds are read-only and kept apart from the settable Minimum and Maximum.
        /// </summary>
        double SeedMinimum { get; }
        double SeedMaximum { get; }
        double Length { get; }
        string Title { get; }
        string SampleLabel { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        bool AutoScale { get; set; }
        void Draw(Graphics g, Rectangle rect, IChart chart, Rectangle chartRect);
    }

    public interface IDataSet
    {
        string Name { get; }
        Color Color { get; set; }
        int PointCount { get; }
        bool ConnectGaps { get; }
        object Tag { get; }
        DataPoint GetValue(int index);
    }

    public enum ScaleKind
    {
        Linear = 0,
        Logarithmic = 1,
        Category = 2,
        Date = 3,
    }

    public interface IPlot
    {
        IAxis Axis { get; }
        IPlotRenderer Renderer { get; }
        int SeriesCount { get; }
        IDataSet GetDataSet(int index);
    }

    public enum RenderMode
    {
        Normal = 0,
        Stacked = 1,
        Clustered = 2,
    }

    public interface IChart
    {
        IAxis Axis { get; }
        RectangleF PlotArea { get; }
        Rectangle Bounds { get; }
        IPlot GetPlot(int index);
        int PlotCount { get; }
        int BarOffset { get; }
        Font TitleFont { get; }
        int BarIndex { get; }
        int BarGap { get; }
        int BarWidth { get; }
        void Draw(Graphics g, Rectangle rect, ArrayList hitInfoList);
    }

    public interface IPlotRenderer
    {
        RenderMode Mode { get; }
        void Draw(Graphics g, Rectangle rect, IChart chart, IPlot plot, ArrayList hitInfoList);
    }

    public enum LabelAlignment
    {
        Left = 0,
        Center = 1,
        Right = 2,
    }
}
