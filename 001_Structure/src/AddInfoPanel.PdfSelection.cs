/*
 * Lets the user attach up to ten PDF documents per language, one per numbered slot. Each slot can
 * take an existing stored file picked in a combo box, or a file on disk picked through the shared
 * open dialog. Each slot n has a combo box cmbPDFn, a button btnOpenPDFn, a text box txtPDFn and a
 * dictionary m_LangDepPDFn keyed by the Key of the item selected in cmbLanguage, so a slot holds
 * at most one File per language. The combo handler and the button handler of a slot write into the
 * same dictionary entry, so whichever ran last for the current language decides that entry's bytes
 * and name. Before loading, both handlers set Changed and raise ag. If the load fails, they clear
 * the text box and set VolatileTag false.
 */
using System;
using System.Windows.Forms;

namespace Structure
{
    public partial class AddInfoPanel : BasicToolPanel
    {
        #region Events

        #region Combo Box
        /// <summary>
        /// Loads the stored file chosen in cmbPDF1 into slot 1's entry for the current language.
        /// The selected Item supplies the display name in Value and the file ID in Tag, and both
        /// are copied onto the entry.
        /// </summary>
        private void cmbPDF1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 means nothing is selected, for example after the list has been
            // cleared or reset. SelectedItem would then be null, so the handler returns before any
            // cast.
            if (cmbPDF1.SelectedIndex < 0)
                return;

            // While Loading is true the panel is being filled in code, so selection changes are
            // ignored here: Changed is not set, ag is not raised and nothing is fetched.
            if (!this.Loading)
            {
                // The Key of the current language picks the dictionary entry to write. A language
                // must be selected, and this cast runs before the try, so the catch below does not
                // handle a failure here.
                int intLanguageId = ((Item)cmbLanguage.SelectedItem).Key;

                this.txtPDF1.Text = ((Item)this.cmbPDF1.SelectedItem).Value;
                // Changed is set and ag is raised before any bytes are fetched. Listeners
                // therefore hear of the edit even when the fetch then fails and the catch empties
                // the text box.
                this.Changed = true; if (this.ag != null)
                {
                    this.ag.Invoke(this, e);
                }
                // Written again after ag returns, so the text box shows the selected item's Value
                // whatever ag did to it in the meantime.
                this.txtPDF1.Text = ((Item)this.cmbPDF1.SelectedItem).Value;

                try
                {
                    // A language seen for the first time gets a new File with ID -1. An existing
                    // entry keeps its ID and only has its fields overwritten. For example, two
                    // picks under language key 2 create one entry on the first pick and replace
                    // its content and FileName on the second.
                    if (!m_LangDepPDF1.ContainsKey(intLanguageId))
                    {
                        m_LangDepPDF1.Add(intLanguageId, new File());
                        m_LangDepPDF1[intLanguageId].ID = -1;
                    }

                    DB.OpenDBConnection();
                    // Tag must hold a boxed int file ID. Any other type throws
                    // InvalidCastException, and the catch below turns that into an empty text box.
                    int intFileID = (int)((Item)this.cmbPDF1.SelectedItem).Tag;
                    // The bytes are fetched by file ID between opening and closing the connection.
                    // The false argument is passed through unchanged.
                    m_LangDepPDF1[intLanguageId].BinaryContent = DB.GetFileContentUsingFileCache(intFileID, false);
                    DB.CloseDBConnection();

                    // VolatileTag is set only after the bytes have been read, so on this path it
                    // is true only for entries whose content was actually loaded.
                    m_LangDepPDF1[intLanguageId].VolatileTag = true;
                    // All ten slots write the same node type, subtype and file category. Only
                    // InternalName, PDF1 here, tells the slots apart.
                    m_LangDepPDF1[intLanguageId].NodeType = (int)NodeTypes.LuminaireAccompanyingData;
                    m_LangDepPDF1[intLanguageId].NodeSubType = (int)LuminaireAccompanyingDataSubType.InstallationInstruction;
                    m_LangDepPDF1[intLanguageId].FileName = ((Item)this.cmbPDF1.SelectedItem).Value;
                    m_LangDepPDF1[intLanguageId].FileCategory = (int)FileCategory.PdfDocument;
                    m_LangDepPDF1[intLanguageId].LanguageID = intLanguageId;
                    m_LangDepPDF1[intLanguageId].InternalName = "PDF1";
                }
                catch
                {
                    // Reached when the cast or the fetch throws. The entry stays in the dictionary
                    // with VolatileTag false and whatever fields were written before the failure.
                    m_LangDepPDF1[intLanguageId].VolatileTag = false;
                    txtPDF1.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Same steps as the slot 1 handler, applied to slot 2: it reads cmbPDF2, writes txtPDF2
        /// and m_LangDepPDF2, and names the entry PDF2.
        /// </summary>
        private void cmbPDF2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbPDF2.SelectedIndex < 0)
                return;

            // Programmatic selection while Loading is true leaves m_LangDepPDF2 and the Changed
            // flag untouched.
            if (!this.Loading)
            {
                int intLanguageId = ((Item)cmbLanguage.SelectedItem).Key;

                this.txtPDF2.Text = ((Item)this.cmbPDF2.SelectedItem).Value;
                // ag is raised after Changed is set, so a listener that reads Changed already sees
                // true.
                this.Changed = true; if (this.ag != null)
                {
                    this.ag.Invoke(this, e);
                }
                this.txtPDF2.Text = ((Item)this.cmbPDF2.SelectedItem).Value;

                try
                {
                    // Entries are kept per language. Switching cmbLanguage and picking again adds
                    // a second entry instead of replacing the first.
                    if (!m_LangDepPDF2.ContainsKey(intLanguageId))
                    {
                        m_LangDepPDF2.Add(intLanguageId, new File());
                        m_LangDepPDF2[intLanguageId].ID = -1;
                    }

                    DB.OpenDBConnection();
                    // The Item's Tag, not its position in the list, identifies the stored file to
                    // fetch.
                    int intFileID = (int)((Item)this.cmbPDF2.SelectedItem).Tag;
                    m_LangDepPDF2[intLanguageId].BinaryContent = DB.GetFileContentUsingFileCache(intFileID, false);
                    DB.CloseDBConnection();

                    m_LangDepPDF2[intLanguageId].VolatileTag = true;
                    m_LangDepPDF2[intLanguageId].NodeType = (int)NodeTypes.LuminaireAccompanyingData;
                    m_LangDepPDF2[intLanguageId].NodeSubType = (int)LuminaireAccompanyingDataSubType.InstallationInstruction;
                    m_LangDepPDF2[intLanguageId].FileName = ((Item)this.cmbPDF2.SelectedItem).Value;
                    m_LangDepPDF2[intLanguageId].FileCategory = (int)FileCategory.PdfDocument;
                    m_LangDepPDF2[intLanguageId].LanguageID = intLanguageId;
                    m_LangDepPDF2[intLanguageId].InternalName = "PDF2";
                }
                catch
                {
                    // Only the text box and the flag show the failure; cmbPDF2 keeps its
                    // selection.
                    m_LangDepPDF2[intLanguageId].VolatileTag = false;
                    txtPDF2.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Slot 3 version of the combo handler: cmbPDF3 feeds txtPDF3 and m_LangDepPDF3, and the
        /// entry is named PDF3.
        /// </summary>
        private void cmbPDF3_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbPDF3.SelectedIndex < 0)
                return;

            if (!this.Loading)
            {
                // The language is read once, and every later step in this call writes the entry
                // for that key.
                int intLanguageId = ((Item)cmbLanguage.SelectedItem).Key;

                this.txtPDF3.Text = ((Item)this.cmbPDF3.SelectedItem).Value;
                this.Changed = true; if (this.ag != null)
                {
                    this.ag.Invoke(this, e);
                }
                // The second assignment makes txtPDF3 match the selection even if ag changed the
                // text.
                this.txtPDF3.Text = ((Item)this.cmbPDF3.SelectedItem).Value;

                try
                {
                    if (!m_LangDepPDF3.ContainsKey(intLanguageId))
                    {
                        m_LangDepPDF3.Add(intLanguageId, new File());
                        // ID -1 is set only when the entry is created, so a later pick under the
                        // same language keeps the entry's earlier ID.
                        m_LangDepPDF3[intLanguageId].ID = -1;
                    }

                    DB.OpenDBConnection();
                    int intFileID = (int)((Item)this.cmbPDF3.SelectedItem).Tag;
                    // The fetched bytes replace any content already in this language's entry,
                    // including content loaded from disk by btnOpenPDF3.
                    m_LangDepPDF3[intLanguageId].BinaryContent = DB.GetFileContentUsingFileCache(intFileID, false);
                    DB.CloseDBConnection();

                    m_LangDepPDF3[intLanguageId].VolatileTag = true;
                    m_LangDepPDF3[intLanguageId].NodeType = (int)NodeTypes.LuminaireAccompanyingData;
                    m_LangDepPDF3[intLanguageId].NodeSubType = (int)LuminaireAccompanyingDataSubType.InstallationInstruction;
                    m_LangDepPDF3[intLanguageId].FileName = ((Item)this.cmbPDF3.SelectedItem).Value;
                    m_LangDepPDF3[intLanguageId].FileCategory = (int)FileCategory.PdfDocument;
                    m_LangDepPDF3[intLanguageId].LanguageID = intLanguageId;
                    m_LangDepPDF3[intLanguageId].InternalName = "PDF3";
                }
                catch
                {
                    // On failure the entry is kept but flagged false, and txtPDF3 is emptied to
                    // show that nothing was loaded.
                    m_LangDepPDF3[intLanguageId].VolatileTag = false;
                    txtPDF3.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Slot 4 version of the combo handler, working on cmbPDF4, txtPDF4 and m_LangDepPDF4 with
        /// the name PDF4.
        /// </summary>
        private void cmbPDF4_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns at once when no item is selected, so a cleared list never reaches the Item
            // casts below.
            if (cmbPDF4.SelectedIndex < 0)
                return;

            if (!this.Loading)
            {
                int intLanguageId = ((Item)cmbLanguage.SelectedItem).Key;

                this.txtPDF4.Text = ((Item)this.cmbPDF4.SelectedItem).Value;
                // Any edit under a non-Loading selection marks the panel changed, even when the
                // same item is chosen again.
                this.Changed = true; if (this.ag != null)
                {
                    this.ag.Invoke(this, e);
                }
                this.txtPDF4.Text = ((Item)this.cmbPDF4.SelectedItem).Value;

                try
                {
                    // The first pick for a language creates the entry; later picks update it in
                    // place.
                    if (!m_LangDepPDF4.ContainsKey(intLanguageId))
                    {
                        m_LangDepPDF4.Add(intLanguageId, new File());
                        m_LangDepPDF4[intLanguageId].ID = -1;
                    }

                    DB.OpenDBConnection();
                    // Tag must hold a boxed int; a mismatch is caught below like a fetch failure.
                    int intFileID = (int)((Item)this.cmbPDF4.SelectedItem).Tag;
                    m_LangDepPDF4[intLanguageId].BinaryContent = DB.GetFileContentUsingFileCache(intFileID, false);
                    DB.CloseDBConnection();

                    m_LangDepPDF4[intLanguageId].VolatileTag = true;
                    m_LangDepPDF4[intLanguageId].NodeType = (int)NodeTypes.LuminaireAccompanyingData;
                    m_LangDepPDF4[intLanguageId].NodeSubType = (int)LuminaireAccompanyingDataSubType.InstallationInstruction;
                    m_LangDepPDF4[intLanguageId].FileName = ((Item)this.cmbPDF4.SelectedItem).Value;
                    m_LangDepPDF4[intLanguageId].FileCategory = (int)FileCategory.PdfDocument;
                    m_LangDepPDF4[intLanguageId].LanguageID = intLanguageId;
                    m_LangDepPDF4[intLanguageId].InternalName = "PDF4";
                }
                catch
                {
                    // Clearing the flag and the text box is the whole response to a failure; no
                    // message is shown here.
                    m_LangDepPDF4[intLanguageId].VolatileTag = false;
                    txtPDF4.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Slot 5 version of the combo handler, using cmbPDF5, txtPDF5, m_LangDepPDF5 and the name
        /// PDF5.
        /// </summary>
        private void cmbPDF5_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbPDF5.SelectedIndex < 0)
                return;

            if (!this.Loading)
            {
                // A language must be selected before this runs, because the cast sits outside the
                // try.
                int intLanguageId = ((Item)cmbLanguage.SelectedItem).Key;

                this.txtPDF5.Text = ((Item)this.cmbPDF5.SelectedItem).Value;
                this.Changed = true; if (this.ag != null)
                {
                    this.ag.Invoke(this, e);
                }
                // Re-applied after ag returns so the text box keeps the selected name.
                this.txtPDF5.Text = ((Item)this.cmbPDF5.SelectedItem).Value;

                try
                {
                    if (!m_LangDepPDF5.ContainsKey(intLanguageId))
                    {
                        m_LangDepPDF5.Add(intLanguageId, new File());
                        m_LangDepPDF5[intLanguageId].ID = -1;
                    }

                    DB.OpenDBConnection();
                    int intFileID = (int)((Item)this.cmbPDF5.SelectedItem).Tag;
                    // Content is read through the file cache by ID, and the open and close calls
                    // surround the read.
                    m_LangDepPDF5[intLanguageId].BinaryContent = DB.GetFileContentUsingFileCache(intFileID, false);
                    DB.CloseDBConnection();

                    m_LangDepPDF5[intLanguageId].VolatileTag = true;
                    m_LangDepPDF5[intLanguageId].NodeType = (int)NodeTypes.LuminaireAccompanyingData;
                    m_LangDepPDF5[intLanguageId].NodeSubType = (int)LuminaireAccompanyingDataSubType.InstallationInstruction;
                    m_LangDepPDF5[intLanguageId].FileName = ((Item)this.cmbPDF5.SelectedItem).Value;
                    m_LangDepPDF5[intLanguageId].FileCategory = (int)FileCategory.PdfDocument;
                    m_LangDepPDF5[intLanguageId].LanguageID = intLanguageId;
                    m_LangDepPDF5[intLanguageId].InternalName = "PDF5";
                }
                catch
                {
                    // The entry remains in m_LangDepPDF5 with VolatileTag false after a failed
                    // load.
                    m_LangDepPDF5[intLanguageId].VolatileTag = false;
                    txtPDF5.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Slot 6 version of the combo handler, covering cmbPDF6, txtPDF6, m_LangDepPDF6 and the
        /// name PDF6.
        /// </summary>
        private void cmbPDF6_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbPDF6.SelectedIndex < 0)
                return;

            if (!this.Loading)
            {
                // Each language has its own entry in m_LangDepPDF6, keyed by this value.
                int intLanguageId = ((Item)cmbLanguage.SelectedItem).Key;

                this.txtPDF6.Text = ((Item)this.cmbPDF6.SelectedItem).Value;
                this.Changed = true; if (this.ag != null)
                {
                    this.ag.Invoke(this, e);
                }
                this.txtPDF6.Text = ((Item)this.cmbPDF6.SelectedItem).Value;

                try
                {
                    // Creating the entry before the fetch means the catch can always index it,
                    // even when the fetch fails.
                    if (!m_LangDepPDF6.ContainsKey(intLanguageId))
                    {
                        m_LangDepPDF6.Add(intLanguageId, new File());
                        m_LangDepPDF6[intLanguageId].ID = -1;
                    }

                    DB.OpenDBConnection();
                    int intFileID = (int)((Item)this.cmbPDF6.SelectedItem).Tag;
                    m_LangDepPDF6[intLanguageId].BinaryContent = DB.GetFileContentUsingFileCache(intFileID, false);
                    DB.CloseDBConnection();

                    m_LangDepPDF6[intLanguageId].VolatileTag = true;
                    m_LangDepPDF6[intLanguageId].NodeType = (int)NodeTypes.LuminaireAccompanyingData;
                    m_LangDepPDF6[intLanguageId].NodeSubType = (int)LuminaireAccompanyingDataSubType.InstallationInstruction;
                    // FileName comes from the Item's Value, the same text shown in txtPDF6.
                    m_LangDepPDF6[intLanguageId].FileName = ((Item)this.cmbPDF6.SelectedItem).Value;
                    m_LangDepPDF6[intLanguageId].FileCategory = (int)FileCategory.PdfDocument;
                    m_LangDepPDF6[intLanguageId].LanguageID = intLanguageId;
                    m_LangDepPDF6[intLanguageId].InternalName = "PDF6";
                }
                catch
                {
                    // A failed fetch empties txtPDF6 but leaves cmbPDF6's selection as it was.
                    m_LangDepPDF6[intLanguageId].VolatileTag = false;
                    txtPDF6.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Slot 7 version of the combo handler, reading cmbPDF7 and writing txtPDF7 and
        /// m_LangDepPDF7 under the name PDF7.
        /// </summary>
        private void cmbPDF7_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbPDF7.SelectedIndex < 0)
                return;

            // While Loading, nothing is stored or flagged for slot 7.
            if (!this.Loading)
            {
                int intLanguageId = ((Item)cmbLanguage.SelectedItem).Key;

                this.txtPDF7.Text = ((Item)this.cmbPDF7.SelectedItem).Value;
                this.Changed = true; if (this.ag != null)
                {
                    this.ag.Invoke(this, e);
                }
                this.txtPDF7.Text = ((Item)this.cmbPDF7.SelectedItem).Value;

                try
                {
                    // A new entry for this language starts with ID -1; an existing one keeps its
                    // ID.
                    if (!m_LangDepPDF7.ContainsKey(intLanguageId))
                    {
                        m_LangDepPDF7.Add(intLanguageId, new File());
                        m_LangDepPDF7[intLanguageId].ID = -1;
                    }

                    DB.OpenDBConnection();
                    int intFileID = (int)((Item)this.cmbPDF7.SelectedItem).Tag;
                    m_LangDepPDF7[intLanguageId].BinaryContent = DB.GetFileContentUsingFileCache(intFileID, false);
                    DB.CloseDBConnection();

                    // VolatileTag becomes true only once the bytes above have been read without
                    // error.
                    m_LangDepPDF7[intLanguageId].VolatileTag = true;
                    m_LangDepPDF7[intLanguageId].NodeType = (int)NodeTypes.LuminaireAccompanyingData;
                    m_LangDepPDF7[intLanguageId].NodeSubType = (int)LuminaireAccompanyingDataSubType.InstallationInstruction;
                    m_LangDepPDF7[intLanguageId].FileName = ((Item)this.cmbPDF7.SelectedItem).Value;
                    m_LangDepPDF7[intLanguageId].FileCategory = (int)FileCategory.PdfDocument;
                    m_LangDepPDF7[intLanguageId].LanguageID = intLanguageId;
                    m_LangDepPDF7[intLanguageId].InternalName = "PDF7";
                }
                catch
                {
                    // The failure path clears txtPDF7 and leaves the entry flagged false.
                    m_LangDepPDF7[intLanguageId].VolatileTag = false;
                    txtPDF7.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Slot 8 version of the combo handler, working on cmbPDF8, txtPDF8, m_LangDepPDF8 and the
        /// name PDF8.
        /// </summary>
        private void cmbPDF8_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbPDF8.SelectedIndex < 0)
                return;

            if (!this.Loading)
            {
                // The entry key comes from cmbLanguage, not from cmbPDF8.
                int intLanguageId = ((Item)cmbLanguage.SelectedItem).Key;

                this.txtPDF8.Text = ((Item)this.cmbPDF8.SelectedItem).Value;
                this.Changed = true; if (this.ag != null)
                {
                    this.ag.Invoke(this, e);
                }
                this.txtPDF8.Text = ((Item)this.cmbPDF8.SelectedItem).Value;

                try
                {
                    if (!m_LangDepPDF8.ContainsKey(intLanguageId))
                    {
                        m_LangDepPDF8.Add(intLanguageId, new File());
                        m_LangDepPDF8[intLanguageId].ID = -1;
                    }

                    DB.OpenDBConnection();
                    int intFileID = (int)((Item)this.cmbPDF8.SelectedItem).Tag;
                    // Bytes loaded here overwrite any earlier content for this language in slot 8.
                    m_LangDepPDF8[intLanguageId].BinaryContent = DB.GetFileContentUsingFileCache(intFileID, false);
                    DB.CloseDBConnection();

                    m_LangDepPDF8[intLanguageId].VolatileTag = true;
                    m_LangDepPDF8[intLanguageId].NodeType = (int)NodeTypes.LuminaireAccompanyingData;
                    m_LangDepPDF8[intLanguageId].NodeSubType = (int)LuminaireAccompanyingDataSubType.InstallationInstruction;
                    m_LangDepPDF8[intLanguageId].FileName = ((Item)this.cmbPDF8.SelectedItem).Value;
                    m_LangDepPDF8[intLanguageId].FileCategory = (int)FileCategory.PdfDocument;
                    m_LangDepPDF8[intLanguageId].LanguageID = intLanguageId;
                    m_LangDepPDF8[intLanguageId].InternalName = "PDF8";
                }
                catch
                {
                    // On error, VolatileTag false marks the slot 8 entry as not loaded.
                    m_LangDepPDF8[intLanguageId].VolatileTag = false;
                    txtPDF8.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Slot 9 version of the combo handler, using cmbPDF9, txtPDF9, m_LangDepPDF9 and the name
        /// PDF9.
        /// </summary>
        private void cmbPDF9_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbPDF9.SelectedIndex < 0)
                return;

            if (!this.Loading)
            {
                int intLanguageId = ((Item)cmbLanguage.SelectedItem).Key;

                this.txtPDF9.Text = ((Item)this.cmbPDF9.SelectedItem).Value;
                // Changed and ag are handled before the fetch, as in the other slots.
                this.Changed = true; if (this.ag != null)
                {
                    this.ag.Invoke(this, e);
                }
                this.txtPDF9.Text = ((Item)this.cmbPDF9.SelectedItem).Value;

                try
                {
                    // A new language entry is added and given ID -1 before its fields are filled.
                    if (!m_LangDepPDF9.ContainsKey(intLanguageId))
                    {
                        m_LangDepPDF9.Add(intLanguageId, new File());
                        m_LangDepPDF9[intLanguageId].ID = -1;
                    }

                    DB.OpenDBConnection();
                    int intFileID = (int)((Item)this.cmbPDF9.SelectedItem).Tag;
                    m_LangDepPDF9[intLanguageId].BinaryContent = DB.GetFileContentUsingFileCache(intFileID, false);
                    DB.CloseDBConnection();

                    m_LangDepPDF9[intLanguageId].VolatileTag = true;
                    m_LangDepPDF9[intLanguageId].NodeType = (int)NodeTypes.LuminaireAccompanyingData;
                    m_LangDepPDF9[intLanguageId].NodeSubType = (int)LuminaireAccompanyingDataSubType.InstallationInstruction;
                    m_LangDepPDF9[intLanguageId].FileName = ((Item)this.cmbPDF9.SelectedItem).Value;
                    m_LangDepPDF9[intLanguageId].FileCategory = (int)FileCategory.PdfDocument;
                    m_LangDepPDF9[intLanguageId].LanguageID = intLanguageId;
                    m_LangDepPDF9[intLanguageId].InternalName = "PDF9";
                }
                catch
                {
                    // The slot 9 entry is flagged false and its text box emptied when the load
                    // throws.
                    m_LangDepPDF9[intLanguageId].VolatileTag = false;
                    txtPDF9.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Slot 10 version of the combo handler, reading cmbPDF10 and writing txtPDF10 and
        /// m_LangDepPDF10 under the name PDF10.
        /// </summary>
        private void cmbPDF10_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbPDF10.SelectedIndex < 0)
                return;

            if (!this.Loading)
            {
                // Requires a selected language, as in the other slots.
                int intLanguageId = ((Item)cmbLanguage.SelectedItem).Key;

                this.txtPDF10.Text = ((Item)this.cmbPDF10.SelectedItem).Value;
                this.Changed = true; if (this.ag != null)
                {
                    this.ag.Invoke(this, e);
                }
                this.txtPDF10.Text = ((Item)this.cmbPDF10.SelectedItem).Value;

                try
                {
                    if (!m_LangDepPDF10.ContainsKey(intLanguageId))
                    {
                        m_LangDepPDF10.Add(intLanguageId, new File());
                        m_LangDepPDF10[intLanguageId].ID = -1;
                    }

                    DB.OpenDBConnection();
                    // Tag supplies the int file ID used for the fetch.
                    int intFileID = (int)((Item)this.cmbPDF10.SelectedItem).Tag;
                    m_LangDepPDF10[intLanguageId].BinaryContent = DB.GetFileContentUsingFileCache(intFileID, false);
                    DB.CloseDBConnection();

                    m_LangDepPDF10[intLanguageId].VolatileTag = true;
                    m_LangDepPDF10[intLanguageId].NodeType = (int)NodeTypes.LuminaireAccompanyingData;
                    m_LangDepPDF10[intLanguageId].NodeSubType = (int)LuminaireAccompanyingDataSubType.InstallationInstruction;
                    m_LangDepPDF10[intLanguageId].FileName = ((Item)this.cmbPDF10.SelectedItem).Value;
                    m_LangDepPDF10[intLanguageId].FileCategory = (int)FileCategory.PdfDocument;
                    m_LangDepPDF10[intLanguageId].LanguageID = intLanguageId;
                    // InternalName PDF10 is the only field that marks this entry as slot 10.
                    m_LangDepPDF10[intLanguageId].InternalName = "PDF10";
                }
                catch
                {
                    // A failed load leaves the entry flagged false and txtPDF10 empty.
                    m_LangDepPDF10[intLanguageId].VolatileTag = false;
                    txtPDF10.Text = String.Empty;
                }
            }
        }
        #endregion

        #region Buttons
        /// <summary>
        /// Loads a PDF chosen from disk into slot 1's entry for the current language. It replaces
        /// whatever the combo box or an earlier browse put there.
        /// </summary>
        private void btnOpenPDF1_Click(object sender, EventArgs e)
        {
            // Cancelling the dialog leaves the slot, Changed and the text box untouched. All ten
            // buttons share openPDFDialog, so its FileName holds whichever path was chosen last.
            if (openPDFDialog.ShowDialog() == DialogResult.OK)
            {
                int intLanguageId = ((Item)cmbLanguage.SelectedItem).Key;

                // As in the combo handler, Changed and ag fire before the file is read, so a read
                // failure still counts as an edit.
                this.Changed = true; if (this.ag != null)
                {
                    this.ag.Invoke(this, e);
                }
                // GetFileName keeps only the last path segment, so a path ending in
                // \manuals\setup.pdf shows setup.pdf. The same short name becomes FileName below.
                this.txtPDF1.Text = System.IO.Path.GetFileName(openPDFDialog.FileName);


                try
                {
                    if (!m_LangDepPDF1.ContainsKey(intLanguageId))
                    {
                        m_LangDepPDF1.Add(intLanguageId, new File());
                        m_LangDepPDF1[intLanguageId].ID = -1;
                    }

                    // Unlike the combo handler, VolatileTag is set before the bytes are read. If
                    // File2Bytes throws, the catch sets it back to false.
                    m_LangDepPDF1[intLanguageId].VolatileTag = true;
                    // The whole file is read into memory here, and its bytes replace any content
                    // loaded earlier from the database for this language.
                    m_LangDepPDF1[intLanguageId].BinaryContent = Helper.File2Bytes(openPDFDialog.FileName);
                    m_LangDepPDF1[intLanguageId].NodeType = (int)NodeTypes.LuminaireAccompanyingData;
                    m_LangDepPDF1[intLanguageId].NodeSubType = (int)LuminaireAccompanyingDataSubType.InstallationInstruction;
                    m_LangDepPDF1[intLanguageId].FileName = System.IO.Path.GetFileName(openPDFDialog.FileName);
                    m_LangDepPDF1[intLanguageId].FileCategory = (int)FileCategory.PdfDocument;
                    m_LangDepPDF1[intLanguageId].LanguageID = intLanguageId;
                    m_LangDepPDF1[intLanguageId].InternalName = "PDF1";
                }
                catch
                {
                    // Reached when reading the file fails. The entry stays, flagged false, and
                    // txtPDF1 is emptied.
                    m_LangDepPDF1[intLanguageId].VolatileTag = false;
                    txtPDF1.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Disk version of slot 2: fills m_LangDepPDF2 and txtPDF2 from the chosen file and names
        /// the entry PDF2.
        /// </summary>
        private void btnOpenPDF2_Click(object sender, EventArgs e)
        {
            if (openPDFDialog.ShowDialog() == DialogResult.OK)
            {
                // The language is read only after the dialog returns OK, so a cancelled dialog
                // needs no selected language.
                int intLanguageId = ((Item)cmbLanguage.SelectedItem).Key;

                this.Changed = true; if (this.ag != null)
                {
                    this.ag.Invoke(this, e);
                }
                // Only the file name is shown, not the directory.
                this.txtPDF2.Text = System.IO.Path.GetFileName(openPDFDialog.FileName);


                try
                {
                    // A first browse for a language creates the entry with ID -1; later browses
                    // keep its ID.
                    if (!m_LangDepPDF2.ContainsKey(intLanguageId))
                    {
                        m_LangDepPDF2.Add(intLanguageId, new File());
                        m_LangDepPDF2[intLanguageId].ID = -1;
                    }

                    m_LangDepPDF2[intLanguageId].VolatileTag = true;
                    // A read failure here leaves VolatileTag as set on the line above until the
                    // catch resets it.
                    m_LangDepPDF2[intLanguageId].BinaryContent = Helper.File2Bytes(openPDFDialog.FileName);
                    m_LangDepPDF2[intLanguageId].NodeType = (int)NodeTypes.LuminaireAccompanyingData;
                    m_LangDepPDF2[intLanguageId].NodeSubType = (int)LuminaireAccompanyingDataSubType.InstallationInstruction;
                    m_LangDepPDF2[intLanguageId].FileName = System.IO.Path.GetFileName(openPDFDialog.FileName);
                    m_LangDepPDF2[intLanguageId].FileCategory = (int)FileCategory.PdfDocument;
                    m_LangDepPDF2[intLanguageId].LanguageID = intLanguageId;
                    m_LangDepPDF2[intLanguageId].InternalName = "PDF2";
                }
                catch
                {
                    // Clears the slot 2 text box and flag after a failed read.
                    m_LangDepPDF2[intLanguageId].VolatileTag = false;
                    txtPDF2.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Disk version of slot 3, writing m_LangDepPDF3 and txtPDF3 under the name PDF3.
        /// </summary>
        private void btnOpenPDF3_Click(object sender, EventArgs e)
        {
            if (openPDFDialog.ShowDialog() == DialogResult.OK)
            {
                int intLanguageId = ((Item)cmbLanguage.SelectedItem).Key;

                // Marks the panel changed and notifies ag before reading, matching the combo path.
                this.Changed = true; if (this.ag != null)
                {
                    this.ag.Invoke(this, e);
                }
                this.txtPDF3.Text = System.IO.Path.GetFileName(openPDFDialog.FileName);


                try
                {
                    if (!m_LangDepPDF3.ContainsKey(intLanguageId))
                    {
                        m_LangDepPDF3.Add(intLanguageId, new File());
                        m_LangDepPDF3[intLanguageId].ID = -1;
                    }

                    m_LangDepPDF3[intLanguageId].VolatileTag = true;
                    // Bytes from disk overwrite any content that cmbPDF3 loaded for this language.
                    m_LangDepPDF3[intLanguageId].BinaryContent = Helper.File2Bytes(openPDFDialog.FileName);
                    m_LangDepPDF3[intLanguageId].NodeType = (int)NodeTypes.LuminaireAccompanyingData;
                    m_LangDepPDF3[intLanguageId].NodeSubType = (int)LuminaireAccompanyingDataSubType.InstallationInstruction;
                    m_LangDepPDF3[intLanguageId].FileName = System.IO.Path.GetFileName(openPDFDialog.FileName);
                    m_LangDepPDF3[intLanguageId].FileCategory = (int)FileCategory.PdfDocument;
                    m_LangDepPDF3[intLanguageId].LanguageID = intLanguageId;
                    m_LangDepPDF3[intLanguageId].InternalName = "PDF3";
                }
                catch
                {
                    // A failed read leaves the slot 3 entry present but flagged false.
                    m_LangDepPDF3[intLanguageId].VolatileTag = false;
                    txtPDF3.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Disk version of slot 4, filling m_LangDepPDF4 and txtPDF4 under the name PDF4.
        /// </summary>
        private void btnOpenPDF4_Click(object sender, EventArgs e)
        {
            if (openPDFDialog.ShowDialog() == DialogResult.OK)
            {
                int intLanguageId = ((Item)cmbLanguage.SelectedItem).Key;

                this.Changed = true; if (this.ag != null)
                {
                    this.ag.Invoke(this, e);
                }
                // The text box is set before the read, and the catch empties it again if the read
                // fails.
                this.txtPDF4.Text = System.IO.Path.GetFileName(openPDFDialog.FileName);


                try
                {
                    if (!m_LangDepPDF4.ContainsKey(intLanguageId))
                    {
                        m_LangDepPDF4.Add(intLanguageId, new File());
                        m_LangDepPDF4[intLanguageId].ID = -1;
                    }

                    m_LangDepPDF4[intLanguageId].VolatileTag = true;
                    // The full path from the dialog is read; only the short name is stored.
                    m_LangDepPDF4[intLanguageId].BinaryContent = Helper.File2Bytes(openPDFDialog.FileName);
                    m_LangDepPDF4[intLanguageId].NodeType = (int)NodeTypes.LuminaireAccompanyingData;
                    m_LangDepPDF4[intLanguageId].NodeSubType = (int)LuminaireAccompanyingDataSubType.InstallationInstruction;
                    m_LangDepPDF4[intLanguageId].FileName = System.IO.Path.GetFileName(openPDFDialog.FileName);
                    m_LangDepPDF4[intLanguageId].FileCategory = (int)FileCategory.PdfDocument;
                    m_LangDepPDF4[intLanguageId].LanguageID = intLanguageId;
                    m_LangDepPDF4[intLanguageId].InternalName = "PDF4";
                }
                catch
                {
                    // Marks the slot 4 entry as not loaded and clears its text.
                    m_LangDepPDF4[intLanguageId].VolatileTag = false;
                    txtPDF4.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Disk version of slot 5, filling m_LangDepPDF5 and txtPDF5 under the name PDF5.
        /// </summary>
        private void btnOpenPDF5_Click(object sender, EventArgs e)
        {
            if (openPDFDialog.ShowDialog() == DialogResult.OK)
            {
                // The entry key is the current language's Key, read after the dialog closes.
                int intLanguageId = ((Item)cmbLanguage.SelectedItem).Key;

                this.Changed = true; if (this.ag != null)
                {
                    this.ag.Invoke(this, e);
                }
                this.txtPDF5.Text = System.IO.Path.GetFileName(openPDFDialog.FileName);


                try
                {
                    if (!m_LangDepPDF5.ContainsKey(intLanguageId))
                    {
                        m_LangDepPDF5.Add(intLanguageId, new File());
                        m_LangDepPDF5[intLanguageId].ID = -1;
                    }

                    m_LangDepPDF5[intLanguageId].VolatileTag = true;
                    // The file's bytes become this language's content for slot 5.
                    m_LangDepPDF5[intLanguageId].BinaryContent = Helper.File2Bytes(openPDFDialog.FileName);
                    m_LangDepPDF5[intLanguageId].NodeType = (int)NodeTypes.LuminaireAccompanyingData;
                    m_LangDepPDF5[intLanguageId].NodeSubType = (int)LuminaireAccompanyingDataSubType.InstallationInstruction;
                    m_LangDepPDF5[intLanguageId].FileName = System.IO.Path.GetFileName(openPDFDialog.FileName);
                    m_LangDepPDF5[intLanguageId].FileCategory = (int)FileCategory.PdfDocument;
                    m_LangDepPDF5[intLanguageId].LanguageID = intLanguageId;
					m_LangDepPDF5[intLanguageId].InternalName = "PDF5";
                }
                catch
                {
                    // The catch resets the flag and clears txtPDF5.
                    m_LangDepPDF5[intLanguageId].VolatileTag = false;
                    txtPDF5.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Disk version of slot 6, filling m_LangDepPDF6 and txtPDF6 under the name PDF6.
        /// </summary>
        private void btnOpenPDF6_Click(object sender, EventArgs e)
        {
            if (openPDFDialog.ShowDialog() == DialogResult.OK)
            {
                int intLanguageId = ((Item)cmbLanguage.SelectedItem).Key;

                this.Changed = true; if (this.ag != null)
                {
                    this.ag.Invoke(this, e);
                }
                this.txtPDF6.Text = System.IO.Path.GetFileName(openPDFDialog.FileName);


                try
                {
                    // Creates the language entry if this is its first file, so the catch can index
                    // it.
                    if (!m_LangDepPDF6.ContainsKey(intLanguageId))
                    {
                        m_LangDepPDF6.Add(intLanguageId, new File());
                        m_LangDepPDF6[intLanguageId].ID = -1;
                    }

                    m_LangDepPDF6[intLanguageId].VolatileTag = true;
                    // Replaces any earlier bytes in the slot 6 entry for this language.
                    m_LangDepPDF6[intLanguageId].BinaryContent = Helper.File2Bytes(openPDFDialog.FileName);
                    m_LangDepPDF6[intLanguageId].NodeType = (int)NodeTypes.LuminaireAccompanyingData;
                    m_LangDepPDF6[intLanguageId].NodeSubType = (int)LuminaireAccompanyingDataSubType.InstallationInstruction;
                    m_LangDepPDF6[intLanguageId].FileName = System.IO.Path.GetFileName(openPDFDialog.FileName);
                    m_LangDepPDF6[intLanguageId].FileCategory = (int)FileCategory.PdfDocument;
                    m_LangDepPDF6[intLanguageId].LanguageID = intLanguageId;
                    m_LangDepPDF6[intLanguageId].InternalName = "PDF6";
                }
                catch
                {
                    // A failed read flags the entry false and empties txtPDF6.
                    m_LangDepPDF6[intLanguageId].VolatileTag = false;
                    txtPDF6.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Disk version of slot 7, filling m_LangDepPDF7 and txtPDF7 under the name PDF7.
        /// </summary>
        private void btnOpenPDF7_Click(object sender, EventArgs e)
        {
            if (openPDFDialog.ShowDialog() == DialogResult.OK)
            {
                int intLanguageId = ((Item)cmbLanguage.SelectedItem).Key;

                this.Changed = true; if (this.ag != null)
                {
                    this.ag.Invoke(this, e);
                }
                // Shows the chosen file's name without its directory.
                this.txtPDF7.Text = System.IO.Path.GetFileName(openPDFDialog.FileName);


                try
                {
                    if (!m_LangDepPDF7.ContainsKey(intLanguageId))
                    {
                        m_LangDepPDF7.Add(intLanguageId, new File());
                        m_LangDepPDF7[intLanguageId].ID = -1;
                    }

                    m_LangDepPDF7[intLanguageId].VolatileTag = true;
                    // Reads the selected file in full into the entry.
                    m_LangDepPDF7[intLanguageId].BinaryContent = Helper.File2Bytes(openPDFDialog.FileName);
                    m_LangDepPDF7[intLanguageId].NodeType = (int)NodeTypes.LuminaireAccompanyingData;
                    m_LangDepPDF7[intLanguageId].NodeSubType = (int)LuminaireAccompanyingDataSubType.InstallationInstruction;
                    m_LangDepPDF7[intLanguageId].FileName = System.IO.Path.GetFileName(openPDFDialog.FileName);
                    m_LangDepPDF7[intLanguageId].FileCategory = (int)FileCategory.PdfDocument;
                    m_LangDepPDF7[intLanguageId].LanguageID = intLanguageId;
                    m_LangDepPDF7[intLanguageId].InternalName = "PDF7";
                }
                catch
                {
                    // Failure leaves the slot 7 entry flagged false.
                    m_LangDepPDF7[intLanguageId].VolatileTag = false;
                    txtPDF7.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Disk version of slot 8, filling m_LangDepPDF8 and txtPDF8 under the name PDF8.
        /// </summary>
        private void btnOpenPDF8_Click(object sender, EventArgs e)
        {
            if (openPDFDialog.ShowDialog() == DialogResult.OK)
            {
                int intLanguageId = ((Item)cmbLanguage.SelectedItem).Key;

                // Changed and ag fire for every confirmed dialog, even if the read then fails.
                this.Changed = true; if (this.ag != null)
                {
                    this.ag.Invoke(this, e);
                }
                this.txtPDF8.Text = System.IO.Path.GetFileName(openPDFDialog.FileName);


                try
                {
                    if (!m_LangDepPDF8.ContainsKey(intLanguageId))
                    {
                        m_LangDepPDF8.Add(intLanguageId, new File());
                        m_LangDepPDF8[intLanguageId].ID = -1;
                    }

                    m_LangDepPDF8[intLanguageId].VolatileTag = true;
                    // The file's bytes overwrite earlier content for this language in slot 8.
                    m_LangDepPDF8[intLanguageId].BinaryContent = Helper.File2Bytes(openPDFDialog.FileName);
                    m_LangDepPDF8[intLanguageId].NodeType = (int)NodeTypes.LuminaireAccompanyingData;
                    m_LangDepPDF8[intLanguageId].NodeSubType = (int)LuminaireAccompanyingDataSubType.InstallationInstruction;
                    m_LangDepPDF8[intLanguageId].FileName = System.IO.Path.GetFileName(openPDFDialog.FileName);
                    m_LangDepPDF8[intLanguageId].FileCategory = (int)FileCategory.PdfDocument;
                    m_LangDepPDF8[intLanguageId].LanguageID = intLanguageId;
                    m_LangDepPDF8[intLanguageId].InternalName = "PDF8";
                }
                catch
                {
                    // Resets the flag and the text for slot 8 after an error.
                    m_LangDepPDF8[intLanguageId].VolatileTag = false;
                    txtPDF8.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Disk version of slot 9, filling m_LangDepPDF9 and txtPDF9 under the name PDF9.
        /// </summary>
        private void btnOpenPDF9_Click(object sender, EventArgs e)
        {
            if (openPDFDialog.ShowDialog() == DialogResult.OK)
            {
                int intLanguageId = ((Item)cmbLanguage.SelectedItem).Key;

                this.Changed = true; if (this.ag != null)
                {
                    this.ag.Invoke(this, e);
                }
                this.txtPDF9.Text = System.IO.Path.GetFileName(openPDFDialog.FileName);


                try
                {
                    // A new entry for this language gets ID -1; an existing entry keeps its ID.
                    if (!m_LangDepPDF9.ContainsKey(intLanguageId))
                    {
                        m_LangDepPDF9.Add(intLanguageId, new File());
                        m_LangDepPDF9[intLanguageId].ID = -1;
                    }

                    m_LangDepPDF9[intLanguageId].VolatileTag = true;
                    // The read happens after VolatileTag is set true, so only the catch can clear
                    // it.
                    m_LangDepPDF9[intLanguageId].BinaryContent = Helper.File2Bytes(openPDFDialog.FileName);
                    m_LangDepPDF9[intLanguageId].NodeType = (int)NodeTypes.LuminaireAccompanyingData;
                    m_LangDepPDF9[intLanguageId].NodeSubType = (int)LuminaireAccompanyingDataSubType.InstallationInstruction;
                    m_LangDepPDF9[intLanguageId].FileName = System.IO.Path.GetFileName(openPDFDialog.FileName);
                    m_LangDepPDF9[intLanguageId].FileCategory = (int)FileCategory.PdfDocument;
                    m_LangDepPDF9[intLanguageId].LanguageID = intLanguageId;
                    m_LangDepPDF9[intLanguageId].InternalName = "PDF9";
                }
                catch
                {
                    // Clears txtPDF9 and flags the entry false when the read throws.
                    m_LangDepPDF9[intLanguageId].VolatileTag = false;
                    txtPDF9.Text = String.Empty;
                }
            }
        }

        /// <summary>
        /// Disk version of slot 10, filling m_LangDepPDF10 and txtPDF10 under the name PDF10.
        /// </summary>
        private void btnOpenPDF10_Click(object sender, EventArgs e)
        {
            if (openPDFDialog.ShowDialog() == DialogResult.OK)
            {
                // A language must be selected once the dialog is confirmed, because this cast is
                // outside the try.
                int intLanguageId = ((Item)cmbLanguage.SelectedItem).Key;

                this.Changed = true; if (this.ag != null)
                {
                    this.ag.Invoke(this, e);
                }
                this.txtPDF10.Text = System.IO.Path.GetFileName(openPDFDialog.FileName);


                try
                {
                    if (!m_LangDepPDF10.ContainsKey(intLanguageId))
                    {
                        m_LangDepPDF10.Add(intLanguageId, new File());
                        m_LangDepPDF10[intLanguageId].ID = -1;
                    }

                    m_LangDepPDF10[intLanguageId].VolatileTag = true;
                    // The bytes read here replace any content that cmbPDF10 loaded for the same
                    // language.
                    m_LangDepPDF10[intLanguageId].BinaryContent = Helper.File2Bytes(openPDFDialog.FileName);
                    m_LangDepPDF10[intLanguageId].NodeType = (int)NodeTypes.LuminaireAccompanyingData;
                    m_LangDepPDF10[intLanguageId].NodeSubType = (int)LuminaireAccompanyingDataSubType.InstallationInstruction;
                    m_LangDepPDF10[intLanguageId].FileName = System.IO.Path.GetFileName(openPDFDialog.FileName);
                    m_LangDepPDF10[intLanguageId].FileCategory = (int)FileCategory.PdfDocument;
                    m_LangDepPDF10[intLanguageId].LanguageID = intLanguageId;
                    m_LangDepPDF10[intLanguageId].InternalName = "PDF10";
                }
                catch
                {
                    // On error the slot 10 entry is flagged false and its text box emptied.
                    m_LangDepPDF10[intLanguageId].VolatileTag = false;
                    txtPDF10.Text = String.Empty;
                }
            }
        }
        #endregion
        #endregion
    }
}
