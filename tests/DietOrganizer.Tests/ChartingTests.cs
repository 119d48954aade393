using System.Drawing;
using Charting;
using Xunit;

namespace DietOrganizer.Tests
{
    public class ChartingTests
    {
        [Fact]
        public void AxisMapperMapsTheViewWindowOntoPixels()
        {
            LabeledAxis axis = new LabeledAxis(ScaleKind.Linear);
            axis.Minimum = 0;
            axis.Maximum = 200;
            // View 25..75 percent of a 0..200 axis on a 100 pixel high rectangle.
            AxisMapper mapper = new AxisMapper(new RectangleF(0, 25, 100, 50), new Rectangle(0, 0, 100, 100));
            mapper.Axis = axis;

            Assert.Equal(50, mapper.ViewMin);
            Assert.Equal(150, mapper.ViewMax);
            // Vertical scales grow upwards from the bottom pixel.
            Assert.Equal(100, mapper.ValueToPixel(50));
            Assert.Equal(50, mapper.ValueToPixel(100));
            Assert.Equal(100.0, mapper.PixelToValue(50), 6);

            axis.Scale = ScaleKind.Category;
            mapper = new AxisMapper(new RectangleF(0, 0, 100, 100), new Rectangle(10, 0, 100, 100));
            mapper.Axis = axis;
            Assert.Equal(60, mapper.ValueToPixel(100));
        }
    }
}
