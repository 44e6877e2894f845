/*
 * A dialog for viewing and setting the device's bias offset in millivolts. The slider and text box
 * mirror each other, and any edit enables Set Now. SetNow validates the value, stores it in
 * Doc.Settings, marks the document dirty and sends it to Dev. When the hardware supports readings
 * and no scan is running, a one-second timer polls the device, and its OffsetNow and ResultLine
 * events fill the grid's single row. The event handlers are attached in the constructor and
 * detached only after the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace lanleRa.Forms
{
   internal class BiasControl : Form
   {
   IContainer components;
   TextBox txtOffset;
   Label label11;
   Label label6;
   TrackBar trackBar1;
   Button bnSetNow;
   Timer timer1;
   Button bnClose;
   Button bnZero;
   DataGridView dataGridView1;
   DataGridViewTextBoxColumn Column1;
   DataGridViewTextBoxColumn Column2;
   DataGridViewTextBoxColumn Column3;
   DataGridViewTextBoxColumn Column4;
   DataGridViewTextBoxColumn Column5;
   DataGridViewTextBoxColumn Column6;
   DataGridViewTextBoxColumn Column7;
   DataGridViewTextBoxColumn Column8;
   DataGridViewTextBoxColumn Column9;

   Device Dev;
   Doc Doc;
   /// <summary>
   /// Set while code writes the slider or text, so TextChanged does not treat it as a user edit.
   /// </summary>
   bool InternalChange;
   bool CanDoBiasReadings;
   /// <summary>
   /// False when the device was scanning at open: the controls stay disabled, SetNow refuses, and
   /// closing never prompts.
   /// </summary>
   bool ControlsEnabled;
   /// <summary>
   /// True only for the exact minimum bias-control version; Result negates its readings.
   /// </summary>
   bool InvertBias;

   protected override void Dispose(bool disposing)
   {
   if (disposing && components != null)
   components.Dispose();
   base.Dispose(disposing);
   }

   void InitializeComponent()
   {
   components = new Container();
   txtOffset = new TextBox();
   label11 = new Label();
   label6 = new Label();
   trackBar1 = new TrackBar();
   bnSetNow = new Button();
   timer1 = new Timer(components);
   bnClose = new Button();
   bnZero = new Button();
   dataGridView1 = new DataGridView();
   Column1 = new DataGridViewTextBoxColumn();
   Column2 = new DataGridViewTextBoxColumn();
   Column3 = new DataGridViewTextBoxColumn();
   Column4 = new DataGridViewTextBoxColumn();
   Column5 = new DataGridViewTextBoxColumn();
   Column6 = new DataGridViewTextBoxColumn();
   Column7 = new DataGridViewTextBoxColumn();
   Column8 = new DataGridViewTextBoxColumn();
   Column9 = new DataGridViewTextBoxColumn();
   ((ISupportInitialize)trackBar1).BeginInit();
   ((ISupportInitialize)dataGridView1).BeginInit();
   SuspendLayout();

   txtOffset.Location = new Point(41, 11);
   txtOffset.Margin = new Padding(2);
   txtOffset.Name = "txtOffset";
   txtOffset.Size = new Size(36, 20);
   txtOffset.TabIndex = 1;
   txtOffset.Text = "---";
   txtOffset.TextChanged += txtOffset_TextChanged;
   txtOffset.KeyPress += txtOffset_KeyPress;

   label11.AutoSize = true;
   label11.Location = new Point(81, 14);
   label11.Margin = new Padding(2, 0, 2, 0);
   label11.Name = "label11";
   label11.Size = new Size(22, 13);
   label11.TabIndex = 2;
   label11.Text = "mV";

   label6.AutoSize = true;
   label6.Location = new Point(10, 14);
   label6.Margin = new Padding(2, 0, 2, 0);
   label6.Name = "label6";
   label6.Size = new Size(27, 13);
   label6.TabIndex = 0;
   label6.Text = "&Bias";

   trackBar1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
   trackBar1.Location = new Point(191, 2);
   trackBar1.Maximum = 1000;
   trackBar1.Minimum = -1000;
   trackBar1.Name = "trackBar1";
   trackBar1.Size = new Size(293, 45);
   trackBar1.TabIndex = 4;
   trackBar1.TickFrequency = 200;
   trackBar1.TickStyle = TickStyle.Both;
   trackBar1.Scroll += trackBar1_Scroll;

   bnSetNow.Anchor = AnchorStyles.Top | AnchorStyles.Right;
   bnSetNow.Enabled = false;
   bnSetNow.Location = new Point(490, 9);
   bnSetNow.Name = "bnSetNow";
   bnSetNow.Size = new Size(75, 23);
   bnSetNow.TabIndex = 5;
   bnSetNow.Text = "&Set Now";
   bnSetNow.UseVisualStyleBackColor = true;
   bnSetNow.Click += bnSetNow_Click;

   timer1.Interval = 1000;
   timer1.Tick += timer1_Tick;

   bnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
   bnClose.DialogResult = DialogResult.Cancel;
   bnClose.Location = new Point(490, 118);
   bnClose.Name = "bnClose";
   bnClose.Size = new Size(75, 23);
   bnClose.TabIndex = 7;
   bnClose.Text = "Close";
   bnClose.UseVisualStyleBackColor = true;

   bnZero.Location = new Point(108, 9);
   bnZero.Name = "bnZero";
   bnZero.Size = new Size(75, 23);
   bnZero.TabIndex = 3;
   bnZero.Text = "&Zero";
   bnZero.UseVisualStyleBackColor = true;
   bnZero.Click += bnZero_Click;

   dataGridView1.AllowUserToAddRows = false;
   dataGridView1.AllowUserToDeleteRows = false;
   dataGridView1.AllowUserToResizeRows = false;
   dataGridView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
   dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
   dataGridView1.BorderStyle = BorderStyle.Fixed3D;
   dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
   dataGridView1.Columns.AddRange(new DataGridViewColumn[] { Column1, Column2, Column3, Column4, Column5, Column6, Column7, Column8, Column9 });
   dataGridView1.Location = new Point(12, 53);
   dataGridView1.Name = "dataGridView1";
   dataGridView1.RowHeadersVisible = false;
   dataGridView1.RowTemplate.DefaultCellStyle.SelectionBackColor = SystemColors.Window;
   dataGridView1.RowTemplate.DefaultCellStyle.SelectionForeColor = SystemColors.ControlText;
   dataGridView1.Size = new Size(553, 56);
   dataGridView1.TabIndex = 6;

   SetupColumn(Column1, "Bias\nmV", "Column1");
   SetupColumn(Column2, "Well 1\nnA", "Column2");
   SetupColumn(Column3, "Well 2\nnA", "Column3");
   SetupColumn(Column4, "Well 3\nnA", "Column4");
   SetupColumn(Column5, "Well 4\nnA", "Column5");
   SetupColumn(Column6, "Well 5\nnA", "Column6");
   SetupColumn(Column7, "Well 6\nnA", "Column7");
   SetupColumn(Column8, "Test 1\nnA", "Column8");
   SetupColumn(Column9, "Test 2\nnA", "Column9");

   AutoScaleDimensions = new SizeF(6f, 13f);
   AutoScaleMode = AutoScaleMode.Font;
   CancelButton = bnClose;
   ClientSize = new Size(577, 153);
   Controls.Add(dataGridView1);
   Controls.Add(bnZero);
   Controls.Add(bnClose);
   Controls.Add(bnSetNow);
   Controls.Add(txtOffset);
   Controls.Add(trackBar1);
   Controls.Add(label6);
   Controls.Add(label11);
   FormBorderStyle = FormBorderStyle.FixedDialog;
   MaximizeBox = false;
   MinimizeBox = false;
   Name = "BiasControl";
   StartPosition = FormStartPosition.CenterParent;
   Text = "Bias - lanleRa";
   FormClosing += BiasControl_FormClosing;
   FormClosed += BiasControl_FormClosed;
   ((ISupportInitialize)trackBar1).EndInit();
   ((ISupportInitialize)dataGridView1).EndInit();
   ResumeLayout(false);
   PerformLayout();
   }

   static void SetupColumn(DataGridViewTextBoxColumn column, string header, string name)
   {
   column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
   column.HeaderText = header;
   column.Name = name;
   column.ReadOnly = true;
   }

   public BiasControl(Device dev, Doc doc)
   {
   Dev = dev;
   Doc = doc;

   Dev.ResultLine += Result;
   Dev.OffsetNow += OffsetNow;

   InitializeComponent();

   // Replaces the designer's ±1000 range with the device's symmetric limit.
   trackBar1.Minimum = -Dev.BiasMax;
   trackBar1.Maximum = Dev.BiasMax;

      CanDoBiasReadings = Dev.VersionInfo != null && Dev.VersionInfo.Code >= HWVersion.MinBiasControlVersion;
      InvertBias = Dev.VersionInfo != null && Dev.VersionInfo.Code == HWVersion.MinBiasControlVersion;  
      dataGridView1.Enabled = CanDoBiasReadings;
   if (CanDoBiasReadings == false)
   {
   dataGridView1.Visible = false;
   // Shrinks the form so no empty space is left where the grid was.
   Height = Height - dataGridView1.Height;
   }

      ControlsEnabled = !Dev.Scanning;
      timer1.Enabled = CanDoBiasReadings && ControlsEnabled;

      // DisplayWells indexes 0–7 map to grid columns 1–8, matching the well numbers passed to
      // Result.
      Column2.Visible = Doc.Settings.DisplayWells[0];
      Column3.Visible = Doc.Settings.DisplayWells[1];
      Column4.Visible = Doc.Settings.DisplayWells[2];
      Column5.Visible = Doc.Settings.DisplayWells[3];
      Column6.Visible = Doc.Settings.DisplayWells[4];
      Column7.Visible = Doc.Settings.DisplayWells[5];
      Column8.Visible = Doc.Settings.DisplayWells[6];
      Column9.Visible = Doc.Settings.DisplayWells[7];

      // The one row that every SetCell call writes to.
      dataGridView1.Rows.Add();

   Icon = Properties.Resources.app;

   // InternalChange stops TextChanged from marking the saved value as a pending edit. A saved
   // value beyond this device's maximum only clamps the slider, as typing it would.
   InternalChange = true;
   trackBar1.Value = Math.Max(-Dev.BiasMax, Math.Min(Dev.BiasMax, Doc.Settings.Offset));
   txtOffset.Text = Doc.Settings.Offset.ToString();
   InternalChange = false;

      foreach (Control c in new Control[] { label6, label11, txtOffset, bnZero, trackBar1, dataGridView1 })
      {
         c.Enabled = ControlsEnabled;
      }

      if (ControlsEnabled && CanDoBiasReadings)
      {
         // Bias mode is entered only when readings will actually be polled.
         Dev.EnterBiasMode();
      }
   }

   void SetCell(int n, string text)
   {
   dataGridView1.Rows[0].Cells[n].Value = text;
   }


   void trackBar1_Scroll(object sender, EventArgs e)
   {
   if (InternalChange)
   return;
   // Setting the text raises TextChanged, which enables Set Now.
   txtOffset.Text = trackBar1.Value.ToString();
   }

   void txtOffset_TextChanged(object sender, EventArgs e)
   {
      if (InternalChange)
         return;

   bnSetNow.Enabled = true;

   int n;

   int max = Dev.BiasMax;

      // Unparseable text leaves the slider alone. Out-of-range values only clamp the slider: with
      // a maximum of 500, typing 800 puts the slider at 500 but keeps 800 in the box, which SetNow
      // then rejects.
      if (int.TryParse(txtOffset.Text, out n))
      {
      if (n > max)
         n = max;
      else if (n < -max)
         n = -max;

      trackBar1.Value = n;
      }
   }

   void bnSetNow_Click(object sender, EventArgs e)
   {
   SetNow();
   }

   bool SetNow()
   {
   if (ControlsEnabled == false)
   return false;

   int n;

      if (int.TryParse(txtOffset.Text, out n) == false)
      {
      txtOffset.Focus();
      return false;
      }

   int max = Dev.BiasMax;

      if (n < -max || n > max)
      {
      MessageBox.Show("Offset must be between -" + max + " and " + max + " mV.", 
         "lanleRa Bias", MessageBoxButtons.OK, MessageBoxIcon.Error);
      txtOffset.Focus();
      return false;
      }

   InternalChange = true;
   trackBar1.Value = n;
   InternalChange = false;

      // The setting is saved and marked dirty before the value goes to the device.
      Doc.Settings.Offset = n;
   Doc.SetDirty(true);

   Dev.SetOffset(n);

   // Clears the pending-edit flag that FormClosing checks.
   bnSetNow.Enabled = false;

   return true;
   }


   void timer1_Tick(object sender, EventArgs e)
   {
   // Both requests are sent on each tick; the answers arrive through the OffsetNow and ResultLine
   // events.
   Dev.GetOffset();
   Dev.GetReading();
   }

   void OffsetNow(double mv)
   {
   // Column 0 shows the offset the device reports, unformatted.
   SetCell(0, mv.ToString());
   }

   void Result(int well, double f, double appliedmv, double z, double phasedeg, int gain, double snrdb, 
         double sigpct, double offsetpct, string range)
   {
   // Wells 1–8 are the grid columns after the bias column; anything else is ignored.
   if (well < 1 || well > 8)
   return;

   // For example, offsetpct 10 with gain 5 gives 25000 × 0.1 / 5 = 500, shown as "500" after F0
   // rounding.
   double val = 25000.0 * (offsetpct / 100.0) / gain;

      if (InvertBias)
         val = -val;

   SetCell(well, val.ToString("F0"));
   }


   void BiasControl_FormClosing(object sender, FormClosingEventArgs e)
   {
      if (ControlsEnabled == false)
      return;

      // With no pending edit, the form closes without asking.
      if (bnSetNow.Enabled == false)
         return;

      DialogResult dr = MessageBox.Show("Apply new bias before closing this window?", "lanleRa Bias",
         MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

      if (dr == DialogResult.Yes)
      {
         // A failed apply keeps the dialog open so the text can be corrected; No closes and
         // discards the edit.
         if (SetNow() == false)
         {
            e.Cancel = true;
            return;
         }
      }
      else if (dr == DialogResult.Cancel)
      {
         e.Cancel = true;
      }
   }

   // The readings stop only once the dialog has closed; a cancelled close keeps them.
   void BiasControl_FormClosed(object sender, FormClosedEventArgs e)
   {
   Dev.ResultLine -= Result;
   Dev.OffsetNow -= OffsetNow;

   timer1.Stop();
   }


   void bnZero_Click(object sender, EventArgs e)
   {
   trackBar1.Value = 0;
   // The text change marks the zero as pending until Set Now.
   txtOffset.Text = 0.ToString();
   }

   void txtOffset_KeyPress(object sender, KeyPressEventArgs e)
   {
   // Pressing Enter in the box applies the value like the Set Now button.
   if (e.KeyChar == '\x0d')
   bnSetNow_Click(null, null);
   }
   }// end of class
}// end of namespace
