/*
 * Builds a fixed-size, always-on-top dialog centred on the screen, with one label filling it that
 * shows the wait message.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Structure
{
    /// <summary>
    /// The small window shown while DatabaseStructureUpdater runs the issue fixers.
    /// </summary>
    public class DatabaseUpdatePendingInformation : Form
    {
        public DatabaseUpdatePendingInformation()
        {
            Text = "Database update";
            ClientSize = new Size(360, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // With no control box the user cannot close the window, so it stays open until the
            // code that showed it closes it.
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Controls.Add(new Label { Text = "The database is being updated. Please wait...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }
}
