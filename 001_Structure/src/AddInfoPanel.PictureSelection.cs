/*
 * Keeps ten per-language picture slots of the panel in step with what the user chooses. Slots 5 to
 * 10 can be filled from a combo box of files stored in the database, slots 1 to 10 can be filled
 * from a picture file on disk, and slots 1 and 2 can be cleared. Each slot is a dictionary from a
 * language key to a File entry. The fill handlers create that entry on first use with ID -1 and
 * then overwrite its content, name, type fields and InternalName. Every handler that gets past its
 * guard sets Changed and raises Changing before doing the work, so a load that then fails still
 * leaves the panel marked as changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dial.Data;
using Dial.Data.OleDatabases;
using Dial.Graphics;
using Dial.IO;
using Dialux.LuminaireDataTools;
using DBI;
using Structure.Tools;
using Path = System.IO.Path;

namespace Structure
{
	public partial class AddInfoPanel : BasicToolPanel
	{
		/// <summary>
		/// Fills slot 5 for the language key in cmbLanguage from the database file whose key is the
		/// selected item's Tag. While Loading is true the handler returns without touching any
		/// state. Example: with language key 7 and no entry yet, a new File with ID -1 is added
		/// under 7 and then receives the fetched bytes. Choosing another file later reuses that
		/// same entry, so its ID stays as it was.
		/// </summary>
		private void cmbPic5_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Cannot do something if there is no entry selected
			if (cmbPic5.SelectedIndex < 0)
				return;
			if (!Loading)
			{
				int language = ((Item)cmbLanguage.SelectedItem).Key;
				// The text box gets the item's display Value before the fetch, and the catch
				// clears it again if the fetch or the decoding fails.
				this.txtPic5.Text = ((Item)cmbPic5.SelectedItem).Value;
				Changed = true;
				// Raised before the database access, so listeners hear of the change even when the
				// fetch below throws.
				if (Changing != null) Changing(this, e);

				try
				{
					// Only a missing key gets a fresh entry with ID -1. An existing entry keeps
					// its ID and is overwritten field by field below.
					if (!m_LangDepPic5.ContainsKey(language))
					{
						m_LangDepPic5.Add(language, new File());
						m_LangDepPic5[language].ID = -1;
					}
					// The connection is opened just for the one content fetch and closed right
					// after it.
					DB.OpenDBConnection();
					// The Tag is unboxed as int, so an item whose Tag holds anything but a boxed
					// int throws here and ends up in the catch.
					int file = (int)((Item)cmbPic5.SelectedItem).Tag;
					m_LangDepPic5[language].BinaryContent = DB.GetFileContentUsingFileCache(file, false);
					DB.CloseDBConnection();
					// VolatileTag becomes true only after the bytes have been fetched without an
					// exception.
					m_LangDepPic5[language].VolatileTag = true;
					m_LangDepPic5[language].NodeType = NodeType.Catalog;
					m_LangDepPic5[language].NodeSubType = CatalogNodeSubType.DownloadPicture;
					m_LangDepPic5[language].FileName = ((Item)cmbPic5.SelectedItem).Value;
					m_LangDepPic5[language].FileCategory = FileType.PIC;
					m_LangDepPic5[language].LanguageID = language;
					// The entry is tagged with the slot name and the language key, the same two
					// fields the delete handlers set on a cleared entry.
					m_LangDepPic5[language].InternalName = "Pic5";
					// The preview is decoded from the fetched bytes. If they are not a readable
					// image, the exception reaches the catch after the entry already holds them.
					pic5.Image = Helper.Bytes2Image(m_LangDepPic5[language].BinaryContent);
				}
				catch
				{
					// Only VolatileTag and the text box are reset. Fields written above before the
					// failure stay on the entry, and pic5 keeps its previous image.
					m_LangDepPic5[language].VolatileTag = false;
					this.txtPic5.Text = string.Empty;
				}
			}
		}

		/// <summary>
		/// Same steps as cmbPic5_SelectedIndexChanged for slot 6, with the language key read from
		/// cmbLanguage and the entry tagged "Pic6".
		/// </summary>
		private void cmbPic6_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Cannot do something if there is no entry selected
			if (cmbPic6.SelectedIndex < 0)
				return;
			if (!Loading)
			{
				int language = ((Item)cmbLanguage.SelectedItem).Key;
				this.txtPic6.Text = ((Item)cmbPic6.SelectedItem).Value;
				Changed = true;
				if (Changing != null) Changing(this, e);

				try
				{
					// A missing key gets a new entry with ID -1; an existing entry for this
					// language is reused and overwritten.
					if (!m_LangDepPic6.ContainsKey(language))
					{
						m_LangDepPic6.Add(language, new File());
						m_LangDepPic6[language].ID = -1;
					}
					DB.OpenDBConnection();
					int file = (int)((Item)cmbPic6.SelectedItem).Tag;
					// The Tag of the selected item is the database file key passed here; the
					// connection is closed on the next line.
					m_LangDepPic6[language].BinaryContent = DB.GetFileContentUsingFileCache(file, false);
					DB.CloseDBConnection();
					m_LangDepPic6[language].VolatileTag = true;
					m_LangDepPic6[language].NodeType = NodeType.Catalog;
					m_LangDepPic6[language].NodeSubType = CatalogNodeSubType.DownloadPicture;
					m_LangDepPic6[language].FileName = ((Item)cmbPic6.SelectedItem).Value;
					m_LangDepPic6[language].FileCategory = FileType.PIC;
					m_LangDepPic6[language].LanguageID = language;
					m_LangDepPic6[language].InternalName = "Pic6";
					// A decoding failure here reaches the catch with the fetched bytes already
					// stored on the entry.
					pic6.Image = Helper.Bytes2Image(m_LangDepPic6[language].BinaryContent);
				}
				catch
				{
					// Resets only VolatileTag and the text; pic6 keeps whatever image it showed
					// before.
					m_LangDepPic6[language].VolatileTag = false;
					this.txtPic6.Text = string.Empty;
				}
			}
		}

		/// <summary>
		/// Same steps as cmbPic5_SelectedIndexChanged for slot 7, with the language key from
		/// cmbLanguage and the entry tagged "Pic7".
		/// </summary>
		private void cmbPic7_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Cannot do something if there is no entry selected
			if (cmbPic7.SelectedIndex < 0)
				return;
			if (!Loading)
			{
				int language = ((Item)cmbLanguage.SelectedItem).Key;
				this.txtPic7.Text = ((Item)cmbPic7.SelectedItem).Value;
				Changed = true;
				if (Changing != null) Changing(this, e);

				try
				{
					// The entry is created only on first use for this language, with ID -1.
					if (!m_LangDepPic7.ContainsKey(language))
					{
						m_LangDepPic7.Add(language, new File());
						m_LangDepPic7[language].ID = -1;
					}
					DB.OpenDBConnection();
					int file = (int)((Item)cmbPic7.SelectedItem).Tag;
					// Content comes through the file cache for the database key held in the item's
					// Tag.
					m_LangDepPic7[language].BinaryContent = DB.GetFileContentUsingFileCache(file, false);
					DB.CloseDBConnection();
					m_LangDepPic7[language].VolatileTag = true;
					m_LangDepPic7[language].NodeType = NodeType.Catalog;
					m_LangDepPic7[language].NodeSubType = CatalogNodeSubType.DownloadPicture;
					m_LangDepPic7[language].FileName = ((Item)cmbPic7.SelectedItem).Value;
					m_LangDepPic7[language].FileCategory = FileType.PIC;
					m_LangDepPic7[language].LanguageID = language;
					m_LangDepPic7[language].InternalName = "Pic7";
					// The preview is built from the same bytes that were stored on the entry.
					pic7.Image = Helper.Bytes2Image(m_LangDepPic7[language].BinaryContent);
				}
				catch
				{
					m_LangDepPic7[language].VolatileTag = false;
					this.txtPic7.Text = string.Empty;
				}
			}
		}

		/// <summary>
		/// Same steps as cmbPic5_SelectedIndexChanged for slot 8, with the language key from
		/// cmbLanguage and the entry tagged "Pic8".
		/// </summary>
		private void cmbPic8_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Cannot do something if there is no entry selected
			if (cmbPic8.SelectedIndex < 0)
				return;
			if (!Loading)
			{
				int language = ((Item)cmbLanguage.SelectedItem).Key;
				this.txtPic8.Text = ((Item)cmbPic8.SelectedItem).Value;
				Changed = true;
				if (Changing != null) Changing(this, e);

				try
				{
					// An entry already present for this language keeps its ID; only a new one gets
					// -1.
					if (!m_LangDepPic8.ContainsKey(language))
					{
						m_LangDepPic8.Add(language, new File());
						m_LangDepPic8[language].ID = -1;
					}
					DB.OpenDBConnection();
					int file = (int)((Item)cmbPic8.SelectedItem).Tag;
					m_LangDepPic8[language].BinaryContent = DB.GetFileContentUsingFileCache(file, false);
					DB.CloseDBConnection();
					// Marked true only once the fetch above has returned.
					m_LangDepPic8[language].VolatileTag = true;
					m_LangDepPic8[language].NodeType = NodeType.Catalog;
					m_LangDepPic8[language].NodeSubType = CatalogNodeSubType.DownloadPicture;
					m_LangDepPic8[language].FileName = ((Item)cmbPic8.SelectedItem).Value;
					m_LangDepPic8[language].FileCategory = FileType.PIC;
					m_LangDepPic8[language].LanguageID = language;
					m_LangDepPic8[language].InternalName = "Pic8";
					pic8.Image = Helper.Bytes2Image(m_LangDepPic8[language].BinaryContent);
				}
				catch
				{
					// The fields already written stay on the entry; only the flag and the text box
					// are reset.
					m_LangDepPic8[language].VolatileTag = false;
					this.txtPic8.Text = string.Empty;
				}
			}
		}

		/// <summary>
		/// Same steps as cmbPic5_SelectedIndexChanged for slot 9, with the language key from
		/// cmbLanguage and the entry tagged "Pic9".
		/// </summary>
		private void cmbPic9_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Cannot do something if there is no entry selected
			if (cmbPic9.SelectedIndex < 0)
				return;
			if (!Loading)
			{
				int language = ((Item)cmbLanguage.SelectedItem).Key;
				this.txtPic9.Text = ((Item)cmbPic9.SelectedItem).Value;
				Changed = true;
				if (Changing != null) Changing(this, e);

				try
				{
					if (!m_LangDepPic9.ContainsKey(language))
					{
						m_LangDepPic9.Add(language, new File());
						m_LangDepPic9[language].ID = -1;
					}
					DB.OpenDBConnection();
					// The Tag is unboxed as int; any other content throws and is handled by the
					// catch.
					int file = (int)((Item)cmbPic9.SelectedItem).Tag;
					m_LangDepPic9[language].BinaryContent = DB.GetFileContentUsingFileCache(file, false);
					DB.CloseDBConnection();
					m_LangDepPic9[language].VolatileTag = true;
					m_LangDepPic9[language].NodeType = NodeType.Catalog;
					m_LangDepPic9[language].NodeSubType = CatalogNodeSubType.DownloadPicture;
					m_LangDepPic9[language].FileName = ((Item)cmbPic9.SelectedItem).Value;
					m_LangDepPic9[language].FileCategory = FileType.PIC;
					m_LangDepPic9[language].LanguageID = language;
					m_LangDepPic9[language].InternalName = "Pic9";
					// An unreadable image throws here, after the entry already holds the bytes.
					pic9.Image = Helper.Bytes2Image(m_LangDepPic9[language].BinaryContent);
				}
				catch
				{
					m_LangDepPic9[language].VolatileTag = false;
					this.txtPic9.Text = string.Empty;
				}
			}
		}

		/// <summary>
		/// Same steps as cmbPic5_SelectedIndexChanged for slot 10, with the language key from
		/// cmbLanguage and the entry tagged "Pic10".
		/// </summary>
		private void cmbPic10_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Cannot do something if there is no entry selected
			if (cmbPic10.SelectedIndex < 0)
				return;
			if (!Loading)
			{
				int language = ((Item)cmbLanguage.SelectedItem).Key;
				this.txtPic10.Text = ((Item)cmbPic10.SelectedItem).Value;
				Changed = true;
				if (Changing != null) Changing(this, e);

				try
				{
					// First use for this language creates the entry with ID -1; later selections
					// reuse it.
					if (!m_LangDepPic10.ContainsKey(language))
					{
						m_LangDepPic10.Add(language, new File());
						m_LangDepPic10[language].ID = -1;
					}
					DB.OpenDBConnection();
					int file = (int)((Item)cmbPic10.SelectedItem).Tag;
					m_LangDepPic10[language].BinaryContent = DB.GetFileContentUsingFileCache(file, false);
					DB.CloseDBConnection();
					m_LangDepPic10[language].VolatileTag = true;
					m_LangDepPic10[language].NodeType = NodeType.Catalog;
					m_LangDepPic10[language].NodeSubType = CatalogNodeSubType.DownloadPicture;
					m_LangDepPic10[language].FileName = ((Item)cmbPic10.SelectedItem).Value;
					m_LangDepPic10[language].FileCategory = FileType.PIC;
					m_LangDepPic10[language].LanguageID = language;
					m_LangDepPic10[language].InternalName = "Pic10";
					// The preview is decoded from the stored bytes; a failure here lands in the
					// catch below.
					pic10.Image = Helper.Bytes2Image(m_LangDepPic10[language].BinaryContent);
				}
				catch
				{
					// Resets only VolatileTag and the text box; pic10 keeps its earlier image.
					m_LangDepPic10[language].VolatileTag = false;
					this.txtPic10.Text = string.Empty;
				}
			}
		}

		/// <summary>
		/// Imports a picture file from disk into slot 1 for the language key in cmbLanguagePic,
		/// then hands the entry to Helper.ResizeImageToSave with limits from the session options.
		/// Cancelling the dialog leaves everything unchanged. The file is read from disk twice,
		/// once for the entry and once for the preview. The preview therefore shows the bytes as
		/// they are on disk, before the resize call.
		/// </summary>
		private void btnOpenPic1_Click(object sender, EventArgs e)
		{
			if (openPictureDialog.ShowDialog() == DialogResult.OK)
			{
				// This cast is outside the try, so an item must be selected in cmbLanguagePic
				// before a picture can be imported.
				int language = ((Item)cmbLanguagePic.SelectedItem).Key;
				try
				{
					// Set before the file is read, so a failed import still marks the panel as
					// changed.
					Changed = true;
					if (Changing != null) Changing(this, e);

					// Only the name part of the path is kept; for example, a chosen path ending in
					// \photos\lamp.jpg shows as lamp.jpg.
					this.txtPic1.Text = Path.GetFileName(openPictureDialog.FileName);
					if (!m_LangDepPic1.ContainsKey(language))
					{
						m_LangDepPic1.Add(language, new File());
						m_LangDepPic1[language].ID = -1;
					}
					// Set before the bytes are read; if reading or decoding fails, the catch sets
					// it back to false.
					m_LangDepPic1[language].VolatileTag = true;
					m_LangDepPic1[language].BinaryContent = Helper.File2Bytes(openPictureDialog.FileName);
					m_LangDepPic1[language].NodeType = NodeType.Catalog;
					m_LangDepPic1[language].NodeSubType = CatalogNodeSubType.DownloadPicture;
					m_LangDepPic1[language].FileName = Path.GetFileName(openPictureDialog.FileName);
					m_LangDepPic1[language].FileCategory = FileType.PIC;
					m_LangDepPic1[language].LanguageID = language;
					m_LangDepPic1[language].InternalName = "Pic1";
					// A file that cannot be read or decoded as an image throws here and is
					// reported as a failed import.
					pic1.Image = Helper.Bytes2Image(Helper.File2Bytes(openPictureDialog.FileName));
					// Get sessions options
					long picsize = (long)ToolSettingsAccess.GetSessionOption("MaximumPictureSize");
					// Both options are unboxed as long, so an option stored as int or any other
					// type throws and is reported as a failed import.
					long quality = (long)ToolSettingsAccess.
					GetSessionOption("MinimumPictureQuality");
					// Now resize if possible/necessary
					Helper.ResizeImageToSave(picsize, quality, true, m_LangDepPic1[language]);
					// Refilled from the entry after the resize call, so the box shows the FileName
					// the entry holds at that point rather than the name taken from the dialog.
					txtPic1.Text = m_LangDepPic1[language].FileName;
				}
				catch
				{
					// The entry stays in the dictionary with whatever was written before the
					// failure; only VolatileTag, the text box and the preview are reset, and a
					// warning box tells the user.
					m_LangDepPic1[language].VolatileTag = false;
					this.txtPic1.Text = string.Empty;
					this.pic1.Image = null;
                    MessageBox.Show(Resource1.UnableToImportPictureText, Resource1.UnableToImportPictureCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}

		/// <summary>
		/// Same steps as btnOpenPic1_Click for slot 2, with the language key from cmbLanguagePic
		/// and the entry tagged "Pic2".
		/// </summary>
		private void btnOpenPic2_Click(object sender, EventArgs e)
		{
			if (openPictureDialog.ShowDialog() == DialogResult.OK)
			{
				// Read outside the try, so a language must be selected in cmbLanguagePic.
				int language = ((Item)cmbLanguagePic.SelectedItem).Key;
				try
				{
					Changed = true;
					if (Changing != null) Changing(this, e);

					this.txtPic2.Text = Path.GetFileName(openPictureDialog.FileName);
					// A new entry gets ID -1; an entry already present for this language keeps its
					// ID.
					if (!m_LangDepPic2.ContainsKey(language))
					{
						m_LangDepPic2.Add(language, new File());
						m_LangDepPic2[language].ID = -1;
					}
					m_LangDepPic2[language].VolatileTag = true;
					m_LangDepPic2[language].BinaryContent = Helper.File2Bytes(openPictureDialog.FileName);
					m_LangDepPic2[language].NodeType = NodeType.Catalog;
					m_LangDepPic2[language].NodeSubType = CatalogNodeSubType.DownloadPicture;
					m_LangDepPic2[language].FileName = Path.GetFileName(openPictureDialog.FileName);
					m_LangDepPic2[language].FileCategory = FileType.PIC;
					m_LangDepPic2[language].LanguageID = language;
					m_LangDepPic2[language].InternalName = "Pic2";
					// The preview shows the file as read from disk, before the resize call below.
					pic2.Image = Helper.Bytes2Image(Helper.File2Bytes(openPictureDialog.FileName));
					// Get sessions options
					long picsize = (long)ToolSettingsAccess.GetSessionOption("MaximumPictureSize");
					long quality = (long)ToolSettingsAccess.
					GetSessionOption("MinimumPictureQuality");
					// Now resize if possible/necessary
					Helper.ResizeImageToSave(picsize, quality, true, m_LangDepPic2[language]);
					// Shows the entry's FileName as it stands after the resize call.
					txtPic2.Text = m_LangDepPic2[language].FileName;
				}
				catch
				{
					// Resets the flag, text and preview; the fields already written stay on the
					// entry.
					m_LangDepPic2[language].VolatileTag = false;
					this.txtPic2.Text = string.Empty;
					this.pic2.Image = null;
                    MessageBox.Show(Resource1.UnableToImportPictureText, Resource1.UnableToImportPictureCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}

		/// <summary>
		/// Same steps as btnOpenPic1_Click for slot 3, with the language key from cmbLanguagePic
		/// and the entry tagged "Pic3".
		/// </summary>
		private void btnOpenPic3_Click(object sender, EventArgs e)
		{
			if (openPictureDialog.ShowDialog() == DialogResult.OK)
			{
				int language = ((Item)cmbLanguagePic.SelectedItem).Key;
				try
				{
					Changed = true;
					if (Changing != null) Changing(this, e);

					this.txtPic3.Text = Path.GetFileName(openPictureDialog.FileName);
					if (!m_LangDepPic3.ContainsKey(language))
					{
						m_LangDepPic3.Add(language, new File());
						m_LangDepPic3[language].ID = -1;
					}
					// True before the read; the catch sets it back to false on any failure.
					m_LangDepPic3[language].VolatileTag = true;
					m_LangDepPic3[language].BinaryContent = Helper.File2Bytes(openPictureDialog.FileName);
					m_LangDepPic3[language].NodeType = NodeType.Catalog;
					m_LangDepPic3[language].NodeSubType = CatalogNodeSubType.DownloadPicture;
					m_LangDepPic3[language].FileName = Path.GetFileName(openPictureDialog.FileName);
					m_LangDepPic3[language].FileCategory = FileType.PIC;
					m_LangDepPic3[language].LanguageID = language;
					m_LangDepPic3[language].InternalName = "Pic3";
					pic3.Image = Helper.Bytes2Image(Helper.File2Bytes(openPictureDialog.FileName));
					// Get sessions options
					long picsize = (long)ToolSettingsAccess.GetSessionOption("MaximumPictureSize");
					// Unboxed as long like the size option; a value of another type throws here.
					long quality = (long)ToolSettingsAccess.
					GetSessionOption("MinimumPictureQuality");
					// Now resize if possible/necessary
					Helper.ResizeImageToSave(picsize, quality, true, m_LangDepPic3[language]);
					txtPic3.Text = m_LangDepPic3[language].FileName;
				}
				catch
				{
					// Only the flag, text box and preview are reset; the user sees the import
					// warning.
					m_LangDepPic3[language].VolatileTag = false;
					this.txtPic3.Text = string.Empty;
					this.pic3.Image = null;
                    MessageBox.Show(Resource1.UnableToImportPictureText, Resource1.UnableToImportPictureCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}

		/// <summary>
		/// Same steps as btnOpenPic1_Click for slot 4, with the language key from cmbLanguagePic
		/// and the entry tagged "Pic4".
		/// </summary>
		private void btnOpenPic4_Click(object sender, EventArgs e)
		{
			if (openPictureDialog.ShowDialog() == DialogResult.OK)
			{
				int language = ((Item)cmbLanguagePic.SelectedItem).Key;
				try
				{
					Changed = true;
					if (Changing != null) Changing(this, e);

					this.txtPic4.Text = Path.GetFileName(openPictureDialog.FileName);
					if (!m_LangDepPic4.ContainsKey(language))
					{
						m_LangDepPic4.Add(language, new File());
						// Only a language seen for the first time in this slot gets a new entry
						// with ID -1.
						m_LangDepPic4[language].ID = -1;
					}
					m_LangDepPic4[language].VolatileTag = true;
					m_LangDepPic4[language].BinaryContent = Helper.File2Bytes(openPictureDialog.FileName);
					m_LangDepPic4[language].NodeType = NodeType.Catalog;
					m_LangDepPic4[language].NodeSubType = CatalogNodeSubType.DownloadPicture;
					m_LangDepPic4[language].FileName = Path.GetFileName(openPictureDialog.FileName);
					m_LangDepPic4[language].FileCategory = FileType.PIC;
					m_LangDepPic4[language].LanguageID = language;
					m_LangDepPic4[language].InternalName = "Pic4";
					// Read from disk again for the preview, so the shown image is the unresized
					// original.
					pic4.Image = Helper.Bytes2Image(Helper.File2Bytes(openPictureDialog.FileName));
					// Get sessions options
					long picsize = (long)ToolSettingsAccess.GetSessionOption("MaximumPictureSize");
					long quality = (long)ToolSettingsAccess.
					GetSessionOption("MinimumPictureQuality");
					// Now resize if possible/necessary
					Helper.ResizeImageToSave(picsize, quality, true, m_LangDepPic4[language]);
					// Taken from the entry after the resize call rather than from the dialog.
					txtPic4.Text = m_LangDepPic4[language].FileName;
				}
				catch
				{
					m_LangDepPic4[language].VolatileTag = false;
					this.txtPic4.Text = string.Empty;
					this.pic4.Image = null;
                    MessageBox.Show(Resource1.UnableToImportPictureText, Resource1.UnableToImportPictureCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}

		/// <summary>
		/// Same steps as btnOpenPic1_Click for slot 5, with the language key from cmbLanguagePic.
		/// Slot 5 can also be filled from the database through cmbPic5, and both paths write into
		/// the same m_LangDepPic5 entry.
		/// </summary>
		private void btnOpenPic5_Click(object sender, EventArgs e)
		{
			if (openPictureDialog.ShowDialog() == DialogResult.OK)
			{
				int language = ((Item)cmbLanguagePic.SelectedItem).Key;
				try
				{
					Changed = true;
					if (Changing != null) Changing(this, e);

					txtPic5.Text = Path.GetFileName(openPictureDialog.FileName);
					if (!m_LangDepPic5.ContainsKey(language))
					{
						m_LangDepPic5.Add(language, new File());
						// Reused entries, including one filled from the database combo, keep their
						// ID; only a new one gets -1.
						m_LangDepPic5[language].ID = -1;
					}
					m_LangDepPic5[language].VolatileTag = true;
					m_LangDepPic5[language].BinaryContent = Helper.File2Bytes(openPictureDialog.FileName);
					m_LangDepPic5[language].NodeType = NodeType.Catalog;
					m_LangDepPic5[language].NodeSubType = CatalogNodeSubType.DownloadPicture;
					m_LangDepPic5[language].FileName = Path.GetFileName(openPictureDialog.FileName);
					m_LangDepPic5[language].FileCategory = FileType.PIC;
					m_LangDepPic5[language].LanguageID = language;
					m_LangDepPic5[language].InternalName = "Pic5";
					pic5.Image = Helper.Bytes2Image(Helper.File2Bytes(openPictureDialog.FileName));
					// Get sessions options
					long picsize = (long)ToolSettingsAccess.GetSessionOption("MaximumPictureSize");
					long quality = (long)ToolSettingsAccess.
					GetSessionOption("MinimumPictureQuality");
					// Now resize if possible/necessary
					Helper.ResizeImageToSave(picsize, quality, true, m_LangDepPic5[language]);
					// Refilled from the entry after the resize call.
					txtPic5.Text = m_LangDepPic5[language].FileName;
				}
				catch
				{
					m_LangDepPic5[language].VolatileTag = false;
					this.txtPic5.Text = string.Empty;
					this.pic5.Image = null;
                    MessageBox.Show(Resource1.UnableToImportPictureText, Resource1.UnableToImportPictureCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}

		/// <summary>
		/// Same steps as btnOpenPic1_Click for slot 6, with the language key from cmbLanguagePic;
		/// it shares m_LangDepPic6 with the cmbPic6 handler.
		/// </summary>
		private void btnOpenPic6_Click(object sender, EventArgs e)
		{
			if (openPictureDialog.ShowDialog() == DialogResult.OK)
			{
				int language = ((Item)cmbLanguagePic.SelectedItem).Key;
				try
				{
					Changed = true;
					if (Changing != null) Changing(this, e);

					this.txtPic6.Text = Path.GetFileName(openPictureDialog.FileName);
					if (!m_LangDepPic6.ContainsKey(language))
					{
						m_LangDepPic6.Add(language, new File());
						m_LangDepPic6[language].ID = -1;
					}
					// True before the read; the catch sets it back to false.
					m_LangDepPic6[language].VolatileTag = true;
					m_LangDepPic6[language].BinaryContent = Helper.File2Bytes(openPictureDialog.FileName);
					m_LangDepPic6[language].NodeType = NodeType.Catalog;
					m_LangDepPic6[language].NodeSubType = CatalogNodeSubType.DownloadPicture;
					m_LangDepPic6[language].FileName = Path.GetFileName(openPictureDialog.FileName);
					m_LangDepPic6[language].FileCategory = FileType.PIC;
					m_LangDepPic6[language].LanguageID = language;
					m_LangDepPic6[language].InternalName = "Pic6";
					pic6.Image = Helper.Bytes2Image(Helper.File2Bytes(openPictureDialog.FileName));
					// Get sessions options
					long picsize = (long)ToolSettingsAccess.GetSessionOption("MaximumPictureSize");
					long quality = (long)ToolSettingsAccess.
					GetSessionOption("MinimumPictureQuality");
					// Now resize if possible/necessary
					Helper.ResizeImageToSave(picsize, quality, true, m_LangDepPic6[language]);
					// Shows the entry's FileName after the resize call.
					txtPic6.Text = m_LangDepPic6[language].FileName;
				}
				catch
				{
					m_LangDepPic6[language].VolatileTag = false;
					this.txtPic6.Text = string.Empty;
					this.pic6.Image = null;
                    MessageBox.Show(Resource1.UnableToImportPictureText, Resource1.UnableToImportPictureCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}

		/// <summary>
		/// Same steps as btnOpenPic1_Click for slot 7, with the language key from cmbLanguagePic;
		/// it shares m_LangDepPic7 with the cmbPic7 handler.
		/// </summary>
		private void btnOpenPic7_Click(object sender, EventArgs e)
		{
			if (openPictureDialog.ShowDialog() == DialogResult.OK)
			{
				int language = ((Item)cmbLanguagePic.SelectedItem).Key;
				try
				{
					Changed = true;
					if (Changing != null) Changing(this, e);

					this.txtPic7.Text = Path.GetFileName(openPictureDialog.FileName);
					if (!m_LangDepPic7.ContainsKey(language))
					{
						m_LangDepPic7.Add(language, new File());
						m_LangDepPic7[language].ID = -1;
					}
					m_LangDepPic7[language].VolatileTag = true;
					m_LangDepPic7[language].BinaryContent = Helper.File2Bytes(openPictureDialog.FileName);
					m_LangDepPic7[language].NodeType = NodeType.Catalog;
					m_LangDepPic7[language].NodeSubType = CatalogNodeSubType.DownloadPicture;
					m_LangDepPic7[language].FileName = Path.GetFileName(openPictureDialog.FileName);
					m_LangDepPic7[language].FileCategory = FileType.PIC;
					m_LangDepPic7[language].LanguageID = language;
					m_LangDepPic7[language].InternalName = "Pic7";
					// Preview from the unresized file on disk.
					pic7.Image = Helper.Bytes2Image(Helper.File2Bytes(openPictureDialog.FileName));
					// Get sessions options
					long picsize = (long)ToolSettingsAccess.GetSessionOption("MaximumPictureSize");
					long quality = (long)ToolSettingsAccess.
					GetSessionOption("MinimumPictureQuality");
					// Now resize if possible/necessary
					Helper.ResizeImageToSave(picsize, quality, true, m_LangDepPic7[language]);
					txtPic7.Text = m_LangDepPic7[language].FileName;
				}
				catch
				{
					// Fields already written stay on the entry; the flag, text box and preview are
					// reset.
					m_LangDepPic7[language].VolatileTag = false;
					this.txtPic7.Text = string.Empty;
					this.pic7.Image = null;
                    MessageBox.Show(Resource1.UnableToImportPictureText, Resource1.UnableToImportPictureCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}

		/// <summary>
		/// Same steps as btnOpenPic1_Click for slot 8, with the language key from cmbLanguagePic;
		/// it shares m_LangDepPic8 with the cmbPic8 handler.
		/// </summary>
		private void btnOpenPic8_Click(object sender, EventArgs e)
		{
			if (openPictureDialog.ShowDialog() == DialogResult.OK)
			{
				int language = ((Item)cmbLanguagePic.SelectedItem).Key;
				try
				{
					Changed = true;
					if (Changing != null) Changing(this, e);

					this.txtPic8.Text = Path.GetFileName(openPictureDialog.FileName);
					if (!m_LangDepPic8.ContainsKey(language))
					{
						m_LangDepPic8.Add(language, new File());
						m_LangDepPic8[language].ID = -1;
					}
					m_LangDepPic8[language].VolatileTag = true;
					m_LangDepPic8[language].BinaryContent = Helper.File2Bytes(openPictureDialog.FileName);
					m_LangDepPic8[language].NodeType = NodeType.Catalog;
					m_LangDepPic8[language].NodeSubType = CatalogNodeSubType.DownloadPicture;
					m_LangDepPic8[language].FileName = Path.GetFileName(openPictureDialog.FileName);
					m_LangDepPic8[language].FileCategory = FileType.PIC;
					m_LangDepPic8[language].LanguageID = language;
					m_LangDepPic8[language].InternalName = "Pic8";
					pic8.Image = Helper.Bytes2Image(Helper.File2Bytes(openPictureDialog.FileName));
					// Get sessions options
					long picsize = (long)ToolSettingsAccess.GetSessionOption("MaximumPictureSize");
					long quality = (long)ToolSettingsAccess.
					GetSessionOption("MinimumPictureQuality");
					// Now resize if possible/necessary
					Helper.ResizeImageToSave(picsize, quality, true, m_LangDepPic8[language]);
					txtPic8.Text = m_LangDepPic8[language].FileName;
				}
				catch
				{
					// Resets the flag, text box and preview, then shows the import warning.
					m_LangDepPic8[language].VolatileTag = false;
					this.txtPic8.Text = string.Empty;
					this.pic8.Image = null;
                    MessageBox.Show(Resource1.UnableToImportPictureText, Resource1.UnableToImportPictureCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}

		/// <summary>
		/// Same steps as btnOpenPic1_Click for slot 9, with the language key from cmbLanguagePic;
		/// it shares m_LangDepPic9 with the cmbPic9 handler.
		/// </summary>
		private void btnOpenPic9_Click(object sender, EventArgs e)
		{
			if (openPictureDialog.ShowDialog() == DialogResult.OK)
			{
				int language = ((Item)cmbLanguagePic.SelectedItem).Key;
				try
				{
					Changed = true;
					if (Changing != null) Changing(this, e);

					this.txtPic9.Text = Path.GetFileName(openPictureDialog.FileName);
					if (!m_LangDepPic9.ContainsKey(language))
					{
						m_LangDepPic9.Add(language, new File());
						// A new entry for this language starts with ID -1.
						m_LangDepPic9[language].ID = -1;
					}
					m_LangDepPic9[language].VolatileTag = true;
					m_LangDepPic9[language].BinaryContent = Helper.File2Bytes(openPictureDialog.FileName);
					m_LangDepPic9[language].NodeType = NodeType.Catalog;
					m_LangDepPic9[language].NodeSubType = CatalogNodeSubType.DownloadPicture;
					m_LangDepPic9[language].FileName = Path.GetFileName(openPictureDialog.FileName);
					m_LangDepPic9[language].FileCategory = FileType.PIC;
					m_LangDepPic9[language].LanguageID = language;
					m_LangDepPic9[language].InternalName = "Pic9";
					pic9.Image = Helper.Bytes2Image(Helper.File2Bytes(openPictureDialog.FileName));
					// Get sessions options
					long picsize = (long)ToolSettingsAccess.GetSessionOption("MaximumPictureSize");
					long quality = (long)ToolSettingsAccess.
					GetSessionOption("MinimumPictureQuality");
					// Now resize if possible/necessary
					Helper.ResizeImageToSave(picsize, quality, true, m_LangDepPic9[language]);
					// Taken from the entry after the resize call.
					txtPic9.Text = m_LangDepPic9[language].FileName;
				}
				catch
				{
					m_LangDepPic9[language].VolatileTag = false;
					this.txtPic9.Text = string.Empty;
					this.pic9.Image = null;
                    MessageBox.Show(Resource1.UnableToImportPictureText, Resource1.UnableToImportPictureCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}

		/// <summary>
		/// Same steps as btnOpenPic1_Click for slot 10, with the language key from cmbLanguagePic;
		/// it shares m_LangDepPic10 with the cmbPic10 handler.
		/// </summary>
		private void btnOpenPic10_Click(object sender, EventArgs e)
		{
			if (openPictureDialog.ShowDialog() == DialogResult.OK)
			{
				int language = ((Item)cmbLanguagePic.SelectedItem).Key;
				try
				{
					Changed = true;
					if (Changing != null) Changing(this, e);

					this.txtPic10.Text = Path.GetFileName(openPictureDialog.FileName);
					if (!m_LangDepPic10.ContainsKey(language))
					{
						m_LangDepPic10.Add(language, new File());
						m_LangDepPic10[language].ID = -1;
					}
					// True before the read; reset to false in the catch on failure.
					m_LangDepPic10[language].VolatileTag = true;
					m_LangDepPic10[language].BinaryContent = Helper.File2Bytes(openPictureDialog.FileName);
					m_LangDepPic10[language].NodeType = NodeType.Catalog;
					m_LangDepPic10[language].NodeSubType = CatalogNodeSubType.DownloadPicture;
					m_LangDepPic10[language].FileName = Path.GetFileName(openPictureDialog.FileName);
					m_LangDepPic10[language].FileCategory = FileType.PIC;
					m_LangDepPic10[language].LanguageID = language;
					m_LangDepPic10[language].InternalName = "Pic10";
					pic10.Image = Helper.Bytes2Image(Helper.File2Bytes(openPictureDialog.FileName));
					// Get sessions options
					long picsize = (long)ToolSettingsAccess.GetSessionOption("MaximumPictureSize");
					long quality = (long)ToolSettingsAccess.
					GetSessionOption("MinimumPictureQuality");
					// Now resize if possible/necessary
					Helper.ResizeImageToSave(picsize, quality, true, m_LangDepPic10[language]);
					// Shows the FileName the entry holds after the resize call.
					txtPic10.Text = m_LangDepPic10[language].FileName;
				}
				catch
				{
					// The entry keeps what was written before the failure; the flag, text box and
					// preview are reset.
					m_LangDepPic10[language].VolatileTag = false;
					this.txtPic10.Text = string.Empty;
					this.pic10.Image = null;
                    MessageBox.Show(Resource1.UnableToImportPictureText, Resource1.UnableToImportPictureCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
			}
		}

		/// <summary>
		/// Clears slot 1 for the language in cmbLanguagePic. The entry is replaced with a new File, so
		/// earlier content, file name and ID are dropped, and only InternalName and LanguageID are
		/// set again.
		/// </summary>
		private void btnDeletePic1_Click(object sender, EventArgs e)
		{
			// Marked as changed unconditionally, even when the slot was already empty.
			Changed = true;
			if (Changing != null) Changing(this, e);

			// The cast requires an item to be selected in cmbLanguagePic.
			int language = ((Item)cmbLanguagePic.SelectedItem).Key;
			// Assigning through the indexer adds the key when it is absent, so this works for a
			// language that never had a picture in slot 1.
			m_LangDepPic1[language] = new File();
			m_LangDepPic1[language].InternalName = "Pic1";
			m_LangDepPic1[language].LanguageID = language;
			// Unlike the import paths, ID is not set to -1 here and keeps whatever value a new
			// File starts with.
			m_LangDepPic1[language].VolatileTag = false;
			txtPic1.Text = string.Empty;
			// Setting -1 clears the combo selection so it no longer names the removed file.
			cmbPic1.SelectedIndex = -1;
			pic1.Image = null;
		}

		/// <summary>
		/// Same steps as btnDeletePic1_Click, for slot 2, with the language taken from cmbLanguagePic.
		/// </summary>
		private void btnDeletePic2_Click(object sender, EventArgs e)
		{
			// Marked as changed even when slot 2 was already empty.
			Changed = true;
			if (Changing != null) Changing(this, e);

			int language = ((Item)cmbLanguagePic.SelectedItem).Key;
			// The indexer adds or replaces the entry, so no ContainsKey check is needed.
			m_LangDepPic2[language] = new File();
			m_LangDepPic2[language].InternalName = "Pic2";
			m_LangDepPic2[language].LanguageID = language;
			m_LangDepPic2[language].VolatileTag = false;
			txtPic2.Text = string.Empty;
			// Clears the combo selection along with the text box and the preview.
			cmbPic2.SelectedIndex = -1;
			pic2.Image = null;
		}
	}
}
