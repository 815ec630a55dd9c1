namespace Elevation
{
    partial class SettingsForm
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.combolvl = new System.Windows.Forms.ComboBox();
            this.rb1 = new System.Windows.Forms.RadioButton();
            this.rb2 = new System.Windows.Forms.RadioButton();
            this.rb3 = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.offSet = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.templatesList = new System.Windows.Forms.ComboBox();
            this.placeOnSheets = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.startSheetNumber = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Уровень:";
            // 
            // combolvl
            // 
            this.combolvl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combolvl.FormattingEnabled = true;
            this.combolvl.Location = new System.Drawing.Point(120, 12);
            this.combolvl.Name = "combolvl";
            this.combolvl.Size = new System.Drawing.Size(180, 21);
            this.combolvl.TabIndex = 1;
            // 
            // rb1
            // 
            this.rb1.AutoSize = true;
            this.rb1.Location = new System.Drawing.Point(12, 42);
            this.rb1.Name = "rb1";
            this.rb1.Size = new System.Drawing.Size(160, 17);
            this.rb1.TabIndex = 2;
            this.rb1.TabStop = true;
            this.rb1.Text = "Выбранные пространства";
            this.rb1.UseVisualStyleBackColor = true;
            // 
            // rb2
            // 
            this.rb2.AutoSize = true;
            this.rb2.Location = new System.Drawing.Point(12, 65);
            this.rb2.Name = "rb2";
            this.rb2.Size = new System.Drawing.Size(140, 17);
            this.rb2.TabIndex = 3;
            this.rb2.TabStop = true;
            this.rb2.Text = "Пространства уровня";
            this.rb2.UseVisualStyleBackColor = true;
            // 
            // rb3
            // 
            this.rb3.AutoSize = true;
            this.rb3.Location = new System.Drawing.Point(12, 88);
            this.rb3.Name = "rb3";
            this.rb3.Size = new System.Drawing.Size(120, 17);
            this.rb3.TabIndex = 4;
            this.rb3.TabStop = true;
            this.rb3.Text = "Все пространства";
            this.rb3.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 118);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(68, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Отступ, мм:";
            // 
            // offSet
            // 
            this.offSet.Location = new System.Drawing.Point(120, 115);
            this.offSet.Name = "offSet";
            this.offSet.Size = new System.Drawing.Size(180, 20);
            this.offSet.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 147);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Шаблон вида:";
            // 
            // templatesList
            // 
            this.templatesList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.templatesList.FormattingEnabled = true;
            this.templatesList.Location = new System.Drawing.Point(120, 144);
            this.templatesList.Name = "templatesList";
            this.templatesList.Size = new System.Drawing.Size(180, 21);
            this.templatesList.TabIndex = 8;
            // 
            // placeOnSheets
            // 
            this.placeOnSheets.AutoSize = true;
            this.placeOnSheets.Location = new System.Drawing.Point(12, 174);
            this.placeOnSheets.Name = "placeOnSheets";
            this.placeOnSheets.Size = new System.Drawing.Size(140, 17);
            this.placeOnSheets.TabIndex = 9;
            this.placeOnSheets.Text = "Разместить на листах";
            this.placeOnSheets.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 203);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(120, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Номер первого листа:";
            // 
            // startSheetNumber
            // 
            this.startSheetNumber.Location = new System.Drawing.Point(150, 200);
            this.startSheetNumber.Name = "startSheetNumber";
            this.startSheetNumber.Size = new System.Drawing.Size(150, 20);
            this.startSheetNumber.TabIndex = 11;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(144, 236);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 12;
            this.btnOk.Text = "ОК";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(225, 236);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Отмена";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // SettingsForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(314, 271);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.startSheetNumber);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.placeOnSheets);
            this.Controls.Add(this.templatesList);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.offSet);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.rb3);
            this.Controls.Add(this.rb2);
            this.Controls.Add(this.rb1);
            this.Controls.Add(this.combolvl);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SettingsForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Развертка стен";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.ComboBox combolvl;
        public System.Windows.Forms.RadioButton rb1;
        public System.Windows.Forms.RadioButton rb2;
        public System.Windows.Forms.RadioButton rb3;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.TextBox offSet;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.ComboBox templatesList;
        public System.Windows.Forms.CheckBox placeOnSheets;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.TextBox startSheetNumber;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
    }
}
