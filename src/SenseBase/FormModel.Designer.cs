namespace ScenseBase
{
    partial class FormModel
    {
        private System.ComponentModel.IContainer components = null;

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
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.buttonfind = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxmodelname = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxmodelchang = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.textBoxmodelkuan = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxmodelgao = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "图片名";
            // 
            // textBoxFileName
            // 
            this.textBoxFileName.Location = new System.Drawing.Point(62, 15);
            this.textBoxFileName.Name = "textBoxFileName";
            this.textBoxFileName.Size = new System.Drawing.Size(124, 21);
            this.textBoxFileName.TabIndex = 1;
            // 
            // buttonfind
            // 
            this.buttonfind.Location = new System.Drawing.Point(192, 13);
            this.buttonfind.Name = "buttonfind";
            this.buttonfind.Size = new System.Drawing.Size(44, 25);
            this.buttonfind.TabIndex = 2;
            this.buttonfind.Text = "...";
            this.buttonfind.UseVisualStyleBackColor = true;
            this.buttonfind.Click += new System.EventHandler(this.buttonfind_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "名称";
            // 
            // textBoxmodelname
            // 
            this.textBoxmodelname.Location = new System.Drawing.Point(62, 45);
            this.textBoxmodelname.Name = "textBoxmodelname";
            this.textBoxmodelname.Size = new System.Drawing.Size(174, 21);
            this.textBoxmodelname.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 78);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "长度";
            // 
            // textBoxmodelchang
            // 
            this.textBoxmodelchang.Location = new System.Drawing.Point(62, 75);
            this.textBoxmodelchang.Name = "textBoxmodelchang";
            this.textBoxmodelchang.Size = new System.Drawing.Size(174, 21);
            this.textBoxmodelchang.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 108);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "宽度";
            // 
            // textBoxmodelkuan
            // 
            this.textBoxmodelkuan.Location = new System.Drawing.Point(62, 105);
            this.textBoxmodelkuan.Name = "textBoxmodelkuan";
            this.textBoxmodelkuan.Size = new System.Drawing.Size(174, 21);
            this.textBoxmodelkuan.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 138);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 9;
            this.label5.Text = "高度";
            // 
            // textBoxmodelgao
            // 
            this.textBoxmodelgao.Location = new System.Drawing.Point(62, 135);
            this.textBoxmodelgao.Name = "textBoxmodelgao";
            this.textBoxmodelgao.Size = new System.Drawing.Size(174, 21);
            this.textBoxmodelgao.TabIndex = 10;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(62, 165);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 11;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(161, 165);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 12;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // FormModel
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(256, 203);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBoxmodelgao);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxmodelkuan);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxmodelchang);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxmodelname);
            this.Controls.Add(this.buttonfind);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxFileName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormModel";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "添加家具";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxFileName;
        private System.Windows.Forms.Button buttonfind;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxmodelname;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxmodelchang;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBoxmodelkuan;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxmodelgao;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
