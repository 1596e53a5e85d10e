/*
 * Keeps the picture, PDF and text controls of the additional-info panel in step with per-language
 * file records. Each picture or PDF slot owns a dictionary from language ID to File. A drop loads
 * a file's bytes into the entry for the selected language, a delete button replaces that entry
 * with an empty record, and a change of picture language repaints all ten picture slots from those
 * dictionaries. Each edit sets Changed and raises _nme when a handler is attached. A checkbox
 * swaps the text tab between its single-line controls and its word-wrap controls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace Structure
{
    /// <summary>
    /// Has all the components that describe a Product's Additional Info
    /// </summary>
    public partial class AddInfoPanel : BasicToolPanel
    {
        #region Event Handlers
        /// <summary>
        /// Clears picture slot 3 for the language chosen in cmbLanguagePic, which must have a
        /// selection for the Item cast to succeed. Changed and _nme fire first, before the record
        /// is touched. Indexer assignment adds or overwrites, so the key always ends up holding a
        /// fresh File rather than being removed. That File is stamped "Pic3" with the language ID
        /// and VolatileTag false, and the slot's text, combo and image are then emptied.
        /// </summary>
        private void btnDeletePic3_Click(object sender, EventArgs e)
        {
            Changed = true;
            // The notification runs only when a handler is attached, and the click's event args
            // are passed through unchanged.
            if (_nme != null)
                _nme(this, e);

            // The key comes from the picture-language combo, not cmbLanguage, so a deletion
            // follows the language the picture tab is showing.
            int langID = ((Item)cmbLanguagePic.SelectedItem).Key;
            // A new File replaces any earlier entry; apart from the three fields set below, it
            // keeps whatever defaults File gives it.
            m_LangDepPic3[langID] = new File();
            m_LangDepPic3[langID].InternalName = "Pic3";
            m_LangDepPic3[langID].LanguageID = langID;
            m_LangDepPic3[langID].VolatileTag = false;
            txtPic3.Text = String.Empty;
            // SelectedIndex -1 leaves the combo with no selection.
            cmbPic3.SelectedIndex = -1;
            pic3.Image = null;
        }

        /// <summary>
        /// Same steps as slot 3, for slot 4; the name it stamps, "Pic4", matches the InternalName a
        /// drop on txtPic4 produces.
        /// </summary>
        private void btnDeletePic4_Click(object sender, EventArgs e)
        {
            Changed = true;
            if (_nme != null)
                _nme(this, e);

            int langID = ((Item)cmbLanguagePic.SelectedItem).Key;
            m_LangDepPic4[langID] = new File();
            m_LangDepPic4[langID].InternalName = "Pic4";
            m_LangDepPic4[langID].LanguageID = langID;
            m_LangDepPic4[langID].VolatileTag = false;
            txtPic4.Text = String.Empty;
            cmbPic4.SelectedIndex = -1;
            pic4.Image = null;
        }

        /// <summary>
        /// Slot 5 version: writes m_LangDepPic5, stamps "Pic5" and empties txtPic5, cmbPic5 and
        /// pic5.
        /// </summary>
        private void btnDeletePic5_Click(object sender, EventArgs e)
        {
            Changed = true;
            if (_nme != null)
                _nme(this, e);

            int langID = ((Item)cmbLanguagePic.SelectedItem).Key;
            m_LangDepPic5[langID] = new File();
            m_LangDepPic5[langID].InternalName = "Pic5";
            m_LangDepPic5[langID].LanguageID = langID;
            m_LangDepPic5[langID].VolatileTag = false;
            txtPic5.Text = String.Empty;
            cmbPic5.SelectedIndex = -1;
            pic5.Image = null;
        }

        /// <summary>
        /// Slot 6 version, writing m_LangDepPic6 and stamping "Pic6".
        /// </summary>
        private void btnDeletePic6_Click(object sender, EventArgs e)
        {
            Changed = true;
            if (_nme != null)
                _nme(this, e);

            int langID = ((Item)cmbLanguagePic.SelectedItem).Key;
            m_LangDepPic6[langID] = new File();
            m_LangDepPic6[langID].InternalName = "Pic6";
            m_LangDepPic6[langID].LanguageID = langID;
            m_LangDepPic6[langID].VolatileTag = false;
            txtPic6.Text = String.Empty;
            cmbPic6.SelectedIndex = -1;
            pic6.Image = null;
        }

        /// <summary>
        /// Slot 7 version, writing m_LangDepPic7 and stamping "Pic7".
        /// </summary>
        private void btnDeletePic7_Click(object sender, EventArgs e)
        {
            Changed = true;
            if (_nme != null)
                _nme(this, e);

            int langID = ((Item)cmbLanguagePic.SelectedItem).Key;
            m_LangDepPic7[langID] = new File();
            m_LangDepPic7[langID].InternalName = "Pic7";
            m_LangDepPic7[langID].LanguageID = langID;
            m_LangDepPic7[langID].VolatileTag = false;
            txtPic7.Text = String.Empty;
            cmbPic7.SelectedIndex = -1;
            pic7.Image = null;
        }

        /// <summary>
        /// Slot 8 version, writing m_LangDepPic8 and stamping "Pic8".
        /// </summary>
        private void btnDeletePic8_Click(object sender, EventArgs e)
        {
            Changed = true;
            if (_nme != null)
                _nme(this, e);

            int langID = ((Item)cmbLanguagePic.SelectedItem).Key;
            m_LangDepPic8[langID] = new File();
            m_LangDepPic8[langID].InternalName = "Pic8";
            m_LangDepPic8[langID].LanguageID = langID;
            m_LangDepPic8[langID].VolatileTag = false;
            txtPic8.Text = String.Empty;
            cmbPic8.SelectedIndex = -1;
            pic8.Image = null;
        }

        /// <summary>
        /// Slot 9 version, writing m_LangDepPic9 and stamping "Pic9".
        /// </summary>
        private void btnDeletePic9_Click(object sender, EventArgs e)
        {
            Changed = true;
            if (_nme != null)
                _nme(this, e);

            int langID = ((Item)cmbLanguagePic.SelectedItem).Key;
            m_LangDepPic9[langID] = new File();
            m_LangDepPic9[langID].InternalName = "Pic9";
            m_LangDepPic9[langID].LanguageID = langID;
            m_LangDepPic9[langID].VolatileTag = false;
            txtPic9.Text = String.Empty;
            cmbPic9.SelectedIndex = -1;
            pic9.Image = null;
        }

        /// <summary>
        /// Slot 10 version, writing m_LangDepPic10 and stamping "Pic10".
        /// </summary>
        private void btnDeletePic10_Click(object sender, EventArgs e)
        {
            Changed = true;
            if (_nme != null)
                _nme(this, e);

            int langID = ((Item)cmbLanguagePic.SelectedItem).Key;
            m_LangDepPic10[langID] = new File();
            m_LangDepPic10[langID].InternalName = "Pic10";
            m_LangDepPic10[langID].LanguageID = langID;
            m_LangDepPic10[langID].VolatileTag = false;
            txtPic10.Text = String.Empty;
            cmbPic10.SelectedIndex = -1;
            pic10.Image = null;
        }

        /// <summary>
        /// Repaints all ten picture slots for the newly chosen picture language in two passes:
        /// first every combo, text box and image is reset, then each slot whose dictionary holds
        /// the language ID is refilled from its File. Resetting first stops slots without an entry
        /// from keeping the previous language's picture. Example: switch to language 2 when only
        /// m_LangDepPic1 and m_LangDepPic5 contain key 2. Slots 1 and 5 then show their file names
        /// and decoded images, and the other eight show m_UnchangedIndicator with no image.
        /// </summary>
        private void cmbLanguagePic_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The Item cast needs a selected language; this key drives every lookup below.
            int langID = ((Item)cmbLanguagePic.SelectedItem).Key;

            cmbPic1.SelectedIndex = -1;
            cmbPic2.SelectedIndex = -1;
            cmbPic3.SelectedIndex = -1;
            cmbPic4.SelectedIndex = -1;
            cmbPic5.SelectedIndex = -1;
            cmbPic6.SelectedIndex = -1;
            cmbPic7.SelectedIndex = -1;
            cmbPic8.SelectedIndex = -1;
            cmbPic9.SelectedIndex = -1;
            cmbPic10.SelectedIndex = -1;

            // m_UnchangedIndicator stays in each text box whose slot has no entry for this
            // language.
            txtPic1.Text = m_UnchangedIndicator;
            txtPic2.Text = m_UnchangedIndicator;
            txtPic3.Text = m_UnchangedIndicator;
            txtPic4.Text = m_UnchangedIndicator;
            txtPic5.Text = m_UnchangedIndicator;
            txtPic6.Text = m_UnchangedIndicator;
            txtPic7.Text = m_UnchangedIndicator;
            txtPic8.Text = m_UnchangedIndicator;
            txtPic9.Text = m_UnchangedIndicator;
            txtPic10.Text = m_UnchangedIndicator;

            pic1.Image = null;
            pic2.Image = null;
            pic3.Image = null;
            pic4.Image = null;
            pic5.Image = null;
            pic6.Image = null;
            pic7.Image = null;
            pic8.Image = null;
            pic9.Image = null;
            pic10.Image = null;

            // A slot cleared by a delete button still has its key, so it is refilled here from the
            // empty record rather than left on the indicator text.
            if (m_LangDepPic1.ContainsKey(langID))
            {
                txtPic1.Text = m_LangDepPic1[langID].FileName;
                // The image is rebuilt from the stored bytes on every language switch rather than
                // kept per language.
                pic1.Image = Helper.Bytes2Image(m_LangDepPic1[langID].BinaryContent);
            }
            if (m_LangDepPic2.ContainsKey(langID))
            {
                txtPic2.Text = m_LangDepPic2[langID].FileName;
                pic2.Image = Helper.Bytes2Image(m_LangDepPic2[langID].BinaryContent);
            }
            if (m_LangDepPic3.ContainsKey(langID))
            {
                txtPic3.Text = m_LangDepPic3[langID].FileName;
                pic3.Image = Helper.Bytes2Image(m_LangDepPic3[langID].BinaryContent);
            }
            if (m_LangDepPic4.ContainsKey(langID))
            {
                txtPic4.Text = m_LangDepPic4[langID].FileName;
                pic4.Image = Helper.Bytes2Image(m_LangDepPic4[langID].BinaryContent);
            }
            if (m_LangDepPic5.ContainsKey(langID))
            {
                txtPic5.Text = m_LangDepPic5[langID].FileName;
                pic5.Image = Helper.Bytes2Image(m_LangDepPic5[langID].BinaryContent);
            }
            if (m_LangDepPic6.ContainsKey(langID))
            {
                txtPic6.Text = m_LangDepPic6[langID].FileName;
                pic6.Image = Helper.Bytes2Image(m_LangDepPic6[langID].BinaryContent);
            }
            if (m_LangDepPic7.ContainsKey(langID))
            {
                txtPic7.Text = m_LangDepPic7[langID].FileName;
                pic7.Image = Helper.Bytes2Image(m_LangDepPic7[langID].BinaryContent);
            }
            if (m_LangDepPic8.ContainsKey(langID))
            {
                txtPic8.Text = m_LangDepPic8[langID].FileName;
                pic8.Image = Helper.Bytes2Image(m_LangDepPic8[langID].BinaryContent);
            }
            if (m_LangDepPic9.ContainsKey(langID))
            {
                txtPic9.Text = m_LangDepPic9[langID].FileName;
                pic9.Image = Helper.Bytes2Image(m_LangDepPic9[langID].BinaryContent);
            }
            if (m_LangDepPic10.ContainsKey(langID))
            {
                txtPic10.Text = m_LangDepPic10[langID].FileName;
                pic10.Image = Helper.Bytes2Image(m_LangDepPic10[langID].BinaryContent);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Passes straight through to tabInformation, so callers can read or switch the visible
        /// tab.
        /// </summary>
        public int SelectedTabIndex
        {
            get
            {
                return tabInformation.SelectedIndex;
            }
            set
            {
                tabInformation.SelectedIndex = value;
            }
        }
        #endregion

        #region Picture Box Events

        /// <summary>
        /// Opens OriginalImageView with whatever image the box holds at the moment, which is null
        /// when the slot is empty for the shown language.
        /// </summary>
        private void pic1_Click(object sender, EventArgs e)
        {
            OriginalImageView.ShowDialog(pic1.Image);
        }

        private void pic2_Click(object sender, EventArgs e)
        {
            OriginalImageView.ShowDialog(pic2.Image);
        }

        private void pic3_Click(object sender, EventArgs e)
        {
            OriginalImageView.ShowDialog(pic3.Image);
        }

        private void pic4_Click(object sender, EventArgs e)
        {
            OriginalImageView.ShowDialog(pic4.Image);
        }

        private void pic5_Click(object sender, EventArgs e)
        {
            OriginalImageView.ShowDialog(pic5.Image);
        }

        private void pic6_Click(object sender, EventArgs e)
        {
            OriginalImageView.ShowDialog(pic6.Image);
        }

        private void pic7_Click(object sender, EventArgs e)
        {
            OriginalImageView.ShowDialog(pic7.Image);
        }

        private void pic8_Click(object sender, EventArgs e)
        {
            OriginalImageView.ShowDialog(pic8.Image);
        }

        private void pic9_Click(object sender, EventArgs e)
        {
            OriginalImageView.ShowDialog(pic9.Image);
        }

        private void pic10_Click(object sender, EventArgs e)
        {
            OriginalImageView.ShowDialog(pic10.Image);
        }

        #endregion

        #region PDF Drag N' Drops

        /// <summary>
        /// Accepts only file-drop data; any other drag gets the None effect, so the drop is
        /// refused.
        /// </summary>
        private void txtPDF2_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.All;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Loads the first dropped file into the PDF record of whichever of txtPDF1 to txtPDF10
        /// raised the event. The record is keyed by the language in cmbLanguage, not the
        /// picture-language combo. Changed, _nme and the file name in the box are all set before
        /// the file is read. If reading fails, or the sender matches no PDF box and leaves the
        /// dictionary null, the catch only blanks the text box, so Changed stays set.
        /// </summary>
        private void txtPDF2_DragDrop(object sender, DragEventArgs e)
        {
            // take the first dropped file.
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            // Only the first path is used; any further dropped files are ignored.
            string srcFile = files[0];

            // Each sender test is independent, so the last match wins; with no match the reference
            // stays null.
            Dictionary<int, File> m_LangDepPDF = null;
            if (sender == txtPDF1)
                m_LangDepPDF = m_LangDepPDF1;
            if (sender == txtPDF2)
                m_LangDepPDF = m_LangDepPDF2;
            if (sender == txtPDF3)
                m_LangDepPDF = m_LangDepPDF3;
            if (sender == txtPDF4)
                m_LangDepPDF = m_LangDepPDF4;
            if (sender == txtPDF5)
                m_LangDepPDF = m_LangDepPDF5;
            if (sender == txtPDF6)
                m_LangDepPDF = m_LangDepPDF6;
            if (sender == txtPDF7)
                m_LangDepPDF = m_LangDepPDF7;
            if (sender == txtPDF8)
                m_LangDepPDF = m_LangDepPDF8;
            if (sender == txtPDF9)
                m_LangDepPDF = m_LangDepPDF9;
            if (sender == txtPDF10)
                m_LangDepPDF = m_LangDepPDF10;

            int langID = ((Item)cmbLanguage.SelectedItem).Key;

            Changed = true;
            if (_nme != null)
                _nme(this, e);

            (sender as TextBox).Text = System.IO.Path.GetFileName(srcFile);

            try
            {
                if (!m_LangDepPDF.ContainsKey(langID))
                {
                    m_LangDepPDF.Add(langID, new File());
                    // ID -1 is set only when the entry is created here. A record already stored
                    // for this language keeps its ID and just has its content overwritten. If
                    // File2Bytes then fails, the new entry with ID -1 stays in the dictionary.
                    m_LangDepPDF[langID].ID = -1;
                }

                m_LangDepPDF[langID].BinaryContent = Helper.File2Bytes(srcFile);
                m_LangDepPDF[langID].NodeType = (int)FileNodeTypes.Project;
                m_LangDepPDF[langID].NodeSubType = (int)FileSubNodeTypes.Addinfo;
                m_LangDepPDF[langID].FileName = System.IO.Path.GetFileName(srcFile);
                // PDF records are filed under category 5; picture drops use 1.
                m_LangDepPDF[langID].FileCategory = 5;
                m_LangDepPDF[langID].LanguageID = langID;
                // InternalName is the control name with "txt" removed, e.g. txtPDF3 becomes PDF3.
                m_LangDepPDF[langID].InternalName = (sender as TextBox).Name.Replace("txt", String.Empty);
            }
            catch
            {
                (sender as TextBox).Text = String.Empty;
            }
        }

        #endregion

        #region Picture Drag N' Drops

        private void txtPic1_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.All;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Decodes the first dropped file as an image, shows it in the matching picture box, and
        /// stores its bytes in that slot's record for the language in cmbLanguagePic. Decoding
        /// comes first, so a file that is not an image fails before Changed is set or any
        /// dictionary is picked. Any failure goes to the catch. The catch drops the slot's entry
        /// for this language, blanks the text and picture boxes, and shows the import-error
        /// message.
        /// </summary>
        private void txtPic1_DragDrop(object sender, DragEventArgs e)
        {
            // take the first dropped file.
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            string srcFile = files[0];
            // The language is read before the try, so a missing selection throws here, outside the
            // catch.
            int langID = ((Item)cmbLanguagePic.SelectedItem).Key;

            Dictionary<int, File> m_LangDepPic = null;
            try
            {
                // The file is read twice: once here to build the preview image, and again below
                // for the stored bytes.
                Image img = Helper.Bytes2Image(Helper.File2Bytes(srcFile));

                // Each test sets both the preview and the target dictionary. A sender matching
                // none leaves the dictionary null, and the ContainsKey call below then throws into
                // the catch.
                if (sender == txtPic1)
                {
                    pic1.Image = img;
                    m_LangDepPic = m_LangDepPic1;
                }
                if (sender == txtPic2)
                {
                    pic2.Image = img;
                    m_LangDepPic = m_LangDepPic2;
                }
                if (sender == txtPic3)
                {
                    pic3.Image = img;
                    m_LangDepPic = m_LangDepPic3;
                }
                if (sender == txtPic4)
                {
                    pic4.Image = img;
                    m_LangDepPic = m_LangDepPic4;
                }
                if (sender == txtPic5)
                {
                    pic5.Image = img;
                    m_LangDepPic = m_LangDepPic5;
                }
                if (sender == txtPic6)
                {
                    pic6.Image = img;
                    m_LangDepPic = m_LangDepPic6;
                }
                if (sender == txtPic7)
                {
                    pic7.Image = img;
                    m_LangDepPic = m_LangDepPic7;
                }
                if (sender == txtPic8)
                {
                    pic8.Image = img;
                    m_LangDepPic = m_LangDepPic8;
                }
                if (sender == txtPic9)
                {
                    pic9.Image = img;
                    m_LangDepPic = m_LangDepPic9;
                }
                if (sender == txtPic10)
                {
                    pic10.Image = img;
                    m_LangDepPic = m_LangDepPic10;
                }

                // Changed and _nme fire only after the image has decoded, unlike the PDF drop,
                // which sets them before reading.
                Changed = true;
                if (_nme != null)
                    _nme(this, e);
                (sender as TextBox).Text = System.IO.Path.GetFileName(srcFile);


                // ID -1 marks an entry created by this drop; an existing entry keeps its ID and
                // has its fields overwritten.
                if (!m_LangDepPic.ContainsKey(langID))
                {
                    m_LangDepPic.Add(langID, new File());
                    m_LangDepPic[langID].ID = -1;
                }

                m_LangDepPic[langID].BinaryContent = Helper.File2Bytes(srcFile);
                m_LangDepPic[langID].NodeType = (int)FileNodeTypes.Project;
                m_LangDepPic[langID].NodeSubType = (int)FileSubNodeTypes.Addinfo;
                m_LangDepPic[langID].FileName = System.IO.Path.GetFileName(srcFile);
                // Pictures are filed under category 1.
                m_LangDepPic[langID].FileCategory = 1;
                m_LangDepPic[langID].LanguageID = langID;
                // e.g. txtPic7 yields Pic7, the same name btnDeletePic7_Click stamps.
                m_LangDepPic[langID].InternalName = (sender as TextBox).Name.Replace("txt", String.Empty);

                #region Check the size and quality of the picture

                // Both options are unboxed with a (long) cast, which succeeds only if the stored
                // object is a long. Any other type throws into the catch below, and the picture is
                // rejected.
                long maximumPictureSize = (long)ToolSettingsAccess.GetSessionOption("MaximumPictureSize");
                long minimumPictureQuality = (long)ToolSettingsAccess.GetSessionOption("MinimumPictureQuality");

                // The text box is rewritten from FileName after ResizeImageToSave, so it shows the
                // name the record holds once the helper has run.
                Helper.ResizeImageToSave(maximumPictureSize, minimumPictureQuality, true, m_LangDepPic[langID]);
                (sender as TextBox).Text = m_LangDepPic[langID].FileName;

                #endregion Check the size and quality of the picture
            }
            catch
            {
                // The language's entry is removed outright, not restored, so a picture this slot
                // held for the language before the drop is gone too. When decoding failed first,
                // the dictionary is still null and nothing is removed.
                if (m_LangDepPic != null)
                    if (m_LangDepPic.ContainsKey(langID))
                        m_LangDepPic.Remove(langID);

                (sender as TextBox).Text = String.Empty;
                // Only the picture box matching the sender is cleared.
                if (sender == txtPic1)
                    pic1.Image = null;
                if (sender == txtPic2)
                    pic2.Image = null;
                if (sender == txtPic3)
                    pic3.Image = null;
                if (sender == txtPic4)
                    pic4.Image = null;
                if (sender == txtPic5)
                    pic5.Image = null;
                if (sender == txtPic6)
                    pic6.Image = null;
                if (sender == txtPic7)
                    pic7.Image = null;
                if (sender == txtPic8)
                    pic8.Image = null;
                if (sender == txtPic9)
                    pic9.Image = null;
                if (sender == txtPic10)
                    pic10.Image = null;

                // The same message is shown for every failure inside the try, whatever its cause.
                MessageBox.Show(Resource1.UnableToImportPictureText, Resource1.UnableToImportPictureCaption, 
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        #endregion

        #region Text Drag N' Drops 

        /// <summary>
        /// Text boxes leave the drag effect to Helper.HandleDragEnter.
        /// </summary>
        private void txtText1_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = Helper.HandleDragEnter(sender, e);
        }

        /// <summary>
        /// Senders that are not a TextBox are ignored; for a TextBox, the helper's result is cast
        /// to string and replaces the box's whole text.
        /// </summary>
        private void txtText1_DragDrop(object sender, DragEventArgs e)
        {
            if (sender is TextBox)
            {
                (sender as TextBox).Text = (string)Helper.HandleDragDrop((sender as TextBox), e);
            }
        }

        #endregion

        #region Word-wraps for tabTexts-panel

        /// <summary>
        /// Switches the text tab between its word-wrap controls and its single-line controls,
        /// always hiding one set before showing the other. Any exception is swallowed, so a failure
        /// partway through leaves the remaining steps undone without notice.
        /// </summary>
        private void chkAllowWordWraps_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Checked means the word-wrap controls are shown and the single-line ones hidden.
                if (chkAllowWordWraps.Checked == true)
                {
                    // Hide all tab texts controls for this panel
                    HideTabTextsContentForWordWrapPanel();

                    // Show and reload all text word-wraps
                    ShowWordWraps();
                }
                else
                {
                    // Hide all text word-wraps
                    HideWordWraps();

                    // Unhide the original tab texts controls for this panel
                    ShowTabTextsContentForWordWrapPanel();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Subroutine for private event 'chkAllowWordWraps_CheckedChanged'
        /// Hides all word wraps for panel 'tabTexts'
        /// </summary>
        private void HideWordWraps()
        {
            // Hide all the controls which are allowed to contain long text over several lines
            if (labelWWP1 != null)
                labelWWP1.Hide();
            // Each of the twenty labels and twenty text boxes is null-checked, so controls that
            // were never created are skipped without error.
            if (labelWWP2 != null)
                labelWWP2.Hide();
            if (labelWWP3 != null)
                labelWWP3.Hide();
            if (labelWWP4 != null)
                labelWWP4.Hide();
            if (labelWWP5 != null)
                labelWWP5.Hide();
            if (labelWWP6 != null)
                labelWWP6.Hide();
            if (labelWWP7 != null)
                labelWWP7.Hide();
            if (labelWWP8 != null)
                labelWWP8.Hide();
            if (labelWWP9 != null)
                labelWWP9.Hide();
            if (labelWWP10 != null)
                labelWWP10.Hide();
            if (labelWWP11 != null)
                labelWWP11.Hide();
            if (labelWWP12 != null)
                labelWWP12.Hide();
            if (labelWWP13 != null)
                labelWWP13.Hide();
            if (labelWWP14 != null)
                labelWWP14.Hide();
            if (labelWWP15 != null)
                labelWWP15.Hide();
            if (labelWWP16 != null)
                labelWWP16.Hide();
            if (labelWWP17 != null)
                labelWWP17.Hide();
            if (labelWWP18 != null)
                labelWWP18.Hide();
            if (labelWWP19 != null)
                labelWWP19.Hide();
            if (labelWWP20 != null)
                labelWWP20.Hide();
            if (txtWWP1 != null)
                txtWWP1.Hide();
            if (txtWWP2 != null)
                txtWWP2.Hide();
            if (txtWWP3 != null)
                txtWWP3.Hide();
            if (txtWWP4 != null)
                txtWWP4.Hide();
            if (txtWWP5 != null)
                txtWWP5.Hide();
            if (txtWWP6 != null)
                txtWWP6.Hide();
            if (txtWWP7 != null)
                txtWWP7.Hide();
            if (txtWWP8 != null)
                txtWWP8.Hide();
            if (txtWWP9 != null)
                txtWWP9.Hide();
            if (txtWWP10 != null)
                txtWWP10.Hide();
            if (txtWWP11 != null)
                txtWWP11.Hide();
            if (txtWWP12 != null)
                txtWWP12.Hide();
            if (txtWWP13 != null)
                txtWWP13.Hide();
            if (txtWWP14 != null)
                txtWWP14.Hide();
            if (txtWWP15 != null)
                txtWWP15.Hide();
            if (txtWWP16 != null)
                txtWWP16.Hide();
            if (txtWWP17 != null)
                txtWWP17.Hide();
            if (txtWWP18 != null)
                txtWWP18.Hide();
            if (txtWWP19 != null)
                txtWWP19.Hide();
            if (txtWWP20 != null)
                txtWWP20.Hide();
        }

        /// <summary>
        /// Subroutine for private event 'chkAllowWordWraps_CheckedChanged'
        /// Hides all tab texts controls for panel 'tabTexts'
        /// </summary>
        private void HideTabTextsContentForWordWrapPanel()
        {
            // Hide all the single-line text controls
            if (labelText1 != null)
                labelText1.Hide();
            // Labels and text boxes are hidden in pairs, each label before its box; the null
            // checks let missing controls pass.
            if (txtText1 != null)
                txtText1.Hide();
            if (labelText2 != null)
                labelText2.Hide();
            if (txtText2 != null)
                txtText2.Hide();
            if (labelText3 != null)
                labelText3.Hide();
            if (txtText3 != null)
                txtText3.Hide();
            if (labelText4 != null)
                labelText4.Hide();
            if (txtText4 != null)
                txtText4.Hide();
            if (labelText5 != null)
                labelText5.Hide();
            if (txtText5 != null)
                txtText5.Hide();
            if (labelText6 != null)
                labelText6.Hide();
            if (txtText6 != null)
                txtText6.Hide();
            if (labelText7 != null)
                labelText7.Hide();
            if (txtText7 != null)
                txtText7.Hide();
            if (labelText8 != null)
                labelText8.Hide();
            if (txtText8 != null)
                txtText8.Hide();
            if (labelText9 != null)
                labelText9.Hide();
            if (txtText9 != null)
                txtText9.Hide();
            if (labelText10 != null)
                labelText10.Hide();
            if (txtText10 != null)
                txtText10.Hide();
            if (labelText11 != null)
                labelText11.Hide();
            if (txtText11 != null)
                txtText11.Hide();
            if (labelText12 != null)
                labelText12.Hide();
            if (txtText12 != null)
                txtText12.Hide();
            if (labelText13 != null)
                labelText13.Hide();
            if (txtText13 != null)
                txtText13.Hide();
            if (labelText14 != null)
                labelText14.Hide();
            if (txtText14 != null)
                txtText14.Hide();
            if (labelText15 != null)
                labelText15.Hide();
            if (txtText15 != null)
                txtText15.Hide();
            if (labelText16 != null)
                labelText16.Hide();
            if (txtText16 != null)
                txtText16.Hide();
            if (labelText17 != null)
                labelText17.Hide();
            if (txtText17 != null)
                txtText17.Hide();
            if (labelText18 != null)
                labelText18.Hide();
            if (txtText18 != null)
                txtText18.Hide();
            if (labelText19 != null)
                labelText19.Hide();
            if (txtText19 != null)
                txtText19.Hide();
            if (labelText20 != null)
                labelText20.Hide();
            if (txtText20 != null)
                txtText20.Hide();
        }

        /// <summary>
        /// Subroutine for private event 'chkAllowWordWraps_CheckedChanged'
        /// Shows all tab texts controls for panel 'tabTexts'
        /// </summary>
        private void ShowTabTextsContentForWordWrapPanel()
        {
            // Shows a label and its text box only when the label has text, so slots with no label
            // text stay hidden after switching back. Unlike the hide routines, there are no null
            // checks here: a null label throws, the empty catch ends the remaining checks, and
            // later pairs stay hidden. Example: if labels 1 to 3 have text and label 4 is empty,
            // pairs 1 to 3 are shown, pair 4 stays hidden, and checking goes on with pair 5.
            try
            {
                // Enable all the single-line text controls which contain text
                if (!String.IsNullOrEmpty(labelText1.Text))
                {
                    // Visible is set directly rather than through Show(), which has the same
                    // effect on a control.
                    labelText1.Visible = true;
                    txtText1.Visible = true;
                }
                if (!String.IsNullOrEmpty(labelText2.Text))
                {
                    labelText2.Visible = true;
                    txtText2.Visible = true;
                }
                if (!String.IsNullOrEmpty(labelText3.Text))
                {
                    labelText3.Visible = true;
                    txtText3.Visible = true;
                }
                if (!String.IsNullOrEmpty(labelText4.Text))
                {
                    labelText4.Visible = true;
                    txtText4.Visible = true;
                }
                if (!String.IsNullOrEmpty(labelText5.Text))
                {
                    labelText5.Visible = true;
                    txtText5.Visible = true;
                }
                if (!String.IsNullOrEmpty(labelText6.Text))
                {
                    labelText6.Visible = true;
                    txtText6.Visible = true;
                }
                if (!String.IsNullOrEmpty(labelText7.Text))
                {
                    labelText7.Visible = true;
                    txtText7.Visible = true;
                }
                if (!String.IsNullOrEmpty(labelText8.Text))
                {
                    labelText8.Visible = true;
                    txtText8.Visible = true;
                }
                if (!String.IsNullOrEmpty(labelText9.Text))
                {
                    labelText9.Visible = true;
                    txtText9.Visible = true;
                }
                if (!String.IsNullOrEmpty(labelText10.Text))
                {
                    labelText10.Visible = true;
                    txtText10.Visible = true;
                }
                if (!String.IsNullOrEmpty(labelText11.Text))
                {
                    labelText11.Visible = true;
                    txtText11.Visible = true;
                }
                if (!String.IsNullOrEmpty(labelText12.Text))
                {
                    labelText12.Visible = true;
                    txtText12.Visible = true;
                }
                if (!String.IsNullOrEmpty(labelText13.Text))
                {
                    labelText13.Visible = true;
                    txtText13.Visible = true;
                }
                if (!String.IsNullOrEmpty(labelText14.Text))
                {
                    labelText14.Visible = true;
                    txtText14.Visible = true;
                }
                if (!String.IsNullOrEmpty(labelText15.Text))
                {
                    labelText15.Visible = true;
                    txtText15.Visible = true;
                }
                if (!String.IsNullOrEmpty(labelText16.Text))
                {
                    labelText16.Visible = true;
                    txtText16.Visible = true;
                }
                if (!String.IsNullOrEmpty(labelText17.Text))
                {
                    labelText17.Visible = true;
                    txtText17.Visible = true;
                }
                if (!String.IsNullOrEmpty(labelText18.Text))
                {
                    labelText18.Visible = true;
                    txtText18.Visible = true;
                }
                if (!String.IsNullOrEmpty(labelText19.Text))
                {
                    labelText19.Visible = true;
                    txtText19.Visible = true;
                }
                if (!String.IsNullOrEmpty(labelText20.Text))
                {
                    labelText20.Visible = true;
                    txtText20.Visible = true;
                }
            }
            catch
            { }
        }
        #endregion Word-wraps for tabTexts-panel
    }
}
