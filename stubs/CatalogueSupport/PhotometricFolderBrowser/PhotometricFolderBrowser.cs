// Stand-in for the photometry export dialog (PhotometricFolderBrowser) of an outside library that the catalogue
// opens before PhotometryExporter.ExportPhotometries: a plain WinForms dialog with the target folder, the export
// format and the 90° rotation choice.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace PhotometryExport
{
    public class PhotometricFolderBrowser
    {
        public bool AllowFolderCreation { get; set; }

        public string CancelText { get; set; }

        public string ExportFormatText { get; set; }

        /// <summary>
        /// The name of the format choice "original format" (PhotometryType.NONE: the files are written as stored).
        /// </summary>
        public string NoConvTex { get; set; }

        public string OKText { get; set; }

        public string TitleText { get; set; }

        /// <summary>
        /// The folder chosen at the last OK.
        /// </summary>
        public string FolderPath { get; private set; }

        public string InitialFolder { get; set; }

        public PhotometryType PhotometryType { get; private set; } = PhotometryType.NONE;

        /// <summary>
        /// Rotate IES files by 90° (the exporter applies it to IES only).
        /// </summary>
        public bool RotateBy90 { get; private set; }

        /// <summary>
        /// Shows the dialog, starting from InitialFolder and the last format and rotation. On OK a missing folder is
        /// created when AllowFolderCreation is set; otherwise the dialog stays open until the folder exists.
        /// </summary>
        public DialogResult ShowDialog()
        {
            using (var form = new Form { Text = TitleText, FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false,
                ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent, ClientSize = new System.Drawing.Size(420, 130) })
            {
                var folder = new TextBox { Text = InitialFolder, Left = 10, Top = 12, Width = 360 };
                var browse = new Button { Text = "...", Left = 378, Top = 10, Width = 32 };
                var formatLabel = new Label { Text = ExportFormatText, Left = 10, Top = 46, Width = 120 };
                var format = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Left = 135, Top = 43, Width = 130 };
                var rotate = new CheckBox { Text = "IES: rotate by 90°", Left = 275, Top = 43, Width = 140, Checked = RotateBy90 };
                var ok = new Button { Text = OKText, DialogResult = DialogResult.OK, Left = 250, Top = 95, Width = 75 };
                var cancel = new Button { Text = CancelText, DialogResult = DialogResult.Cancel, Left = 335, Top = 95, Width = 75 };

                // NONE stands first, under the caller's name for it; the other formats under their own names.
                PhotometryType[] types = Enum.GetValues(typeof(PhotometryType)).Cast<PhotometryType>().OrderBy(t => t != PhotometryType.NONE).ToArray();
                format.Items.AddRange(types.Select(t => (object)(t == PhotometryType.NONE ? NoConvTex : t.ToString())).ToArray());
                format.SelectedIndex = Array.IndexOf(types, PhotometryType);
                format.SelectedIndexChanged += (s, e) => rotate.Enabled = types[format.SelectedIndex] == PhotometryType.IES;
                rotate.Enabled = PhotometryType == PhotometryType.IES;
                browse.Click += (s, e) =>
                {
                    using (var browser = new FolderBrowserDialog { ShowNewFolderButton = AllowFolderCreation, SelectedPath = folder.Text })
                    {
                        if (browser.ShowDialog(form) == DialogResult.OK)
                            folder.Text = browser.SelectedPath;
                    }
                };
                ok.Click += (s, e) =>
                {
                    if (!Directory.Exists(folder.Text) && AllowFolderCreation && folder.Text.Trim().Length > 0)
                        Directory.CreateDirectory(folder.Text);
                    if (!Directory.Exists(folder.Text))
                        form.DialogResult = DialogResult.None;
                };
                form.Controls.AddRange(new Control[] { folder, browse, formatLabel, format, rotate, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;

                DialogResult result = form.ShowDialog();
                if (result == DialogResult.OK)
                {
                    FolderPath = folder.Text;
                    PhotometryType = types[format.SelectedIndex];
                    RotateBy90 = rotate.Checked && PhotometryType == PhotometryType.IES;
                }
                return result;
            }
        }
    }
}
