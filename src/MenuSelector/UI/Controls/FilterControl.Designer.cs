namespace Renreza.MenuSelector.UI.Controls
{
    partial class FilterControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cusineLabel = new System.Windows.Forms.Label();
            this.cusineComboBox = new System.Windows.Forms.ComboBox();
            this.typeLabel = new System.Windows.Forms.Label();
            this.typeComboBox = new System.Windows.Forms.ComboBox();
            this.categoryLabel = new System.Windows.Forms.Label();
            this.categoryComboBox = new System.Windows.Forms.ComboBox();
            this.timeSpanLabel = new System.Windows.Forms.Label();
            this.timeSpanComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cusineLabel
            // 
            this.cusineLabel.AutoSize = true;
            this.cusineLabel.Location = new System.Drawing.Point(3, 6);
            this.cusineLabel.Name = "cusineLabel";
            this.cusineLabel.Text = "Cuisine";
            // 
            // cusineComboBox
            // 
            this.cusineComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cusineComboBox.Location = new System.Drawing.Point(3, 24);
            this.cusineComboBox.Name = "cusineComboBox";
            this.cusineComboBox.Size = new System.Drawing.Size(140, 21);
            this.cusineComboBox.TabIndex = 0;
            this.cusineComboBox.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            // 
            // typeLabel
            // 
            this.typeLabel.AutoSize = true;
            this.typeLabel.Location = new System.Drawing.Point(153, 6);
            this.typeLabel.Name = "typeLabel";
            this.typeLabel.Text = "Type";
            // 
            // typeComboBox
            // 
            this.typeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typeComboBox.Location = new System.Drawing.Point(153, 24);
            this.typeComboBox.Name = "typeComboBox";
            this.typeComboBox.Size = new System.Drawing.Size(140, 21);
            this.typeComboBox.TabIndex = 1;
            this.typeComboBox.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            // 
            // categoryLabel
            // 
            this.categoryLabel.AutoSize = true;
            this.categoryLabel.Location = new System.Drawing.Point(303, 6);
            this.categoryLabel.Name = "categoryLabel";
            this.categoryLabel.Text = "Category";
            // 
            // categoryComboBox
            // 
            this.categoryComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.categoryComboBox.Location = new System.Drawing.Point(303, 24);
            this.categoryComboBox.Name = "categoryComboBox";
            this.categoryComboBox.Size = new System.Drawing.Size(140, 21);
            this.categoryComboBox.TabIndex = 2;
            this.categoryComboBox.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            // 
            // timeSpanLabel
            // 
            this.timeSpanLabel.AutoSize = true;
            this.timeSpanLabel.Location = new System.Drawing.Point(453, 6);
            this.timeSpanLabel.Name = "timeSpanLabel";
            this.timeSpanLabel.Text = "Time";
            // 
            // timeSpanComboBox
            // 
            this.timeSpanComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.timeSpanComboBox.Location = new System.Drawing.Point(453, 24);
            this.timeSpanComboBox.Name = "timeSpanComboBox";
            this.timeSpanComboBox.Size = new System.Drawing.Size(140, 21);
            this.timeSpanComboBox.TabIndex = 3;
            this.timeSpanComboBox.SelectedIndexChanged += new System.EventHandler(this.ComboBox_SelectedIndexChanged);
            // 
            // FilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cusineComboBox);
            this.Controls.Add(this.cusineLabel);
            this.Controls.Add(this.typeComboBox);
            this.Controls.Add(this.typeLabel);
            this.Controls.Add(this.categoryComboBox);
            this.Controls.Add(this.categoryLabel);
            this.Controls.Add(this.timeSpanComboBox);
            this.Controls.Add(this.timeSpanLabel);
            this.Name = "FilterControl";
            this.Size = new System.Drawing.Size(600, 52);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label cusineLabel;
        private System.Windows.Forms.ComboBox cusineComboBox;
        private System.Windows.Forms.Label typeLabel;
        private System.Windows.Forms.ComboBox typeComboBox;
        private System.Windows.Forms.Label categoryLabel;
        private System.Windows.Forms.ComboBox categoryComboBox;
        private System.Windows.Forms.Label timeSpanLabel;
        private System.Windows.Forms.ComboBox timeSpanComboBox;
    }
}
