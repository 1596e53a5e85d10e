using System.Drawing;
using System.Windows.Forms;
using CatalogueResource = StandardCatalogue.Properties.Localization.CatalogueResource;

namespace StandardCatalogue
{
    /// <summary>
    /// Borderless start-up window with the catalogue's title and a progress bar that the loading steps advance.
    /// </summary>
    public class SplashScreen : Form
    {
        private readonly ProgressBar _progressBar = new ProgressBar { Dock = DockStyle.Bottom };

        public SplashScreen()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.White;
            Size = new Size(400, 150);
            Controls.Add(new Label { Text = CatalogueResource.WindowTitle, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            Controls.Add(_progressBar);
        }

        public void Init(int min, int max, int step)
        {
            _progressBar.Minimum = min;
            _progressBar.Maximum = max;
            _progressBar.Step = step;
        }

        public void PerformStep()
        {
            _progressBar.PerformStep();
            // The UI thread is busy loading, so the bar is painted now rather than at the next message.
            _progressBar.Update();
        }
    }
}
