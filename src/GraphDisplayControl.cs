/*
 * Keeps a 100-entry integer history in unmanaged memory and paints it as a scrolling line, a
 * horizontal bar or a vertical level meter. Callers push values with SetData or AddData, or reset
 * with ClearAll, and each of these invalidates the control so the Paint handler redraws. The Paint
 * handler reads the public fields mode, span, grid, under and over directly, so the host sets them
 * as plain fields. Index 0 holds the newest value.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GraphDisplay
{
	/// <summary>
	/// Summary description for GraphDisplayControl.
	/// </summary>
	public class GraphDisplayControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Unmanaged buffer holding datasize ints. Every loop indexes it up to datasize, so
		/// datasize has to keep matching the size allocated in the constructor.
		/// </summary>
		public unsafe int * xvalue;
		public int span = 0;
		public int zero = 0;
		public int mode = 0;
		public int datasize = 0;
		public int validdata = 0;
		public int under = 0;
		public int over = 0;
		public int grid = 0; 

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public GraphDisplayControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			datasize=100;
			unsafe
			{
				// AllocHGlobal leaves the memory contents undefined, which is why the loop below
				// zeroes each slot.
				xvalue = (int*) System.Runtime.InteropServices.Marshal.AllocHGlobal(datasize * sizeof(int));
			}
			for (int i = 0; i < datasize; i++)
			{
				unsafe
				{
					xvalue [i] = 0;
				}
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public unsafe void SetData(int value)
		{
			validdata = 1;
			xvalue [0] = value;
			this.Invalidate();
		}

		public unsafe void AddData(int value)
		{
			validdata = 1;
			// Copies from the top index down so that no entry is overwritten before it has been
			// moved one slot older; the oldest value falls off the end.
			for (int i = datasize - 1; i>=1; i--)
			{
				xvalue[i] = xvalue[i - 1];
			}
			xvalue[0] = value;
			this.Invalidate();
		}
		
		public unsafe void ClearAll()
		{
			validdata = 0;
			for (int i = 0; i < datasize ; i++)
			{
				xvalue[i] = 0;
			}
			// The out-of-range flags are reset too, so mode 2 goes back to gray fills.
			under = 0;
			over = 0;
			this.Invalidate();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// GraphDisplayControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "GraphDisplayControl";
			this.Load += new System.EventHandler(this.GraphDisplayControl_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.GraphDisplayControl_Paint);
			this.ResumeLayout(false);

		}
		#endregion

		private void GraphDisplayControl_Load(object sender, System.EventArgs e)
		{

		}

		private unsafe void GraphDisplayControl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			int w = this.Size.Width - 4;
			int h = this.Size.Height - 5;
			float bx;
			float by;
			float range = w;
			// Horizontal spacing per sample: for a control 104 pixels wide, w is 100 and pitch is
			// 1.
			float pitch = range / datasize;
			int i;
			
			//Print Bars
			if (validdata != 0)
			{
				if (mode == 0)
				{
					try
					{

						if (grid != 0)
						{
							e.Graphics.DrawLine(Pens.White, 0, h / 4, w, h / 4);
							e.Graphics.DrawLine(Pens.White, 0, h / 2, w, h / 2);
							e.Graphics.DrawLine(Pens.White, 0, h * 3 / 4, w, h * 3 / 4);
						}

						for (i = 0; i < datasize - 1 ; i++)
						{
							unsafe
							{
								bx = xvalue[i];
								bx /= (float) span;
								bx *= h;
								by = xvalue[i+1];
								by /= (float) span;
								by *= h;
							}
							// The newest sample sits at the right edge and older ones step left by
							// pitch. Values scale so that span reaches the top; for example, with
							// span 100 and h 95, a value of 50 plots at y 47.5.
							float x1 = range - i * pitch - 1;
							float x2 = x1 - pitch;
							e.Graphics.DrawLine(Pens.Gray, (int) x1, (int) (h - bx), (int) x2, (int) (h - by));
							
						}
					}
					catch (Exception e2)
					{
					}
				}
				else
				{
					if (mode == 1)
					{
						try
						{
							if (span != 0)
							{
								unsafe
								{
									// The bar's width is the newest value's fraction of span times
									// the usable width.
									bx = *xvalue;
								}
								bx = bx / (float) span;
								bx = range * bx;
								e.Graphics.FillRectangle(Brushes.Gray, 0, 0, (int) bx - 1, h - 1);
							}
						}
						catch (Exception e2)
						{
						}
					}
					else if (mode == 2)
					{
						//Draw Grid
						if (grid != 0)
						{
							e.Graphics.DrawLine(Pens.White, 0, h / 4, w, h / 4);
							e.Graphics.DrawLine(Pens.White, 0, h / 2, w, h / 2);
							e.Graphics.DrawLine(Pens.White, 0, h * 3 / 4, w, h * 3 / 4);
						}

						try
						{
							if (span != 0)
							{
								int current;
								unsafe
								{
									current = *xvalue;
								}
								bx = current;
								bx = bx / (float) span;
								bx = (float) h * bx;
								
								// The under and over flags override the value and fill blue or
								// red. A value at or above span fills the whole area gray.
								if (under != 0)
								{
									e.Graphics.FillRectangle(Brushes.Blue, 1, 1, w - 1, h + 1);
								}
								else if (over != 0)
								{
									e.Graphics.FillRectangle(Brushes.Red, 1, 1, w - 1, h + 1);
								}
								else if (current >= span)
								{
									e.Graphics.FillRectangle(Brushes.Gray, 1, 1, w - 1, h + 1);
								}
								else 
								{
									// Fills from the scaled level down to the bottom edge.
									e.Graphics.FillRectangle(Brushes.Gray, 1, h - (int) bx, w - 1, h);
								}
							}
						}
						catch (Exception e2)
						{
						}
					}
				}
			}
		}
	}
}
