/*
 * Round-trips documents through .tq files, settings-only .tqset files, a recovery snapshot, and
 * the tab-separated, CSV and Excel exports. xUnit creates a new instance for each test, so the
 * constructor and Dispose give each test its own temp directory. Doc.Settings is static, and
 * building a new Doc resets it to defaults (10 steps, model "CCR"). The load tests rely on that
 * reset to show which settings came from the file.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using lanleRa;
using lanleRa.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace lanleRa.Tests
{
	public class FileTests : IDisposable
	{
		/// <summary>
		/// The Guid suffix keeps every instance's directory separate; Dispose deletes it with its
		/// contents.
		/// </summary>
		readonly string Dir = Path.Combine(Path.GetTempPath(), "lanleRa-tests-" + Guid.NewGuid().ToString("N"));

		public FileTests()
		{
			Directory.CreateDirectory(Dir);
		}

		public void Dispose()
		{
			Directory.Delete(Dir, true);
		}

		[Fact]
		public void TqFileKeepsSweepsNotesCommentsAndSettingsAndIsRefitted()
		{
			Doc doc = CoreTests.FittedSample();
			doc.Data.Notes = "Notes of the run";
			doc.Data.Sweeps[1].Comment = "Second comment";
			Doc.Settings.Steps = 7;
			string file = Path.Combine(Dir, "run.tq");
			// With false the whole document is written; the saved file becomes CurrentFilename and
			// the dirty flag is cleared.
			doc.SaveTQFile(file, false);
			Assert.Equal(file, doc.CurrentFilename);
			Assert.False(doc.Dirty);

			Doc loaded = new Doc();
			// The new Doc has reset Steps to 10, so reading 7 after the load proves the settings
			// came from the file.
			Assert.Equal(10, Doc.Settings.Steps);
			loaded.LoadTQFile(file, false);
			CoreTests.FitAll(loaded);

			Assert.Equal(file, loaded.CurrentFilename);
			Assert.False(loaded.Dirty);
			Assert.Equal(7, Doc.Settings.Steps);
			Assert.Equal("Notes of the run", loaded.Data.Notes);
			Assert.Equal(doc.Data.Sweeps.Count, loaded.Data.Sweeps.Count);
			Assert.Equal("Second comment", loaded.Data.Sweeps[1].Comment);
			Assert.Equal(doc.Data.Sweeps[0].When, loaded.Data.Sweeps[0].When);
			Sweep.Well w = loaded.Data.Sweeps[0].Wells[3];
			Assert.Equal(doc.Data.Sweeps[0].Wells[3].Readings.Count, w.Readings.Count);
			// The fits are recomputed after loading, so Rm only has to match to three decimals.
			Assert.Equal(doc.Data.Sweeps[0].Wells[3].M.Parameters["Rm"].Value, w.M.Parameters["Rm"].Value, 3);
			Assert.Contains(file, loaded.RecentFiles.List);
		}

		[Fact]
		public void TqsetReplacesTheSettingsAndKeepsTheData()
		{
			Doc doc = new Doc();
			Doc.Settings.Model = "QQR";
			string file = Path.Combine(Dir, "only.tqset");
			// With true only the settings are written: CurrentFilename stays unset, and
			// TQData.LoadFromFile finds no data in the file.
			doc.SaveTQFile(file, true);
			Assert.Null(doc.CurrentFilename);
			Assert.Null(TQData.LoadFromFile(file));

			Doc other = CoreTests.FittedSample();
			int sweeps = other.Data.Sweeps.Count;
			// Loading a settings file keeps the sweeps and marks the document dirty; the refit
			// with the loaded model then gives each well a Qm parameter.
			other.LoadTQFile(file, true);
			CoreTests.FitAll(other);

			Assert.Equal("QQR", Doc.Settings.Model);
			Assert.Equal(sweeps, other.Data.Sweeps.Count);
			Assert.True(other.Dirty);
			Assert.NotNull(other.Data.Sweeps[0].Wells[0].M.Parameters["Qm"]);
		}

		[Fact]
		public void RecoveryFileHoldsTheDataAndLoadsWithDefaultSettings()
		{
			Doc doc = CoreTests.FittedSample();
			Doc.Settings.Steps = 3;
			Doc.Settings.Model = "QQR";
			// As Form1.AutoSave writes it: a snapshot of the data alone, with no settings entry
			string file = Path.Combine(Dir, "lanleRa Recovery.tq");
			// A cloned TQData saved straight to a zip has no settings entry, so loading it falls
			// back to defaults (10 steps, "CCR"), not the 3 and "QQR" set above.
			doc.Data.Clone().SaveToZip(file);
			int sweeps = doc.Data.Sweeps.Count;

			doc.LoadTQFile(file, false);
			Assert.Equal(sweeps, doc.Data.Sweeps.Count);
			Assert.Equal(10, Doc.Settings.Steps);
			Assert.Equal("CCR", Doc.Settings.Model);

			// A recovery file that cannot be written leaves the autosave free for the next result
			Form1 main = CoreTests.MainWindow(out doc);
			// A directory sitting at the recovery file's temp path makes the write fail; the test
			// passes once AutoSaveThread returns to null, so the next autosave can start.
			string blocked = Path.Combine(Path.GetTempPath(), "lanleRa Recovery.tq.temp");
			Directory.CreateDirectory(blocked);
			try
			{
				// Reading Handle makes sure the window is created before DoAutoSave is invoked
				// through reflection.
				IntPtr handle = main.Handle;
				typeof(Form1).GetMethod("DoAutoSave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
				DateTime end = DateTime.Now.AddSeconds(30);
				while (CoreTests.Get<Thread>(main, "AutoSaveThread") != null)
				{
					Assert.True(DateTime.Now < end, "the autosave is never done");
					Application.DoEvents();
					Thread.Sleep(10);
				}
			}
			finally
			{
				Directory.Delete(blocked);
				CoreTests.Close(main);
			}
		}

		[Fact]
		public void ExportsOfAFittedSampleInTextAndExcel()
		{
			Doc doc = CoreTests.FittedSample();
			Export x = new Export(doc);
			string tsv = Path.Combine(Dir, "table.tsv");
			string xls = Path.Combine(Dir, "table.xls");
			string raw = Path.Combine(Dir, "raw.csv");
			string rawXls = Path.Combine(Dir, "raw.xls");
			x.ExportText(tsv, "\t");
			x.ExportExcel(xls);
			x.ExportRawText(raw, ",", null, -1);
			x.ExportRawExcel(rawXls, null, -1);

			string[] lines = File.ReadAllLines(tsv);
			// Export rows come before the table, so the header is found as the first line starting
			// with "Time"; exports join name and unit with a colon.
			string header = lines.First(l => l.StartsWith("Time"));
			Assert.Contains("Rm1:kΩ", header.Split('\t'));
			string simple = lines.First(l => l.EndsWith("Simple CCR"));
			string rm = (doc.Data.Sweeps[0].Wells[0].M.Parameters["Rm"].Value / 1000).ToString("F2");
			Assert.Contains(rm, simple.Split('\t'));

			ISheet table = new HSSFWorkbook(File.OpenRead(xls)).GetSheetAt(0);
			IRow head = Enumerable.Range(0, table.LastRowNum + 1).Select(table.GetRow).First(r => r != null && r.GetCell(0)?.StringCellValue == "Time");
			int rmCol = head.Cells.First(c => c.StringCellValue == "Rm1:kΩ").ColumnIndex;
			// The Excel cell holds a number equal to the two-decimal kΩ text parsed back, not the
			// text itself.
			Assert.Equal(double.Parse(rm), table.GetRow(head.RowNum + 1).GetCell(rmCol).NumericCellValue);

			// Raw: one row per frequency of each sweep, measured and calculated columns per well
			int rows = doc.Data.Sweeps.Sum(s => s.Wells[0].Readings.Count);
			string[] rawLines = File.ReadAllLines(raw);
			string[] rawHeader = rawLines.First(l => l.StartsWith("When")).Split(',');
			// Three leading columns plus eight per well for eight wells; there is one data row per
			// reading of each sweep's first well.
			Assert.Equal(3 + 8 * 8, rawHeader.Length);
			Assert.Equal(rows, rawLines.Length - Array.FindIndex(rawLines, l => l.StartsWith("When")) - 1);
			string[] first = rawLines[Array.FindIndex(rawLines, l => l.StartsWith("When")) + 1].Split(',');
			Assert.Equal(3 + 8 * 8, first.Length);
			Assert.NotEqual("", first[Array.IndexOf(rawHeader, "Calculated Magnitude 8")]);

			ISheet rawSheet = new HSSFWorkbook(File.OpenRead(rawXls)).GetSheetAt(0);
			IRow rawHead = Enumerable.Range(0, rawSheet.LastRowNum + 1).Select(rawSheet.GetRow).First(r => r != null && r.GetCell(0)?.StringCellValue == "When");
			// The first data row is read two rows below the "When" header; column 2 holds 2000 and
			// column 4 the Z of the first sweep's last reading.
			IRow firstRaw = rawSheet.GetRow(rawHead.RowNum + 2);
			Assert.Equal(2000, firstRaw.GetCell(2).NumericCellValue);
			Assert.Equal(doc.Data.Sweeps[0].Wells[0].Readings.Last().Measured.Z, firstRaw.GetCell(4).NumericCellValue, 3);
		}

		[Fact]
		public void AFileThatIsNoArchiveLeavesAnEmptyUntitledDocumentWithDefaults()
		{
			Doc doc = CoreTests.FittedSample();
			Doc.Settings.Steps = 3;
			string file = Path.Combine(Dir, "broken.tq");
			File.WriteAllText(file, "not a zip archive");

			// A file that is not a zip archive leaves an empty, untitled document with default
			// settings, not the fitted sample or its 3 steps.
			doc.LoadTQFile(file, false);

			Assert.Empty(doc.Data.Sweeps);
			Assert.Null(doc.CurrentFilename);
			Assert.Equal(10, Doc.Settings.Steps);
		}
	}
}
