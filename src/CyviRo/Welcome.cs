using System;
using System.Windows.Forms;

namespace CyviRo
{
    // Shown on the first run only: asks who keeps the notes (candidates).
    public partial class Welcome : Form
    {
        public Welcome()
        {
            InitializeComponent();
        }

        // true when the player enters the notes, false when the program keeps them
        public bool UserAddsNotes()
        {
            return userAddsNotesRadioButton.Checked;
        }
    }
}
