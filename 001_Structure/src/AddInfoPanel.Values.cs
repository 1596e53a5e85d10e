/*
 * Moves values between the panel's controls and file or text objects, in three groups: ten pdf
 * slots, ten picture slots and twenty additional-text boxes. Pdf and picture files are kept per
 * slot in dictionaries keyed by the Key of the Item selected in cmbLanguage. The Set methods store
 * a file under that key and show its file name, plus the decoded image for pictures. The Get
 * methods read the stored file back by its text box name. Slots are chosen from a file's
 * InternalName, such as "PDF3" or "Pic3", and the text boxes map to fixed InformationTypeID
 * values. The language combo should hold the same selection during a Set call and the later Get
 * call, or the two address different dictionary entries.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Structure
{
    /// <summary>
    /// The panel where the user can insert additional information pictures and texts
    /// </summary>
    public partial class AddInfoPanel : BasicToolPanel
    {
        /// <summary>
        /// Returns the pdf file object which is associated with the pdf text box
        /// </summary>
        /// <param name="pdfTextBoxName">Name of the pdf text box</param>
        /// <returns>The pdf file object</returns>
        public File GetPdfValues(string pdfTextBoxName)
        {
            // The language is read first because every pdf file is stored under a language key.
            // With nothing selected, no dictionary entry can be addressed, so the method skips all
            // ten slots and returns null.
            if (this.cmbLanguage.SelectedItem != null)
            {
                // The selected item is cast to Item, so the combo must hold Item objects; any
                // other type makes this cast throw InvalidCastException. Its Key is the one
                // dictionary key used for all ten slots below.
                int selectedLanguageKey = ((Item)this.cmbLanguage.SelectedItem).Key;

                // A slot matches only when its text box Name equals the argument exactly, and the
                // comparison is case-sensitive. A slot with no file for the selected language is
                // skipped, so null is returned for it.
                if (this.m_LangDepPDF1.ContainsKey(selectedLanguageKey) && this.txtPDF1.Name == pdfTextBoxName)
                {
                    // Example: key 2 is selected and m_LangDepPDF1 holds entries for keys 1 and 2.
                    // Passing txtPDF1.Name returns the entry under key 2, which is the object
                    // SetPdfValues stored for "PDF1" while key 2 was selected.
                    return this.m_LangDepPDF1[selectedLanguageKey];
                }
                else if (this.m_LangDepPDF2.ContainsKey(selectedLanguageKey) && this.txtPDF2.Name == pdfTextBoxName)
                {
                    // The branches run in slot order and the first true condition wins. Each
                    // branch compares a different text box Name, so when the ten names differ, at
                    // most one branch can match.
                    return this.m_LangDepPDF2[selectedLanguageKey];
                }
                else if (this.m_LangDepPDF3.ContainsKey(selectedLanguageKey) && this.txtPDF3.Name == pdfTextBoxName)
                {
                    return this.m_LangDepPDF3[selectedLanguageKey];
                }
                else if (this.m_LangDepPDF4.ContainsKey(selectedLanguageKey) && this.txtPDF4.Name == pdfTextBoxName)
                {
                    return this.m_LangDepPDF4[selectedLanguageKey];
                }
                else if (this.m_LangDepPDF5.ContainsKey(selectedLanguageKey) && this.txtPDF5.Name == pdfTextBoxName)
                {
                    return this.m_LangDepPDF5[selectedLanguageKey];
                }
                else if (this.m_LangDepPDF6.ContainsKey(selectedLanguageKey) && this.txtPDF6.Name == pdfTextBoxName)
                {
                    return this.m_LangDepPDF6[selectedLanguageKey];
                }
                else if (this.m_LangDepPDF7.ContainsKey(selectedLanguageKey) && this.txtPDF7.Name == pdfTextBoxName)
                {
                    return this.m_LangDepPDF7[selectedLanguageKey];
                }
                else if (this.m_LangDepPDF8.ContainsKey(selectedLanguageKey) && this.txtPDF8.Name == pdfTextBoxName)
                {
                    return this.m_LangDepPDF8[selectedLanguageKey];
                }
                else if (this.m_LangDepPDF9.ContainsKey(selectedLanguageKey) && this.txtPDF9.Name == pdfTextBoxName)
                {
                    return this.m_LangDepPDF9[selectedLanguageKey];
                }
                else if (this.m_LangDepPDF10.ContainsKey(selectedLanguageKey) && this.txtPDF10.Name == pdfTextBoxName)
                {
                    // This is the last slot checked. The name of any other control, such as a
                    // picture or text box, gets no match and falls through to null.
                    return this.m_LangDepPDF10[selectedLanguageKey];
                }
            }

            // This is reached when no language is selected, when the name matches no pdf text box,
            // or when the matching slot holds no file for the selected language.
            return null;
        }

        /// <summary>
        /// Returns the text box control which is associated with the pdf file
        /// </summary>
        /// <param name="pdfFile">pdf file object</param>
        /// <returns>The text box obj</returns>
        public TextBox SetPdfValues(File pdfFile)
        {
            // A null file returns null at once and changes neither the dictionaries nor any text
            // box.
            if (pdfFile != null)
            {
                // Unlike GetPdfValues, which returns null when no language is selected, this
                // method still stores the file, using 0 as the key. GetPdfValues reads a file
                // stored that way back only when the selected Item itself has key 0.
                int selectedLanguageKey = 0;
                if (this.cmbLanguage.SelectedItem != null)
                {
                    // This is the same cast as in GetPdfValues, so the combo's items must be Item
                    // objects here too.
                    selectedLanguageKey = ((Item)this.cmbLanguage.SelectedItem).Key;
                }

                // The slot is chosen by exact, case-sensitive equality on InternalName, so "PDF1"
                // and "PDF10" never collide. A value such as "pdf1" or "PDF11" matches no branch
                // and leads to the null return at the end.
                if (pdfFile.InternalName == "PDF1")
                {
                    // The check keeps one entry per language key in the slot. An existing entry is
                    // replaced, otherwise a new one is added. Add on its own would throw
                    // ArgumentException on a second file for the same language.
                    if (this.m_LangDepPDF1.ContainsKey(selectedLanguageKey))
                    {
                        // Replacing drops the slot's reference to the earlier file object for this
                        // language. Other language keys in the same dictionary are left as they
                        // are.
                        this.m_LangDepPDF1[selectedLanguageKey] = pdfFile;
                    }
                    else
                    {
                        // Adding creates the slot's first entry for this language, and a later
                        // GetPdfValues call finds it under the same key.
                        this.m_LangDepPDF1.Add(selectedLanguageKey, pdfFile);
                    }

                    // The text box shows only the file name. The file object itself stays in the
                    // dictionary, which is where GetPdfValues reads it from later.
                    this.txtPDF1.Text = pdfFile.FileName;

                    // The returned box is the control that now shows this file. GetPdfTxtBox
                    // returns the same box for the same InternalName but stores nothing.
                    return this.txtPDF1;
                }
                else if (pdfFile.InternalName == "PDF2")
                {
                    // Each further slot repeats the same store, show and return steps with its own
                    // dictionary and text box. Only the InternalName literal changes.
                    if (this.m_LangDepPDF2.ContainsKey(selectedLanguageKey))
                    {
                        this.m_LangDepPDF2[selectedLanguageKey] = pdfFile;
                    }
                    else
                    {
                        this.m_LangDepPDF2.Add(selectedLanguageKey, pdfFile);
                    }

                    this.txtPDF2.Text = pdfFile.FileName;

                    return this.txtPDF2;
                }
                else if (pdfFile.InternalName == "PDF3")
                {
                    if (this.m_LangDepPDF3.ContainsKey(selectedLanguageKey))
                    {
                        this.m_LangDepPDF3[selectedLanguageKey] = pdfFile;
                    }
                    else
                    {
                        this.m_LangDepPDF3.Add(selectedLanguageKey, pdfFile);
                    }

                    this.txtPDF3.Text = pdfFile.FileName;

                    return this.txtPDF3;
                }
                else if (pdfFile.InternalName == "PDF4")
                {
                    if (this.m_LangDepPDF4.ContainsKey(selectedLanguageKey))
                    {
                        this.m_LangDepPDF4[selectedLanguageKey] = pdfFile;
                    }
                    else
                    {
                        this.m_LangDepPDF4.Add(selectedLanguageKey, pdfFile);
                    }

                    this.txtPDF4.Text = pdfFile.FileName;

                    return this.txtPDF4;
                }
                else if (pdfFile.InternalName == "PDF5")
                {
                    if (this.m_LangDepPDF5.ContainsKey(selectedLanguageKey))
                    {
                        this.m_LangDepPDF5[selectedLanguageKey] = pdfFile;
                    }
                    else
                    {
                        this.m_LangDepPDF5.Add(selectedLanguageKey, pdfFile);
                    }

                    this.txtPDF5.Text = pdfFile.FileName;

                    return this.txtPDF5;
                }
                else if (pdfFile.InternalName == "PDF6")
                {
                    if (this.m_LangDepPDF6.ContainsKey(selectedLanguageKey))
                    {
                        this.m_LangDepPDF6[selectedLanguageKey] = pdfFile;
                    }
                    else
                    {
                        this.m_LangDepPDF6.Add(selectedLanguageKey, pdfFile);
                    }

                    this.txtPDF6.Text = pdfFile.FileName;

                    return this.txtPDF6;
                }
                else if (pdfFile.InternalName == "PDF7")
                {
                    if (this.m_LangDepPDF7.ContainsKey(selectedLanguageKey))
                    {
                        this.m_LangDepPDF7[selectedLanguageKey] = pdfFile;
                    }
                    else
                    {
                        this.m_LangDepPDF7.Add(selectedLanguageKey, pdfFile);
                    }

                    this.txtPDF7.Text = pdfFile.FileName;

                    return this.txtPDF7;
                }
                else if (pdfFile.InternalName == "PDF8")
                {
                    if (this.m_LangDepPDF8.ContainsKey(selectedLanguageKey))
                    {
                        this.m_LangDepPDF8[selectedLanguageKey] = pdfFile;
                    }
                    else
                    {
                        this.m_LangDepPDF8.Add(selectedLanguageKey, pdfFile);
                    }

                    this.txtPDF8.Text = pdfFile.FileName;

                    return this.txtPDF8;
                }
                else if (pdfFile.InternalName == "PDF9")
                {
                    if (this.m_LangDepPDF9.ContainsKey(selectedLanguageKey))
                    {
                        this.m_LangDepPDF9[selectedLanguageKey] = pdfFile;
                    }
                    else
                    {
                        this.m_LangDepPDF9.Add(selectedLanguageKey, pdfFile);
                    }

                    this.txtPDF9.Text = pdfFile.FileName;

                    return this.txtPDF9;
                }
                else if (pdfFile.InternalName == "PDF10")
                {
                    // "PDF10" is the last name handled, so the literals cover exactly "PDF1" to
                    // "PDF10".
                    if (this.m_LangDepPDF10.ContainsKey(selectedLanguageKey))
                    {
                        this.m_LangDepPDF10[selectedLanguageKey] = pdfFile;
                    }
                    else
                    {
                        this.m_LangDepPDF10.Add(selectedLanguageKey, pdfFile);
                    }

                    this.txtPDF10.Text = pdfFile.FileName;

                    return this.txtPDF10;
                }
            }

            // This is reached for a null file or for an InternalName outside "PDF1" to "PDF10". In
            // both cases no dictionary or text box was changed, so a caller can read null as
            // nothing stored.
            return null;
        }

        /// <summary>
        /// Returns all pdf controls
        /// </summary>
        /// <returns>List with pdf controls</returns>
        public List<TextBox> GetPdfControls()
        {
            // A new list is built on each call, in slot order one to ten. A caller can change the
            // list without affecting the panel, but the TextBox objects in it are the panel's own
            // controls.
            return new List<TextBox> { this.txtPDF1, this.txtPDF2, this.txtPDF3, this.txtPDF4, this.txtPDF5,
                                        this.txtPDF6, this.txtPDF7, this.txtPDF8, this.txtPDF9, this.txtPDF10 };
        }

        /// <summary>
        /// Returns the text box which is associated with the pdf file object
        /// </summary>
        /// <param name="pdfFile">The pdf file object</param>
        /// <returns>The text box obj</returns>
        public TextBox GetPdfTxtBox(File pdfFile)
        {
            // This is a plain lookup from InternalName to control. It reads neither the language
            // combo nor any dictionary, so it returns a box even when no file has been stored for
            // the slot.
            if (pdfFile != null)
            {
                // Matching uses the same exact literals as SetPdfValues, so for any file both
                // methods name the same text box.
                if (pdfFile.InternalName == "PDF1")
                {
                    return this.txtPDF1;
                }
                else if (pdfFile.InternalName == "PDF2")
                {
                    return this.txtPDF2;
                }
                else if (pdfFile.InternalName == "PDF3")
                {
                    return this.txtPDF3;
                }
                else if (pdfFile.InternalName == "PDF4")
                {
                    return this.txtPDF4;
                }
                else if (pdfFile.InternalName == "PDF5")
                {
                    return this.txtPDF5;
                }
                else if (pdfFile.InternalName == "PDF6")
                {
                    return this.txtPDF6;
                }
                else if (pdfFile.InternalName == "PDF7")
                {
                    return this.txtPDF7;
                }
                else if (pdfFile.InternalName == "PDF8")
                {
                    return this.txtPDF8;
                }
                else if (pdfFile.InternalName == "PDF9")
                {
                    return this.txtPDF9;
                }
                else if (pdfFile.InternalName == "PDF10")
                {
                    return this.txtPDF10;
                }
            }

            // Null here means a null file or an InternalName that is not one of the ten pdf names.
            return null;
        }

        /// <summary>
        /// Adds the specified additional picture to the corresponding picture box
        /// </summary>
        /// <param name="addPicture">The additional picture file</param>
        public void SetAdditionalPictureValues(File addPicture)
        {
            // A null picture is ignored. The method returns nothing, so an unknown InternalName
            // also passes without any change, and the caller cannot tell whether a slot was
            // filled.
            if (addPicture != null)
            {
                // As in SetPdfValues, key 0 is used for storing when no language is selected.
                int selectedLanguageKey = 0;
                if (this.cmbLanguage.SelectedItem != null)
                {
                    selectedLanguageKey = ((Item)this.cmbLanguage.SelectedItem).Key;
                }

                // Picture slots use the literals "Pic1" to "Pic10", compared exactly and
                // case-sensitively.
                if (addPicture.InternalName == "Pic1")
                {
                    // Replace-or-add keeps at most one picture per language key in each slot; Add
                    // alone would throw on a second picture for the same key.
                    if (this.m_LangDepPic1.ContainsKey(selectedLanguageKey))
                    {
                        this.m_LangDepPic1[selectedLanguageKey] = addPicture;
                    }
                    else
                    {
                        this.m_LangDepPic1.Add(selectedLanguageKey, addPicture);
                    }

                    // The file name goes to the text box and the preview comes from the file's
                    // bytes, so both controls show the file just stored.
                    this.txtPic1.Text = addPicture.FileName;
                    // Helper.Bytes2Image runs after the dictionary and text box are updated. If it
                    // throws on the bytes, the new file is already stored and its name shown,
                    // while the picture control keeps its previous image.
                    this.pic1.Image = Helper.Bytes2Image(addPicture.BinaryContent);
                }
                else if (addPicture.InternalName == "Pic2")
                {
                    if (this.m_LangDepPic2.ContainsKey(selectedLanguageKey))
                    {
                        this.m_LangDepPic2[selectedLanguageKey] = addPicture;
                    }
                    else
                    {
                        this.m_LangDepPic2.Add(selectedLanguageKey, addPicture);
                    }

                    this.txtPic2.Text = addPicture.FileName;
                    this.pic2.Image = Helper.Bytes2Image(addPicture.BinaryContent);
                }
                else if (addPicture.InternalName == "Pic3")
                {
                    if (this.m_LangDepPic3.ContainsKey(selectedLanguageKey))
                    {
                        this.m_LangDepPic3[selectedLanguageKey] = addPicture;
                    }
                    else
                    {
                        this.m_LangDepPic3.Add(selectedLanguageKey, addPicture);
                    }

                    this.txtPic3.Text = addPicture.FileName;
                    this.pic3.Image = Helper.Bytes2Image(addPicture.BinaryContent);
                }
                else if (addPicture.InternalName == "Pic4")
                {
                    if (this.m_LangDepPic4.ContainsKey(selectedLanguageKey))
                    {
                        this.m_LangDepPic4[selectedLanguageKey] = addPicture;
                    }
                    else
                    {
                        this.m_LangDepPic4.Add(selectedLanguageKey, addPicture);
                    }

                    this.txtPic4.Text = addPicture.FileName;
                    this.pic4.Image = Helper.Bytes2Image(addPicture.BinaryContent);
                }
                else if (addPicture.InternalName == "Pic5")
                {
                    if (this.m_LangDepPic5.ContainsKey(selectedLanguageKey))
                    {
                        this.m_LangDepPic5[selectedLanguageKey] = addPicture;
                    }
                    else
                    {
                        this.m_LangDepPic5.Add(selectedLanguageKey, addPicture);
                    }

                    this.txtPic5.Text = addPicture.FileName;
                    // The fifth slot follows the same steps. Its picture box pic5 gets the image
                    // decoded from this file's BinaryContent.
                    this.pic5.Image = Helper.Bytes2Image(addPicture.BinaryContent);
                }
                else if (addPicture.InternalName == "Pic6")
                {
                    if (this.m_LangDepPic6.ContainsKey(selectedLanguageKey))
                    {
                        this.m_LangDepPic6[selectedLanguageKey] = addPicture;
                    }
                    else
                    {
                        this.m_LangDepPic6.Add(selectedLanguageKey, addPicture);
                    }

                    this.txtPic6.Text = addPicture.FileName;
                    this.pic6.Image = Helper.Bytes2Image(addPicture.BinaryContent);
                }
                else if (addPicture.InternalName == "Pic7")
                {
                    if (this.m_LangDepPic7.ContainsKey(selectedLanguageKey))
                    {
                        this.m_LangDepPic7[selectedLanguageKey] = addPicture;
                    }
                    else
                    {
                        this.m_LangDepPic7.Add(selectedLanguageKey, addPicture);
                    }

                    this.txtPic7.Text = addPicture.FileName;
                    this.pic7.Image = Helper.Bytes2Image(addPicture.BinaryContent);
                }
                else if (addPicture.InternalName == "Pic8")
                {
                    if (this.m_LangDepPic8.ContainsKey(selectedLanguageKey))
                    {
                        this.m_LangDepPic8[selectedLanguageKey] = addPicture;
                    }
                    else
                    {
                        this.m_LangDepPic8.Add(selectedLanguageKey, addPicture);
                    }

                    this.txtPic8.Text = addPicture.FileName;
                    this.pic8.Image = Helper.Bytes2Image(addPicture.BinaryContent);
                }
                else if (addPicture.InternalName == "Pic9")
                {
                    if (this.m_LangDepPic9.ContainsKey(selectedLanguageKey))
                    {
                        this.m_LangDepPic9[selectedLanguageKey] = addPicture;
                    }
                    else
                    {
                        this.m_LangDepPic9.Add(selectedLanguageKey, addPicture);
                    }

                    this.txtPic9.Text = addPicture.FileName;
                    this.pic9.Image = Helper.Bytes2Image(addPicture.BinaryContent);
                }
                else if (addPicture.InternalName == "Pic10")
                {
                    if (this.m_LangDepPic10.ContainsKey(selectedLanguageKey))
                    {
                        this.m_LangDepPic10[selectedLanguageKey] = addPicture;
                    }
                    else
                    {
                        this.m_LangDepPic10.Add(selectedLanguageKey, addPicture);
                    }

                    this.txtPic10.Text = addPicture.FileName;
                    // This is the tenth and last slot. Any other InternalName falls through and
                    // leaves every control and dictionary unchanged.
                    this.pic10.Image = Helper.Bytes2Image(addPicture.BinaryContent);
                }
            }
        }

        /// <summary>
        /// Returns the picture file object which is associated with the picture text box
        /// </summary>
        /// <param name="pictureTextBoxName">Name of the picture text box</param>
        /// <returns>The picture file object</returns>
        public File GetAdditionalPictureValues(string pictureTextBoxName)
        {
            // This follows the same rules as GetPdfValues. It returns null without a selected
            // language or without a file for it in the slot.
            if (this.cmbLanguage.SelectedItem != null)
            {
                // The cast needs an Item in the combo. Its Key selects the entry in each of the
                // ten picture dictionaries.
                int selectedLanguageKey = ((Item)this.cmbLanguage.SelectedItem).Key;

                // Example: key 1 is selected and txtPic3.Name is passed. The method returns
                // m_LangDepPic3[1] if that entry exists, and null otherwise, even when
                // m_LangDepPic3 holds a picture under another key.
                if (this.m_LangDepPic1.ContainsKey(selectedLanguageKey) && this.txtPic1.Name == pictureTextBoxName)
                {
                    return this.m_LangDepPic1[selectedLanguageKey];
                }
                else if (this.m_LangDepPic2.ContainsKey(selectedLanguageKey) && this.txtPic2.Name == pictureTextBoxName)
                {
                    return this.m_LangDepPic2[selectedLanguageKey];
                }
                else if (this.m_LangDepPic3.ContainsKey(selectedLanguageKey) && this.txtPic3.Name == pictureTextBoxName)
                {
                    return this.m_LangDepPic3[selectedLanguageKey];
                }
                else if (this.m_LangDepPic4.ContainsKey(selectedLanguageKey) && this.txtPic4.Name == pictureTextBoxName)
                {
                    return this.m_LangDepPic4[selectedLanguageKey];
                }
                else if (this.m_LangDepPic5.ContainsKey(selectedLanguageKey) && this.txtPic5.Name == pictureTextBoxName)
                {
                    return this.m_LangDepPic5[selectedLanguageKey];
                }
                else if (this.m_LangDepPic6.ContainsKey(selectedLanguageKey) && this.txtPic6.Name == pictureTextBoxName)
                {
                    return this.m_LangDepPic6[selectedLanguageKey];
                }
                else if (this.m_LangDepPic7.ContainsKey(selectedLanguageKey) && this.txtPic7.Name == pictureTextBoxName)
                {
                    return this.m_LangDepPic7[selectedLanguageKey];
                }
                else if (this.m_LangDepPic8.ContainsKey(selectedLanguageKey) && this.txtPic8.Name == pictureTextBoxName)
                {
                    return this.m_LangDepPic8[selectedLanguageKey];
                }
                else if (this.m_LangDepPic9.ContainsKey(selectedLanguageKey) && this.txtPic9.Name == pictureTextBoxName)
                {
                    return this.m_LangDepPic9[selectedLanguageKey];
                }
                else if (this.m_LangDepPic10.ContainsKey(selectedLanguageKey) && this.txtPic10.Name == pictureTextBoxName)
                {
                    // The tenth picture slot is the last checked. A name of a pdf or text box
                    // never matches any picture branch.
                    return this.m_LangDepPic10[selectedLanguageKey];
                }
            }

            // This is reached with no language selected, with an unknown box name, or when the
            // matching slot has no picture for the selected language.
            return null;
        }

        /// <summary>
        /// Returns the text box control which is associated with the picture file
        /// </summary>
        /// <param name="pictureFile">The picture file object</param>
        /// <returns>The text box obj</returns>
        public TextBox GetPictureTxtBox(File pictureFile)
        {
            // Like GetPdfTxtBox, this ignores the language and the dictionaries and maps only the
            // InternalName.
            if (pictureFile != null)
            {
                // The same "Pic1" to "Pic10" literals as in SetAdditionalPictureValues are used,
                // so both methods agree on the text box for a file.
                if (pictureFile.InternalName == "Pic1")
                {
                    return this.txtPic1;
                }
                else if (pictureFile.InternalName == "Pic2")
                {
                    return this.txtPic2;
                }
                else if (pictureFile.InternalName == "Pic3")
                {
                    return this.txtPic3;
                }
                else if (pictureFile.InternalName == "Pic4")
                {
                    return this.txtPic4;
                }
                else if (pictureFile.InternalName == "Pic5")
                {
                    return this.txtPic5;
                }
                else if (pictureFile.InternalName == "Pic6")
                {
                    return this.txtPic6;
                }
                else if (pictureFile.InternalName == "Pic7")
                {
                    return this.txtPic7;
                }
                else if (pictureFile.InternalName == "Pic8")
                {
                    return this.txtPic8;
                }
                else if (pictureFile.InternalName == "Pic9")
                {
                    return this.txtPic9;
                }
                else if (pictureFile.InternalName == "Pic10")
                {
                    return this.txtPic10;
                }
            }

            // Null here means a null file or an InternalName outside the ten picture names.
            return null;
        }

        /// <summary>
        /// Returns all picture controls
        /// </summary>
        /// <returns>List with picture controls</returns>
        public List<TextBox> GetPictureControls()
        {
            // This list has five entries, txtPic1 to txtPic5, while the lookup methods above
            // handle ten picture text boxes. A caller that iterates this list does not reach
            // txtPic6 to txtPic10. A new list is built on each call.
            return new List<TextBox> { this.txtPic1, this.txtPic2, this.txtPic3, this.txtPic4, this.txtPic5 };
        }

        /// <summary>
        /// Returns the additional text of the specified text box
        /// </summary>
        /// <param name="addTextTextBoxName">Additional text text box name</param>
        /// <returns>The language dependent information object</returns>
        public LanguageDependentInformation GetAddTextValues(string addTextTextBoxName)
        {
            // A null name returns null. Otherwise the twenty text boxes are compared by Name in
            // order, and the first match builds a new object from that box.
            if (addTextTextBoxName != null)
            {
                // Unlike the pdf and picture lookups, no language is read here and nothing stored
                // is returned. The result is built from the text box's current text on every call.
                if (this.txtText1.Name == addTextTextBoxName)
                {
                    // A new object is made per call, so changing the returned object does not
                    // change the text box. SetAdditionalTextValues is the way to write text back
                    // into a box.
                    LanguageDependentInformation ldiObj = new LanguageDependentInformation();
                    // Every branch sets DialDefined to 1 and LangID to 0. Only Content and
                    // InformationTypeID differ between the twenty boxes.
                    ldiObj.DialDefined = 1;
                    // Leading and trailing white space is removed, so a box that holds only spaces
                    // gives an empty Content.
                    ldiObj.Content = this.txtText1.Text.Trim();
                    // txtText1 to txtText10 map in order to InformationTypeID 12 to 21, so
                    // txtTextN gives N + 11 for N up to 10. Example: txtText4 gives 15.
                    ldiObj.InformationTypeID = 12;
                    ldiObj.LangID = 0;

                    return ldiObj;
                }
                else if (this.txtText2.Name == addTextTextBoxName)
                {
                    // The second box repeats the first branch with ID 13. Each branch reads only
                    // its own box's text.
                    LanguageDependentInformation ldiObj = new LanguageDependentInformation();
                    ldiObj.DialDefined = 1;
                    ldiObj.Content = this.txtText2.Text.Trim();
                    ldiObj.InformationTypeID = 13;
                    ldiObj.LangID = 0;

                    return ldiObj;
                }
                else if (this.txtText3.Name == addTextTextBoxName)
                {
                    LanguageDependentInformation ldiObj = new LanguageDependentInformation();
                    ldiObj.DialDefined = 1;
                    ldiObj.Content = this.txtText3.Text.Trim();
                    ldiObj.InformationTypeID = 14;
                    ldiObj.LangID = 0;

                    return ldiObj;
                }
                else if (this.txtText4.Name == addTextTextBoxName)
                {
                    LanguageDependentInformation ldiObj = new LanguageDependentInformation();
                    ldiObj.DialDefined = 1;
                    ldiObj.Content = this.txtText4.Text.Trim();
                    ldiObj.InformationTypeID = 15;
                    ldiObj.LangID = 0;

                    return ldiObj;
                }
                else if (this.txtText5.Name == addTextTextBoxName)
                {
                    LanguageDependentInformation ldiObj = new LanguageDependentInformation();
                    ldiObj.DialDefined = 1;
                    ldiObj.Content = this.txtText5.Text.Trim();
                    ldiObj.InformationTypeID = 16;
                    ldiObj.LangID = 0;

                    return ldiObj;
                }
                else if (this.txtText6.Name == addTextTextBoxName)
                {
                    LanguageDependentInformation ldiObj = new LanguageDependentInformation();
                    ldiObj.DialDefined = 1;
                    ldiObj.Content = this.txtText6.Text.Trim();
                    ldiObj.InformationTypeID = 17;
                    ldiObj.LangID = 0;

                    return ldiObj;
                }
                else if (this.txtText7.Name == addTextTextBoxName)
                {
                    LanguageDependentInformation ldiObj = new LanguageDependentInformation();
                    ldiObj.DialDefined = 1;
                    ldiObj.Content = this.txtText7.Text.Trim();
                    ldiObj.InformationTypeID = 18;
                    ldiObj.LangID = 0;

                    return ldiObj;
                }
                else if (this.txtText8.Name == addTextTextBoxName)
                {
                    LanguageDependentInformation ldiObj = new LanguageDependentInformation();
                    ldiObj.DialDefined = 1;
                    ldiObj.Content = this.txtText8.Text.Trim();
                    ldiObj.InformationTypeID = 19;
                    ldiObj.LangID = 0;

                    return ldiObj;
                }
                else if (this.txtText9.Name == addTextTextBoxName)
                {
                    LanguageDependentInformation ldiObj = new LanguageDependentInformation();
                    ldiObj.DialDefined = 1;
                    ldiObj.Content = this.txtText9.Text.Trim();
                    ldiObj.InformationTypeID = 20;
                    ldiObj.LangID = 0;

                    return ldiObj;
                }
                else if (this.txtText10.Name == addTextTextBoxName)
                {
                    LanguageDependentInformation ldiObj = new LanguageDependentInformation();
                    ldiObj.DialDefined = 1;
                    ldiObj.Content = this.txtText10.Text.Trim();
                    ldiObj.InformationTypeID = 21;
                    ldiObj.LangID = 0;

                    return ldiObj;
                }
                else if (this.txtText11.Name == addTextTextBoxName)
                {
                    LanguageDependentInformation ldiObj = new LanguageDependentInformation();
                    ldiObj.DialDefined = 1;
                    ldiObj.Content = this.txtText11.Text.Trim();
                    // From txtText11 on, the IDs jump to 26, so txtText11 to txtText20 map to 26
                    // to 35 (N + 15), and no box uses 22 to 25. Example: txtText15 gives 30.
                    ldiObj.InformationTypeID = 26;
                    ldiObj.LangID = 0;

                    return ldiObj;
                }
                else if (this.txtText12.Name == addTextTextBoxName)
                {
                    LanguageDependentInformation ldiObj = new LanguageDependentInformation();
                    ldiObj.DialDefined = 1;
                    ldiObj.Content = this.txtText12.Text.Trim();
                    ldiObj.InformationTypeID = 27;
                    ldiObj.LangID = 0;

                    return ldiObj;
                }
                else if (this.txtText13.Name == addTextTextBoxName)
                {
                    LanguageDependentInformation ldiObj = new LanguageDependentInformation();
                    ldiObj.DialDefined = 1;
                    ldiObj.Content = this.txtText13.Text.Trim();
                    ldiObj.InformationTypeID = 28;
                    ldiObj.LangID = 0;

                    return ldiObj;
                }
                else if (this.txtText14.Name == addTextTextBoxName)
                {
                    LanguageDependentInformation ldiObj = new LanguageDependentInformation();
                    ldiObj.DialDefined = 1;
                    ldiObj.Content = this.txtText14.Text.Trim();
                    ldiObj.InformationTypeID = 29;
                    ldiObj.LangID = 0;

                    return ldiObj;
                }
                else if (this.txtText15.Name == addTextTextBoxName)
                {
                    LanguageDependentInformation ldiObj = new LanguageDependentInformation();
                    ldiObj.DialDefined = 1;
                    ldiObj.Content = this.txtText15.Text.Trim();
                    ldiObj.InformationTypeID = 30;
                    ldiObj.LangID = 0;

                    return ldiObj;
                }
                else if (this.txtText16.Name == addTextTextBoxName)
                {
                    LanguageDependentInformation ldiObj = new LanguageDependentInformation();
                    ldiObj.DialDefined = 1;
                    ldiObj.Content = this.txtText16.Text.Trim();
                    ldiObj.InformationTypeID = 31;
                    ldiObj.LangID = 0;

                    return ldiObj;
                }
                else if (this.txtText17.Name == addTextTextBoxName)
                {
                    LanguageDependentInformation ldiObj = new LanguageDependentInformation();
                    ldiObj.DialDefined = 1;
                    ldiObj.Content = this.txtText17.Text.Trim();
                    ldiObj.InformationTypeID = 32;
                    ldiObj.LangID = 0;

                    return ldiObj;
                }
                else if (this.txtText18.Name == addTextTextBoxName)
                {
                    LanguageDependentInformation ldiObj = new LanguageDependentInformation();
                    ldiObj.DialDefined = 1;
                    ldiObj.Content = this.txtText18.Text.Trim();
                    ldiObj.InformationTypeID = 33;
                    ldiObj.LangID = 0;

                    return ldiObj;
                }
                else if (this.txtText19.Name == addTextTextBoxName)
                {
                    LanguageDependentInformation ldiObj = new LanguageDependentInformation();
                    ldiObj.DialDefined = 1;
                    ldiObj.Content = this.txtText19.Text.Trim();
                    ldiObj.InformationTypeID = 34;
                    ldiObj.LangID = 0;

                    return ldiObj;
                }
                else if (this.txtText20.Name == addTextTextBoxName)
                {
                    LanguageDependentInformation ldiObj = new LanguageDependentInformation();
                    ldiObj.DialDefined = 1;
                    ldiObj.Content = this.txtText20.Text.Trim();
                    ldiObj.InformationTypeID = 35;
                    ldiObj.LangID = 0;

                    // txtText20 gives 35, the highest ID produced by this method.
                    return ldiObj;
                }
                else
                {
                    // A non-null name that matches none of the twenty boxes returns null.
                    return null;
                }
            }

            // This return is reached only for a null name.
            return null;
        }

        /// <summary>
        /// Sets the additional text to the corresponding text box
        /// </summary>
        /// <param name="ldi">Additional language dependent information</param>
        public void SetAdditionalTextValues(LanguageDependentInformation ldi)
        {
            // A null object is ignored. The InformationTypeID picks the box by the inverse of the
            // mapping in GetAddTextValues.
            if (ldi != null)
            {
                // Example: ID 12 fills txtText1 and ID 26 fills txtText11. IDs 22 to 25, and any
                // ID outside 12 to 21 and 26 to 35, change nothing and report nothing.
                if (ldi.InformationTypeID == 12)
                {
                    // Content is assigned as given, without trimming. Reading it back through
                    // GetAddTextValues trims it, so " a " comes back as "a".
                    this.txtText1.Text = ldi.Content;
                }
                else if (ldi.InformationTypeID == 13)
                {
                    this.txtText2.Text = ldi.Content;
                }
                else if (ldi.InformationTypeID == 14)
                {
                    this.txtText3.Text = ldi.Content;
                }
                else if (ldi.InformationTypeID == 15)
                {
                    this.txtText4.Text = ldi.Content;
                }
                else if (ldi.InformationTypeID == 16)
                {
                    this.txtText5.Text = ldi.Content;
                }
                else if (ldi.InformationTypeID == 17)
                {
                    this.txtText6.Text = ldi.Content;
                }
                else if (ldi.InformationTypeID == 18)
                {
                    this.txtText7.Text = ldi.Content;
                }
                else if (ldi.InformationTypeID == 19)
                {
                    this.txtText8.Text = ldi.Content;
                }
                else if (ldi.InformationTypeID == 20)
                {
                    this.txtText9.Text = ldi.Content;
                }
                else if (ldi.InformationTypeID == 21)
                {
                    this.txtText10.Text = ldi.Content;
                }
                else if (ldi.InformationTypeID == 26)
                {
                    // The jump from 21 to 26 here mirrors GetAddTextValues. Both methods, and
                    // GetAddtionalTextTxtBox, must change together if a box gets a different ID.
                    this.txtText11.Text = ldi.Content;
                }
                else if (ldi.InformationTypeID == 27)
                {
                    this.txtText12.Text = ldi.Content;
                }
                else if (ldi.InformationTypeID == 28)
                {
                    this.txtText13.Text = ldi.Content;
                }
                else if (ldi.InformationTypeID == 29)
                {
                    this.txtText14.Text = ldi.Content;
                }
                else if (ldi.InformationTypeID == 30)
                {
                    this.txtText15.Text = ldi.Content;
                }
                else if (ldi.InformationTypeID == 31)
                {
                    this.txtText16.Text = ldi.Content;
                }
                else if (ldi.InformationTypeID == 32)
                {
                    this.txtText17.Text = ldi.Content;
                }
                else if (ldi.InformationTypeID == 33)
                {
                    this.txtText18.Text = ldi.Content;
                }
                else if (ldi.InformationTypeID == 34)
                {
                    this.txtText19.Text = ldi.Content;
                }
                else if (ldi.InformationTypeID == 35)
                {
                    // ID 35 is the last one handled and fills txtText20.
                    this.txtText20.Text = ldi.Content;
                }
            }
        }

        /// <summary>
        /// Returns the text box control
        /// </summary>
        /// <param name="ldi">Language dependent information</param>
        /// <returns>Text box</returns>
        public TextBox GetAddtionalTextTxtBox(LanguageDependentInformation ldi)
        {
            // This is a lookup only: it returns the box for the ID without touching its text,
            // using the same ID ranges as SetAdditionalTextValues.
            if (ldi != null)
            {
                if (ldi.InformationTypeID == 12)
                {
                    return this.txtText1;
                }
                else if (ldi.InformationTypeID == 13)
                {
                    return this.txtText2;
                }
                else if (ldi.InformationTypeID == 14)
                {
                    return this.txtText3;
                }
                else if (ldi.InformationTypeID == 15)
                {
                    return this.txtText4;
                }
                else if (ldi.InformationTypeID == 16)
                {
                    return this.txtText5;
                }
                else if (ldi.InformationTypeID == 17)
                {
                    return this.txtText6;
                }
                else if (ldi.InformationTypeID == 18)
                {
                    return this.txtText7;
                }
                else if (ldi.InformationTypeID == 19)
                {
                    return this.txtText8;
                }
                else if (ldi.InformationTypeID == 20)
                {
                    return this.txtText9;
                }
                else if (ldi.InformationTypeID == 21)
                {
                    return this.txtText10;
                }
                else if (ldi.InformationTypeID == 26)
                {
                    // ID 26 opens the second range and maps to txtText11, not to a box numbered
                    // from 22.
                    return this.txtText11;
                }
                else if (ldi.InformationTypeID == 27)
                {
                    return this.txtText12;
                }
                else if (ldi.InformationTypeID == 28)
                {
                    return this.txtText13;
                }
                else if (ldi.InformationTypeID == 29)
                {
                    return this.txtText14;
                }
                else if (ldi.InformationTypeID == 30)
                {
                    return this.txtText15;
                }
                else if (ldi.InformationTypeID == 31)
                {
                    return this.txtText16;
                }
                else if (ldi.InformationTypeID == 32)
                {
                    return this.txtText17;
                }
                else if (ldi.InformationTypeID == 33)
                {
                    return this.txtText18;
                }
                else if (ldi.InformationTypeID == 34)
                {
                    return this.txtText19;
                }
                else if (ldi.InformationTypeID == 35)
                {
                    return this.txtText20;
                }
            }

            // Null here means a null object or an ID outside 12 to 21 and 26 to 35.
            return null;
        }

        /// <summary>
        /// Returns all text controls
        /// </summary>
        /// <returns>List with text controls</returns>
        public List<TextBox> GetAdditionalTextControls()
        {
            // A new list is built on each call, in box order one to twenty, so the entry at index
            // i is txtText(i + 1).
            return new List<TextBox> { this.txtText1, this.txtText2, this.txtText3, this.txtText4, this.txtText5,
                                        this.txtText6, this.txtText7, this.txtText8, this.txtText9, this.txtText10,
                                        this.txtText11, this.txtText12, this.txtText13, this.txtText14, this.txtText15,
                                        this.txtText16, this.txtText17, this.txtText18, this.txtText19, this.txtText20};
        }

        /// <summary>
        /// Resets all pdf values
        /// </summary>
        public void ResetPdfValues()
        {
            // The ten cmbPic combo boxes are cleared here along with the pdf text boxes. Only
            // their Text property is set.
            this.cmbPic1.Text = string.Empty;
            this.cmbPic2.Text = string.Empty;
            this.cmbPic3.Text = string.Empty;
            this.cmbPic4.Text = string.Empty;
            this.cmbPic5.Text = string.Empty;
            this.cmbPic6.Text = string.Empty;
            this.cmbPic7.Text = string.Empty;
            this.cmbPic8.Text = string.Empty;
            this.cmbPic9.Text = string.Empty;
            this.cmbPic10.Text = string.Empty;

            // Only the displayed file names are cleared. The m_LangDepPDF dictionaries keep their
            // entries, so GetPdfValues still returns the stored files for these box names after
            // the reset.
            this.txtPDF1.Text = string.Empty;
            this.txtPDF2.Text = string.Empty;
            this.txtPDF3.Text = string.Empty;
            this.txtPDF4.Text = string.Empty;
            this.txtPDF5.Text = string.Empty;
            this.txtPDF6.Text = string.Empty;
            this.txtPDF7.Text = string.Empty;
            this.txtPDF8.Text = string.Empty;
            this.txtPDF9.Text = string.Empty;
            this.txtPDF10.Text = string.Empty;
        }

        /// <summary>
        /// If the user changes the tab, the word wrap panels will get hidden again for convenience reasons.
        /// Regarding the isses that the size of the text box will not be the same as the text shown with autosize
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event argument</param>
        private void tabInformation_TabIndexChanged(object sender, EventArgs e)
        {
           // HideWordWraps is called before ShowTabTextsContentForWordWrapPanel, in the same order
           // that tabInformation_SelectedIndexChanged uses. This handler leaves out that handler's
           // refresh and layout calls.
           this.HideWordWraps();

            // This call runs each time the event fires, whichever tab is current.
            this.ShowTabTextsContentForWordWrapPanel();
        }

        /// <summary>
        /// Handles the selected index changed event the tab control
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event argument</param>
        private void tabInformation_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The hide call comes first, so the show step is the last change made before tabTexts
            // is repainted below.
            this.HideWordWraps();

            this.ShowTabTextsContentForWordWrapPanel();

            // Refresh invalidates tabTexts and its child controls and repaints them at once, so
            // the new contents appear without waiting for a later paint.
            this.tabTexts.Refresh();
            // ResumeLayout(true) turns layout logic back on for tabTexts and runs any pending
            // layout at once, so its controls are placed for the new contents.
            this.tabTexts.ResumeLayout(true);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed resources are released only when disposing is true, meaning the call came
            // from Dispose and not from a finalizer, and only if the components container exists.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose runs in every case, so the base class completes its own disposal
            // whatever the value of disposing.
            base.Dispose(disposing);
        }
    }
}
