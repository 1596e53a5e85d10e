/*
 * Fills and clears the additional-information panel of a luminaire part: ten PDF slots, ten
 * picture slots and twenty text fields, each addressed through numbered controls.
 * AddInfoPanel_Load prepares the panel. It labels or hides each numbered slot from tool settings,
 * and it binds the file combos from the database and the language combos from the licence.
 * LoadLuminaireContent calls Init to empty the per-slot language dictionaries and the controls. It
 * then stores every matching file of the part under its language id and shows the files of the
 * selected language, together with the single-language, user-defined texts. Reset returns the
 * controls to the unchanged marker but keeps the dictionaries. Init, AddInfoPanel_Load and the
 * text loop of LoadLuminaireContent raise the Loading flag while they set control values, and each
 * clears it when done.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace Structure
{
    public partial class AddInfoPanel : BasicToolPanel
    {
        /// <summary>
        /// Rebuilds the panel from one luminaire part. Files are matched to slots by their exact
        /// InternalName and stored per language. Only files whose LanguageID equals the language
        /// selected in cmbLanguage reach the visible controls; when nothing is selected, language 0
        /// is used. Texts are taken without regard to the selected language.
        /// </summary>
        public void LoadLuminaireContent(BasicFilesObject luminairePart)
        {
            Init();
            // The null check comes after Init, so a null part still clears whatever the previous
            // part left in the controls and dictionaries, and the panel ends up with every slot
            // showing the unchanged marker.
            if (luminairePart == null)
                return;

            // The panel is brought to the front only when its Tag reads exactly this string; any
            // other Tag, or none, leaves the z-order as it is.
            if (Tag != null && Tag.ToString() == "AllInOne_tpAdditionalInfo_AddInfoPanel")
                BringToFront();

            // 0 is the key of the Default entry that AddInfoPanel_Load puts first in the language
            // list, so with no selection the files stored under LanguageID 0 are the ones shown.
            var curLanguageId = 0;
            // Any exception while reading the selection, such as a selected object that is not an
            // Item, is swallowed and leaves the id at 0.
            try
            {
                if (cmbLanguage.SelectedItem != null)
                    curLanguageId = ((Item) cmbLanguage.SelectedItem).Key;
            }
            catch
            {
            }

            // A single pass over the files fills both the PDF and the picture slots. A null entry,
            // a file that is not of the photometrical-file subtype, or one in neither category is
            // ignored.
            foreach (var curFile in luminairePart.Files)
            {
                // Each slot dictionary keeps the first file it meets for a language; the
                // ContainsKey test skips later duplicates instead of letting Add throw. For
                // example, if two PDF1 files with LanguageID 1033 arrive in that order, the first
                // is stored and its name is shown when 1033 is selected, and the second is
                // dropped. Name matching is case-sensitive, so "pdf1" fills no slot.
                if ((curFile != null) && (curFile.NodeSubType == (int) StructureEnums.SubTypes.PHOTOMETRICAL_FILE) &&
                    (curFile.FileCategory == (int) StructureEnums.FileCategories.PDF))
                {
                    if (curFile.InternalName == "PDF1" && !m_LangDepPDF1.ContainsKey(curFile.LanguageID))
                    {
                        m_LangDepPDF1.Add(curFile.LanguageID, curFile);
                        // A PDF slot shows only the file name; the File object is kept in
                        // m_LangDepPDF1 under its language id, together with the entries for the
                        // other languages.
                        if (curLanguageId == curFile.LanguageID)
                            txtPDF1.Text = curFile.FileName;
                    }
                    if (curFile.InternalName == "PDF2" && !m_LangDepPDF2.ContainsKey(curFile.LanguageID))
                    {
                        m_LangDepPDF2.Add(curFile.LanguageID, curFile);
                        if (curLanguageId == curFile.LanguageID)
                            txtPDF2.Text = curFile.FileName;
                    }
                    if (curFile.InternalName == "PDF3" && !m_LangDepPDF3.ContainsKey(curFile.LanguageID))
                    {
                        m_LangDepPDF3.Add(curFile.LanguageID, curFile);
                        if (curLanguageId == curFile.LanguageID)
                            txtPDF3.Text = curFile.FileName;
                    }
                    if (curFile.InternalName == "PDF4" && !m_LangDepPDF4.ContainsKey(curFile.LanguageID))
                    {
                        m_LangDepPDF4.Add(curFile.LanguageID, curFile);
                        if (curLanguageId == curFile.LanguageID)
                            txtPDF4.Text = curFile.FileName;
                    }
                    if (curFile.InternalName == "PDF5" && !m_LangDepPDF5.ContainsKey(curFile.LanguageID))
                    {
                        m_LangDepPDF5.Add(curFile.LanguageID, curFile);
                        if (curLanguageId == curFile.LanguageID)
                            txtPDF5.Text = curFile.FileName;
                    }
                    if (curFile.InternalName == "PDF6" && !m_LangDepPDF6.ContainsKey(curFile.LanguageID))
                    {
                        m_LangDepPDF6.Add(curFile.LanguageID, curFile);
                        if (curLanguageId == curFile.LanguageID)
                            txtPDF6.Text = curFile.FileName;
                    }
                    if (curFile.InternalName == "PDF7" && !m_LangDepPDF7.ContainsKey(curFile.LanguageID))
                    {
                        m_LangDepPDF7.Add(curFile.LanguageID, curFile);
                        if (curLanguageId == curFile.LanguageID)
                            txtPDF7.Text = curFile.FileName;
                    }
                    if (curFile.InternalName == "PDF8" && !m_LangDepPDF8.ContainsKey(curFile.LanguageID))
                    {
                        m_LangDepPDF8.Add(curFile.LanguageID, curFile);
                        if (curLanguageId == curFile.LanguageID)
                            txtPDF8.Text = curFile.FileName;
                    }
                    if (curFile.InternalName == "PDF9" && !m_LangDepPDF9.ContainsKey(curFile.LanguageID))
                    {
                        m_LangDepPDF9.Add(curFile.LanguageID, curFile);
                        if (curLanguageId == curFile.LanguageID)
                            txtPDF9.Text = curFile.FileName;
                    }
                    // PDF10 is the last PDF slot, so a file whose InternalName is PDF11 or higher
                    // is stored nowhere.
                    if (curFile.InternalName == "PDF10" && !m_LangDepPDF10.ContainsKey(curFile.LanguageID))
                    {
                        m_LangDepPDF10.Add(curFile.LanguageID, curFile);
                        if (curLanguageId == curFile.LanguageID)
                            txtPDF10.Text = curFile.FileName;
                    }
                }

                // The picture branch follows the same first-wins rule per language as the PDFs. In
                // addition, a picture for the selected language has its bytes turned into a
                // preview image.
                if ((curFile != null) && (curFile.NodeSubType == (int) StructureEnums.SubTypes.PHOTOMETRICAL_FILE) &&
                    (curFile.FileCategory == (int) StructureEnums.FileCategories.Picture))
                {
                    if (curFile.InternalName == "Pic1" && !m_LangDepPic1.ContainsKey(curFile.LanguageID))
                    {
                        m_LangDepPic1.Add(curFile.LanguageID, curFile);
                        if (curLanguageId == curFile.LanguageID)
                        {
                            txtPic1.Text = curFile.FileName;
                            // Only the picture for the selected language is decoded; files stored
                            // for other languages stay in the dictionary as they are.
                            pic1.Image = Helper.Bytes2Image(curFile.BinaryContent);
                        }
                    }
                    if (curFile.InternalName == "Pic2" && !m_LangDepPic2.ContainsKey(curFile.LanguageID))
                    {
                        m_LangDepPic2.Add(curFile.LanguageID, curFile);
                        if (curLanguageId == curFile.LanguageID)
                        {
                            txtPic2.Text = curFile.FileName;
                            pic2.Image = Helper.Bytes2Image(curFile.BinaryContent);
                        }
                    }
                    if (curFile.InternalName == "Pic3" && !m_LangDepPic3.ContainsKey(curFile.LanguageID))
                    {
                        m_LangDepPic3.Add(curFile.LanguageID, curFile);
                        if (curLanguageId == curFile.LanguageID)
                        {
                            txtPic3.Text = curFile.FileName;
                            pic3.Image = Helper.Bytes2Image(curFile.BinaryContent);
                        }
                    }
                    if (curFile.InternalName == "Pic4" && !m_LangDepPic4.ContainsKey(curFile.LanguageID))
                    {
                        m_LangDepPic4.Add(curFile.LanguageID, curFile);
                        if (curLanguageId == curFile.LanguageID)
                        {
                            txtPic4.Text = curFile.FileName;
                            pic4.Image = Helper.Bytes2Image(curFile.BinaryContent);
                        }
                    }
                    if (curFile.InternalName == "Pic5" && !m_LangDepPic5.ContainsKey(curFile.LanguageID))
                    {
                        m_LangDepPic5.Add(curFile.LanguageID, curFile);
                        if (curLanguageId == curFile.LanguageID)
                        {
                            txtPic5.Text = curFile.FileName;
                            pic5.Image = Helper.Bytes2Image(curFile.BinaryContent);
                        }
                    }
                    if (curFile.InternalName == "Pic6" && !m_LangDepPic6.ContainsKey(curFile.LanguageID))
                    {
                        m_LangDepPic6.Add(curFile.LanguageID, curFile);
                        if (curLanguageId == curFile.LanguageID)
                        {
                            txtPic6.Text = curFile.FileName;
                            pic6.Image = Helper.Bytes2Image(curFile.BinaryContent);
                        }
                    }
                    if (curFile.InternalName == "Pic7" && !m_LangDepPic7.ContainsKey(curFile.LanguageID))
                    {
                        m_LangDepPic7.Add(curFile.LanguageID, curFile);
                        if (curLanguageId == curFile.LanguageID)
                        {
                            txtPic7.Text = curFile.FileName;
                            pic7.Image = Helper.Bytes2Image(curFile.BinaryContent);
                        }
                    }
                    if (curFile.InternalName == "Pic8" && !m_LangDepPic8.ContainsKey(curFile.LanguageID))
                    {
                        m_LangDepPic8.Add(curFile.LanguageID, curFile);
                        if (curLanguageId == curFile.LanguageID)
                        {
                            txtPic8.Text = curFile.FileName;
                            pic8.Image = Helper.Bytes2Image(curFile.BinaryContent);
                        }
                    }
                    if (curFile.InternalName == "Pic9" && !m_LangDepPic9.ContainsKey(curFile.LanguageID))
                    {
                        m_LangDepPic9.Add(curFile.LanguageID, curFile);
                        if (curLanguageId == curFile.LanguageID)
                        {
                            txtPic9.Text = curFile.FileName;
                            pic9.Image = Helper.Bytes2Image(curFile.BinaryContent);
                        }
                    }
                    // Pic10 is the last picture slot; higher numbers are ignored.
                    if (curFile.InternalName == "Pic10" && !m_LangDepPic10.ContainsKey(curFile.LanguageID))
                    {
                        m_LangDepPic10.Add(curFile.LanguageID, curFile);
                        if (curLanguageId == curFile.LanguageID)
                        {
                            txtPic10.Text = curFile.FileName;
                            pic10.Image = Helper.Bytes2Image(curFile.BinaryContent);
                        }
                    }
                }
            }

            // Loading stays true while the text boxes are filled. The file slots above were filled
            // with it false, which is how Init leaves it.
            Loading = true;
            // Texts are not kept per language, and there is no duplicate check. If two qualifying
            // entries share an information type, the later one in LangDepInfos overwrites the
            // earlier one in the text box.
            foreach (var curLangDep in luminairePart.LangDepInfos)
            {
                // An entry counts only when it is UserDefined and Monolanguage. Each information
                // type maps to one text slot, and the matching txtWWP box, when it exists,
                // receives the same content; the null test skips any txtWWP box that is absent.
                if ((curLangDep != null) &&
                    (curLangDep.InformationTypeID == (int) StructureEnums.PossibleInformationTypes.CustomerSpecific1) &&
                    (curLangDep.DialDefined == (int) StructureEnums.PossibleDefinitions.UserDefined) &&
                    curLangDep.LangID == (int) StructureEnums.PossibleMultiLanguage.Monolanguage)
                {
                    txtText1.Text = curLangDep.Content;
                    if (txtWWP1 != null)
                        txtWWP1.Text = curLangDep.Content;
                }
                if ((curLangDep != null) &&
                    (curLangDep.InformationTypeID == (int) StructureEnums.PossibleInformationTypes.CustomerSpecific2) &&
                    (curLangDep.DialDefined == (int) StructureEnums.PossibleDefinitions.UserDefined) &&
                    curLangDep.LangID == (int) StructureEnums.PossibleMultiLanguage.Monolanguage)
                {
                    txtText2.Text = curLangDep.Content;
                    if (txtWWP2 != null)
                        txtWWP2.Text = curLangDep.Content;
                }
                if ((curLangDep != null) &&
                    (curLangDep.InformationTypeID == (int) StructureEnums.PossibleInformationTypes.CustomerSpecific3) &&
                    (curLangDep.DialDefined == (int) StructureEnums.PossibleDefinitions.UserDefined) &&
                    curLangDep.LangID == (int) StructureEnums.PossibleMultiLanguage.Monolanguage)
                {
                    txtText3.Text = curLangDep.Content;
                    if (txtWWP3 != null)
                        txtWWP3.Text = curLangDep.Content;
                }
                if ((curLangDep != null) &&
                    (curLangDep.InformationTypeID == (int) StructureEnums.PossibleInformationTypes.CustomerSpecific4) &&
                    (curLangDep.DialDefined == (int) StructureEnums.PossibleDefinitions.UserDefined) &&
                    curLangDep.LangID == (int) StructureEnums.PossibleMultiLanguage.Monolanguage)
                {
                    txtText4.Text = curLangDep.Content;
                    if (txtWWP4 != null)
                        txtWWP4.Text = curLangDep.Content;
                }
                if ((curLangDep != null) &&
                    (curLangDep.InformationTypeID == (int) StructureEnums.PossibleInformationTypes.CustomerSpecific5) &&
                    (curLangDep.DialDefined == (int) StructureEnums.PossibleDefinitions.UserDefined) &&
                    curLangDep.LangID == (int) StructureEnums.PossibleMultiLanguage.Monolanguage)
                {
                    txtText5.Text = curLangDep.Content;
                    if (txtWWP5 != null)
                        txtWWP5.Text = curLangDep.Content;
                }
                if ((curLangDep != null) &&
                    (curLangDep.InformationTypeID == (int) StructureEnums.PossibleInformationTypes.CustomerSpecific6) &&
                    (curLangDep.DialDefined == (int) StructureEnums.PossibleDefinitions.UserDefined) &&
                    curLangDep.LangID == (int) StructureEnums.PossibleMultiLanguage.Monolanguage)
                {
                    txtText6.Text = curLangDep.Content;
                    if (txtWWP6 != null)
                        txtWWP6.Text = curLangDep.Content;
                }
                if ((curLangDep != null) &&
                    (curLangDep.InformationTypeID == (int) StructureEnums.PossibleInformationTypes.CustomerSpecific7) &&
                    (curLangDep.DialDefined == (int) StructureEnums.PossibleDefinitions.UserDefined) &&
                    curLangDep.LangID == (int) StructureEnums.PossibleMultiLanguage.Monolanguage)
                {
                    txtText7.Text = curLangDep.Content;
                    if (txtWWP7 != null)
                        txtWWP7.Text = curLangDep.Content;
                }
                if ((curLangDep != null) &&
                    (curLangDep.InformationTypeID == (int) StructureEnums.PossibleInformationTypes.CustomerSpecific8) &&
                    (curLangDep.DialDefined == (int) StructureEnums.PossibleDefinitions.UserDefined) &&
                    curLangDep.LangID == (int) StructureEnums.PossibleMultiLanguage.Monolanguage)
                {
                    txtText8.Text = curLangDep.Content;
                    if (txtWWP8 != null)
                        txtWWP8.Text = curLangDep.Content;
                }
                if ((curLangDep != null) &&
                    (curLangDep.InformationTypeID == (int) StructureEnums.PossibleInformationTypes.CustomerSpecific9) &&
                    (curLangDep.DialDefined == (int) StructureEnums.PossibleDefinitions.UserDefined) &&
                    curLangDep.LangID == (int) StructureEnums.PossibleMultiLanguage.Monolanguage)
                {
                    txtText9.Text = curLangDep.Content;
                    if (txtWWP9 != null)
                        txtWWP9.Text = curLangDep.Content;
                }
                if ((curLangDep != null) &&
                    (curLangDep.InformationTypeID == (int) StructureEnums.PossibleInformationTypes.CustomerSpecific10) &&
                    (curLangDep.DialDefined == (int) StructureEnums.PossibleDefinitions.UserDefined) &&
                    curLangDep.LangID == (int) StructureEnums.PossibleMultiLanguage.Monolanguage)
                {
                    txtText10.Text = curLangDep.Content;
                    if (txtWWP10 != null)
                        txtWWP10.Text = curLangDep.Content;
                }
                // From slot 11 the mapping moves from the CustomerSpecific types to
                // LMK_ProductInformation_1 to 3, which feed slots 11 to 13.
                if ((curLangDep != null) &&
                    (curLangDep.InformationTypeID == (int) StructureEnums.PossibleInformationTypes.LMK_ProductInformation_1) &&
                    (curLangDep.DialDefined == (int) StructureEnums.PossibleDefinitions.UserDefined) &&
                    curLangDep.LangID == (int) StructureEnums.PossibleMultiLanguage.Monolanguage)
                {
                    txtText11.Text = curLangDep.Content;
                    if (txtWWP11 != null)
                        txtWWP11.Text = curLangDep.Content;
                }
                if ((curLangDep != null) &&
                    (curLangDep.InformationTypeID == (int) StructureEnums.PossibleInformationTypes.LMK_ProductInformation_2) &&
                    (curLangDep.DialDefined == (int) StructureEnums.PossibleDefinitions.UserDefined) &&
                    curLangDep.LangID == (int) StructureEnums.PossibleMultiLanguage.Monolanguage)
                {
                    txtText12.Text = curLangDep.Content;
                    if (txtWWP12 != null)
                        txtWWP12.Text = curLangDep.Content;
                }
                if ((curLangDep != null) &&
                    (curLangDep.InformationTypeID == (int) StructureEnums.PossibleInformationTypes.LMK_ProductInformation_3) &&
                    (curLangDep.DialDefined == (int) StructureEnums.PossibleDefinitions.UserDefined) &&
                    curLangDep.LangID == (int) StructureEnums.PossibleMultiLanguage.Monolanguage)
                {
                    txtText13.Text = curLangDep.Content;
                    if (txtWWP13 != null)
                        txtWWP13.Text = curLangDep.Content;
                }
                // Slots 14 to 20 take LMK_CoolgoodGrade_1 to 7, in that order.
                if ((curLangDep != null) &&
                    (curLangDep.InformationTypeID == (int) StructureEnums.PossibleInformationTypes.LMK_CoolgoodGrade_1) &&
                    (curLangDep.DialDefined == (int) StructureEnums.PossibleDefinitions.UserDefined) &&
                    curLangDep.LangID == (int) StructureEnums.PossibleMultiLanguage.Monolanguage)
                {
                    txtText14.Text = curLangDep.Content;
                    if (txtWWP14 != null)
                        txtWWP14.Text = curLangDep.Content;
                }
                if ((curLangDep != null) &&
                    (curLangDep.InformationTypeID == (int) StructureEnums.PossibleInformationTypes.LMK_CoolgoodGrade_2) &&
                    (curLangDep.DialDefined == (int) StructureEnums.PossibleDefinitions.UserDefined) &&
                    curLangDep.LangID == (int) StructureEnums.PossibleMultiLanguage.Monolanguage)
                {
                    txtText15.Text = curLangDep.Content;
                    if (txtWWP15 != null)
                        txtWWP15.Text = curLangDep.Content;
                }
                if ((curLangDep != null) &&
                    (curLangDep.InformationTypeID == (int) StructureEnums.PossibleInformationTypes.LMK_CoolgoodGrade_3) &&
                    (curLangDep.DialDefined == (int) StructureEnums.PossibleDefinitions.UserDefined) &&
                    curLangDep.LangID == (int) StructureEnums.PossibleMultiLanguage.Monolanguage)
                {
                    txtText16.Text = curLangDep.Content;
                    if (txtWWP16 != null)
                        txtWWP16.Text = curLangDep.Content;
                }
                if ((curLangDep != null) &&
                    (curLangDep.InformationTypeID == (int) StructureEnums.PossibleInformationTypes.LMK_CoolgoodGrade_4) &&
                    (curLangDep.DialDefined == (int) StructureEnums.PossibleDefinitions.UserDefined) &&
                    curLangDep.LangID == (int) StructureEnums.PossibleMultiLanguage.Monolanguage)
                {
                    txtText17.Text = curLangDep.Content;
                    if (txtWWP17 != null)
                        txtWWP17.Text = curLangDep.Content;
                }
                if ((curLangDep != null) &&
                    (curLangDep.InformationTypeID == (int) StructureEnums.PossibleInformationTypes.LMK_CoolgoodGrade_5) &&
                    (curLangDep.DialDefined == (int) StructureEnums.PossibleDefinitions.UserDefined) &&
                    curLangDep.LangID == (int) StructureEnums.PossibleMultiLanguage.Monolanguage)
                {
                    txtText18.Text = curLangDep.Content;
                    if (txtWWP18 != null)
                        txtWWP18.Text = curLangDep.Content;
                }
                if ((curLangDep != null) &&
                    (curLangDep.InformationTypeID == (int) StructureEnums.PossibleInformationTypes.LMK_CoolgoodGrade_6) &&
                    (curLangDep.DialDefined == (int) StructureEnums.PossibleDefinitions.UserDefined) &&
                    curLangDep.LangID == (int) StructureEnums.PossibleMultiLanguage.Monolanguage)
                {
                    txtText19.Text = curLangDep.Content;
                    if (txtWWP19 != null)
                        txtWWP19.Text = curLangDep.Content;
                }
                if ((curLangDep != null) &&
                    (curLangDep.InformationTypeID == (int) StructureEnums.PossibleInformationTypes.LMK_CoolgoodGrade_7) &&
                    (curLangDep.DialDefined == (int) StructureEnums.PossibleDefinitions.UserDefined) &&
                    curLangDep.LangID == (int) StructureEnums.PossibleMultiLanguage.Monolanguage)
                {
                    // Slot 20 is the last. A text box whose information type has no qualifying
                    // entry keeps the unchanged marker that Init gave it.
                    txtText20.Text = curLangDep.Content;
                    if (txtWWP20 != null)
                        txtWWP20.Text = curLangDep.Content;
                }
            }
            // Loading is cleared whether or not any text matched.
            Loading = false;
        }

        /// <summary>
        /// Brings the panel to its empty state. New dictionaries replace the old ones, so files
        /// stored for a previous part are discarded rather than merged. The txtWWP boxes are not
        /// touched here, so after Init alone they keep whatever they showed before, until
        /// LoadLuminaireContent or Reset sets them.
        /// </summary>
        public void Init()
        {
            // Loading is true only while the controls are reset and false again on return, so
            // LoadLuminaireContent continues its file loop with the flag cleared.
            Loading = true;
            m_LangDepPDF1 = new Dictionary<int, File>();
            m_LangDepPDF2 = new Dictionary<int, File>();
            m_LangDepPDF3 = new Dictionary<int, File>();
            m_LangDepPDF4 = new Dictionary<int, File>();
            m_LangDepPDF5 = new Dictionary<int, File>();
            m_LangDepPDF6 = new Dictionary<int, File>();
            m_LangDepPDF7 = new Dictionary<int, File>();
            m_LangDepPDF8 = new Dictionary<int, File>();
            m_LangDepPDF9 = new Dictionary<int, File>();
            m_LangDepPDF10 = new Dictionary<int, File>();
            m_LangDepPic1 = new Dictionary<int, File>();
            m_LangDepPic2 = new Dictionary<int, File>();
            m_LangDepPic3 = new Dictionary<int, File>();
            m_LangDepPic4 = new Dictionary<int, File>();
            m_LangDepPic5 = new Dictionary<int, File>();
            m_LangDepPic6 = new Dictionary<int, File>();
            m_LangDepPic7 = new Dictionary<int, File>();
            m_LangDepPic8 = new Dictionary<int, File>();
            m_LangDepPic9 = new Dictionary<int, File>();
            m_LangDepPic10 = new Dictionary<int, File>();

            // Every text, PDF and picture box starts at m_UnchangedIndicator. LoadLuminaireContent
            // replaces the marker only in slots for which it finds a matching entry, so a box
            // still showing it afterwards had no data in the part.
            txtText1.Text = m_UnchangedIndicator;
            txtText2.Text = m_UnchangedIndicator;
            txtText3.Text = m_UnchangedIndicator;
            txtText4.Text = m_UnchangedIndicator;
            txtText5.Text = m_UnchangedIndicator;
            txtText6.Text = m_UnchangedIndicator;
            txtText7.Text = m_UnchangedIndicator;
            txtText8.Text = m_UnchangedIndicator;
            txtText9.Text = m_UnchangedIndicator;
            txtText10.Text = m_UnchangedIndicator;
            txtText11.Text = m_UnchangedIndicator;
            txtText12.Text = m_UnchangedIndicator;
            txtText13.Text = m_UnchangedIndicator;
            txtText14.Text = m_UnchangedIndicator;
            txtText15.Text = m_UnchangedIndicator;
            txtText16.Text = m_UnchangedIndicator;
            txtText17.Text = m_UnchangedIndicator;
            txtText18.Text = m_UnchangedIndicator;
            txtText19.Text = m_UnchangedIndicator;
            txtText20.Text = m_UnchangedIndicator;

            txtPDF1.Text = m_UnchangedIndicator;
            txtPDF2.Text = m_UnchangedIndicator;
            txtPDF3.Text = m_UnchangedIndicator;
            txtPDF4.Text = m_UnchangedIndicator;
            txtPDF5.Text = m_UnchangedIndicator;
            txtPDF6.Text = m_UnchangedIndicator;
            txtPDF7.Text = m_UnchangedIndicator;
            txtPDF8.Text = m_UnchangedIndicator;
            txtPDF9.Text = m_UnchangedIndicator;
            txtPDF10.Text = m_UnchangedIndicator;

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

            // Each text box Tag is set back to null along with its text, so nothing attached while
            // the previous part was shown survives into the next one.
            txtText1.Tag = null;
            txtText2.Tag = null;
            txtText3.Tag = null;
            txtText4.Tag = null;
            txtText5.Tag = null;
            txtText6.Tag = null;
            txtText7.Tag = null;
            txtText8.Tag = null;
            txtText9.Tag = null;
            txtText10.Tag = null;
            txtText11.Tag = null;
            txtText12.Tag = null;
            txtText13.Tag = null;
            txtText14.Tag = null;
            txtText15.Tag = null;
            txtText16.Tag = null;
            txtText17.Tag = null;
            txtText18.Tag = null;
            txtText19.Tag = null;
            txtText20.Tag = null;

            // SelectedIndex -1 leaves each file combo with no item chosen; the item lists bound in
            // AddInfoPanel_Load are kept.
            cmbPDF1.SelectedIndex = -1;
            cmbPDF2.SelectedIndex = -1;
            cmbPDF3.SelectedIndex = -1;
            cmbPDF4.SelectedIndex = -1;
            cmbPDF5.SelectedIndex = -1;
            cmbPDF6.SelectedIndex = -1;
            cmbPDF7.SelectedIndex = -1;
            cmbPDF8.SelectedIndex = -1;
            cmbPDF9.SelectedIndex = -1;
            cmbPDF10.SelectedIndex = -1;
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

            // The previews are emptied to match the picture names, which were just reset to the
            // marker.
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

            // A null or empty PicPath option leaves the dialog's InitialDirectory unchanged, so a
            // directory chosen earlier survives.
            var picturePath = (string) ToolSettingsAccess.GetOption("PicPath");
            if (!String.IsNullOrEmpty(picturePath))
                openPictureDialog.InitialDirectory = picturePath;

            Loading = false;
        }

        /// <summary>
        /// Resets the same controls as Init and also the txtWWP boxes, which Init leaves alone.
        /// Unlike Init, it keeps the slot dictionaries, so the files stored by the last
        /// LoadLuminaireContent call remain in them while the controls look empty.
        /// </summary>
        public void Reset()
        {
            txtText1.Text = m_UnchangedIndicator;
            txtText2.Text = m_UnchangedIndicator;
            txtText3.Text = m_UnchangedIndicator;
            txtText4.Text = m_UnchangedIndicator;
            txtText5.Text = m_UnchangedIndicator;
            txtText6.Text = m_UnchangedIndicator;
            txtText7.Text = m_UnchangedIndicator;
            txtText8.Text = m_UnchangedIndicator;
            txtText9.Text = m_UnchangedIndicator;
            txtText10.Text = m_UnchangedIndicator;
            txtText11.Text = m_UnchangedIndicator;
            txtText12.Text = m_UnchangedIndicator;
            txtText13.Text = m_UnchangedIndicator;
            txtText14.Text = m_UnchangedIndicator;
            txtText15.Text = m_UnchangedIndicator;
            txtText16.Text = m_UnchangedIndicator;
            txtText17.Text = m_UnchangedIndicator;
            txtText18.Text = m_UnchangedIndicator;
            txtText19.Text = m_UnchangedIndicator;
            txtText20.Text = m_UnchangedIndicator;
            // The txtWWP boxes are optional; each null test skips one that is absent.
            if (txtWWP1 != null)
                txtWWP1.Text = m_UnchangedIndicator;
            if (txtWWP2 != null)
                txtWWP2.Text = m_UnchangedIndicator;
            if (txtWWP3 != null)
                txtWWP3.Text = m_UnchangedIndicator;
            if (txtWWP4 != null)
                txtWWP4.Text = m_UnchangedIndicator;
            if (txtWWP5 != null)
                txtWWP5.Text = m_UnchangedIndicator;
            if (txtWWP6 != null)
                txtWWP6.Text = m_UnchangedIndicator;
            if (txtWWP7 != null)
                txtWWP7.Text = m_UnchangedIndicator;
            if (txtWWP8 != null)
                txtWWP8.Text = m_UnchangedIndicator;
            if (txtWWP9 != null)
                txtWWP9.Text = m_UnchangedIndicator;
            if (txtWWP10 != null)
                txtWWP10.Text = m_UnchangedIndicator;
            if (txtWWP11 != null)
                txtWWP11.Text = m_UnchangedIndicator;
            if (txtWWP12 != null)
                txtWWP12.Text = m_UnchangedIndicator;
            if (txtWWP13 != null)
                txtWWP13.Text = m_UnchangedIndicator;
            if (txtWWP14 != null)
                txtWWP14.Text = m_UnchangedIndicator;
            if (txtWWP15 != null)
                txtWWP15.Text = m_UnchangedIndicator;
            if (txtWWP16 != null)
                txtWWP16.Text = m_UnchangedIndicator;
            if (txtWWP17 != null)
                txtWWP17.Text = m_UnchangedIndicator;
            if (txtWWP18 != null)
                txtWWP18.Text = m_UnchangedIndicator;
            if (txtWWP19 != null)
                txtWWP19.Text = m_UnchangedIndicator;
            if (txtWWP20 != null)
                txtWWP20.Text = m_UnchangedIndicator;

            txtPDF1.Text = m_UnchangedIndicator;
            txtPDF2.Text = m_UnchangedIndicator;
            txtPDF3.Text = m_UnchangedIndicator;
            txtPDF4.Text = m_UnchangedIndicator;
            txtPDF5.Text = m_UnchangedIndicator;
            txtPDF6.Text = m_UnchangedIndicator;
            txtPDF7.Text = m_UnchangedIndicator;
            txtPDF8.Text = m_UnchangedIndicator;
            txtPDF9.Text = m_UnchangedIndicator;
            txtPDF10.Text = m_UnchangedIndicator;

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

            txtText1.Tag = null;
            txtText2.Tag = null;
            txtText3.Tag = null;
            txtText4.Tag = null;
            txtText5.Tag = null;
            txtText6.Tag = null;
            txtText7.Tag = null;
            txtText8.Tag = null;
            txtText9.Tag = null;
            txtText10.Tag = null;
            txtText11.Tag = null;
            txtText12.Tag = null;
            txtText13.Tag = null;
            txtText14.Tag = null;
            txtText15.Tag = null;
            txtText16.Tag = null;
            txtText17.Tag = null;
            txtText18.Tag = null;
            txtText19.Tag = null;
            txtText20.Tag = null;

            // As in Init, only the selection of each file combo is cleared, not its bound list.
            cmbPDF1.SelectedIndex = -1;
            cmbPDF2.SelectedIndex = -1;
            cmbPDF3.SelectedIndex = -1;
            cmbPDF4.SelectedIndex = -1;
            cmbPDF5.SelectedIndex = -1;
            cmbPDF6.SelectedIndex = -1;
            cmbPDF7.SelectedIndex = -1;
            cmbPDF8.SelectedIndex = -1;
            cmbPDF9.SelectedIndex = -1;
            cmbPDF10.SelectedIndex = -1;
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

            // PicPath is read again on every Reset, so the dialog follows the option's current
            // value whenever that value is non-empty.
            var picturePath = (string) ToolSettingsAccess.GetOption("PicPath");
            if (!String.IsNullOrEmpty(picturePath))
                openPictureDialog.InitialDirectory = picturePath;

            // Reset never sets Loading to true, yet it always ends with Loading false, whatever
            // the flag held on entry.
            Loading = false;
        }

        /// <summary>
        /// Prepares one numbered slot on a tab page by matching control names built from part and
        /// idx. For example, part "Pic" with idx 3 looks for labelPic3, cmbPic3, txtPic3,
        /// btnOpenPic3, btnDeletePic3, and any control named pic3 in any letter case. The label
        /// caption comes from the tool option "LabelPic3" followed by m_Part, and a blank caption
        /// hides the whole slot.
        /// </summary>
        private void InitInformationBox(TabPage parent, string part, int idx)
        {
            // hide can only be set where the label control is found, so a slot without a label
            // stays visible whatever the options hold.
            var hide = false;
            foreach (Control control in parent.Controls)
            {
                if (control.Name.Equals("label" + part + idx))
                {
                    try
                    {
                        // Any failure reading the option, including a value that is not a string,
                        // falls back to an empty caption, which then hides the slot.
                        control.Text = (string) ToolSettingsAccess.GetOption("Label" + part + idx + m_Part);
                    }
                    catch (Exception)
                    {
                        control.Text = string.Empty;
                    }
                    if (string.IsNullOrWhiteSpace(control.Text))
                        hide = true;
                }
                // The combo is set to display an item's Value and return its Key. Its items arrive
                // later, when AddInfoPanel_Load assigns a DataSource.
                if (control.Name.Equals("cmb" + part + idx))
                {
                    ((ComboBox) control).DisplayMember = "Value";
                    ((ComboBox) control).ValueMember = "Key";
                    ((ComboBox) control).SelectedIndex = -1;
                    Helper.SetDropdownWidth((ComboBox) control);
                }
            }
            // Hiding needs a second pass because the label that decides it can come after the
            // other slot controls in the Controls collection.
            if (hide)
            {
                foreach (Control control in parent.Controls)
                {
                    if (control.Name.Equals("label" + part + idx))
                        control.Visible = false;
                    if (control.Name.Equals("txt" + part + idx))
                        control.Visible = false;
                    if (control.Name.Equals("cmb" + part + idx))
                        control.Visible = false;
                    if (control.Name.Equals("btnOpen" + part + idx))
                        control.Visible = false;
                    if (control.Name.Equals("btnDelete" + part + idx))
                        control.Visible = false;
                    // This case-insensitive test catches the control named after the slot itself:
                    // pic3 for part Pic, pdf3 for PDF, and text3 for Text.
                    if (control.Name.ToLower().Equals(part.ToLower() + idx))
                        control.Visible = false;
                }
            }
        }

        /// <summary>
        /// Runs when the panel loads. It captions the tabs from resources, configures or hides
        /// every numbered slot, fills the file combos from the database, and builds the language
        /// list from the licence key. It loads no part content itself.
        /// </summary>
        private void AddInfoPanel_Load(object sender, EventArgs e)
        {
            // Returning in design mode keeps the resource, settings, licence and database calls
            // below from running inside the designer.
            if (DesignMode)
                return;
            Loading = true;
            chkAllowWordWraps.Text = Resource1.ShowWordWraps;
            labelLanguage.Text = Resource1.Language;
            labelLanguagePic.Text = Resource1.Language;
            tabTexts.Text = Resource1.Texts;
            tabPictures.Text = Resource1.Picture;
            tabPDFs.Text = Resource1.PDFs;

            // These ranges must match the controls on each tab, and they are the same ranges that
            // LoadLuminaireContent, Init and Reset address: 10 PDF slots, 10 picture slots and 20
            // text slots.
            for (var i = 1; i <= 10; i++)
                InitInformationBox(tabPDFs, "PDF", i);
            for (var i = 1; i <= 10; i++)
                InitInformationBox(tabPictures, "Pic", i);
            for (var i = 1; i <= 20; i++)
                InitInformationBox(tabTexts, "Text", i);

            // Word wrap is switched on when any text box on the Texts tab already contains a line
            // break; a bare \n and \r\n both count. It is never switched off here.
            foreach (Control control in tabTexts.Controls)
            {
                if (control is TextBox)
                {
                    if (control.Text.Contains("\r\n") || control.Text.Contains("\n"))
                        chkAllowWordWraps.Checked = true;
                }
            }

            // One connection serves both file lookups and is closed after them.
            DB.OpenDBConnection();
            List<Item> pdfList = DB.GetFileItemList(StructureEnums.FileCategories.PDF, false);
            foreach (Control control in tabPDFs.Controls)
            {
                if (control is ComboBox)
                {
                    var combo = (ComboBox) control;
                    // Each PDF combo gets its own copy of the list. Combo boxes bound to the same
                    // list object in one BindingContext share a CurrencyManager, so choosing a PDF
                    // in one slot would change the selection in the others.
                    if (combo.Name.StartsWith("cmbPDF"))
                        combo.DataSource = new List<Item>(pdfList);
                }
            }
            List<Item> imageList = DB.GetFileItemList(StructureEnums.FileCategories.Picture, false);
            foreach (Control control in tabPictures.Controls)
            {
                if (control is ComboBox)
                {
                    var combo = (ComboBox) control;
                    // Picture combos get separate copies for the same reason, and the cmbPic
                    // prefix limits binding to the picture slot combos on the tab.
                    if (combo.Name.StartsWith("cmbPic"))
                        combo.DataSource = new List<Item>(imageList);
                }
            }
            DB.CloseDBConnection();

            // If the licence lookup throws for any reason, including a LicenseKey option that is
            // not a string, the list stays empty and only Default is offered.
            var languageIds = new List<int>();
            try
            {
                languageIds = ToolLicense.GetLicenseLanguages((string) ToolSettingsAccess.GetOption("LicenseKey"));
            }
            catch
            {
            }
            // Default, with key 0, always comes first. It is the same 0 that LoadLuminaireContent
            // falls back to, so files stored with LanguageID 0 belong to this entry.
            var langugaeIdList = new List<Item>();
            langugaeIdList.Add(new Item(0, "Default"));
            // Each licensed id is treated as a Windows culture identifier; for example, 1033
            // yields the display name for English (United States). An id that matches no culture
            // makes GetCultureInfo throw out of this handler.
            foreach (int languageId in languageIds)
                langugaeIdList.Add(new Item(languageId, CultureInfo.GetCultureInfo(languageId).DisplayName));
            // Both language combos are bound to the same list instance. Within one BindingContext
            // they therefore share a position, and selecting a language in one moves the other as
            // well.
            cmbLanguage.DataSource = langugaeIdList;
            cmbLanguage.DisplayMember = "Value";
            cmbLanguage.ValueMember = "Key";
            // The list always holds at least the Default entry, so this selects Default.
            if (cmbLanguage.Items.Count > 0)
                cmbLanguage.SelectedIndex = 0;
            cmbLanguagePic.DataSource = langugaeIdList;
            cmbLanguagePic.DisplayMember = "Value";
            cmbLanguagePic.ValueMember = "Key";
            if (cmbLanguagePic.Items.Count > 0)
                cmbLanguagePic.SelectedIndex = 0;
            Loading = false;
        }
    }
}
