/*
 * A window that, on loading, closes itself whenever Program.CheckUpdateLoad returns true.
 */
using System;
using System.Windows.Forms;

namespace VOA
{
    public partial class voastandard : Form
    {
        public voastandard()
        {
            // Hooks voastandard_Load to Load, so the check runs before the form first appears.
            InitializeComponent();
        }

        private void voastandard_Load(object sender, EventArgs e)
        {
            // The updater is about to replace the program.
            if (Program.CheckUpdateLoad())
            {
                this.Close();
            }
        }
    }
}
