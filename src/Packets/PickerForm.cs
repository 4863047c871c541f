using System;
using System.Web;
using System.Windows.Forms;
using System.Web.Security;
using System.ComponentModel;
using System.Xml.Serialization;


using System.Collections.Generic;

namespace Packets
{
    internal sealed class PickerForm : Form
    {
        private string cardText;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.ComboBox userColumnComboBox;
        private System.Windows.Forms.Label userLabel;
        private System.Windows.Forms.ComboBox passwordColumnComboBox;
        private System.Windows.Forms.Label passwordLabel;
        
        private System.Windows.Forms.Button importButton;        
        public PickerForm()
        {
            InitializeComponent();
        }

        public PickerForm(string cardText)
            : this()
        {
            this.cardText = cardText;
        }

        private void PickerForm_Load(object sender, System.EventArgs e)
        {
            // Splitting on both CR and LF with empty entries removed accepts any line ending and
            // skips blank lines.
            string[] lines = cardText.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            // A single line shows nothing and leaves both column lists empty, so import only shows
            // the prompt.
            if (lines.Length > 1)
            {
                string first = lines[0];
                // Only the first line sets the column count. Empty fields between separators are
                // dropped, which shifts later fields left.
                string[] column = first.Split(new string[] { "----" }, StringSplitOptions.RemoveEmptyEntries);

                if (column.Length >= 2)
                {
                    for (int j = 0; j < column.Length; j++)
                    {
                        dataGridView.Columns.Add("Column" + j, "Column" + (j + 1));

                        userColumnComboBox.Items.Add("Column" + (j + 1));
                        passwordColumnComboBox.Items.Add("Column" + (j + 1));

                    }



                    for (int i = 0; i < lines.Length; i++)
                    {
                        // Only the first 40 lines are previewed, but the import still reads the
                        // whole text.
                        if (i == 40)
                        {
                            break;
                        }

                        // Rows.Add rejects more values than there are columns, and a shorter line
                        // leaves its trailing cells empty.
                        int rowid = dataGridView.Rows.Add(lines[i].Split(new string[] { "----" }, StringSplitOptions.RemoveEmptyEntries));
                        dataGridView.Rows[rowid].Tag = lines[i];

                    }
                }
            }
        }

        private void importButton_Click(object sender, System.EventArgs e)
        {
            if(userColumnComboBox.SelectedIndex >= 0)
            {
                if(passwordColumnComboBox.SelectedIndex >= 0)
                {
                    // Combo indices are zero-based split positions, so Column1 is index 0.
                    Database.ImportCards(cardText, userColumnComboBox.SelectedIndex, passwordColumnComboBox.SelectedIndex);
					DialogResult = DialogResult.OK;
					Close();

					return;
                }
            }
            MessageBox.Show("请选择用户和密码所在的列.");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            
            dataGridView = new System.Windows.Forms.DataGridView();
            userColumnComboBox = new System.Windows.Forms.ComboBox();
            userLabel = new System.Windows.Forms.Label();
            passwordColumnComboBox = new System.Windows.Forms.ComboBox();
            passwordLabel = new System.Windows.Forms.Label();
            importButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(dataGridView)).BeginInit();
            SuspendLayout();
            
            
            //
            // dataGridView
            // 
            dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView.Location = new System.Drawing.Point(0, 0);
            dataGridView.Name = "dataGridView";
            dataGridView.RowTemplate.Height = 23;
            dataGridView.Size = new System.Drawing.Size(634, 243);
            dataGridView.TabIndex = 0;
            // 
            // userColumnComboBox
            // 
            userColumnComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            userColumnComboBox.FormattingEnabled = true;
            userColumnComboBox.Location = new System.Drawing.Point(62, 250);
            userColumnComboBox.Name = "userColumnComboBox";
            userColumnComboBox.Size = new System.Drawing.Size(121, 20);
            userColumnComboBox.TabIndex = 1;
            // 
            // userLabel
            // 
            userLabel.AutoSize = true;
            userLabel.Location = new System.Drawing.Point(14, 254);
            userLabel.Name = "userLabel";
            userLabel.Size = new System.Drawing.Size(41, 12);
            userLabel.TabIndex = 2;
            userLabel.Text = "用户名";
            // 
            // passwordColumnComboBox
            // 
            passwordColumnComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            passwordColumnComboBox.FormattingEnabled = true;
            passwordColumnComboBox.Location = new System.Drawing.Point(264, 250);
            passwordColumnComboBox.Name = "passwordColumnComboBox";
            passwordColumnComboBox.Size = new System.Drawing.Size(121, 20);
            passwordColumnComboBox.TabIndex = 3;
            // 
            // passwordLabel
            // 
            passwordLabel.AutoSize = true;
            passwordLabel.Location = new System.Drawing.Point(196, 254);
            passwordLabel.Name = "passwordLabel";
            passwordLabel.Size = new System.Drawing.Size(41, 12);
            passwordLabel.TabIndex = 4;
            passwordLabel.Text = "  密码";
            // 
            // importButton
            // 
            importButton.Location = new System.Drawing.Point(422, 250);
            importButton.Name = "button1";
            importButton.Size = new System.Drawing.Size(80, 21);
            importButton.TabIndex = 5;
            importButton.Text = "制卡";
            importButton.UseVisualStyleBackColor = true;
            importButton.Click += new System.EventHandler(importButton_Click);
            // 
            // PickerForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(634, 283);
            Controls.Add(importButton);
            Controls.Add(passwordLabel);
            Controls.Add(userLabel);
            Controls.Add(passwordColumnComboBox);
            Controls.Add(userColumnComboBox);
            Controls.Add(dataGridView);
            Name = "point_add_dialog";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "点卡导入";
            Load += new System.EventHandler(PickerForm_Load);
            ((System.ComponentModel.ISupportInitialize)(dataGridView)).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
