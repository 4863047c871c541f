using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace ValdaRio.Forms
{
    /// <summary>
    /// Makes an RSA key pair for the payment gateway: the private key goes into the settings,
    /// the public key to the gateway.
    /// </summary>
    internal sealed class FormRSA : Form
    {
        readonly TextBox privateKeyBox = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Location = new Point(12, 30), Size = new Size(460, 150) };
        readonly TextBox publicKeyBox = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Location = new Point(12, 205), Size = new Size(460, 90) };

        public FormRSA()
        {
            Text = "RSA密钥";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(484, 340);
            var generateButton = new Button { Text = "生成密钥", Location = new Point(397, 305) };
            generateButton.Click += delegate { Generate(); };
            Controls.AddRange(new Control[]
            {
                new Label { Text = "私钥", Location = new Point(12, 10), AutoSize = true }, privateKeyBox,
                new Label { Text = "公钥", Location = new Point(12, 185), AutoSize = true }, publicKeyBox,
                generateButton
            });
        }

        /// <summary>
        /// A new 2048-bit pair, each key as the framework writes it (XML).
        /// </summary>
        void Generate()
        {
            using (var rsa = new RSACryptoServiceProvider(2048))
            {
                privateKeyBox.Text = rsa.ToXmlString(true);
                publicKeyBox.Text = rsa.ToXmlString(false);
            }
        }
    }
}
