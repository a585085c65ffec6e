using System;
using System.Windows.Forms;

namespace CyviRo
{
    // Edit > Copy Format: picks the text layout that Copy puts on the clipboard
    // (formats 0-5, written by CreateFormat0..CreateFormat5 in MainForm.FilesAndClipboard.cs).
    public partial class SelectCopyFormatForm : Form
    {
        private RadioButton[] m_FormatRadioButtons;

        public SelectCopyFormatForm(int format)
        {
            InitializeComponent();
            m_FormatRadioButtons = new RadioButton[] {
                format0RadioButton, format1RadioButton, format2RadioButton,
                format3RadioButton, format4RadioButton, format5RadioButton };

            // Copy writes format 2 for any other number, so that one is shown then
            if (format < 0 || format >= m_FormatRadioButtons.Length)
                format = 2;
            m_FormatRadioButtons[format].Checked = true;
        }

        // The checked format, read after OK
        public int Format
        {
            get
            {
                for (int format = 0; format < m_FormatRadioButtons.Length; format++)
                {
                    if (m_FormatRadioButtons[format].Checked)
                        return format;
                }
                return 2;
            }
        }
    }
}
