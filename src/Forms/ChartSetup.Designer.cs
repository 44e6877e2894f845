namespace lanleRa.Forms {
    partial class ChartSetup {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing ) {
            if( disposing && ( components != null ) ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.cbMainLeftMax = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbAutoMainLeft = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbMainRightMax = new System.Windows.Forms.ComboBox();
            this.cbAutoMainRight = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbBodeLeftMax = new System.Windows.Forms.ComboBox();
            this.cbAutoBodeLeft = new System.Windows.Forms.CheckBox();
            this.bnOK = new System.Windows.Forms.Button();
            this.bnCancel = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.cbBodeLeftMin = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.cbMainLeftMin = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cbMainRightMin = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.cbLeftLog = new System.Windows.Forms.CheckBox();
            this.cbMainGridLinesX = new System.Windows.Forms.CheckBox();
            this.cbBodeGridLinesX = new System.Windows.Forms.CheckBox();
            this.cbNyquistGridLines = new System.Windows.Forms.CheckBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.cbThetaMax = new System.Windows.Forms.ComboBox();
            this.cbThetaMin = new System.Windows.Forms.ComboBox();
            this.cbThetaAuto = new System.Windows.Forms.CheckBox();
            this.cbBodeDataPointsFitLines = new System.Windows.Forms.CheckBox();
            this.cbNyquistDataPointsFitLines = new System.Windows.Forms.CheckBox();
            this.cbNyquistLogarithmic = new System.Windows.Forms.CheckBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.cbNyquistReMin = new System.Windows.Forms.ComboBox();
            this.cbNyquistReMax = new System.Windows.Forms.ComboBox();
            this.cbNyquistAuto = new System.Windows.Forms.CheckBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.cbNyquistImMin = new System.Windows.Forms.ComboBox();
            this.cbNyquistImMax = new System.Windows.Forms.ComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.cbBodeGridLinesY1 = new System.Windows.Forms.CheckBox();
            this.cbBodeGridLinesY2 = new System.Windows.Forms.CheckBox();
            this.cbMainGridLinesY1 = new System.Windows.Forms.CheckBox();
            this.cbMainGridLinesY2 = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.rbOmitBad = new System.Windows.Forms.RadioButton();
            this.rbMarkBad = new System.Windows.Forms.RadioButton();
            this.cbMainPointMarkers = new System.Windows.Forms.CheckBox();
            this.label27 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.rbSigEstGOF = new System.Windows.Forms.RadioButton();
            this.rbPhaseMagGOF = new System.Windows.Forms.RadioButton();
            this.rbMagnitudeGOF = new System.Windows.Forms.RadioButton();
            this.rbPhaseGOF = new System.Windows.Forms.RadioButton();
            this.rbNyquistGOF = new System.Windows.Forms.RadioButton();
            this.txtMaxParameterError = new System.Windows.Forms.TextBox();
            this.txtGOFThreshold = new System.Windows.Forms.TextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.SuspendLayout();
            // 
            // cbMainLeftMax
            // 
            this.cbMainLeftMax.DropDownHeight = 140;
            this.cbMainLeftMax.FormattingEnabled = true;
            this.cbMainLeftMax.IntegralHeight = false;
            this.cbMainLeftMax.Location = new System.Drawing.Point(102, 203);
            this.cbMainLeftMax.Name = "cbMainLeftMax";
            this.cbMainLeftMax.Size = new System.Drawing.Size(101, 21);
            this.cbMainLeftMax.TabIndex = 11;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 119);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Left Axis";
            // 
            // cbAutoMainLeft
            // 
            this.cbAutoMainLeft.AutoSize = true;
            this.cbAutoMainLeft.Location = new System.Drawing.Point(31, 180);
            this.cbAutoMainLeft.Margin = new System.Windows.Forms.Padding(2);
            this.cbAutoMainLeft.Name = "cbAutoMainLeft";
            this.cbAutoMainLeft.Size = new System.Drawing.Size(78, 17);
            this.cbAutoMainLeft.TabIndex = 9;
            this.cbAutoMainLeft.Text = "&Auto Scale";
            this.cbAutoMainLeft.UseVisualStyleBackColor = true;
            this.cbAutoMainLeft.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(5, 254);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(54, 13);
            this.label4.TabIndex = 14;
            this.label4.Text = "Right Axis";
            // 
            // cbMainRightMax
            // 
            this.cbMainRightMax.DropDownHeight = 140;
            this.cbMainRightMax.FormattingEnabled = true;
            this.cbMainRightMax.IntegralHeight = false;
            this.cbMainRightMax.Location = new System.Drawing.Point(102, 316);
            this.cbMainRightMax.Name = "cbMainRightMax";
            this.cbMainRightMax.Size = new System.Drawing.Size(101, 21);
            this.cbMainRightMax.TabIndex = 18;
            // 
            // cbAutoMainRight
            // 
            this.cbAutoMainRight.AutoSize = true;
            this.cbAutoMainRight.Location = new System.Drawing.Point(31, 293);
            this.cbAutoMainRight.Margin = new System.Windows.Forms.Padding(2);
            this.cbAutoMainRight.Name = "cbAutoMainRight";
            this.cbAutoMainRight.Size = new System.Drawing.Size(78, 17);
            this.cbAutoMainRight.TabIndex = 16;
            this.cbAutoMainRight.Text = "Auto &Scale";
            this.cbAutoMainRight.UseVisualStyleBackColor = true;
            this.cbAutoMainRight.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(5, 74);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Left Magnitude Axis";
            // 
            // cbBodeLeftMax
            // 
            this.cbBodeLeftMax.DropDownHeight = 140;
            this.cbBodeLeftMax.FormattingEnabled = true;
            this.cbBodeLeftMax.IntegralHeight = false;
            this.cbBodeLeftMax.Location = new System.Drawing.Point(102, 139);
            this.cbBodeLeftMax.Name = "cbBodeLeftMax";
            this.cbBodeLeftMax.Size = new System.Drawing.Size(101, 21);
            this.cbBodeLeftMax.TabIndex = 7;
            // 
            // cbAutoBodeLeft
            // 
            this.cbAutoBodeLeft.AutoSize = true;
            this.cbAutoBodeLeft.Location = new System.Drawing.Point(31, 116);
            this.cbAutoBodeLeft.Margin = new System.Windows.Forms.Padding(2);
            this.cbAutoBodeLeft.Name = "cbAutoBodeLeft";
            this.cbAutoBodeLeft.Size = new System.Drawing.Size(78, 17);
            this.cbAutoBodeLeft.TabIndex = 5;
            this.cbAutoBodeLeft.Text = "&Auto Scale";
            this.cbAutoBodeLeft.UseVisualStyleBackColor = true;
            this.cbAutoBodeLeft.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // bnOK
            // 
            this.bnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bnOK.Location = new System.Drawing.Point(70, 426);
            this.bnOK.Name = "bnOK";
            this.bnOK.Size = new System.Drawing.Size(75, 23);
            this.bnOK.TabIndex = 1;
            this.bnOK.Text = "OK";
            this.bnOK.UseVisualStyleBackColor = true;
            this.bnOK.Click += new System.EventHandler(this.bnOK_Click);
            // 
            // bnCancel
            // 
            this.bnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bnCancel.Location = new System.Drawing.Point(154, 426);
            this.bnCancel.Name = "bnCancel";
            this.bnCancel.Size = new System.Drawing.Size(75, 23);
            this.bnCancel.TabIndex = 2;
            this.bnCancel.Text = "Cancel";
            this.bnCancel.UseVisualStyleBackColor = true;
            this.bnCancel.Click += new System.EventHandler(this.bnClose_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(46, 141);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(51, 13);
            this.label6.TabIndex = 6;
            this.label6.Text = "Ma&ximum";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(46, 167);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(48, 13);
            this.label7.TabIndex = 8;
            this.label7.Text = "&Minimum";
            // 
            // cbBodeLeftMin
            // 
            this.cbBodeLeftMin.DropDownHeight = 140;
            this.cbBodeLeftMin.FormattingEnabled = true;
            this.cbBodeLeftMin.IntegralHeight = false;
            this.cbBodeLeftMin.Location = new System.Drawing.Point(102, 165);
            this.cbBodeLeftMin.Name = "cbBodeLeftMin";
            this.cbBodeLeftMin.Size = new System.Drawing.Size(101, 21);
            this.cbBodeLeftMin.TabIndex = 9;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(46, 232);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(48, 13);
            this.label8.TabIndex = 12;
            this.label8.Text = "&Minimum";
            // 
            // cbMainLeftMin
            // 
            this.cbMainLeftMin.DropDownHeight = 140;
            this.cbMainLeftMin.FormattingEnabled = true;
            this.cbMainLeftMin.IntegralHeight = false;
            this.cbMainLeftMin.Location = new System.Drawing.Point(102, 229);
            this.cbMainLeftMin.Name = "cbMainLeftMin";
            this.cbMainLeftMin.Size = new System.Drawing.Size(101, 21);
            this.cbMainLeftMin.TabIndex = 13;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(46, 344);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(48, 13);
            this.label9.TabIndex = 19;
            this.label9.Text = "M&inimum";
            // 
            // cbMainRightMin
            // 
            this.cbMainRightMin.DropDownHeight = 140;
            this.cbMainRightMin.FormattingEnabled = true;
            this.cbMainRightMin.IntegralHeight = false;
            this.cbMainRightMin.Location = new System.Drawing.Point(102, 342);
            this.cbMainRightMin.Name = "cbMainRightMin";
            this.cbMainRightMin.Size = new System.Drawing.Size(101, 21);
            this.cbMainRightMin.TabIndex = 20;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(46, 318);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(51, 13);
            this.label10.TabIndex = 17;
            this.label10.Text = "Maxim&um";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(46, 206);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(51, 13);
            this.label11.TabIndex = 10;
            this.label11.Text = "Ma&ximum";
            // 
            // cbLeftLog
            // 
            this.cbLeftLog.AutoSize = true;
            this.cbLeftLog.Location = new System.Drawing.Point(31, 136);
            this.cbLeftLog.Margin = new System.Windows.Forms.Padding(2);
            this.cbLeftLog.Name = "cbLeftLog";
            this.cbLeftLog.Size = new System.Drawing.Size(80, 17);
            this.cbLeftLog.TabIndex = 7;
            this.cbLeftLog.Text = "&Logarithmic";
            this.cbLeftLog.UseVisualStyleBackColor = true;
            this.cbLeftLog.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // cbMainGridLinesX
            // 
            this.cbMainGridLinesX.AutoSize = true;
            this.cbMainGridLinesX.Location = new System.Drawing.Point(31, 94);
            this.cbMainGridLinesX.Margin = new System.Windows.Forms.Padding(2);
            this.cbMainGridLinesX.Name = "cbMainGridLinesX";
            this.cbMainGridLinesX.Size = new System.Drawing.Size(73, 17);
            this.cbMainGridLinesX.TabIndex = 5;
            this.cbMainGridLinesX.Text = "&Grid Lines";
            this.cbMainGridLinesX.UseVisualStyleBackColor = true;
            // 
            // cbBodeGridLinesX
            // 
            this.cbBodeGridLinesX.AutoSize = true;
            this.cbBodeGridLinesX.Location = new System.Drawing.Point(31, 51);
            this.cbBodeGridLinesX.Margin = new System.Windows.Forms.Padding(2);
            this.cbBodeGridLinesX.Name = "cbBodeGridLinesX";
            this.cbBodeGridLinesX.Size = new System.Drawing.Size(73, 17);
            this.cbBodeGridLinesX.TabIndex = 2;
            this.cbBodeGridLinesX.Text = "&Grid Lines";
            this.cbBodeGridLinesX.UseVisualStyleBackColor = true;
            // 
            // cbNyquistGridLines
            // 
            this.cbNyquistGridLines.AutoSize = true;
            this.cbNyquistGridLines.Location = new System.Drawing.Point(8, 33);
            this.cbNyquistGridLines.Margin = new System.Windows.Forms.Padding(2);
            this.cbNyquistGridLines.Name = "cbNyquistGridLines";
            this.cbNyquistGridLines.Size = new System.Drawing.Size(73, 17);
            this.cbNyquistGridLines.TabIndex = 1;
            this.cbNyquistGridLines.Text = "&Grid Lines";
            this.cbNyquistGridLines.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(5, 189);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(87, 13);
            this.label13.TabIndex = 10;
            this.label13.Text = "Right Phase Axis";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(46, 254);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(51, 13);
            this.label14.TabIndex = 13;
            this.label14.Text = "Maxim&um";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(46, 280);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(48, 13);
            this.label15.TabIndex = 15;
            this.label15.Text = "M&inimum";
            // 
            // cbThetaMax
            // 
            this.cbThetaMax.DropDownHeight = 140;
            this.cbThetaMax.FormattingEnabled = true;
            this.cbThetaMax.IntegralHeight = false;
            this.cbThetaMax.Location = new System.Drawing.Point(102, 252);
            this.cbThetaMax.Name = "cbThetaMax";
            this.cbThetaMax.Size = new System.Drawing.Size(101, 21);
            this.cbThetaMax.TabIndex = 14;
            // 
            // cbThetaMin
            // 
            this.cbThetaMin.DropDownHeight = 140;
            this.cbThetaMin.FormattingEnabled = true;
            this.cbThetaMin.IntegralHeight = false;
            this.cbThetaMin.Location = new System.Drawing.Point(102, 278);
            this.cbThetaMin.Name = "cbThetaMin";
            this.cbThetaMin.Size = new System.Drawing.Size(101, 21);
            this.cbThetaMin.TabIndex = 16;
            // 
            // cbThetaAuto
            // 
            this.cbThetaAuto.AutoSize = true;
            this.cbThetaAuto.Location = new System.Drawing.Point(31, 229);
            this.cbThetaAuto.Margin = new System.Windows.Forms.Padding(2);
            this.cbThetaAuto.Name = "cbThetaAuto";
            this.cbThetaAuto.Size = new System.Drawing.Size(78, 17);
            this.cbThetaAuto.TabIndex = 12;
            this.cbThetaAuto.Text = "Auto &Scale";
            this.cbThetaAuto.UseVisualStyleBackColor = true;
            this.cbThetaAuto.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // cbBodeDataPointsFitLines
            // 
            this.cbBodeDataPointsFitLines.AutoSize = true;
            this.cbBodeDataPointsFitLines.Location = new System.Drawing.Point(8, 11);
            this.cbBodeDataPointsFitLines.Margin = new System.Windows.Forms.Padding(2);
            this.cbBodeDataPointsFitLines.Name = "cbBodeDataPointsFitLines";
            this.cbBodeDataPointsFitLines.Size = new System.Drawing.Size(146, 17);
            this.cbBodeDataPointsFitLines.TabIndex = 0;
            this.cbBodeDataPointsFitLines.Text = "&Data as points, fit as lines";
            this.cbBodeDataPointsFitLines.UseVisualStyleBackColor = true;
            this.cbBodeDataPointsFitLines.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // cbNyquistDataPointsFitLines
            // 
            this.cbNyquistDataPointsFitLines.AutoSize = true;
            this.cbNyquistDataPointsFitLines.Location = new System.Drawing.Point(8, 11);
            this.cbNyquistDataPointsFitLines.Margin = new System.Windows.Forms.Padding(2);
            this.cbNyquistDataPointsFitLines.Name = "cbNyquistDataPointsFitLines";
            this.cbNyquistDataPointsFitLines.Size = new System.Drawing.Size(146, 17);
            this.cbNyquistDataPointsFitLines.TabIndex = 0;
            this.cbNyquistDataPointsFitLines.Text = "&Data as points, fit as lines";
            this.cbNyquistDataPointsFitLines.UseVisualStyleBackColor = true;
            this.cbNyquistDataPointsFitLines.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // cbNyquistLogarithmic
            // 
            this.cbNyquistLogarithmic.AutoSize = true;
            this.cbNyquistLogarithmic.Location = new System.Drawing.Point(8, 55);
            this.cbNyquistLogarithmic.Margin = new System.Windows.Forms.Padding(2);
            this.cbNyquistLogarithmic.Name = "cbNyquistLogarithmic";
            this.cbNyquistLogarithmic.Size = new System.Drawing.Size(80, 17);
            this.cbNyquistLogarithmic.TabIndex = 2;
            this.cbNyquistLogarithmic.Text = "&Logarithmic";
            this.cbNyquistLogarithmic.UseVisualStyleBackColor = true;
            this.cbNyquistLogarithmic.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(46, 141);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(51, 13);
            this.label16.TabIndex = 6;
            this.label16.Text = "Ma&ximum";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(5, 76);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(61, 13);
            this.label17.TabIndex = 3;
            this.label17.Text = "Axis Range";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(46, 167);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(48, 13);
            this.label18.TabIndex = 8;
            this.label18.Text = "&Minimum";
            // 
            // cbNyquistReMin
            // 
            this.cbNyquistReMin.DropDownHeight = 140;
            this.cbNyquistReMin.FormattingEnabled = true;
            this.cbNyquistReMin.IntegralHeight = false;
            this.cbNyquistReMin.Location = new System.Drawing.Point(102, 165);
            this.cbNyquistReMin.Name = "cbNyquistReMin";
            this.cbNyquistReMin.Size = new System.Drawing.Size(101, 21);
            this.cbNyquistReMin.TabIndex = 9;
            // 
            // cbNyquistReMax
            // 
            this.cbNyquistReMax.DropDownHeight = 140;
            this.cbNyquistReMax.FormattingEnabled = true;
            this.cbNyquistReMax.IntegralHeight = false;
            this.cbNyquistReMax.Location = new System.Drawing.Point(102, 139);
            this.cbNyquistReMax.Name = "cbNyquistReMax";
            this.cbNyquistReMax.Size = new System.Drawing.Size(101, 21);
            this.cbNyquistReMax.TabIndex = 7;
            // 
            // cbNyquistAuto
            // 
            this.cbNyquistAuto.AutoSize = true;
            this.cbNyquistAuto.Location = new System.Drawing.Point(31, 94);
            this.cbNyquistAuto.Margin = new System.Windows.Forms.Padding(2);
            this.cbNyquistAuto.Name = "cbNyquistAuto";
            this.cbNyquistAuto.Size = new System.Drawing.Size(78, 17);
            this.cbNyquistAuto.TabIndex = 4;
            this.cbNyquistAuto.Text = "&Auto Scale";
            this.cbNyquistAuto.UseVisualStyleBackColor = true;
            this.cbNyquistAuto.CheckedChanged += new System.EventHandler(this.CheckedChanged);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(46, 213);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(51, 13);
            this.label19.TabIndex = 11;
            this.label19.Text = "Maxim&um";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(46, 239);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(48, 13);
            this.label20.TabIndex = 13;
            this.label20.Text = "M&inimum";
            // 
            // cbNyquistImMin
            // 
            this.cbNyquistImMin.DropDownHeight = 140;
            this.cbNyquistImMin.FormattingEnabled = true;
            this.cbNyquistImMin.IntegralHeight = false;
            this.cbNyquistImMin.Location = new System.Drawing.Point(102, 236);
            this.cbNyquistImMin.Name = "cbNyquistImMin";
            this.cbNyquistImMin.Size = new System.Drawing.Size(101, 21);
            this.cbNyquistImMin.TabIndex = 14;
            // 
            // cbNyquistImMax
            // 
            this.cbNyquistImMax.DropDownHeight = 140;
            this.cbNyquistImMax.FormattingEnabled = true;
            this.cbNyquistImMax.IntegralHeight = false;
            this.cbNyquistImMax.Location = new System.Drawing.Point(102, 210);
            this.cbNyquistImMax.Name = "cbNyquistImMax";
            this.cbNyquistImMax.Size = new System.Drawing.Size(101, 21);
            this.cbNyquistImMax.TabIndex = 12;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(26, 119);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(29, 13);
            this.label21.TabIndex = 5;
            this.label21.Text = "Real";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(26, 192);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(52, 13);
            this.label22.TabIndex = 10;
            this.label22.Text = "Imaginary";
            // 
            // cbBodeGridLinesY1
            // 
            this.cbBodeGridLinesY1.AutoSize = true;
            this.cbBodeGridLinesY1.Location = new System.Drawing.Point(31, 94);
            this.cbBodeGridLinesY1.Margin = new System.Windows.Forms.Padding(2);
            this.cbBodeGridLinesY1.Name = "cbBodeGridLinesY1";
            this.cbBodeGridLinesY1.Size = new System.Drawing.Size(73, 17);
            this.cbBodeGridLinesY1.TabIndex = 4;
            this.cbBodeGridLinesY1.Text = "G&rid Lines";
            this.cbBodeGridLinesY1.UseVisualStyleBackColor = true;
            // 
            // cbBodeGridLinesY2
            // 
            this.cbBodeGridLinesY2.AutoSize = true;
            this.cbBodeGridLinesY2.Location = new System.Drawing.Point(31, 207);
            this.cbBodeGridLinesY2.Margin = new System.Windows.Forms.Padding(2);
            this.cbBodeGridLinesY2.Name = "cbBodeGridLinesY2";
            this.cbBodeGridLinesY2.Size = new System.Drawing.Size(73, 17);
            this.cbBodeGridLinesY2.TabIndex = 11;
            this.cbBodeGridLinesY2.Text = "Grid &Lines";
            this.cbBodeGridLinesY2.UseVisualStyleBackColor = true;
            // 
            // cbMainGridLinesY1
            // 
            this.cbMainGridLinesY1.AutoSize = true;
            this.cbMainGridLinesY1.Location = new System.Drawing.Point(31, 158);
            this.cbMainGridLinesY1.Margin = new System.Windows.Forms.Padding(2);
            this.cbMainGridLinesY1.Name = "cbMainGridLinesY1";
            this.cbMainGridLinesY1.Size = new System.Drawing.Size(73, 17);
            this.cbMainGridLinesY1.TabIndex = 8;
            this.cbMainGridLinesY1.Text = "G&rid Lines";
            this.cbMainGridLinesY1.UseVisualStyleBackColor = true;
            // 
            // cbMainGridLinesY2
            // 
            this.cbMainGridLinesY2.AutoSize = true;
            this.cbMainGridLinesY2.Location = new System.Drawing.Point(31, 271);
            this.cbMainGridLinesY2.Margin = new System.Windows.Forms.Padding(2);
            this.cbMainGridLinesY2.Name = "cbMainGridLinesY2";
            this.cbMainGridLinesY2.Size = new System.Drawing.Size(73, 17);
            this.cbMainGridLinesY2.TabIndex = 15;
            this.cbMainGridLinesY2.Text = "Grid &Lines";
            this.cbMainGridLinesY2.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Location = new System.Drawing.Point(9, 10);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(2);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(220, 410);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.rbOmitBad);
            this.tabPage1.Controls.Add(this.rbMarkBad);
            this.tabPage1.Controls.Add(this.cbMainPointMarkers);
            this.tabPage1.Controls.Add(this.label27);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.label10);
            this.tabPage1.Controls.Add(this.label11);
            this.tabPage1.Controls.Add(this.cbAutoMainRight);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.cbMainLeftMax);
            this.tabPage1.Controls.Add(this.cbLeftLog);
            this.tabPage1.Controls.Add(this.label9);
            this.tabPage1.Controls.Add(this.cbMainLeftMin);
            this.tabPage1.Controls.Add(this.cbMainRightMin);
            this.tabPage1.Controls.Add(this.cbMainRightMax);
            this.tabPage1.Controls.Add(this.cbAutoMainLeft);
            this.tabPage1.Controls.Add(this.cbMainGridLinesX);
            this.tabPage1.Controls.Add(this.cbMainGridLinesY1);
            this.tabPage1.Controls.Add(this.cbMainGridLinesY2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(2);
            this.tabPage1.Size = new System.Drawing.Size(212, 384);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Main Window";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // rbOmitBad
            // 
            this.rbOmitBad.AutoSize = true;
            this.rbOmitBad.Location = new System.Drawing.Point(80, 52);
            this.rbOmitBad.Margin = new System.Windows.Forms.Padding(2);
            this.rbOmitBad.Name = "rbOmitBad";
            this.rbOmitBad.Size = new System.Drawing.Size(46, 17);
            this.rbOmitBad.TabIndex = 3;
            this.rbOmitBad.TabStop = true;
            this.rbOmitBad.Text = "&Omit";
            this.rbOmitBad.UseVisualStyleBackColor = true;
            // 
            // rbMarkBad
            // 
            this.rbMarkBad.AutoSize = true;
            this.rbMarkBad.Location = new System.Drawing.Point(31, 52);
            this.rbMarkBad.Margin = new System.Windows.Forms.Padding(2);
            this.rbMarkBad.Name = "rbMarkBad";
            this.rbMarkBad.Size = new System.Drawing.Size(49, 17);
            this.rbMarkBad.TabIndex = 2;
            this.rbMarkBad.TabStop = true;
            this.rbMarkBad.Text = "Mar&k";
            this.rbMarkBad.UseVisualStyleBackColor = true;
            // 
            // cbMainPointMarkers
            // 
            this.cbMainPointMarkers.AutoSize = true;
            this.cbMainPointMarkers.Location = new System.Drawing.Point(8, 11);
            this.cbMainPointMarkers.Margin = new System.Windows.Forms.Padding(2);
            this.cbMainPointMarkers.Name = "cbMainPointMarkers";
            this.cbMainPointMarkers.Size = new System.Drawing.Size(91, 17);
            this.cbMainPointMarkers.TabIndex = 0;
            this.cbMainPointMarkers.Text = "&Point Markers";
            this.cbMainPointMarkers.UseVisualStyleBackColor = true;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(5, 33);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(58, 13);
            this.label27.TabIndex = 1;
            this.label27.Text = "Bad Points";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 74);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Time Axis";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.cbBodeGridLinesX);
            this.tabPage2.Controls.Add(this.label3);
            this.tabPage2.Controls.Add(this.label5);
            this.tabPage2.Controls.Add(this.label13);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Controls.Add(this.cbThetaAuto);
            this.tabPage2.Controls.Add(this.label14);
            this.tabPage2.Controls.Add(this.cbAutoBodeLeft);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.label15);
            this.tabPage2.Controls.Add(this.cbBodeLeftMax);
            this.tabPage2.Controls.Add(this.cbBodeDataPointsFitLines);
            this.tabPage2.Controls.Add(this.cbThetaMax);
            this.tabPage2.Controls.Add(this.cbBodeGridLinesY2);
            this.tabPage2.Controls.Add(this.cbBodeLeftMin);
            this.tabPage2.Controls.Add(this.cbBodeGridLinesY1);
            this.tabPage2.Controls.Add(this.cbThetaMin);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(2);
            this.tabPage2.Size = new System.Drawing.Size(212, 384);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Bode";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(79, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Frequency Axis";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.cbNyquistGridLines);
            this.tabPage3.Controls.Add(this.label16);
            this.tabPage3.Controls.Add(this.label19);
            this.tabPage3.Controls.Add(this.cbNyquistAuto);
            this.tabPage3.Controls.Add(this.label17);
            this.tabPage3.Controls.Add(this.label21);
            this.tabPage3.Controls.Add(this.cbNyquistLogarithmic);
            this.tabPage3.Controls.Add(this.label22);
            this.tabPage3.Controls.Add(this.cbNyquistDataPointsFitLines);
            this.tabPage3.Controls.Add(this.label18);
            this.tabPage3.Controls.Add(this.cbNyquistImMax);
            this.tabPage3.Controls.Add(this.label20);
            this.tabPage3.Controls.Add(this.cbNyquistImMin);
            this.tabPage3.Controls.Add(this.cbNyquistReMin);
            this.tabPage3.Controls.Add(this.cbNyquistReMax);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(2);
            this.tabPage3.Size = new System.Drawing.Size(212, 384);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Nyquist";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.rbSigEstGOF);
            this.tabPage4.Controls.Add(this.rbPhaseMagGOF);
            this.tabPage4.Controls.Add(this.rbMagnitudeGOF);
            this.tabPage4.Controls.Add(this.rbPhaseGOF);
            this.tabPage4.Controls.Add(this.rbNyquistGOF);
            this.tabPage4.Controls.Add(this.txtMaxParameterError);
            this.tabPage4.Controls.Add(this.txtGOFThreshold);
            this.tabPage4.Controls.Add(this.label26);
            this.tabPage4.Controls.Add(this.label25);
            this.tabPage4.Controls.Add(this.label24);
            this.tabPage4.Controls.Add(this.label12);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Margin = new System.Windows.Forms.Padding(2);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(2);
            this.tabPage4.Size = new System.Drawing.Size(212, 384);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "GOF";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // rbSigEstGOF
            // 
            this.rbSigEstGOF.AutoSize = true;
            this.rbSigEstGOF.Location = new System.Drawing.Point(31, 124);
            this.rbSigEstGOF.Name = "rbSigEstGOF";
            this.rbSigEstGOF.Size = new System.Drawing.Size(80, 17);
            this.rbSigEstGOF.TabIndex = 5;
            this.rbSigEstGOF.TabStop = true;
            this.rbSigEstGOF.Text = "σ-estimated";
            this.rbSigEstGOF.UseVisualStyleBackColor = true;
            // 
            // rbPhaseMagGOF
            // 
            this.rbPhaseMagGOF.AutoSize = true;
            this.rbPhaseMagGOF.Location = new System.Drawing.Point(31, 101);
            this.rbPhaseMagGOF.Name = "rbPhaseMagGOF";
            this.rbPhaseMagGOF.Size = new System.Drawing.Size(117, 17);
            this.rbPhaseMagGOF.TabIndex = 4;
            this.rbPhaseMagGOF.TabStop = true;
            this.rbPhaseMagGOF.Text = "Phase && Magnitude";
            this.rbPhaseMagGOF.UseVisualStyleBackColor = true;
            // 
            // rbMagnitudeGOF
            // 
            this.rbMagnitudeGOF.AutoSize = true;
            this.rbMagnitudeGOF.Location = new System.Drawing.Point(31, 78);
            this.rbMagnitudeGOF.Name = "rbMagnitudeGOF";
            this.rbMagnitudeGOF.Size = new System.Drawing.Size(75, 17);
            this.rbMagnitudeGOF.TabIndex = 3;
            this.rbMagnitudeGOF.TabStop = true;
            this.rbMagnitudeGOF.Text = "Magnitude";
            this.rbMagnitudeGOF.UseVisualStyleBackColor = true;
            // 
            // rbPhaseGOF
            // 
            this.rbPhaseGOF.AutoSize = true;
            this.rbPhaseGOF.Location = new System.Drawing.Point(31, 55);
            this.rbPhaseGOF.Name = "rbPhaseGOF";
            this.rbPhaseGOF.Size = new System.Drawing.Size(55, 17);
            this.rbPhaseGOF.TabIndex = 2;
            this.rbPhaseGOF.TabStop = true;
            this.rbPhaseGOF.Text = "Phase";
            this.rbPhaseGOF.UseVisualStyleBackColor = true;
            // 
            // rbNyquistGOF
            // 
            this.rbNyquistGOF.AutoSize = true;
            this.rbNyquistGOF.Location = new System.Drawing.Point(31, 32);
            this.rbNyquistGOF.Name = "rbNyquistGOF";
            this.rbNyquistGOF.Size = new System.Drawing.Size(60, 17);
            this.rbNyquistGOF.TabIndex = 1;
            this.rbNyquistGOF.TabStop = true;
            this.rbNyquistGOF.Text = "Nyquist";
            this.rbNyquistGOF.UseVisualStyleBackColor = true;
            // 
            // txtMaxParameterError
            // 
            this.txtMaxParameterError.Location = new System.Drawing.Point(30, 215);
            this.txtMaxParameterError.Margin = new System.Windows.Forms.Padding(2);
            this.txtMaxParameterError.Name = "txtMaxParameterError";
            this.txtMaxParameterError.Size = new System.Drawing.Size(92, 20);
            this.txtMaxParameterError.TabIndex = 9;
            // 
            // txtGOFThreshold
            // 
            this.txtGOFThreshold.Location = new System.Drawing.Point(31, 167);
            this.txtGOFThreshold.Margin = new System.Windows.Forms.Padding(2);
            this.txtGOFThreshold.Name = "txtGOFThreshold";
            this.txtGOFThreshold.Size = new System.Drawing.Size(92, 20);
            this.txtGOFThreshold.TabIndex = 7;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(125, 216);
            this.label26.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(15, 13);
            this.label26.TabIndex = 10;
            this.label26.Text = "%";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(8, 198);
            this.label25.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(125, 13);
            this.label25.TabIndex = 8;
            this.label25.Text = "Parameter maximum error";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(8, 150);
            this.label24.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(79, 13);
            this.label24.TabIndex = 6;
            this.label24.Text = "GOF Threshold";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(8, 12);
            this.label12.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(139, 13);
            this.label12.TabIndex = 0;
            this.label12.Text = "Use this GOF measurement:";
            // 
            // ChartSetup
            // 
            this.AcceptButton = this.bnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bnCancel;
            this.ClientSize = new System.Drawing.Size(238, 459);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.bnCancel);
            this.Controls.Add(this.bnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "ChartSetup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Graphs - lanleRa";
            this.Load += new System.EventHandler(this.ChartSetup_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox cbMainLeftMax;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cbAutoMainLeft;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cbMainRightMax;
        private System.Windows.Forms.CheckBox cbAutoMainRight;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbBodeLeftMax;
        private System.Windows.Forms.CheckBox cbAutoBodeLeft;
        private System.Windows.Forms.Button bnOK;
        private System.Windows.Forms.Button bnCancel;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cbBodeLeftMin;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbMainLeftMin;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cbMainRightMin;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.CheckBox cbLeftLog;
        private System.Windows.Forms.CheckBox cbMainGridLinesX;
        private System.Windows.Forms.CheckBox cbBodeGridLinesX;
        private System.Windows.Forms.CheckBox cbNyquistGridLines;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox cbThetaMax;
        private System.Windows.Forms.ComboBox cbThetaMin;
        private System.Windows.Forms.CheckBox cbThetaAuto;
        private System.Windows.Forms.CheckBox cbBodeDataPointsFitLines;
        private System.Windows.Forms.CheckBox cbNyquistDataPointsFitLines;
        private System.Windows.Forms.CheckBox cbNyquistLogarithmic;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox cbNyquistReMin;
        private System.Windows.Forms.ComboBox cbNyquistReMax;
        private System.Windows.Forms.CheckBox cbNyquistAuto;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.ComboBox cbNyquistImMin;
        private System.Windows.Forms.ComboBox cbNyquistImMax;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.CheckBox cbBodeGridLinesY1;
        private System.Windows.Forms.CheckBox cbBodeGridLinesY2;
        private System.Windows.Forms.CheckBox cbMainGridLinesY1;
        private System.Windows.Forms.CheckBox cbMainGridLinesY2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cbMainPointMarkers;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtMaxParameterError;
        private System.Windows.Forms.TextBox txtGOFThreshold;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.RadioButton rbOmitBad;
        private System.Windows.Forms.RadioButton rbMarkBad;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.RadioButton rbSigEstGOF;
        private System.Windows.Forms.RadioButton rbPhaseMagGOF;
        private System.Windows.Forms.RadioButton rbMagnitudeGOF;
        private System.Windows.Forms.RadioButton rbPhaseGOF;
        private System.Windows.Forms.RadioButton rbNyquistGOF;
    }
}
