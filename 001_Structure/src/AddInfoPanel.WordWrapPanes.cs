using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DBI;

namespace Structure
{
    public partial class AddInfoPanel : BasicToolPanel
    {
        /// <summary>
        /// Creates the word wrap panes.
        /// </summary>
        /// <param name="tabPage">The tab page.</param>
        private void CreateWordWrapPanes(TabPage tabPage)
        {
            var sizeWWP_x = 160;
            var sizeWWP_y = 150;
            var distanceBetweenLabels = 170;
            var positionValueOfLabel = 10;
            var distanceBetweenRtbs = 170;
            var positionValueOfRtb = 10;

            var borderStyle = BorderStyle.None;
            
            // Rebuilds pane idx: disposes any earlier "labelWWP" and
            // "txtWWP" controls with that index, then creates a new label and rich text box that
            // copy the text of "labelText" + idx.
            Action<TabPage, int> rebuildPane = (parent, idx) =>
            {
                Label label = null;
                // deletes the word wrap controls with the given index
                foreach (Control control in parent.Controls.Cast<Control>().ToArray())
                {
                    if (control.Name.Equals("labelText" + idx))
                        label = control as Label;
                    if ((control.Name.Equals("labelWWP" + idx) || (control.Name.Equals("txtWWP" + idx))))
                        control.Dispose();
                }

                // No pane is created when the source label is missing or blank. The positions then
                // do not advance, so later panes close up.
                if (label == null || string.IsNullOrWhiteSpace(label.Text)) 
                    return;

                var newLabel = new Label()
                {
                    Name = "labelWWP" + idx,
                    Location = new Point(positionValueOfLabel, 30),
                    AutoSize = true,
                    Text = label.Text,
                    Tag = "IsWordWrapLabel"
                };
                parent.Controls.Add(newLabel);  // Adding a child control
                newLabel.Show();                // Make it visible

                var newTxtBox = new RichTextBox()
                {
                    Name = "txtWWP" + idx,

                    Location = new Point(positionValueOfRtb, 50),
                    Size = new Size(sizeWWP_x, sizeWWP_y),
                    BorderStyle = borderStyle,
                    Text = label.Text,
                };
                parent.Controls.Add(newTxtBox);                // Adding a child control
                newTxtBox.TextChanged += RtbText_TextChanged;  // Adding the listener
                newTxtBox.Show();                              // Make it visible

                // Offsets grow only for each created pane. For example, with only panes 1 and 3
                // filled, pane 3 sits at x = 180.
                positionValueOfLabel += distanceBetweenLabels;
                positionValueOfRtb += distanceBetweenRtbs;
            };

            // Indices 1 to 6 are processed in order, which fixes the left-to-right order of the
            // panes.
            for (var i = 1; i <= 6; i++)
                rebuildPane(tabPage, i);
        }
    } // end public class AddInfoPanel : BasicToolPanel
}
