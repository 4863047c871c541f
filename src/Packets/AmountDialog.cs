using System.Drawing;
using System.Windows.Forms;

namespace Packets
{
    /// <summary>
    /// Asks for the amount the selected cards are set to.
    /// </summary>
    internal sealed class AmountDialog : Form
    {
        /// <summary>
        /// The amount.
        /// </summary>
        public readonly NumericUpDown AmountUpDown = new NumericUpDown { DecimalPlaces = 2, Maximum = 1000000, Location = new Point(12, 12), Width = 180 };

        public AmountDialog()
        {
            Text = "修改金额";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(204, 78);
            var okButton = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(36, 44) };
            var cancelButton = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(117, 44) };
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { AmountUpDown, okButton, cancelButton });
        }
    }
}
