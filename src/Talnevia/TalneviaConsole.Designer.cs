namespace Talnevia
{
    partial class TalneviaConsole
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnSubmitCMD;
        private System.Windows.Forms.TextBox txtConsoleInput;
        private System.Windows.Forms.TextBox txtConsoleDisplay;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtConsoleDisplay = new System.Windows.Forms.TextBox();
            this.txtConsoleInput = new System.Windows.Forms.TextBox();
            this.btnSubmitCMD = new System.Windows.Forms.Button();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.txtConsoleDisplay);
            this.flowLayoutPanel1.Controls.Add(this.txtConsoleInput);
            this.flowLayoutPanel1.Controls.Add(this.btnSubmitCMD);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(12, 12);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(360, 399);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 20);
            this.label1.TabIndex = 3;
            this.label1.Text = "Console";
            // 
            // txtConsoleDisplay
            // 
            this.txtConsoleDisplay.Location = new System.Drawing.Point(3, 23);
            this.txtConsoleDisplay.Multiline = true;
            this.txtConsoleDisplay.Name = "txtConsoleDisplay";
            this.txtConsoleDisplay.Size = new System.Drawing.Size(357, 320);
            this.txtConsoleDisplay.TabIndex = 0;
            // 
            // txtConsoleInput
            // 
            this.txtConsoleInput.Location = new System.Drawing.Point(3, 349);
            this.txtConsoleInput.Multiline = true;
            this.txtConsoleInput.Name = "txtConsoleInput";
            this.txtConsoleInput.Size = new System.Drawing.Size(286, 45);
            this.txtConsoleInput.TabIndex = 1;
            // 
            // btnSubmitCMD
            // 
            this.btnSubmitCMD.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSubmitCMD.Location = new System.Drawing.Point(295, 349);
            this.btnSubmitCMD.Name = "btnSubmitCMD";
            this.btnSubmitCMD.Size = new System.Drawing.Size(54, 45);
            this.btnSubmitCMD.TabIndex = 2;
            this.btnSubmitCMD.Text = "GO";
            this.btnSubmitCMD.UseVisualStyleBackColor = true;
            this.btnSubmitCMD.Click += new System.EventHandler(this.btnSubmitCMD_Click);
            // 
            // TalneviaConsole
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 422);
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "TalneviaConsole";
            this.Text = "Talnevia Console";
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
