namespace lanleRa.Forms
{
	partial class SweepPromptStop
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.bnStopNow = new System.Windows.Forms.Button();
			this.bnContinue = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// bnStopNow
			// 
			this.bnStopNow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bnStopNow.Location = new System.Drawing.Point(107, 109);
			this.bnStopNow.Name = "bnStopNow";
			this.bnStopNow.Size = new System.Drawing.Size(75, 23);
			this.bnStopNow.TabIndex = 0;
			this.bnStopNow.Text = "Stop";
			this.bnStopNow.UseVisualStyleBackColor = true;
			this.bnStopNow.Click += new System.EventHandler(this.bnStopNow_Click);
			// 
			// bnContinue
			// 
			this.bnContinue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bnContinue.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bnContinue.Location = new System.Drawing.Point(188, 109);
			this.bnContinue.Name = "bnContinue";
			this.bnContinue.Size = new System.Drawing.Size(75, 23);
			this.bnContinue.TabIndex = 1;
			this.bnContinue.Text = "Continue";
			this.bnContinue.UseVisualStyleBackColor = true;
			this.bnContinue.Click += new System.EventHandler(this.bnContinue_Click);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(251, 52);
			this.label1.TabIndex = 2;
			this.label1.Text = "A sweep is currently running.  You can click \"Stop\" to stop immediately, discarding the sweep, \"Continue\" to go back, or wait here for it to finish.";
			// 
			// progressBar1
			// 
			this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.progressBar1.Location = new System.Drawing.Point(15, 66);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(248, 23);
			this.progressBar1.TabIndex = 3;
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// SweepPromptStop
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bnContinue;
			this.ClientSize = new System.Drawing.Size(275, 144);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.bnContinue);
			this.Controls.Add(this.bnStopNow);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SweepPromptStop";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Sweep Running";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SweepPromptStop_FormClosing);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Button bnStopNow;
		private System.Windows.Forms.Button bnContinue;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Timer timer1;
	}
}
