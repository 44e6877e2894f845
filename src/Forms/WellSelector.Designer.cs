namespace lanleRa.Forms
{
	partial class WellSelector
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbChannel = new System.Windows.Forms.ComboBox();
			this.bnChPlus = new System.Windows.Forms.Button();
			this.bnChMinus = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// cbChannel
			// 
			this.cbChannel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbChannel.FormattingEnabled = true;
			this.cbChannel.Items.AddRange(new object[] {
            "Well 1",
            "Well 2",
            "Well 3",
            "Well 4",
            "Well 5",
            "Well 6",
            "Test 1",
            "Test 2"});
			this.cbChannel.Location = new System.Drawing.Point(28, 1);
			this.cbChannel.Margin = new System.Windows.Forms.Padding(2);
			this.cbChannel.Name = "cbChannel";
			this.cbChannel.Size = new System.Drawing.Size(58, 21);
			this.cbChannel.TabIndex = 5;
			this.cbChannel.SelectedIndexChanged += new System.EventHandler(this.cbChannel_SelectedIndexChanged);
			// 
			// bnChPlus
			// 
			this.bnChPlus.Image = global::lanleRa.Properties.Resources._112_RightArrowShort_Green_16x16_72;
			this.bnChPlus.Location = new System.Drawing.Point(90, 1);
			this.bnChPlus.Margin = new System.Windows.Forms.Padding(2);
			this.bnChPlus.Name = "bnChPlus";
			this.bnChPlus.Size = new System.Drawing.Size(24, 22);
			this.bnChPlus.TabIndex = 6;
			this.bnChPlus.UseVisualStyleBackColor = true;
			this.bnChPlus.Click += new System.EventHandler(this.bnChPlus_Click);
			// 
			// bnChMinus
			// 
			this.bnChMinus.Image = global::lanleRa.Properties.Resources._112_LeftArrowShort_Green_16x16_72;
			this.bnChMinus.Location = new System.Drawing.Point(0, 1);
			this.bnChMinus.Margin = new System.Windows.Forms.Padding(2);
			this.bnChMinus.Name = "bnChMinus";
			this.bnChMinus.Size = new System.Drawing.Size(24, 22);
			this.bnChMinus.TabIndex = 4;
			this.bnChMinus.UseVisualStyleBackColor = true;
			this.bnChMinus.Click += new System.EventHandler(this.bnChMinus_Click);
			// 
			// WellSelector
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.Controls.Add(this.bnChPlus);
			this.Controls.Add(this.bnChMinus);
			this.Controls.Add(this.cbChannel);
			this.Name = "WellSelector";
			this.Size = new System.Drawing.Size(116, 25);
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.Button bnChMinus;
		private System.Windows.Forms.ComboBox cbChannel;
		private System.Windows.Forms.Button bnChPlus;

	}
}
