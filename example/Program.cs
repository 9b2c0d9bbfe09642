/*
 * Builds a form with three graph controls in modes 0, 1 and 2, all with span 100 and grid 1, and
 * feeds them from a 100 ms timer. Each tick's random value is appended to the first control's
 * history and set as the current value of the other two. The third control also gets its under and
 * over flags raised when the value is below 10 or above 90.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GraphDisplay;

namespace GraphDisplayExample
{
	/// <summary>
	/// A window holding one GraphDisplayControl for each mode, fed by a timer.
	/// A click on a control clears it.
	/// </summary>
	public class Program : System.Windows.Forms.Form
	{
		private GraphDisplayControl[] graphs = new GraphDisplayControl[3];
		private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
		private Random random = new Random();

		public Program()
		{
			this.Text = "GraphDisplay";
			this.ClientSize = new Size(640, 160);
			for (int i = 0; i < 3; i++)
			{
				graphs[i] = new GraphDisplayControl();
				graphs[i].mode = i;
				graphs[i].span = 100;
				graphs[i].grid = 1;
				graphs[i].BackColor = Color.Black;
				graphs[i].Bounds = new Rectangle(10 + i * 210, 10, 200, 140);
				graphs[i].Click += new System.EventHandler(this.Graph_Click);
				this.Controls.Add(graphs[i]);
			}
			timer.Interval = 100;
			timer.Tick += new System.EventHandler(this.Timer_Tick);
			timer.Start();
		}

		private void Timer_Tick(object sender, System.EventArgs e)
		{
			// Next excludes its upper bound, so values run from 0 to 100, which is the full span
			// set above.
			int value = random.Next(0, 101);
			graphs[0].AddData(value);
			graphs[1].SetData(value);
			graphs[2].under = value < 10 ? 1 : 0;
			graphs[2].over = value > 90 ? 1 : 0;
			graphs[2].SetData(value);
		}

		private void Graph_Click(object sender, System.EventArgs e)
		{
			((GraphDisplayControl) sender).ClearAll();
		}

		[STAThread]
		static void Main()
		{
			Application.Run(new Program());
		}
	}
}
