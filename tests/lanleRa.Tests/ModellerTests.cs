/*
 * Opens the Modeller window on a fitted sample and drives its well selector, parameter grid and
 * buttons as a user would. It checks that Estimate, Fit, LoadModel and ModelChanged update both
 * the grid and the Doc's results table. The helpers find controls by type, by button text, and by
 * the first word of a grid row's Param cell.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using lanleRa.Forms;
using lanleRa.Model;
using Xunit;

namespace lanleRa.Tests
{
	public class ModellerTests
	{
		/// <summary>
		/// Depth-first search in Controls order; a child of type T that fails the predicate is not
		/// returned, but its own children are still searched.
		/// </summary>
		static T Find<T>(Control c, Func<T, bool> which = null) where T : Control
		{
			foreach (Control child in c.Controls)
			{
				T found = child as T;
				// Returns null when nothing matches, so Click and Row then throw instead of
				// failing an assertion.
				if (found == null || (which != null && !which(found)))
				{
					found = Find<T>(child, which);
				}
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		static void Click(Control form, string text)
		{
			Find<Button>(form, b => b.Text == text).PerformClick();
		}

		/// <summary>
		/// The grid row of a parameter, e.g. "Rm" for "Rm (kΩ)"
		/// </summary>
		static DataGridViewRow Row(Modeller m, string name)
		{
			return Find<DataGridView>(m).Rows.Cast<DataGridViewRow>().First(r => ((string)r.Cells["Param"].Value).Split(' ')[0] == name);
		}

		static string ResultCell(Doc doc, Sweep s, string column)
		{
			// Column names are the label, a newline and the unit, so matching the label plus "\n"
			// keeps one label from matching a longer one that starts with it.
			DataColumn col = doc.ResultsTab.Columns.Cast<DataColumn>().First(c => c.ColumnName.StartsWith(column + "\n"));
			return (string)s.ResultsTabEntry[col];
		}

		[Fact]
		public void FitPinsLockedGuessesFreesTheOthersAndUpdatesTheResultsRow()
		{
			Doc doc = CoreTests.FittedSample();
			Sweep sweep = doc.Data.Sweeps[1];
			string cm1 = ResultCell(doc, sweep, "Cm1");
			using (Modeller m = new Modeller(doc, sweep, null))
			{
				m.Show();
				// Index 2 is the third well, whose results columns are Rm3 and Cm3.
				Find<WellSelector>(m).SelectedIndex = 2;
				Row(m, "Rm").Cells["Guess"].Value = "700";
				Row(m, "Rm").Cells["Lock"].Value = true;
				// The estimate fills in the guesses of the unlocked parameters only
				Click(m, "&Estimate");
				Assert.Equal("700.00", Row(m, "Rm").Cells["Guess"].Value);
				double cm = sweep.Wells[2].M.Parameters["Cm"].Value;
				Click(m, "&Fit");

				Parameter rm = sweep.Wells[2].M.Parameters["Rm"];
				Assert.True(rm.Locked);
				// The grid works in kΩ: the guess "700" is stored as 700e3 Ω and shown again as
				// "700.00".
				Assert.Equal(700e3, rm.Value, 6);
				Assert.Equal("700.00", Row(m, "Rm").Cells["Fit"].Value);
				Assert.Equal("700.00", ResultCell(doc, sweep, "Rm3"));
				// Cm was free to move from its estimate
				Parameter fittedCm = sweep.Wells[2].M.Parameters["Cm"];
				Assert.NotEqual(fittedCm.Guess, fittedCm.Value);
				Assert.NotEqual(cm, fittedCm.Value);
				Assert.Equal(fittedCm.FormatValueForTable(), ResultCell(doc, sweep, "Cm3"));
				// The other wells keep their fits
				Assert.Equal(cm1, ResultCell(doc, sweep, "Cm1"));
			}
		}

		[Fact]
		public void LoadModelShowsTheOtherWellsParameters()
		{
			Doc doc = CoreTests.FittedSample();
			Sweep other = doc.Data.Sweeps[4];
			other.Wells[5].M.Parameters["Rm"].Value = 123456;
			using (Modeller m = new Modeller(doc, doc.Data.Sweeps[0], null))
			{
				m.Show();
				m.LoadModel(other, other.Wells[5]);

				Assert.Same(other, m.CurrentSweep);
				Assert.Equal(5, Find<WellSelector>(m).SelectedIndex);
				// 123456 Ω is shown in kΩ with two decimals: 123.456 rounds to "123.46".
				Assert.Equal("123.46", Row(m, "Rm").Cells["Fit"].Value);
				Assert.Equal(other.Wells[5].M.Parameters["Cm"].FormatValueForTable(), Row(m, "Cm").Cells["Fit"].Value);
			}
		}

		[Fact]
		public void ModelChangedShowsTheNewCircuitsParameters()
		{
			Doc doc = CoreTests.FittedSample();
			Sweep sweep = doc.Data.Sweeps[0];
			using (Modeller m = new Modeller(doc, sweep, null))
			{
				m.Show();
				// The order is settings, then the Doc, then the window, so the grid rebuilds from
				// the Doc's new circuit.
				Doc.Settings.Model = "QCR";
				doc.ModelChanged();
				m.ModelChanged();

				DataGridView grid = Find<DataGridView>(m);
				string[] names = grid.Rows.Cast<DataGridViewRow>().Select(r => ((string)r.Cells["Param"].Value).Split(' ')[0]).ToArray();
				Assert.Equal(new[] { "Re", "Qs", "αs", "Rm", "Cm" }, names);
				// Not fitted yet: the guesses are the estimate
				Assert.Equal("—", Row(m, "Qs").Cells["Fit"].Value);
				// "—" stands for a parameter that has no fit yet.
				Assert.NotEqual("0.00", Row(m, "Qs").Cells["Guess"].Value);

				// The background fit of the sweep on show fills in the fitted values
				CoreTests.FitAll(doc);
				Assert.Equal(sweep.Wells[0].M.Parameters["Qs"].FormatValueForTable(), Row(m, "Qs").Cells["Fit"].Value);
			}
		}
	}
}
