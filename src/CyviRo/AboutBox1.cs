/*
 * Sets the About dialog's title and labels to the program name from CyviRo.nameApp and the version
 * of the running assembly.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace CyviRo
{
    // Help > About: the program's name and version
    public partial class AboutBox1 : Form
    {
        public AboutBox1()
        {
            // Must run first, because it creates the labels written below and gives them
            // placeholder texts that these lines replace.
            InitializeComponent();
            this.Text = String.Format("About {0}", CyviRo.nameApp);
            this.labelProductName.Text = CyviRo.nameApp;
            this.labelVersion.Text = String.Format("Version {0}", Assembly.GetExecutingAssembly().GetName().Version);
        }
    }
}
