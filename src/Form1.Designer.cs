namespace DalleTo
{
    partial class Form1
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.allRead8Button = new System.Windows.Forms.Button();
            this.idTextBox = new System.Windows.Forms.TextBox();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.bpsComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.read8Button = new System.Windows.Forms.Button();
            this.chSelectComboBox = new System.Windows.Forms.ComboBox();
            this.allRead12Button = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.read12Button = new System.Windows.Forms.Button();
            this.selfCheckButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // allRead8Button
            // 
            this.allRead8Button.Location = new System.Drawing.Point(31, 45);
            this.allRead8Button.Name = "allRead8Button";
            this.allRead8Button.Size = new System.Drawing.Size(139, 23);
            this.allRead8Button.TabIndex = 0;
            this.allRead8Button.Text = "全ｃｈ読み取り(8bit)";
            this.allRead8Button.UseVisualStyleBackColor = true;
            this.allRead8Button.Click += new System.EventHandler(this.allRead8Button_Click);
            // 
            // idTextBox
            // 
            this.idTextBox.Location = new System.Drawing.Point(222, 12);
            this.idTextBox.Name = "idTextBox";
            this.idTextBox.Size = new System.Drawing.Size(57, 19);
            this.idTextBox.TabIndex = 1;
            this.idTextBox.Text = "120";
            // 
            // serialPort1
            // 
            this.serialPort1.PortName = global::DalleTo.Properties.Settings.Default.PortName;
            this.serialPort1.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort1_DataReceived);
            // 
            // bpsComboBox
            // 
            this.bpsComboBox.FormattingEnabled = true;
            this.bpsComboBox.Items.AddRange(new object[] {
            "9600",
            "115200"});
            this.bpsComboBox.Location = new System.Drawing.Point(38, 12);
            this.bpsComboBox.Name = "bpsComboBox";
            this.bpsComboBox.Size = new System.Drawing.Size(78, 20);
            this.bpsComboBox.TabIndex = 3;
            this.bpsComboBox.SelectedIndexChanged += new System.EventHandler(this.bpsComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(23, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "bps";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(193, 19);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(16, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "ID";
            // 
            // read8Button
            // 
            this.read8Button.Location = new System.Drawing.Point(31, 85);
            this.read8Button.Name = "read8Button";
            this.read8Button.Size = new System.Drawing.Size(139, 23);
            this.read8Button.TabIndex = 6;
            this.read8Button.Text = "1ｃｈ読み取り(8bit)";
            this.read8Button.UseVisualStyleBackColor = true;
            this.read8Button.Click += new System.EventHandler(this.read8Button_Click);
            // 
            // chSelectComboBox
            // 
            this.chSelectComboBox.FormattingEnabled = true;
            this.chSelectComboBox.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16"});
            this.chSelectComboBox.Location = new System.Drawing.Point(195, 88);
            this.chSelectComboBox.Name = "chSelectComboBox";
            this.chSelectComboBox.Size = new System.Drawing.Size(63, 20);
            this.chSelectComboBox.TabIndex = 7;
            // 
            // allRead12Button
            // 
            this.allRead12Button.Location = new System.Drawing.Point(31, 130);
            this.allRead12Button.Name = "allRead12Button";
            this.allRead12Button.Size = new System.Drawing.Size(139, 23);
            this.allRead12Button.TabIndex = 8;
            this.allRead12Button.Text = "全ｃｈ読み取り(12bit)";
            this.allRead12Button.UseVisualStyleBackColor = true;
            this.allRead12Button.Click += new System.EventHandler(this.allRead12Button_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(193, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 12);
            this.label3.TabIndex = 9;
            this.label3.Text = "センサ番号";
            // 
            // read12Button
            // 
            this.read12Button.Location = new System.Drawing.Point(31, 170);
            this.read12Button.Name = "read12Button";
            this.read12Button.Size = new System.Drawing.Size(139, 23);
            this.read12Button.TabIndex = 10;
            this.read12Button.Text = "1ｃｈ読み取り(12bit)";
            this.read12Button.UseVisualStyleBackColor = true;
            this.read12Button.Click += new System.EventHandler(this.read12Button_Click);
            // 
            // selfCheckButton
            // 
            this.selfCheckButton.Location = new System.Drawing.Point(31, 237);
            this.selfCheckButton.Name = "selfCheckButton";
            this.selfCheckButton.Size = new System.Drawing.Size(139, 23);
            this.selfCheckButton.TabIndex = 11;
            this.selfCheckButton.Text = "セルフチェック";
            this.selfCheckButton.UseVisualStyleBackColor = true;
            this.selfCheckButton.Click += new System.EventHandler(this.selfCheckButton_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(445, 355);
            this.Controls.Add(this.selfCheckButton);
            this.Controls.Add(this.read12Button);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.allRead12Button);
            this.Controls.Add(this.chSelectComboBox);
            this.Controls.Add(this.read8Button);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.bpsComboBox);
            this.Controls.Add(this.idTextBox);
            this.Controls.Add(this.allRead8Button);
            this.Name = "Form1";
            this.Text = "ZENMELIA-ADC_test";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button allRead8Button;
        private System.Windows.Forms.TextBox idTextBox;
        private System.IO.Ports.SerialPort serialPort1;
        private System.Windows.Forms.ComboBox bpsComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button read8Button;
        private System.Windows.Forms.ComboBox chSelectComboBox;
        private System.Windows.Forms.Button allRead12Button;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button read12Button;
        private System.Windows.Forms.Button selfCheckButton;
    }
}
