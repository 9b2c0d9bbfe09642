/*
 * Renders configured controls into bitmaps and checks single pixels, pinning where each mode is
 * expected to paint for given data, span and grid. The cases cover the scrolling line of mode 0,
 * the bar of mode 1, the bottom-filled meter of mode 2, ClearAll and a zero span. AssertColor
 * compares ARGB integers, so a named color matches an equal pixel color.
 */
using System.Drawing;
using Xunit;

namespace GraphDisplay.Tests
{
	// A 204 x 105 control paints into w = 200, h = 100, with a step of 2 pixels between history values.
	public class GraphDisplayControlTests
	{
		private static GraphDisplayControl Control(int mode, int span, int grid)
		{
			GraphDisplayControl control = new GraphDisplayControl();
			control.Size = new Size(204, 105);
			control.BackColor = Color.Black;
			control.mode = mode;
			control.span = span;
			control.grid = grid;
			return control;
		}

		private static Bitmap Render(GraphDisplayControl control)
		{
			Bitmap bitmap = new Bitmap(control.Width, control.Height);
			control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
			return bitmap;
		}

		private static void AssertColor(Color expected, Bitmap bitmap, int x, int y)
		{
			Assert.Equal(expected.ToArgb(), bitmap.GetPixel(x, y).ToArgb());
		}

		[Fact]
		public void LineGraphScrollsNewestAtTheRightWithGrid()
		{
			GraphDisplayControl control = Control(0, 100, 1);
			control.AddData(30);
			control.AddData(60);
			Bitmap bitmap = Render(control);
			// A value of 60 on span 100 maps to y = 100 - 60 = 40 in the newest column, x = 199,
			// and the older 30 sits one step left at x = 197, y = 70.
			AssertColor(Color.Gray, bitmap, 199, 40);
			AssertColor(Color.Gray, bitmap, 197, 70);
			AssertColor(Color.White, bitmap, 10, 25);
			AssertColor(Color.White, bitmap, 10, 50);
			AssertColor(Color.White, bitmap, 10, 75);
		}

		[Fact]
		public void BarFillsValueOverSpanOfTheWidth()
		{
			GraphDisplayControl control = Control(1, 200, 0);
			control.SetData(50);
			Bitmap bitmap = Render(control);
			// A value of 50 on span 200 is a quarter of the 200 pixel width, so the bar ends near
			// x = 50.
			AssertColor(Color.Gray, bitmap, 47, 50);
			AssertColor(Color.Black, bitmap, 51, 50);
		}

		[Fact]
		public void MeterFillsFromTheBottomAndShowsUnderAndOver()
		{
			GraphDisplayControl control = Control(2, 100, 1);
			control.SetData(40);
			Bitmap bitmap = Render(control);
			// A value of 40 on span 100 fills the bottom 40 rows, from y = 60 down, so y = 61 is
			// filled and y = 58 is not.
			AssertColor(Color.Gray, bitmap, 100, 61);
			AssertColor(Color.Black, bitmap, 100, 58);
			AssertColor(Color.White, bitmap, 10, 25);

			control.span = 50;
			control.SetData(80);
			AssertColor(Color.Gray, Render(control), 100, 90);

			control.under = 1;
			AssertColor(Color.Blue, Render(control), 100, 10);
			control.under = 0;
			control.over = 1;
			AssertColor(Color.Red, Render(control), 100, 10);
		}

		[Fact]
		public void ClearAllDrawsNoDataAndResetsFlags()
		{
			GraphDisplayControl control = Control(0, 100, 0);
			control.AddData(60);
			control.under = 1;
			control.over = 1;
			control.ClearAll();
			Assert.Equal(0, control.under);
			Assert.Equal(0, control.over);
			Bitmap bitmap = Render(control);
			for (int x = 0; x < bitmap.Width; x++)
			{
				for (int y = 0; y < bitmap.Height; y++)
				{
					AssertColor(Color.Black, bitmap, x, y);
				}
			}
		}

		[Fact]
		public void BarAndMeterWithZeroSpanDrawNothing()
		{
			GraphDisplayControl control = Control(1, 0, 0);
			control.SetData(100);
			// With span 0, neither the bar nor the meter is expected to paint any fill.
			AssertColor(Color.Black, Render(control), 0, 50);
			control.mode = 2;
			AssertColor(Color.Black, Render(control), 100, 50);
		}
	}
}
