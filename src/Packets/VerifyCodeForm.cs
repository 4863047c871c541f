using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Packets
{
    /// <summary>
    /// Shows the server's captcha message and image and asks for the code.
    /// </summary>
    internal sealed class VerifyCodeForm : Form
    {
        private readonly TextBox codeTextBox = new TextBox();

        /// <summary>
        /// The typed code, set when the form closes with OK.
        /// </summary>
        public string code;

        public VerifyCodeForm(string message, string imageFile)
        {
            Text = "验证码";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 170);
            var messageLabel = new Label { Text = message, Location = new Point(10, 10), Size = new Size(240, 20) };
            var picture = new PictureBox { Location = new Point(10, 35), Size = new Size(130, 53), SizeMode = PictureBoxSizeMode.Zoom };
            if (File.Exists(imageFile))
            {
                picture.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(imageFile)));
            }
            codeTextBox.Location = new Point(10, 100);
            codeTextBox.Width = 240;
            var okButton = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(94, 132) };
            var cancelButton = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(175, 132) };
            okButton.Click += delegate { code = codeTextBox.Text.Trim(); };
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { messageLabel, picture, codeTextBox, okButton, cancelButton });
        }
    }
}
