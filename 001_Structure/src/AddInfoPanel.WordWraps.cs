/*
 * Builds, on the tabTexts page, a column made of a caption label and a rich text editor for each
 * of twenty numbered text fields whose labelTextN caption is non-empty, and copies edits in those
 * editors back into the matching txtTextN boxes. ShowWordWraps creates each labelWWPN and txtWWPN
 * pair only the first time it is needed, keeps the pair in fields, and on later calls just
 * refreshes its text and shows or hides it. Each editor is filled from its txtTextN box with
 * RtbText_TextChanged detached, then reattached, so loading text does not echo back. After that,
 * any change in any editor runs RtbText_TextChanged, which copies every existing editor of a
 * captioned field into its txtTextN box. Within this code, editors pick up later changes to
 * captions or txtTextN boxes only when ShowWordWraps runs again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Structure.Data;

using System.Data.OleDb;
using Dial.Photometry;

using Structure.Enums;

namespace Structure
{
    public partial class AddInfoPanel : BasicToolPanel 
    {       
        /// <summary>
        /// Reconciles the twenty label and editor pairs with the current captions in one pass,
        /// fields 1 to 20 in order. The blocks are independent except for the two column counters
        /// they share. Repeated calls are expected, and they create no duplicate controls because
        /// each creation is guarded by a null check on its field.
        /// </summary>
        private void ShowWordWraps()
        {
            // Every editor is 240 wide and 350 high. With columns 250 apart, neighbouring editors
            // are separated by a gap of 10 pixels.
            int sizeWWP_x = 240;
            int sizeWWP_y = 350;
            // Label and editor counters both start at x 15 and grow by the same step of 250, so
            // each caption sits above its editor's left edge, with the label at y 30 and the
            // editor at y 50.
            int distanceBetweenLabels = 250;
            int positionValueOfLabel = 15;
            int distanceBetweenRtbs = 250;
            int positionValueOfRtb = 15;
            // One border style shared by all twenty editors, applied only when an editor is
            // created.
            BorderStyle borderStyle = BorderStyle.FixedSingle;

            // A field gets a column only when its caption has text; a null or empty caption sends
            // control to the hide branch. Field 1 never advances the counters, so when it is shown
            // it always takes x 15.
            if (!string.IsNullOrEmpty(labelText1.Text))
            {
                // The pair is built only the first time the field is shown. Later calls reuse it,
                // so its Location is fixed at creation and is not recomputed when other fields are
                // later shown or hidden.
                if (labelWWP1 == null)
                {
                    labelWWP1 = new Label();
                    labelWWP1.Name = "labelWWP1";
                    labelWWP1.Location = new Point(positionValueOfLabel, 30);
                    labelWWP1.AutoSize = true;
                    // Adding the label to tabTexts.Controls makes that page its parent, so it is
                    // drawn there beside the editor created below.
                    tabTexts.Controls.Add(this.labelWWP1);
                }
                // The caption is copied on every call, even for an existing label, so a renamed
                // caption appears without the control being recreated.
                labelWWP1.Text = labelText1.Text;
                // The editor is created in the same branch as its label, so labelWWP1 and txtWWP1
                // are either both null or both set. The hide branch depends on that pairing.
                if (txtWWP1 == null)
                {
                    txtWWP1 = new RichTextBox();
                    txtWWP1.Name = "txtWWP1";
                    txtWWP1.Location = new System.Drawing.Point(positionValueOfRtb, 50);
                    txtWWP1.Size = new System.Drawing.Size(sizeWWP_x, sizeWWP_y);
                    txtWWP1.BorderStyle = borderStyle;
                    tabTexts.Controls.Add(txtWWP1);
                }
                // Show is needed because an earlier call may have hidden this pair while its
                // caption was empty.
                labelWWP1.Show();
                txtWWP1.Show();
                // Setting Text raises TextChanged. Left attached, the handler would copy the older
                // contents of editors 2 to 20 into txtText2 to txtText20 before those editors are
                // refreshed. Removing a handler that is not attached does nothing, so the first
                // call is fine. The remove-then-add pair keeps the subscription count from growing
                // on repeated calls.
                txtWWP1.TextChanged -= RtbText_TextChanged;
                // The editor always starts from the current txtText1 value, which replaces
                // anything it held from an earlier call.
                txtWWP1.Text = txtText1.Text;
                // Reattached only after the fill, so from here on typing in this editor updates
                // the txtText boxes.
                txtWWP1.TextChanged += RtbText_TextChanged;
            }
            else if (labelWWP1 != null)
            {
                // Reached only when the caption is empty and the pair already exists; a field that
                // was never shown has nothing to hide. txtWWP1 needs no null check because it is
                // created together with labelWWP1.
                labelWWP1.Hide();
                txtWWP1.Hide();
            }
            // From field 2 on, a shown field first moves both counters one column right. So x = 15
            // + 250 × (number of captioned fields among 2..N). With captions on fields 1, 3 and 4
            // only, field 1 is at 15, field 3 at 265 and field 4 at 515. With field 1 empty, field
            // 2 still starts at 265, not 15.
            if (!string.IsNullOrEmpty(labelText2.Text))
            {
                // The counters advance before the null check, so they move even when the pair
                // already exists and keeps its old location.
                positionValueOfLabel += distanceBetweenLabels;
                positionValueOfRtb += distanceBetweenRtbs;
                if (labelWWP2 == null)
                {
                    labelWWP2 = new Label();
                    labelWWP2.Name = "labelWWP2";
                    labelWWP2.Location = new Point(positionValueOfLabel, 30);
                    labelWWP2.AutoSize = true;
                    tabTexts.Controls.Add(this.labelWWP2);
                }
                labelWWP2.Text = labelText2.Text;
                if (txtWWP2 == null)
                {
                    txtWWP2 = new RichTextBox();
                    txtWWP2.Name = "txtWWP2";
                    txtWWP2.Location = new System.Drawing.Point(positionValueOfRtb, 50);
                    txtWWP2.Size = new System.Drawing.Size(sizeWWP_x, sizeWWP_y);
                    txtWWP2.BorderStyle = borderStyle;
                    tabTexts.Controls.Add(txtWWP2);
                }
                labelWWP2.Show();
                txtWWP2.Show();
                txtWWP2.TextChanged -= RtbText_TextChanged;
                // As for field 1, the handler is off during this fill so the other editors' older
                // text is not pushed into their boxes.
                txtWWP2.Text = txtText2.Text;
                txtWWP2.TextChanged += RtbText_TextChanged;
            }
            else if (labelWWP2 != null)
            {
                labelWWP2.Hide();
                // Hiding keeps the editor and its text; when field 2 is shown again, its text is
                // first overwritten from txtText2.
                txtWWP2.Hide();
            }

            // Field 3 repeats field 2's steps with its own controls. If fields 2 and 3 are both
            // captioned, it is placed at 515. If field 2 is empty, it is placed at 265.
            if (!string.IsNullOrEmpty(labelText3.Text))
            {
                positionValueOfLabel += distanceBetweenLabels;
                positionValueOfRtb += distanceBetweenRtbs;
                // Which x field 3 gets depends on which of fields 2 and 3 were captioned on the
                // call that first creates it.
                if (labelWWP3 == null)
                {
                    labelWWP3 = new Label();
                    labelWWP3.Name = "labelWWP3";
                    labelWWP3.Location = new Point(positionValueOfLabel, 30);
                    labelWWP3.AutoSize = true;
                    tabTexts.Controls.Add(this.labelWWP3);
                }
                labelWWP3.Text = labelText3.Text;
                if (txtWWP3 == null)
                {
                    txtWWP3 = new RichTextBox();
                    txtWWP3.Name = "txtWWP3";
                    txtWWP3.Location = new System.Drawing.Point(positionValueOfRtb, 50);
                    txtWWP3.Size = new System.Drawing.Size(sizeWWP_x, sizeWWP_y);
                    txtWWP3.BorderStyle = borderStyle;
                    tabTexts.Controls.Add(txtWWP3);
                }
                labelWWP3.Show();
                txtWWP3.Show();
                txtWWP3.TextChanged -= RtbText_TextChanged;
                txtWWP3.Text = txtText3.Text;
                txtWWP3.TextChanged += RtbText_TextChanged;
            }
            else if (labelWWP3 != null)
            {
                labelWWP3.Hide();
                // Field 3's editor text is left as is here and is replaced from txtText3 the next
                // time the field is shown.
                txtWWP3.Hide();
            }

            // With every field from 1 to 4 captioned, field 4 sits at 765, one step of 250 past
            // field 3.
            if (!string.IsNullOrEmpty(labelText4.Text))
            {
                positionValueOfLabel += distanceBetweenLabels;
                positionValueOfRtb += distanceBetweenRtbs;
                if (labelWWP4 == null)
                {
                    labelWWP4 = new Label();
                    labelWWP4.Name = "labelWWP4";
                    labelWWP4.Location = new Point(positionValueOfLabel, 30);
                    labelWWP4.AutoSize = true;
                    tabTexts.Controls.Add(this.labelWWP4);
                }
                labelWWP4.Text = labelText4.Text;
                if (txtWWP4 == null)
                {
                    txtWWP4 = new RichTextBox();
                    txtWWP4.Name = "txtWWP4";
                    txtWWP4.Location = new System.Drawing.Point(positionValueOfRtb, 50);
                    txtWWP4.Size = new System.Drawing.Size(sizeWWP_x, sizeWWP_y);
                    txtWWP4.BorderStyle = borderStyle;
                    tabTexts.Controls.Add(txtWWP4);
                }
                labelWWP4.Show();
                txtWWP4.Show();
                // Detaching around this fill keeps the loading of txtText4 from copying the older
                // contents of editors 5 to 20 into their boxes before they are refreshed.
                txtWWP4.TextChanged -= RtbText_TextChanged;
                txtWWP4.Text = txtText4.Text;
                txtWWP4.TextChanged += RtbText_TextChanged;
            }
            else if (labelWWP4 != null)
            {
                labelWWP4.Hide();
                txtWWP4.Hide();
            }

            // Field 5 is at 1015 when fields 2 to 5 are all captioned; its editor then spans x
            // 1015 to 1255.
            if (!string.IsNullOrEmpty(labelText5.Text))
            {
                positionValueOfLabel += distanceBetweenLabels;
                positionValueOfRtb += distanceBetweenRtbs;
                if (labelWWP5 == null)
                {
                    labelWWP5 = new Label();
                    labelWWP5.Name = "labelWWP5";
                    labelWWP5.Location = new Point(positionValueOfLabel, 30);
                    labelWWP5.AutoSize = true;
                    tabTexts.Controls.Add(this.labelWWP5);
                }
                labelWWP5.Text = labelText5.Text;
                if (txtWWP5 == null)
                {
                    txtWWP5 = new RichTextBox();
                    txtWWP5.Name = "txtWWP5";
                    txtWWP5.Location = new System.Drawing.Point(positionValueOfRtb, 50);
                    txtWWP5.Size = new System.Drawing.Size(sizeWWP_x, sizeWWP_y);
                    txtWWP5.BorderStyle = borderStyle;
                    tabTexts.Controls.Add(txtWWP5);
                }
                labelWWP5.Show();
                txtWWP5.Show();
                txtWWP5.TextChanged -= RtbText_TextChanged;
                txtWWP5.Text = txtText5.Text;
                txtWWP5.TextChanged += RtbText_TextChanged;
            }
            else if (labelWWP5 != null)
            {
                // Hiding field 5 does not shift fields 6 to 20; each keeps the x it got when it
                // was created.
                labelWWP5.Hide();
                txtWWP5.Hide();
            }
            // With all earlier fields captioned, field 6 is at 1265. The two counters stay equal
            // throughout because they start at 15 and grow by 250 together.
            if (!string.IsNullOrEmpty(labelText6.Text))
            {
                positionValueOfLabel += distanceBetweenLabels;
                positionValueOfRtb += distanceBetweenRtbs;
                if (labelWWP6 == null)
                {
                    labelWWP6 = new Label();
                    labelWWP6.Name = "labelWWP6";
                    labelWWP6.Location = new Point(positionValueOfLabel, 30);
                    labelWWP6.AutoSize = true;
                    tabTexts.Controls.Add(this.labelWWP6);
                }
                labelWWP6.Text = labelText6.Text;
                if (txtWWP6 == null)
                {
                    txtWWP6 = new RichTextBox();
                    txtWWP6.Name = "txtWWP6";
                    txtWWP6.Location = new System.Drawing.Point(positionValueOfRtb, 50);
                    txtWWP6.Size = new System.Drawing.Size(sizeWWP_x, sizeWWP_y);
                    txtWWP6.BorderStyle = borderStyle;
                    tabTexts.Controls.Add(txtWWP6);
                }
                labelWWP6.Show();
                txtWWP6.Show();
                txtWWP6.TextChanged -= RtbText_TextChanged;
                txtWWP6.Text = txtText6.Text;
                txtWWP6.TextChanged += RtbText_TextChanged;
            }
            else if (labelWWP6 != null)
            {
                labelWWP6.Hide();
                txtWWP6.Hide();
            }
            
            // Field 7 is at 1515 when fields 2 to 7 all have captions, and 250 less for each of
            // fields 2 to 6 that is empty when it is created.
            if (!string.IsNullOrEmpty(labelText7.Text))
            {
                positionValueOfLabel += distanceBetweenLabels;
                positionValueOfRtb += distanceBetweenRtbs;
                if (labelWWP7 == null)
                {
                    labelWWP7 = new Label();
                    labelWWP7.Name = "labelWWP7";
                    labelWWP7.Location = new Point(positionValueOfLabel, 30);
                    labelWWP7.AutoSize = true;
                    tabTexts.Controls.Add(this.labelWWP7);
                }
                labelWWP7.Text = labelText7.Text;
                if (txtWWP7 == null)
                {
                    txtWWP7 = new RichTextBox();
                    txtWWP7.Name = "txtWWP7";
                    txtWWP7.Location = new System.Drawing.Point(positionValueOfRtb, 50);
                    txtWWP7.Size = new System.Drawing.Size(sizeWWP_x, sizeWWP_y);
                    txtWWP7.BorderStyle = borderStyle;
                    tabTexts.Controls.Add(txtWWP7);
                }
                labelWWP7.Show();
                txtWWP7.Show();
                txtWWP7.TextChanged -= RtbText_TextChanged;
                txtWWP7.Text = txtText7.Text;
                txtWWP7.TextChanged += RtbText_TextChanged;
            }
            else if (labelWWP7 != null)
            {
                labelWWP7.Hide();
                txtWWP7.Hide();
            }

            // Field 8 lands at 1765 when every field before it is captioned. Each empty caption
            // among fields 2 to 7 pulls it back by 250, but only if that is the state on the call
            // that first creates it.
            if (!string.IsNullOrEmpty(labelText8.Text))
            {
                positionValueOfLabel += distanceBetweenLabels;
                positionValueOfRtb += distanceBetweenRtbs;
                if (labelWWP8 == null)
                {
                    labelWWP8 = new Label();
                    labelWWP8.Name = "labelWWP8";
                    labelWWP8.Location = new Point(positionValueOfLabel, 30);
                    labelWWP8.AutoSize = true;
                    tabTexts.Controls.Add(this.labelWWP8);
                }
                labelWWP8.Text = labelText8.Text;
                if (txtWWP8 == null)
                {
                    txtWWP8 = new RichTextBox();
                    txtWWP8.Name = "txtWWP8";
                    txtWWP8.Location = new System.Drawing.Point(positionValueOfRtb, 50);
                    txtWWP8.Size = new System.Drawing.Size(sizeWWP_x, sizeWWP_y);
                    txtWWP8.BorderStyle = borderStyle;
                    tabTexts.Controls.Add(txtWWP8);
                }
                labelWWP8.Show();
                txtWWP8.Show();
                txtWWP8.TextChanged -= RtbText_TextChanged;
                txtWWP8.Text = txtText8.Text;
                txtWWP8.TextChanged += RtbText_TextChanged;
            }
            else if (labelWWP8 != null)
            {
                labelWWP8.Hide();
                txtWWP8.Hide();
            }

            // Field 9 is at 2015 with all prior fields shown. As in every block, the caption is
            // refreshed even when the pair already exists.
            if (!string.IsNullOrEmpty(labelText9.Text))
            {
                positionValueOfLabel += distanceBetweenLabels;
                positionValueOfRtb += distanceBetweenRtbs;
                if (labelWWP9 == null)
                {
                    labelWWP9 = new Label();
                    labelWWP9.Name = "labelWWP9";
                    labelWWP9.Location = new Point(positionValueOfLabel, 30);
                    labelWWP9.AutoSize = true;
                    tabTexts.Controls.Add(this.labelWWP9);
                }
                labelWWP9.Text = labelText9.Text;
                if (txtWWP9 == null)
                {
                    txtWWP9 = new RichTextBox();
                    txtWWP9.Name = "txtWWP9";
                    txtWWP9.Location = new System.Drawing.Point(positionValueOfRtb, 50);
                    txtWWP9.Size = new System.Drawing.Size(sizeWWP_x, sizeWWP_y);
                    txtWWP9.BorderStyle = borderStyle;
                    tabTexts.Controls.Add(txtWWP9);
                }
                labelWWP9.Show();
                txtWWP9.Show();
                txtWWP9.TextChanged -= RtbText_TextChanged;
                txtWWP9.Text = txtText9.Text;
                txtWWP9.TextChanged += RtbText_TextChanged;
            }
            else if (labelWWP9 != null)
            {
                labelWWP9.Hide();
                txtWWP9.Hide();
            }

            // Field 10 is at 2265 when every field from 2 to 10 is captioned. The counters are
            // locals, so each call starts again from 15 no matter how many columns already exist.
            if (!string.IsNullOrEmpty(labelText10.Text))
            {
                positionValueOfLabel += distanceBetweenLabels;
                positionValueOfRtb += distanceBetweenRtbs;
                if (labelWWP10 == null)
                {
                    labelWWP10 = new Label();
                    labelWWP10.Name = "labelWWP10";
                    labelWWP10.Location = new Point(positionValueOfLabel, 30);
                    labelWWP10.AutoSize = true;
                    tabTexts.Controls.Add(this.labelWWP10);
                }
                labelWWP10.Text = labelText10.Text;
                if (txtWWP10 == null)
                {
                    txtWWP10 = new RichTextBox();
                    txtWWP10.Name = "txtWWP10";
                    txtWWP10.Location = new System.Drawing.Point(positionValueOfRtb, 50);
                    txtWWP10.Size = new System.Drawing.Size(sizeWWP_x, sizeWWP_y);
                    txtWWP10.BorderStyle = borderStyle;
                    tabTexts.Controls.Add(txtWWP10);
                }
                labelWWP10.Show();
                txtWWP10.Show();
                txtWWP10.TextChanged -= RtbText_TextChanged;
                txtWWP10.Text = txtText10.Text;
                txtWWP10.TextChanged += RtbText_TextChanged;
            }
            else if (labelWWP10 != null)
            {
                labelWWP10.Hide();
                txtWWP10.Hide();
            }
            
            // Field 11 is at 2515 when all earlier fields are captioned; its label and editor
            // still share that x.
            if (!string.IsNullOrEmpty(labelText11.Text))
            {
                positionValueOfLabel += distanceBetweenLabels;
                positionValueOfRtb += distanceBetweenRtbs;
                if (labelWWP11 == null)
                {
                    labelWWP11 = new Label();
                    labelWWP11.Name = "labelWWP11";
                    labelWWP11.Location = new Point(positionValueOfLabel, 30);
                    labelWWP11.AutoSize = true;
                    tabTexts.Controls.Add(this.labelWWP11);
                }
                labelWWP11.Text = labelText11.Text;
                if (txtWWP11 == null)
                {
                    txtWWP11 = new RichTextBox();
                    txtWWP11.Name = "txtWWP11";
                    txtWWP11.Location = new System.Drawing.Point(positionValueOfRtb, 50);
                    txtWWP11.Size = new System.Drawing.Size(sizeWWP_x, sizeWWP_y);
                    txtWWP11.BorderStyle = borderStyle;
                    tabTexts.Controls.Add(txtWWP11);
                }
                labelWWP11.Show();
                txtWWP11.Show();
                txtWWP11.TextChanged -= RtbText_TextChanged;
                txtWWP11.Text = txtText11.Text;
                txtWWP11.TextChanged += RtbText_TextChanged;
            }
            else if (labelWWP11 != null)
            {
                labelWWP11.Hide();
                txtWWP11.Hide();
            }

            // Field 12 is at 2765 with all earlier fields shown.
            if (!string.IsNullOrEmpty(labelText12.Text))
            {
                positionValueOfLabel += distanceBetweenLabels;
                positionValueOfRtb += distanceBetweenRtbs;
                if (labelWWP12 == null)
                {
                    labelWWP12 = new Label();
                    labelWWP12.Name = "labelWWP12";
                    labelWWP12.Location = new Point(positionValueOfLabel, 30);
                    labelWWP12.AutoSize = true;
                    tabTexts.Controls.Add(this.labelWWP12);
                }
                labelWWP12.Text = labelText12.Text;
                if (txtWWP12 == null)
                {
                    txtWWP12 = new RichTextBox();
                    txtWWP12.Name = "txtWWP12";
                    txtWWP12.Location = new System.Drawing.Point(positionValueOfRtb, 50);
                    txtWWP12.Size = new System.Drawing.Size(sizeWWP_x, sizeWWP_y);
                    txtWWP12.BorderStyle = borderStyle;
                    tabTexts.Controls.Add(txtWWP12);
                }
                labelWWP12.Show();
                txtWWP12.Show();
                txtWWP12.TextChanged -= RtbText_TextChanged;
                txtWWP12.Text = txtText12.Text;
                txtWWP12.TextChanged += RtbText_TextChanged;
            }
            else if (labelWWP12 != null)
            {
                labelWWP12.Hide();
                txtWWP12.Hide();
            }
            
            // Field 13 is at 3015 with all earlier fields shown; its editor still starts at y 50
            // below its caption at y 30.
            if (!string.IsNullOrEmpty(labelText13.Text))
            {
                positionValueOfLabel += distanceBetweenLabels;
                positionValueOfRtb += distanceBetweenRtbs;
                if (labelWWP13 == null)
                {
                    labelWWP13 = new Label();
                    labelWWP13.Name = "labelWWP13";
                    labelWWP13.Location = new Point(positionValueOfLabel, 30);
                    labelWWP13.AutoSize = true;
                    tabTexts.Controls.Add(this.labelWWP13);
                }
                labelWWP13.Text = labelText13.Text;
                if (txtWWP13 == null)
                {
                    txtWWP13 = new RichTextBox();
                    txtWWP13.Name = "txtWWP13";
                    txtWWP13.Location = new System.Drawing.Point(positionValueOfRtb, 50);
                    txtWWP13.Size = new System.Drawing.Size(sizeWWP_x, sizeWWP_y);
                    txtWWP13.BorderStyle = borderStyle;
                    tabTexts.Controls.Add(txtWWP13);
                }
                labelWWP13.Show();
                txtWWP13.Show();
                txtWWP13.TextChanged -= RtbText_TextChanged;
                txtWWP13.Text = txtText13.Text;
                txtWWP13.TextChanged += RtbText_TextChanged;
            }
            else if (labelWWP13 != null)
            {
                labelWWP13.Hide();
                txtWWP13.Hide();
            }

            // Field 14 is at 3265 when fields 2 to 14 are all captioned.
            if (!string.IsNullOrEmpty(labelText14.Text))
            {
                positionValueOfLabel += distanceBetweenLabels;
                positionValueOfRtb += distanceBetweenRtbs;
                if (labelWWP14 == null)
                {
                    labelWWP14 = new Label();
                    labelWWP14.Name = "labelWWP14";
                    labelWWP14.Location = new Point(positionValueOfLabel, 30);
                    labelWWP14.AutoSize = true;
                    tabTexts.Controls.Add(this.labelWWP14);
                }
                labelWWP14.Text = labelText14.Text;
                if (txtWWP14 == null)
                {
                    txtWWP14 = new RichTextBox();
                    txtWWP14.Name = "txtWWP14";
                    txtWWP14.Location = new System.Drawing.Point(positionValueOfRtb, 50);
                    txtWWP14.Size = new System.Drawing.Size(sizeWWP_x, sizeWWP_y);
                    txtWWP14.BorderStyle = borderStyle;
                    tabTexts.Controls.Add(txtWWP14);
                }
                labelWWP14.Show();
                txtWWP14.Show();
                txtWWP14.TextChanged -= RtbText_TextChanged;
                txtWWP14.Text = txtText14.Text;
                txtWWP14.TextChanged += RtbText_TextChanged;
            }
            else if (labelWWP14 != null)
            {
                labelWWP14.Hide();
                txtWWP14.Hide();
            }
            
            // Field 15 is at 3515 with every earlier field shown.
            if (!string.IsNullOrEmpty(labelText15.Text))
            {
                positionValueOfLabel += distanceBetweenLabels;
                positionValueOfRtb += distanceBetweenRtbs;
                if (labelWWP15 == null)
                {
                    labelWWP15 = new Label();
                    labelWWP15.Name = "labelWWP15";
                    labelWWP15.Location = new Point(positionValueOfLabel, 30);
                    labelWWP15.AutoSize = true;
                    tabTexts.Controls.Add(this.labelWWP15);
                }
                labelWWP15.Text = labelText15.Text;
                if (txtWWP15 == null)
                {
                    txtWWP15 = new RichTextBox();
                    txtWWP15.Name = "txtWWP15";
                    txtWWP15.Location = new System.Drawing.Point(positionValueOfRtb, 50);
                    txtWWP15.Size = new System.Drawing.Size(sizeWWP_x, sizeWWP_y);
                    txtWWP15.BorderStyle = borderStyle;
                    tabTexts.Controls.Add(txtWWP15);
                }
                labelWWP15.Show();
                txtWWP15.Show();
                txtWWP15.TextChanged -= RtbText_TextChanged;
                txtWWP15.Text = txtText15.Text;
                txtWWP15.TextChanged += RtbText_TextChanged;
            }
            else if (labelWWP15 != null)
            {
                labelWWP15.Hide();
                txtWWP15.Hide();
            }

            // Field 16 is at 3765 with every earlier field shown.
            if (!string.IsNullOrEmpty(labelText16.Text))
            {
                positionValueOfLabel += distanceBetweenLabels;
                positionValueOfRtb += distanceBetweenRtbs;
                if (labelWWP16 == null)
                {
                    labelWWP16 = new Label();
                    labelWWP16.Name = "labelWWP16";
                    labelWWP16.Location = new Point(positionValueOfLabel, 30);
                    labelWWP16.AutoSize = true;
                    tabTexts.Controls.Add(this.labelWWP16);
                }
                labelWWP16.Text = labelText16.Text;
                if (txtWWP16 == null)
                {
                    txtWWP16 = new RichTextBox();
                    txtWWP16.Name = "txtWWP16";
                    txtWWP16.Location = new System.Drawing.Point(positionValueOfRtb, 50);
                    txtWWP16.Size = new System.Drawing.Size(sizeWWP_x, sizeWWP_y);
                    txtWWP16.BorderStyle = borderStyle;
                    tabTexts.Controls.Add(txtWWP16);
                }
                labelWWP16.Show();
                txtWWP16.Show();
                txtWWP16.TextChanged -= RtbText_TextChanged;
                txtWWP16.Text = txtText16.Text;
                txtWWP16.TextChanged += RtbText_TextChanged;
            }
            else if (labelWWP16 != null)
            {
                labelWWP16.Hide();
                txtWWP16.Hide();
            }
            
            // Field 17 is at 4015 with every earlier field shown.
            if (!string.IsNullOrEmpty(labelText17.Text))
            {
                positionValueOfLabel += distanceBetweenLabels;
                positionValueOfRtb += distanceBetweenRtbs;
                if (labelWWP17 == null)
                {
                    labelWWP17 = new Label();
                    labelWWP17.Name = "labelWWP17";
                    labelWWP17.Location = new Point(positionValueOfLabel, 30);
                    labelWWP17.AutoSize = true;
                    tabTexts.Controls.Add(this.labelWWP17);
                }
                labelWWP17.Text = labelText17.Text;
                if (txtWWP17 == null)
                {
                    txtWWP17 = new RichTextBox();
                    txtWWP17.Name = "txtWWP17";
                    txtWWP17.Location = new System.Drawing.Point(positionValueOfRtb, 50);
                    txtWWP17.Size = new System.Drawing.Size(sizeWWP_x, sizeWWP_y);
                    txtWWP17.BorderStyle = borderStyle;
                    tabTexts.Controls.Add(txtWWP17);
                }
                labelWWP17.Show();
                txtWWP17.Show();
                txtWWP17.TextChanged -= RtbText_TextChanged;
                txtWWP17.Text = txtText17.Text;
                txtWWP17.TextChanged += RtbText_TextChanged;
            }
            else if (labelWWP17 != null)
            {
                labelWWP17.Hide();
                txtWWP17.Hide();
            }
            
            // Field 18 is at 4265 with every earlier field shown.
            if (!string.IsNullOrEmpty(labelText18.Text))
            {
                positionValueOfLabel += distanceBetweenLabels;
                positionValueOfRtb += distanceBetweenRtbs;
                if (labelWWP18 == null)
                {
                    labelWWP18 = new Label();
                    labelWWP18.Name = "labelWWP18";
                    labelWWP18.Location = new Point(positionValueOfLabel, 30);
                    labelWWP18.AutoSize = true;
                    tabTexts.Controls.Add(this.labelWWP18);
                }
                labelWWP18.Text = labelText18.Text;
                if (txtWWP18 == null)
                {
                    txtWWP18 = new RichTextBox();
                    txtWWP18.Name = "txtWWP18";
                    txtWWP18.Location = new System.Drawing.Point(positionValueOfRtb, 50);
                    txtWWP18.Size = new System.Drawing.Size(sizeWWP_x, sizeWWP_y);
                    txtWWP18.BorderStyle = borderStyle;
                    tabTexts.Controls.Add(txtWWP18);
                }
                labelWWP18.Show();
                txtWWP18.Show();
                txtWWP18.TextChanged -= RtbText_TextChanged;
                txtWWP18.Text = txtText18.Text;
                txtWWP18.TextChanged += RtbText_TextChanged;
            }
            else if (labelWWP18 != null)
            {
                labelWWP18.Hide();
                txtWWP18.Hide();
            }

            // Field 19 is at 4515 with every earlier field shown.
            if (!string.IsNullOrEmpty(labelText19.Text))
            {
                positionValueOfLabel += distanceBetweenLabels;
                positionValueOfRtb += distanceBetweenRtbs;
                if (labelWWP19 == null)
                {
                    labelWWP19 = new Label();
                    labelWWP19.Name = "labelWWP19";
                    labelWWP19.Location = new Point(positionValueOfLabel, 30);
                    labelWWP19.AutoSize = true;
                    tabTexts.Controls.Add(this.labelWWP19);
                }
                labelWWP19.Text = labelText19.Text;
                if (txtWWP19 == null)
                {
                    txtWWP19 = new RichTextBox();
                    txtWWP19.Name = "txtWWP19";
                    txtWWP19.Location = new System.Drawing.Point(positionValueOfRtb, 50);
                    txtWWP19.Size = new System.Drawing.Size(sizeWWP_x, sizeWWP_y);
                    txtWWP19.BorderStyle = borderStyle;
                    tabTexts.Controls.Add(txtWWP19);
                }
                labelWWP19.Show();
                txtWWP19.Show();
                txtWWP19.TextChanged -= RtbText_TextChanged;
                txtWWP19.Text = txtText19.Text;
                txtWWP19.TextChanged += RtbText_TextChanged;
            }
            else if (labelWWP19 != null)
            {
                labelWWP19.Hide();
                txtWWP19.Hide();
            }
            
            // Field 20, the last, is at 4765 when all twenty captions are set; its editor's right
            // edge is then at 5005.
            if (!string.IsNullOrEmpty(labelText20.Text))
            {
                positionValueOfLabel += distanceBetweenLabels;
                positionValueOfRtb += distanceBetweenRtbs;
                if (labelWWP20 == null)
                {
                    labelWWP20 = new Label();
                    labelWWP20.Name = "labelWWP20";
                    labelWWP20.Location = new Point(positionValueOfLabel, 30);
                    labelWWP20.AutoSize = true;
                    tabTexts.Controls.Add(this.labelWWP20);
                }
                labelWWP20.Text = labelText20.Text;
                if (txtWWP20 == null)
                {
                    txtWWP20 = new RichTextBox();
                    txtWWP20.Name = "txtWWP20";
                    txtWWP20.Location = new System.Drawing.Point(positionValueOfRtb, 50);
                    txtWWP20.Size = new System.Drawing.Size(sizeWWP_x, sizeWWP_y);
                    txtWWP20.BorderStyle = borderStyle;
                    tabTexts.Controls.Add(txtWWP20);
                }
                labelWWP20.Show();
                txtWWP20.Show();
                txtWWP20.TextChanged -= RtbText_TextChanged;
                txtWWP20.Text = txtText20.Text;
                txtWWP20.TextChanged += RtbText_TextChanged;
            }
            else if (labelWWP20 != null)
            {
                // Once this final block finishes, every pair matches its caption state: shown and
                // refreshed, hidden, or never created if the field has never had a caption.
                labelWWP20.Hide();
                txtWWP20.Hide();
            }
            
        }

        /// <summary>
        /// One handler serves all twenty editors and ignores sender. Any change in one editor
        /// copies every shown editor back into its field, up to twenty assignments per keystroke.
        /// A field whose label gained text after the last ShowWordWraps call has no txtWWP editor
        /// yet and is skipped until the next call.
        /// </summary>
        private void RtbText_TextChanged(object sender, EventArgs e)
        {
            // Each guard tests the caption text and whether the editor exists, not whether it is
            // visible. An editor whose caption was cleared after the last ShowWordWraps call stops
            // being copied even though it is still on screen.
            if (!string.IsNullOrEmpty(labelText1.Text) && txtWWP1 != null)
            {
                // Because every qualifying field is copied, not only the sender's, txtText1 is
                // overwritten with its editor's text even when only another editor changed.
                txtText1.Text = txtWWP1.Text;
            }
            if (!string.IsNullOrEmpty(labelText2.Text) && txtWWP2 != null)
            {
                txtText2.Text = txtWWP2.Text;
            }
            if (!string.IsNullOrEmpty(labelText3.Text) && txtWWP3 != null)
            {
                txtText3.Text = txtWWP3.Text;
            }
            if (!string.IsNullOrEmpty(labelText4.Text) && txtWWP4 != null)
            {
                txtText4.Text = txtWWP4.Text;
            }
            if (!string.IsNullOrEmpty(labelText5.Text) && txtWWP5 != null)
            {
                txtText5.Text = txtWWP5.Text;
            }
            if (!string.IsNullOrEmpty(labelText6.Text) && txtWWP6 != null)
            {
                txtText6.Text = txtWWP6.Text;
            }
            if (!string.IsNullOrEmpty(labelText7.Text) && txtWWP7 != null)
            {
                txtText7.Text = txtWWP7.Text;
            }
            if (!string.IsNullOrEmpty(labelText8.Text) && txtWWP8 != null)
            {
                txtText8.Text = txtWWP8.Text;
            }
            if (!string.IsNullOrEmpty(labelText9.Text) && txtWWP9 != null)
            {
                txtText9.Text = txtWWP9.Text;
            }
            if (!string.IsNullOrEmpty(labelText10.Text) && txtWWP10 != null)
            {
                // A field with an empty caption is skipped, so its txtText box keeps its value
                // however the editors change.
                txtText10.Text = txtWWP10.Text;
            }
            if (!string.IsNullOrEmpty(labelText11.Text) && txtWWP11 != null)
            {
                txtText11.Text = txtWWP11.Text;
            }
            if (!string.IsNullOrEmpty(labelText12.Text) && txtWWP12 != null)
            {
                txtText12.Text = txtWWP12.Text;
            }
            if (!string.IsNullOrEmpty(labelText13.Text) && txtWWP13 != null)
            {
                txtText13.Text = txtWWP13.Text;
            }
            if (!string.IsNullOrEmpty(labelText14.Text) && txtWWP14 != null)
            {
                txtText14.Text = txtWWP14.Text;
            }
            if (!string.IsNullOrEmpty(labelText15.Text) && txtWWP15 != null)
            {
                txtText15.Text = txtWWP15.Text;
            }
            if (!string.IsNullOrEmpty(labelText16.Text) && txtWWP16 != null)
            {
                txtText16.Text = txtWWP16.Text;
            }
            if (!string.IsNullOrEmpty(labelText17.Text) && txtWWP17 != null)
            {
                txtText17.Text = txtWWP17.Text;
            }
            if (!string.IsNullOrEmpty(labelText18.Text) && txtWWP18 != null)
            {
                txtText18.Text = txtWWP18.Text;
            }
            if (!string.IsNullOrEmpty(labelText19.Text) && txtWWP19 != null)
            {
                txtText19.Text = txtWWP19.Text;
            }
            if (!string.IsNullOrEmpty(labelText20.Text) && txtWWP20 != null)
            {
                // The last guard. The handler only assigns to the txtText boxes and never writes
                // to an editor, so it does not retrigger itself through the editors it reads.
                txtText20.Text = txtWWP20.Text;
            }
        }
    }
}
