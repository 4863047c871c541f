/*
 * Lets a property grid edit a string in a drop-down multiline text box with wrapping, Enter for
 * new lines and scroll bars. The edited text is returned as the new value.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;

namespace ValdaRio.Framework.Utils
{
    public class PropertyGridRichText : UITypeEditor
    {
        public PropertyGridRichText()
        {

        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            try
            {
                var editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;

                // Without the editor service, or when the value is null or not a string, no box
                // appears and the value comes back unchanged.
                if (editorService != null && value as string != null)
                {
                    var textBox = new TextBox();
                    textBox.Multiline = true;
                    textBox.WordWrap = true;
                    textBox.AcceptsReturn = true;
                    textBox.ScrollBars = ScrollBars.Both;
                    textBox.Height = 300;
                    textBox.Text = value as string;
                    // DropDownControl blocks until the drop-down closes, so the text read next is
                    // the final edit.
                    editorService.DropDownControl(textBox);

                    return textBox.Text;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(例外信息.pro_alert_title + e.Message);
                // After a failure is written to the console, the original value is kept.
                return value;
            }

            return value;
        }
    }
}
