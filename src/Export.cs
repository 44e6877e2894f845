/*
 * Writes the document's results table and its raw sweep readings out either as .xls workbooks
 * (through NPOI) or as separator-delimited text files. The Excel exports share ExportNotes for the
 * heading block and FillExcelRow for typing each cell. The text exports write straight to a
 * StreamWriter. Raw exports pull rows lazily from RawExport, one list per sweep and frequency, and
 * RawExportHeaderRow must produce a matching column layout. TableToExcel and TableToText are
 * static and work on plain string arrays without any Doc.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;

using System.Globalization;

using lanleRa.Model;

using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Security;

namespace lanleRa
{
	class Export
	{
		/// <summary>
		/// Every instance export reads the results table, notes, sweeps and filename from this Doc
		/// at the time of the call.
		/// </summary>
		Doc Doc;
		public Export(Doc doc)
		{
			Doc = doc;
		}


		public void ExportExcel(string filename)
		{
			Logger.Log("ExportExcel");
			HSSFWorkbook workbook = new HSSFWorkbook();
			ISheet s1 = workbook.CreateSheet("lanleRa");
			int rownum = 0;

			IRow row; ICell cell;

			if (!string.IsNullOrEmpty(Doc.CurrentFilename))
			{
				row = s1.CreateRow(rownum);
				// Skipping two rows leaves one blank row between the filename line and the notes.
				rownum += 2;
				cell = row.CreateCell(0);
				cell.SetCellValue("Exported from data file " + Doc.CurrentFilename); 
			}

			rownum = ExportNotes(rownum, s1);


			row = s1.CreateRow(rownum);

			IFont font = workbook.CreateFont();
			font.Boldweight = (short)FontBoldWeight.Bold;

			List<int> skipColumn = new List<int>();

			ICellStyle headerStyle = workbook.CreateCellStyle();
			ICellStyle headerStyle2 = workbook.CreateCellStyle();
			headerStyle2.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Right;
			headerStyle.SetFont(font);
			headerStyle2.SetFont(font);
			// The row-count column is left out, but its index goes into skipColumn and the other
			// headers keep their own index i, so a gap column stays in the sheet and FillExcelRow
			// keeps the data aligned under its header.
			for (int i = 0; i < Doc.ResultsTab.Columns.Count; i++)
			{
				DataColumn dc = Doc.ResultsTab.Columns[i];
				if (dc.ColumnName == Doc.RowCountColumnName)
				{
					skipColumn.Add(i);
					continue;
				}

				cell = row.CreateCell(i);
				cell.SetCellValue(dc.ColumnName.Trim().Replace("\n", ":"));

				// The first header is bold and left-aligned; all later headers are bold and
				// right-aligned.
				cell.CellStyle = i > 0 ? headerStyle2 : headerStyle;
			}

			ICellStyle dt = workbook.CreateCellStyle();
			dt.DataFormat = workbook.CreateDataFormat().GetFormat("yyyy-MM-dd HH:mm:ss");

			// The header sits at rownum and the increment happens before each CreateRow, so the
			// first data row lands directly below the header.
			for (int i = 0; i < Doc.ResultsTab.Rows.Count; i++)
			{
				rownum++;
				row = s1.CreateRow(rownum);
				FillExcelRow(row, Doc.ResultsTab.Rows[i].ItemArray, dt, skipColumn);
			}

			// NPOI widths are in 1/256 of a character, so 4600 is about 18 characters, which is
			// room for the time stamp.
			s1.SetColumnWidth(0, 4600);

			using (FileStream outFile = File.Create(filename))
			{
				workbook.Write(outFile);
			}

		}


		/// <summary>
		/// Writes one row per note line starting at row and returns the index after one blank row;
		/// with empty notes, row comes back unchanged. Example: row 2 and notes "a\r\nb" fill rows
		/// 2 and 3 and return 5.
		/// </summary>
		int ExportNotes(int row, ISheet s1)
		{
			string notes = Doc.Data.Notes.Trim();
			if (string.IsNullOrEmpty(notes))
				return row;

			IRow row1;
			ICell cell;

			foreach (string l in notes.Split('\n'))
			{
				row1 = s1.CreateRow(row);
				cell = row1.CreateCell(0);
				// Splitting on '\n' leaves the '\r' of CRLF breaks, which is trimmed here together
				// with trailing spaces.
				cell.SetCellValue(l.Trim('\r').TrimEnd());
				row++;
			}
			return row+1;
		}


		/// <summary>
		/// The column counter advances for every item, skipped ones included, so each cell lands at
		/// the same index as its source value.
		/// </summary>
		static void FillExcelRow(
			IRow row,
			IEnumerable<object> items,
			ICellStyle dateTimeStyle,
			ICollection<int> skipColumn
		)
		{

			int column = 0;
			foreach (object item in items)
			{
				if (skipColumn != null && skipColumn.Contains(column))
				{
					column++;
					continue;
				}

				ICell cell = row.CreateCell(column++);

				double res;

				// A string that parses as a double (under the current culture) becomes a numeric
				// cell, e.g. "3.5" becomes 3.5. A DBNull leaves the already created cell empty.
				if (item is string
					&& double.TryParse(item as string, out res)
				)
					cell.SetCellValue(res);
				else if (item is string)
					cell.SetCellValue((string)item);
				else if (item is System.DBNull)
					continue;
				else if (item is double)
					cell.SetCellValue((double)item);
				else if (item is DateTime)
				{
					cell.SetCellValue((DateTime)item);
                    // Without this style the date would show as a bare serial number.
                    cell.CellStyle = dateTimeStyle;
				}
				else if (item is int)
					cell.SetCellValue((int)item);
				else
					cell.SetCellValue(item.ToString());
			}
		}








		/// <summary>
		/// A null onlyTheseRowNumbers exports every row; otherwise only table rows whose index is
		/// listed, found by a linear search per row. The writer is flushed but not closed, so the
		/// caller owns it.
		/// </summary>
		public void ExportTextToStream(StreamWriter f, string sep, int[] onlyTheseRowNumbers)
		{
			Logger.Log("ExportTextToStream");
			List<string> headers = new List<string>();
			List<int> skipColumn = new List<int>();

			for (int i = 0; i < Doc.ResultsTab.Columns.Count; i++)
			{
				DataColumn dc = Doc.ResultsTab.Columns[i];
				if (dc.ColumnName == Doc.RowCountColumnName)
				{
					skipColumn.Add(i);
					continue;
				}

				// Unlike the Excel header, the name is not trimmed here.
				headers.Add(dc.ColumnName.Replace("\n", ":"));
			}

			f.WriteLine(string.Join(sep, headers.ToArray()));

			for (int tableRow = 0; tableRow < Doc.ResultsTab.Rows.Count; tableRow++)
			{
				if (onlyTheseRowNumbers != null && Array.IndexOf(onlyTheseRowNumbers, tableRow) == -1)
					continue;

				// The headers list is reused to collect the cell values of each row.
				headers.Clear();
				int i = 0;
				foreach (object o in Doc.ResultsTab.Rows[tableRow].ItemArray)
				{
					if (skipColumn.Contains(i++))
						continue;

					// A DBNull value converts to an empty string, so a missing value becomes an
					// empty field.
					headers.Add(o.ToString());
				}
				f.WriteLine(string.Join(sep, headers.ToArray()));
			}

			f.Flush();
		}



		/// <summary>
		/// Writes the source filename, a blank line, the notes and a blank line, and then the
		/// results table.
		/// </summary>
		public void ExportText(string filename, string sep)
		{
			Logger.Log("ExportText");
			using (StreamWriter f = File.CreateText(filename))
			{
				f.WriteLine("Exported from data file " + Doc.CurrentFilename);
				f.WriteLine();
				// The notes are normalised to CRLF line breaks, whether they hold LF or CRLF.
				f.WriteLine(Doc.Data.Notes.Replace("\r\n", "\n").Replace("\n", "\r\n").Trim());
				f.WriteLine();
				ExportTextToStream(f, sep, null);
			}
		}



		

		/// <summary>
		/// Writes the raw-export header row at index row and returns row + 1.
		/// </summary>
		int RawHeaders(HSSFWorkbook workbook, ISheet s1, int onlyWell, int row)
		{
			
			IFont font = workbook.CreateFont();
			font.Boldweight = (short)FontBoldWeight.Bold;

			IRow row1 = s1.CreateRow(row);


			ICellStyle headerStyle = workbook.CreateCellStyle();
			ICellStyle headerStyle2 = workbook.CreateCellStyle();
			headerStyle2.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Right;
			headerStyle.SetFont(font);
			headerStyle2.SetFont(font);

			List<Object> rowdata = RawExportHeaderRow(onlyWell);
			for (int i = 0; i < rowdata.Count; i++)
			{
				ICell cell = row1.CreateCell(i);
				// Non-string entries would become empty cells; RawExportHeaderRow supplies only
				// strings.
				cell.SetCellValue(rowdata[i] as string ?? "");
				cell.CellStyle = i > 0 ? headerStyle2 : headerStyle;
			}

			return row + 1;
		}






		/// <summary>
		/// There are three leading columns, then eight columns per well, labelled from 1. With
		/// onlyWell -1 it covers wells 0 to 7, which is 3 + 64 = 67 columns; with onlyWell 2 it is
		/// 11 columns labelled "3".
		/// </summary>
		static List<Object> RawExportHeaderRow(int onlyWell)
		{
			string[] keys = { "Measured Phase", "Measured Magnitude", "Measured Real", "Measured Imaginary", "Calculated Phase", "Calculated Magnitude", "Calculated Real", "Calculated Imaginary" };

			List<Object> ret = new List<object>();
			ret.Add("When");
			ret.Add("When (s)");
			ret.Add("Frequency");
			int startWell = onlyWell == -1 ? 0 : onlyWell;
			int endWell = onlyWell == -1 ? 7 : onlyWell;
			for (int well = startWell; well <= endWell; well++)
				foreach (string key in keys)
					ret.Add(key + " " + (well + 1));
			return ret;
		}


		/// <summary>
		/// Lazily yields one row per distinct frequency of each sweep, highest frequency first.
		/// Each row has the time, the seconds since the first sweep, the frequency, and then four
		/// measured and four calculated values per included well. Missing values become empty
		/// strings. With forText the values are preformatted strings; otherwise they are raw
		/// numbers and DateTimes.
		/// </summary>
		static IEnumerable<List<object>> RawExport(List<Sweep> sweeps, bool forText, Sweep onlySweep, int onlyWell)
		{
			if (sweeps.Count == 0)
				yield break;

			// The offset is taken from the first sweep in the list even when onlySweep selects
			// another one, so elapsed seconds stay on the same scale.
			DateTime firstTime = sweeps[0].When;

			foreach (Sweep sw in sweeps)
			{
				if (onlySweep != null && sw != onlySweep)
					continue;

				// frequencies across all wells of this sweep
				List<double> frequencies = new List<double>();

				foreach (Sweep.Well w in sw.Wells)
				{
					foreach (TPDataPoint freqPoint in w.Readings)
					{
						// This uses exact double equality, so each frequency is listed once across
						// all wells of the sweep.
						if (!frequencies.Contains(freqPoint.F))
							frequencies.Add(freqPoint.F);
					}
				}

				// now sort frequencies
				frequencies.Sort();
				// Sort followed by Reverse gives descending order, e.g. 1000, 100, 10.
				frequencies.Reverse();

				// go through each point searching it in the wells
				foreach (double freq in frequencies)
				{
					// output
					List<object> rowdata = new List<object>();

					if (forText)
					{
						rowdata.Add(sw.When.ToShortDateString() + " " + sw.When.ToLongTimeString());
						// The int cast truncates, so 90.7 s becomes 90.
						rowdata.Add(((int)sw.When.Subtract(firstTime).TotalSeconds).ToString(System.Globalization.CultureInfo.InvariantCulture));
					} else
					{
						rowdata.Add(sw.When);
						rowdata.Add((int)sw.When.Subtract(firstTime).TotalSeconds);
					}

					bool firstOutput = true;
					for (int wnum = 0; wnum < sw.Wells.Length; wnum++)
					{
						if (onlyWell != -1)
							if (wnum < onlyWell || wnum > onlyWell)
								continue;

						Sweep.Well well = sw.Wells[wnum];
						// freq came from these same readings, so exact equality matches; a well
						// lacking that frequency yields null.
						TPDataPoint pointAt = well.Readings.Find(point => point.F == freq);

						// The frequency is added just before the columns of the first included
						// well, so it sits after the two time columns.
						if (firstOutput)
						{
							firstOutput = false;
							if (forText)
								rowdata.Add(Helper.FrequencyRounder(freq));
							else
								rowdata.Add(freq);
						}

						if (pointAt == null)
						{
							rowdata.Add("");
							rowdata.Add("");
							rowdata.Add("");
							rowdata.Add("");
						}
						else if (forText)
						{
							// Phase has three decimals, magnitude six significant figures, and
							// real and imaginary parts G8, all formatted in the current culture.
							rowdata.Add(pointAt.Measured.PhaseDeg.ToString("F3"));
							rowdata.Add(Helper.SigFig(pointAt.Measured.Z, 6));
							rowdata.Add(pointAt.Measured.Re.ToString("G8"));
							rowdata.Add(pointAt.Measured.Im.ToString("G8"));
						} else
						{
							rowdata.Add(pointAt.Measured.PhaseDeg);
							rowdata.Add(pointAt.Measured.Z);
							rowdata.Add(pointAt.Measured.Re);
							rowdata.Add(pointAt.Measured.Im);
						}

						if (well.M != null)
						{
							// The well's M supplies the calculated value at this same frequency.
							var cpx = well.M.CalcAt(freq);
							if (forText)
							{
								rowdata.Add(cpx.PhaseDeg.ToString("F3"));
								rowdata.Add(Helper.SigFig(cpx.Z, 6));
								rowdata.Add(cpx.Re.ToString("G8"));
								rowdata.Add(cpx.Im.ToString("G8"));
							}
							else
							{
								rowdata.Add(cpx.PhaseDeg);
								rowdata.Add(cpx.Z);
								rowdata.Add(cpx.Re);
								rowdata.Add(cpx.Im);
							}
						} else
						{
							rowdata.Add("");
							rowdata.Add("");
							rowdata.Add("");
							rowdata.Add("");
						}

					}


					yield return rowdata;
				}
			}
		}




		/// <summary>
		/// onlySweep null exports all sweeps and onlyWell -1 exports all wells; these are passed to
		/// both the headers and RawExport so the columns line up.
		/// </summary>
		public void ExportRawExcel(
			string filename,
			Sweep onlySweep,
			int onlyWell
		)
		{
			HSSFWorkbook workbook = new HSSFWorkbook();

			int worksheetnum = 1;

			ISheet s1 = workbook.CreateSheet("lanleRa");
			int rownum = 0;

			IRow row1; ICell cell;

			if (!string.IsNullOrEmpty(Doc.CurrentFilename))
			{
				row1 = s1.CreateRow(rownum);
				rownum += 2;
				cell = row1.CreateCell(0);
				cell.SetCellValue("Exported from data file " + Doc.CurrentFilename);
			}

			rownum = ExportNotes(rownum, s1);

			rownum = RawHeaders(workbook, s1, onlyWell, rownum);

			ICellStyle dt = workbook.CreateCellStyle();
			dt.DataFormat = workbook.CreateDataFormat().GetFormat("yyyy-MM-dd HH:mm:ss");

			foreach (List<Object> row in RawExport(Doc.Data.Sweeps, false, onlySweep, onlyWell))
			{

				// The legacy .xls format holds at most 65536 rows per sheet, so after row 60000
				// the export continues on a new sheet named "lanleRa 2", "lanleRa 3" and so
				// on. The new sheet gets its own header row.
				if (rownum > 60000)
				{
					// The width is set on the finished sheet before s1 is replaced.
					s1.SetColumnWidth(0, 4600);
					worksheetnum++;
					s1 = workbook.CreateSheet("lanleRa " + worksheetnum);
					rownum = 0;

					rownum = RawHeaders(workbook, s1, onlyWell, rownum);
				}

				// The increment comes before CreateRow, so on a new sheet, with RawHeaders
				// returning 1, the first data row lands at index 2.
				rownum++;
				row1 = s1.CreateRow(rownum);

				// A null skip list writes every value; the "" placeholders become empty string
				// cells.
				FillExcelRow(row1, row, dt, null);
			}

			s1.SetColumnWidth(0, 4600);

			using (FileStream outFile = File.Create(filename))
			{
				workbook.Write(outFile);
			}
		}







		/// <summary>
		/// Fields that are not strings are written as empty, so this depends on RawExport's forText
		/// branch producing strings.
		/// </summary>
		static void WriteTextFileRow(string sep, IEnumerable<Object> fields, TextWriter f)
		{
			bool first = true;
			foreach (Object o in fields)
			{
				string s = o as string ?? "";

				if (!first)
					f.Write(sep);
				else
					first = false;

				f.Write(s);
			}

			f.WriteLine();
		}

		/// <summary>
		/// This has the same preamble as ExportText, followed by the raw header and one line per
		/// RawExport row.
		/// </summary>
		public void ExportRawText(
			string filename,
			string sep,
			Sweep onlySweep,
			int onlyWell
		)
		{
			using (StreamWriter f = File.CreateText(filename))
			{
				f.WriteLine("Exported from data file " + Doc.CurrentFilename);
				f.WriteLine();
				f.WriteLine(Doc.Data.Notes.Replace("\r\n", "\n").Replace("\n", "\r\n").Trim());
				f.WriteLine();

				List<Object> headers = RawExportHeaderRow(onlyWell);
  
				WriteTextFileRow(sep, headers, f);
                foreach (List<Object> body in RawExport(Doc.Data.Sweeps, true, onlySweep, onlyWell))
				{
                    WriteTextFileRow(sep, body, f);
                }
            }
		
		}




		/// <summary>
		/// Writes an optional info line, a bold header row and the body rows to a single sheet. A
		/// cell that parses as a double is stored as a number, otherwise as text; rows may differ
		/// in length.
		/// </summary>
		public static void TableToExcel(string fileName, string info, String[] headers, String[][] rows)
		{
            HSSFWorkbook workbook = new HSSFWorkbook();

			IFont font = workbook.CreateFont();
			font.Boldweight = (short)FontBoldWeight.Bold;

			ICellStyle headerStyle = workbook.CreateCellStyle();
			headerStyle.SetFont(font);
			
            ISheet s1 = workbook.CreateSheet("lanleRa");
            int rownum = 0;
            IRow row1; ICell cell;
            
            if (!string.IsNullOrEmpty(info))
            {
                row1 = s1.CreateRow(rownum);
                // This leaves a blank row after the info line; with empty info the header starts
                // at row 0.
                rownum += 2;
                cell = row1.CreateCell(0);
                cell.SetCellValue(info);
            }

            // header
            row1 = s1.CreateRow(rownum++);
			int column = 0;
            foreach (String s in headers)
            {
                cell = row1.CreateCell(column++);
                cell.SetCellValue(s);
				cell.CellStyle = headerStyle;
            }

            // rows
			double number;

            foreach (String[] body in rows)
            {
                row1 = s1.CreateRow(rownum++);
                column = 0;
                foreach (String s in body)
                {
                    cell = row1.CreateCell(column++);
                    if (double.TryParse(s, out number))
                        cell.SetCellValue(number);
                    else
                        cell.SetCellValue(s);
                }
            }

            using (FileStream outFile = File.Create(fileName))
            {
                workbook.Write(outFile);
            }
		}


		/// <summary>
		/// The info line and its blank line are written only when info is non-empty. Each row is
		/// joined by seperator with no quoting, so a value containing the seperator splits into
		/// extra fields.
		/// </summary>
		public static void TableToText(string fileName, string info, String[] headers, String[][] rows, string seperator)
		{
			using (StreamWriter f = File.CreateText(fileName))
			{
				if (!string.IsNullOrEmpty(info))
				{
					f.WriteLine(info);
					f.WriteLine();
				}
				int column = 0;
				foreach (string s in headers)
				{
					if (column != 0)
						f.Write(seperator);
					f.Write(s);
					column++;
				}

				f.WriteLine();

				foreach (string[] body in rows)
				{
					column = 0;
					foreach (string s in body)
					{
						if (column != 0)
							f.Write(seperator);
						f.Write(s);
						column++;
					}
					f.WriteLine();
				}
				f.Close();
			}

		}



	}
}
