using System;
using System.Web;
using System.Windows.Forms;
using System.Web.Security;
using System.ComponentModel;
using System.Xml.Serialization;



namespace Packets
{
    internal sealed class SettingsForm : Form
    {
        private Dapper.ValdaRioConfig config;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PropertyGrid propertyGrid;
        public SettingsForm()
        {
            InitializeComponent();
        }

        public SettingsForm(Dapper.ValdaRioConfig config)
            : this()
        {       
            this.config = config;
        }

        private void SettingsForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // This runs on every close, however the dialog is dismissed, so there is no way to
            // discard edits made in the grid.
            Database.SaveSetting(config, Program.ConfigKey, true);
        }

        private void SettingsForm_Load(object sender, System.EventArgs e)
        {
            // The grid edits this same instance in place, so the caller's config already holds the
            // changes before they are saved.
            propertyGrid.SelectedObject = config;
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            propertyGrid = new System.Windows.Forms.PropertyGrid();
            SuspendLayout();

            propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            propertyGrid.Location = new System.Drawing.Point(0, 0);
            propertyGrid.Name = "propertyGrid1";
            propertyGrid.Size = new System.Drawing.Size(282, 267);
            propertyGrid.TabIndex = 0;

            AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(282, 267);
            Controls.Add(propertyGrid);
            Name = "A_ConfigForm";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "全局设置";

            FormClosing += new System.Windows.Forms.FormClosingEventHandler(SettingsForm_FormClosing);
            Load += new System.EventHandler(SettingsForm_Load);
            ResumeLayout(false);
        }
    }
}
