/*
 * Writes the panel's staged media and free texts back into a luminaire part or a group, and holds
 * the handlers that record those edits. Edits are staged in dictionaries keyed by language ID: ten
 * for PDF slots and ten for picture slots. Each staged File's VolatileTag acts as a three-way
 * marker: null leaves stored files alone, false removes them, and true replaces them with a clone.
 * Text boxes mark an edit by setting their Tag, and Save only touches the text types whose box was
 * marked. SaveToGroup moves the matching items out of a group's content list into a temporary
 * Article, runs Save on it, and puts the result back into the list with SortNo 0.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dial.IO;
using Dial.Graphics;
using StructureEnums;

#endregion

namespace Structure
{

    public partial class AddInfoPanel : BasicToolPanel
    {

        /// <summary>
        /// Speichert im Panel angezeigte Zusatzinformationen und Medien
        /// </summary>
        /// 
        /// <param name="luminairePart"></param>

        public void Save( BasicFilesObject luminairePart )
        {

            // Speichern der Medien

            if ( m_HasAdditionalFiles )
            {

                // The ten PDF dictionaries go into one array so a single loop handles every slot;
                // each maps a language ID to the File staged for that slot and language.
                Dictionary< int , File >[] LangDepPDF = new Dictionary< int , File >[ 10 ] { m_LangDepPDF1 , m_LangDepPDF2 , m_LangDepPDF3 , m_LangDepPDF4 , m_LangDepPDF5 , 
                                                                                                    m_LangDepPDF6 , m_LangDepPDF7 , m_LangDepPDF8 , m_LangDepPDF9 , m_LangDepPDF10 };
                // Same gathering for the ten picture dictionaries, in slot order Pic1 to Pic10.
                Dictionary< int , File >[] LangDepPic = new Dictionary< int , File >[ 10 ] { m_LangDepPic1 , m_LangDepPic2 , m_LangDepPic3 , m_LangDepPic4 , m_LangDepPic5 , 
                                                                                                    m_LangDepPic6 , m_LangDepPic7 , m_LangDepPic8 , m_LangDepPic9 , m_LangDepPic10 };

                // Outer loop over slots, inner loop over the languages staged in that slot; a slot
                // with an empty dictionary adds no work.
                for ( int i = 0 ; i < LangDepPDF.Length ; i++ )
                {

                    // Only the dictionary's keys are enumerated and the dictionary itself is not
                    // changed inside the loop, so changing luminairePart.Files below does not
                    // disturb the enumeration.
                    foreach ( int LangID in LangDepPDF[ i ].Keys )
                    {

                        // Packen der Objekteigenschaftsdatei

                        if ( LangDepPDF[ i ][ LangID ].VolatileTag != null )
                        {
                            // Walks backwards so RemoveAt does not shift entries still to be
                            // checked, and every matching stored file is dropped, not just the
                            // first. Example: Files [a, b, c] with a and c matching; j=2 removes
                            // c, j=1 keeps b, j=0 removes a, leaving [b].
                            for ( int j = luminairePart.Files.Count - 1 ; j >= 0 ; j-- )
                            {
                                File f = luminairePart.Files[ j ];
                                // A stored file matches on subtype iGenProp_Plan, config category,
                                // and the same InternalName (such as "PDF3") and LanguageID as the
                                // staged entry; null entries in Files are left where they are.
                                if ( f != null && f.NodeSubType == (int)eLuminaireNodeSubTypes.iGenProp_Plan && 
                                    f.FileCategory == (int)eFileCategories.iFileCat_Config && f.InternalName == LangDepPDF[ i ][ LangID ].InternalName && f.LanguageID == LangDepPDF[ i ][ LangID ].LanguageID )
                                {
                                    luminairePart.Files.RemoveAt( j );
                                }
                            }
                            // True means a new file is staged and is appended as a clone of the
                            // staged entry; false, as set by the PDF delete buttons, leaves the
                            // slot empty after the removal above.
                            if ( (bool)LangDepPDF[ i ][ LangID ].VolatileTag )
                            {
                                luminairePart.Files.Add( (File)LangDepPDF[ i ][ LangID ].Clone() );
                            }
                        }

                    }

                }

                // Pictures follow the same null/false/true rule as the PDFs; only the category
                // compared differs.
                for ( int i = 0 ; i < LangDepPic.Length ; i++ )
                {

                    foreach ( int LangID in LangDepPic[ i ].Keys )
                    {

                        // Packen der Bilder

                        if ( LangDepPic[ i ][ LangID ].VolatileTag != null )
                        {
                            // Backward walk for the same RemoveAt reason; matching uses the photo
                            // category with the InternalName ("Pic1" to "Pic10") and LanguageID
                            // set by the picture handlers.
                            for ( int j = luminairePart.Files.Count - 1 ; j >= 0 ; j-- )
                            {
                                File f = luminairePart.Files[ j ];
                                if ( f != null && f.NodeSubType == (int)eLuminaireNodeSubTypes.iGenProp_Plan && 
                                    f.FileCategory == (int)eFileCategories.iFileCat_Photo && f.InternalName == LangDepPic[ i ][ LangID ].InternalName && f.LanguageID == LangDepPic[ i ][ LangID ].LanguageID )
                                {
                                    luminairePart.Files.RemoveAt( j );
                                }
                            }
                            // False comes from a failed picture load in the cmbPic handlers, so
                            // such a slot ends up with no stored picture for that language.
                            if ( (bool)LangDepPic[ i ][ LangID ].VolatileTag )
                                luminairePart.Files.Add( (File)LangDepPic[ i ][ LangID ].Clone() );
                        }

                    }

                }

            }

            // Speichern der zusätzlichen Texte

            if ( m_HasAdditionalTexts )
            {

                if ( luminairePart.LangDepInfos.Count > 0 )
                {

                    // Backward walk so RemoveAt is safe. Only entries with LangID 0 and
                    // DialDefined 1 are candidates. An entry of type iMiscTn is dropped only if
                    // txtTextn.Tag is non-null, which Text_TextChanged sets on an edit. Example:
                    // if only txtText3 was edited, stored iMiscT3 entries are removed and iMiscT1
                    // stays untouched.
                    for ( int i = luminairePart.LangDepInfos.Count - 1 ; i >= 0 ; i-- )
                    {

                        // Entries in other languages or with another DialDefined value are never
                        // removed here, whatever the text boxes hold.
                        if ( luminairePart.LangDepInfos[ i ] != null && luminairePart.LangDepInfos[ i ].LangID == 0 && luminairePart.LangDepInfos[ i ].DialDefined == 1 )
                        {

                            // Each branch pairs one information type with its own text box; an
                            // entry has one InformationTypeID, so it matches at most one branch.
                            if ( luminairePart.LangDepInfos[ i ].InformationTypeID == (int)eInformationTypes.iMiscT1 && txtText1.Tag != null )
                            {
                                luminairePart.LangDepInfos.RemoveAt( i );
                            }
                            else if ( luminairePart.LangDepInfos[ i ].InformationTypeID == (int)eInformationTypes.iMiscT2 && txtText2.Tag != null )
                            {
                                luminairePart.LangDepInfos.RemoveAt( i );
                            }
                            else if ( luminairePart.LangDepInfos[ i ].InformationTypeID == (int)eInformationTypes.iMiscT3 && txtText3.Tag != null )
                            {
                                luminairePart.LangDepInfos.RemoveAt( i );
                            }
                            else if ( luminairePart.LangDepInfos[ i ].InformationTypeID == (int)eInformationTypes.iMiscT4 && txtText4.Tag != null )
                            {
                                luminairePart.LangDepInfos.RemoveAt( i );
                            }
                            else if ( luminairePart.LangDepInfos[ i ].InformationTypeID == (int)eInformationTypes.iMiscT5 && txtText5.Tag != null )
                            {
                                luminairePart.LangDepInfos.RemoveAt( i );
                            }
                            else if ( luminairePart.LangDepInfos[ i ].InformationTypeID == (int)eInformationTypes.iMiscT6 && txtText6.Tag != null )
                            {
                                luminairePart.LangDepInfos.RemoveAt( i );
                            }
                            else if ( luminairePart.LangDepInfos[ i ].InformationTypeID == (int)eInformationTypes.iMiscT7 && txtText7.Tag != null )
                            {
                                luminairePart.LangDepInfos.RemoveAt( i );
                            }
                            else if ( luminairePart.LangDepInfos[ i ].InformationTypeID == (int)eInformationTypes.iMiscT8 && txtText8.Tag != null )
                            {
                                luminairePart.LangDepInfos.RemoveAt( i );
                            }
                            else if ( luminairePart.LangDepInfos[ i ].InformationTypeID == (int)eInformationTypes.iMiscT9 && txtText9.Tag != null )
                            {
                                luminairePart.LangDepInfos.RemoveAt( i );
                            }
                            else if ( luminairePart.LangDepInfos[ i ].InformationTypeID == (int)eInformationTypes.iMiscT10 && txtText10.Tag != null )
                            {
                                // Slot 10 follows the same pairing; an unedited box (Tag null)
                                // keeps its stored entry even if the box is empty.
                                luminairePart.LangDepInfos.RemoveAt( i );
                            }
                            else if ( luminairePart.LangDepInfos[ i ].InformationTypeID == (int)eInformationTypes.iMiscT11 && txtText11.Tag != null )
                            {
                                luminairePart.LangDepInfos.RemoveAt( i );
                            }
                            else if ( luminairePart.LangDepInfos[ i ].InformationTypeID == (int)eInformationTypes.iMiscT12 && txtText12.Tag != null )
                            {
                                luminairePart.LangDepInfos.RemoveAt( i );
                            }
                            else if ( luminairePart.LangDepInfos[ i ].InformationTypeID == (int)eInformationTypes.iMiscT13 && txtText13.Tag != null )
                            {
                                luminairePart.LangDepInfos.RemoveAt( i );
                            }
                            else if ( luminairePart.LangDepInfos[ i ].InformationTypeID == (int)eInformationTypes.iMiscT14 && txtText14.Tag != null )
                            {
                                luminairePart.LangDepInfos.RemoveAt( i );
                            }
                            else if ( luminairePart.LangDepInfos[ i ].InformationTypeID == (int)eInformationTypes.iMiscT15 && txtText15.Tag != null )
                            {
                                luminairePart.LangDepInfos.RemoveAt( i );
                            }
                            else if ( luminairePart.LangDepInfos[ i ].InformationTypeID == (int)eInformationTypes.iMiscT16 && txtText16.Tag != null )
                            {
                                luminairePart.LangDepInfos.RemoveAt( i );
                            }
                            else if ( luminairePart.LangDepInfos[ i ].InformationTypeID == (int)eInformationTypes.iMiscT17 && txtText17.Tag != null )
                            {
                                luminairePart.LangDepInfos.RemoveAt( i );
                            }
                            else if ( luminairePart.LangDepInfos[ i ].InformationTypeID == (int)eInformationTypes.iMiscT18 && txtText18.Tag != null )
                            {
                                luminairePart.LangDepInfos.RemoveAt( i );
                            }
                            else if ( luminairePart.LangDepInfos[ i ].InformationTypeID == (int)eInformationTypes.iMiscT19 && txtText19.Tag != null )
                            {
                                luminairePart.LangDepInfos.RemoveAt( i );
                            }
                            else if ( luminairePart.LangDepInfos[ i ].InformationTypeID == (int)eInformationTypes.iMiscT20 && txtText20.Tag != null )
                            {
                                // Types outside iMiscT1 to iMiscT20 match no branch and survive.
                                luminairePart.LangDepInfos.RemoveAt( i );
                            }

                        }

                    }

                }

                // Re-adds text for each edited box. Blank or whitespace-only text adds nothing, so
                // clearing an edited box deletes its stored text, because the loop above already
                // removed it. Example: txtText1 edited to "  abc " yields one iMiscT1 entry with
                // content "abc".
                if ( txtText1.Text.Trim() != string.Empty && txtText1.Tag != null )
                {
                    LanguageDependentInformation LangDepInfo = new LanguageDependentInformation();
                    LangDepInfo.DialDefined = 1;
                    LangDepInfo.Content = txtText1.Text.Trim();
                    LangDepInfo.InformationTypeID = (int)eInformationTypes.iMiscT1;
                    // LangID 0 and DialDefined 1 are the markers the removal loop and SaveToGroup
                    // filter on, so this entry is found and replaced on the next save.
                    LangDepInfo.LangID = 0;
                    luminairePart.LangDepInfos.Add( LangDepInfo );
                }
                // Slot 2 repeats the slot 1 pattern; each slot adds at most one entry per save.
                if ( txtText2.Text.Trim() != string.Empty && txtText2.Tag != null )
                {
                    LanguageDependentInformation LangDepInfo = new LanguageDependentInformation();
                    LangDepInfo.DialDefined = 1;
                    LangDepInfo.Content = txtText2.Text.Trim();
                    LangDepInfo.InformationTypeID = (int)eInformationTypes.iMiscT2;
                    LangDepInfo.LangID = 0;
                    luminairePart.LangDepInfos.Add( LangDepInfo );
                }
                if ( txtText3.Text.Trim() != string.Empty && txtText3.Tag != null )
                {
                    LanguageDependentInformation LangDepInfo = new LanguageDependentInformation();
                    LangDepInfo.DialDefined = 1;
                    LangDepInfo.Content = txtText3.Text.Trim();
                    LangDepInfo.InformationTypeID = (int)eInformationTypes.iMiscT3;
                    LangDepInfo.LangID = 0;
                    luminairePart.LangDepInfos.Add( LangDepInfo );
                }
                if ( txtText4.Text.Trim() != string.Empty && txtText4.Tag != null )
                {
                    LanguageDependentInformation LangDepInfo = new LanguageDependentInformation();
                    LangDepInfo.DialDefined = 1;
                    LangDepInfo.Content = txtText4.Text.Trim();
                    LangDepInfo.InformationTypeID = (int)eInformationTypes.iMiscT4;
                    LangDepInfo.LangID = 0;
                    luminairePart.LangDepInfos.Add( LangDepInfo );
                }
                if ( txtText5.Text.Trim() != string.Empty && txtText5.Tag != null )
                {
                    LanguageDependentInformation LangDepInfo = new LanguageDependentInformation();
                    LangDepInfo.DialDefined = 1;
                    LangDepInfo.Content = txtText5.Text.Trim();
                    LangDepInfo.InformationTypeID = (int)eInformationTypes.iMiscT5;
                    LangDepInfo.LangID = 0;
                    luminairePart.LangDepInfos.Add( LangDepInfo );
                }
                if ( txtText6.Text.Trim() != string.Empty && txtText6.Tag != null )
                {
                    LanguageDependentInformation LangDepInfo = new LanguageDependentInformation();
                    LangDepInfo.DialDefined = 1;
                    LangDepInfo.Content = txtText6.Text.Trim();
                    LangDepInfo.InformationTypeID = (int)eInformationTypes.iMiscT6;
                    LangDepInfo.LangID = 0;
                    luminairePart.LangDepInfos.Add( LangDepInfo );
                }
                if ( txtText7.Text.Trim() != string.Empty && txtText7.Tag != null )
                {
                    LanguageDependentInformation LangDepInfo = new LanguageDependentInformation();
                    LangDepInfo.DialDefined = 1;
                    LangDepInfo.Content = txtText7.Text.Trim();
                    LangDepInfo.InformationTypeID = (int)eInformationTypes.iMiscT7;
                    LangDepInfo.LangID = 0;
                    luminairePart.LangDepInfos.Add( LangDepInfo );
                }
                if ( txtText8.Text.Trim() != string.Empty && txtText8.Tag != null )
                {
                    LanguageDependentInformation LangDepInfo = new LanguageDependentInformation();
                    LangDepInfo.DialDefined = 1;
                    LangDepInfo.Content = txtText8.Text.Trim();
                    LangDepInfo.InformationTypeID = (int)eInformationTypes.iMiscT8;
                    LangDepInfo.LangID = 0;
                    luminairePart.LangDepInfos.Add( LangDepInfo );
                }
                if ( txtText9.Text.Trim() != string.Empty && txtText9.Tag != null )
                {
                    LanguageDependentInformation LangDepInfo = new LanguageDependentInformation();
                    LangDepInfo.DialDefined = 1;
                    LangDepInfo.Content = txtText9.Text.Trim();
                    LangDepInfo.InformationTypeID = (int)eInformationTypes.iMiscT9;
                    LangDepInfo.LangID = 0;
                    luminairePart.LangDepInfos.Add( LangDepInfo );
                }
                // Same pattern for slot 10; the content is trimmed both for the emptiness test and
                // for the stored value.
                if ( txtText10.Text.Trim() != string.Empty && txtText10.Tag != null )
                {
                    LanguageDependentInformation LangDepInfo = new LanguageDependentInformation();
                    LangDepInfo.DialDefined = 1;
                    LangDepInfo.Content = txtText10.Text.Trim();
                    LangDepInfo.InformationTypeID = (int)eInformationTypes.iMiscT10;
                    LangDepInfo.LangID = 0;
                    luminairePart.LangDepInfos.Add( LangDepInfo );
                }
                if ( txtText11.Text.Trim() != string.Empty && txtText11.Tag != null )
                {
                    LanguageDependentInformation LangDepInfo = new LanguageDependentInformation();
                    LangDepInfo.DialDefined = 1;
                    LangDepInfo.Content = txtText11.Text.Trim();
                    LangDepInfo.InformationTypeID = (int)eInformationTypes.iMiscT11;
                    LangDepInfo.LangID = 0;
                    luminairePart.LangDepInfos.Add( LangDepInfo );
                }
                if ( txtText12.Text.Trim() != string.Empty && txtText12.Tag != null )
                {
                    LanguageDependentInformation LangDepInfo = new LanguageDependentInformation();
                    LangDepInfo.DialDefined = 1;
                    LangDepInfo.Content = txtText12.Text.Trim();
                    LangDepInfo.InformationTypeID = (int)eInformationTypes.iMiscT12;
                    LangDepInfo.LangID = 0;
                    luminairePart.LangDepInfos.Add( LangDepInfo );
                }
                if ( txtText13.Text.Trim() != string.Empty && txtText13.Tag != null )
                {
                    LanguageDependentInformation LangDepInfo = new LanguageDependentInformation();
                    LangDepInfo.DialDefined = 1;
                    LangDepInfo.Content = txtText13.Text.Trim();
                    LangDepInfo.InformationTypeID = (int)eInformationTypes.iMiscT13;
                    LangDepInfo.LangID = 0;
                    luminairePart.LangDepInfos.Add( LangDepInfo );
                }
                if ( txtText14.Text.Trim() != string.Empty && txtText14.Tag != null )
                {
                    LanguageDependentInformation LangDepInfo = new LanguageDependentInformation();
                    LangDepInfo.DialDefined = 1;
                    LangDepInfo.Content = txtText14.Text.Trim();
                    LangDepInfo.InformationTypeID = (int)eInformationTypes.iMiscT14;
                    LangDepInfo.LangID = 0;
                    luminairePart.LangDepInfos.Add( LangDepInfo );
                }
                if ( txtText15.Text.Trim() != string.Empty && txtText15.Tag != null )
                {
                    LanguageDependentInformation LangDepInfo = new LanguageDependentInformation();
                    LangDepInfo.DialDefined = 1;
                    LangDepInfo.Content = txtText15.Text.Trim();
                    LangDepInfo.InformationTypeID = (int)eInformationTypes.iMiscT15;
                    LangDepInfo.LangID = 0;
                    luminairePart.LangDepInfos.Add( LangDepInfo );
                }
                if ( txtText16.Text.Trim() != string.Empty && txtText16.Tag != null )
                {
                    LanguageDependentInformation LangDepInfo = new LanguageDependentInformation();
                    LangDepInfo.DialDefined = 1;
                    LangDepInfo.Content = txtText16.Text.Trim();
                    LangDepInfo.InformationTypeID = (int)eInformationTypes.iMiscT16;
                    LangDepInfo.LangID = 0;
                    luminairePart.LangDepInfos.Add( LangDepInfo );
                }
                if ( txtText17.Text.Trim() != string.Empty && txtText17.Tag != null )
                {
                    LanguageDependentInformation LangDepInfo = new LanguageDependentInformation();
                    LangDepInfo.DialDefined = 1;
                    LangDepInfo.Content = txtText17.Text.Trim();
                    LangDepInfo.InformationTypeID = (int)eInformationTypes.iMiscT17;
                    LangDepInfo.LangID = 0;
                    luminairePart.LangDepInfos.Add( LangDepInfo );
                }
                if ( txtText18.Text.Trim() != string.Empty && txtText18.Tag != null )
                {
                    LanguageDependentInformation LangDepInfo = new LanguageDependentInformation();
                    LangDepInfo.DialDefined = 1;
                    LangDepInfo.Content = txtText18.Text.Trim();
                    LangDepInfo.InformationTypeID = (int)eInformationTypes.iMiscT18;
                    LangDepInfo.LangID = 0;
                    luminairePart.LangDepInfos.Add( LangDepInfo );
                }
                if ( txtText19.Text.Trim() != string.Empty && txtText19.Tag != null )
                {
                    LanguageDependentInformation LangDepInfo = new LanguageDependentInformation();
                    LangDepInfo.DialDefined = 1;
                    LangDepInfo.Content = txtText19.Text.Trim();
                    LangDepInfo.InformationTypeID = (int)eInformationTypes.iMiscT19;
                    LangDepInfo.LangID = 0;
                    luminairePart.LangDepInfos.Add( LangDepInfo );
                }
                // Last slot, iMiscT20; after all twenty checks, the part holds one entry for each
                // edited, non-blank box.
                if ( txtText20.Text.Trim() != string.Empty && txtText20.Tag != null )
                {
                    LanguageDependentInformation LangDepInfo = new LanguageDependentInformation();
                    LangDepInfo.DialDefined = 1;
                    LangDepInfo.Content = txtText20.Text.Trim();
                    LangDepInfo.InformationTypeID = (int)eInformationTypes.iMiscT20;
                    LangDepInfo.LangID = 0;
                    luminairePart.LangDepInfos.Add( LangDepInfo );
                }
            }
        }

        /// <summary>
        /// Saves the current data to a Group object
        /// </summary>
        /// 
        /// <param name="group"></param>

        public void SaveToGroup( Group group )
        {

            // The temporary article stands in for the part that Save expects, so the group reuses
            // the same logic; it collects the group items Save is meant to work on.
            Structure.Article entry = new Structure.Article();

            if ( group.ContentList.Count > 0 )
            {

                // Walks ContentList backwards because matching items are removed in place; each
                // item is a NumberedObject whose Content is inspected.
                for ( int i = group.ContentList.Count - 1 ; i >= 0 ; i-- )
                {

                    File group_file = null;
                    LanguageDependentInformation LangDepInfo = null;

                    // Only content of type File is considered a file; anything else leaves
                    // group_file null.
                    if ( group.ContentList[ i ].Content is File )
                    {
                        group_file = (File)group.ContentList[ i ].Content;
                    }

                    // Config files of subtype iGenProp_Plan, the kind Save's PDF loop matches,
                    // move from the group into the article.
                    if ( group_file != null && group_file.NodeSubType == (int)eLuminaireNodeSubTypes.iGenProp_Plan && 
                        group_file.FileCategory == (int)eFileCategories.iFileCat_Config )
                    {
                        group.ContentList.RemoveAt( i );
                        entry.Files.Add( group_file );
                    }
                    else if ( group_file != null && group_file.NodeSubType == (int)eLuminaireNodeSubTypes.iGenProp_Plan && 
                        group_file.FileCategory == (int)eFileCategories.iFileCat_Photo )
                    {
                        group.ContentList.RemoveAt( i );
                        entry.Files.Add( group_file );
                    }
                    else if ( group.ContentList[ i ].Content is LanguageDependentInformation )
                    {
                        LangDepInfo = (LanguageDependentInformation)group.ContentList[ i ].Content;
                    }

                    // A text entry moves only if it has LangID 0, is one of the twenty types
                    // iMiscT1 to iMiscT20, and has DialDefined 1. That is the same filter Save's
                    // text loop applies, so only entries the panel manages leave the list.
                    if ( LangDepInfo != null && LangDepInfo.LangID == 0 && ( ( LangDepInfo.InformationTypeID == (int)eInformationTypes.iMiscT1 ) || 
                        ( LangDepInfo.InformationTypeID == (int)eInformationTypes.iMiscT2 ) || ( LangDepInfo.InformationTypeID == (int)eInformationTypes.iMiscT3 ) || 
                        ( LangDepInfo.InformationTypeID == (int)eInformationTypes.iMiscT4 ) || ( LangDepInfo.InformationTypeID == (int)eInformationTypes.iMiscT5 ) || 
                        ( LangDepInfo.InformationTypeID == (int)eInformationTypes.iMiscT6 ) || ( LangDepInfo.InformationTypeID == (int)eInformationTypes.iMiscT7 ) || 
                        ( LangDepInfo.InformationTypeID == (int)eInformationTypes.iMiscT8 ) || ( LangDepInfo.InformationTypeID == (int)eInformationTypes.iMiscT9 ) || 
                        ( LangDepInfo.InformationTypeID == (int)eInformationTypes.iMiscT10 ) || ( LangDepInfo.InformationTypeID == (int)eInformationTypes.iMiscT11 ) || 
                        ( LangDepInfo.InformationTypeID == (int)eInformationTypes.iMiscT12 ) || ( LangDepInfo.InformationTypeID == (int)eInformationTypes.iMiscT13 ) || 
                        ( LangDepInfo.InformationTypeID == (int)eInformationTypes.iMiscT14 ) || ( LangDepInfo.InformationTypeID == (int)eInformationTypes.iMiscT15 ) || 
                        ( LangDepInfo.InformationTypeID == (int)eInformationTypes.iMiscT16 ) || ( LangDepInfo.InformationTypeID == (int)eInformationTypes.iMiscT17 ) || 
                        ( LangDepInfo.InformationTypeID == (int)eInformationTypes.iMiscT18 ) || ( LangDepInfo.InformationTypeID == (int)eInformationTypes.iMiscT19 ) || 
                        ( LangDepInfo.InformationTypeID == (int)eInformationTypes.iMiscT20 ) ) && LangDepInfo.DialDefined == 1 )
                    {
                        group.ContentList.RemoveAt( i );
                        entry.LangDepInfos.Add( LangDepInfo );
                    }

                }

            }

            // The group's own LangDepInfos and Infos are appended to the article too. The loops
            // after Save write them into ContentList together with the moved items.
            foreach ( LanguageDependentInformation LangDepInfo in group.LangDepInfos )
            {
                entry.LangDepInfos.Add( LangDepInfo );
            }

            foreach ( Information BasicInfo in group.Infos )
            {
                entry.Infos.Add( BasicInfo );
            }

            // Save now edits the article's lists: staged media and edited texts replace their
            // older versions, and what remains in entry is what the group gets back.
            this.Save( entry );


            // Each text entry is written back. Before appending, the first list item holding a
            // text entry with the same non-empty TypeName other than "0" is removed. Entries with
            // an empty TypeName or "0" are appended without removing anything.
            foreach ( LanguageDependentInformation LangDepInfo in entry.LangDepInfos )
            {
                NumberedObject ItemToRemove = null;
                foreach ( NumberedObject BiO in group.ContentList )
                {
                    if ( BiO.Content is LanguageDependentInformation )
                    {
                        LanguageDependentInformation A = (LanguageDependentInformation)BiO.Content;
                        if ( !string.IsNullOrEmpty( A.TypeName ) && A.TypeName == LangDepInfo.TypeName && A.TypeName != "0" )
                        {
                            ItemToRemove = BiO;
                            // Stops at the first match, so at most one older item is removed per
                            // written entry.
                            break;
                        }
                    }
                }
                if ( ItemToRemove != null )
                {
                    group.ContentList.Remove( ItemToRemove );
                }

                // Den aktuellen in die Liste legen...
                NumberedObject NBiO = new NumberedObject();
                NBiO.Content = LangDepInfo;
                // Every re-added item gets SortNo 0; their order in the list follows the order of
                // the article's lists.
                NBiO.SortNo = 0;
                group.ContentList.Add( NBiO );
            }

            // Files left in the article after Save are put back, including moved files that Save
            // did not remove; files Save removed are gone from the group.
            foreach ( File _File in entry.Files )
            {
                NumberedObject NBiO = new NumberedObject();
                NBiO.Content = _File;
                NBiO.SortNo = 0;
                group.ContentList.Add( NBiO );
            }

            // Information items copied from group.Infos are wrapped and appended the same way.
            foreach ( Information _Info in entry.Infos )
            {
                NumberedObject NBiO = new NumberedObject();
                NBiO.Content = _Info;
                NBiO.SortNo = 0;
                group.ContentList.Add( NBiO );
            }

        }

        #region Eventhandler

        /// <summary>
        /// Marks slot PDF1 of the current language for deletion. The entry is replaced by a fresh
        /// File whose VolatileTag is false, which Save reads as: remove the stored PDF1 for this
        /// language and add nothing. Only InternalName and LanguageID are set, since those are the
        /// staged values Save compares. This handler has no Loading check.
        /// </summary>
        private void btnDeletePDF1_Click( object sender , EventArgs e )
        {
            // Changed is set and listeners are told before the slot is changed; the click's event
            // args are passed on.
            Changed = true;
            if ( OnChange != null )
            {
                OnChange( this , e );
            }
            // The slot is keyed by the language chosen in cmbLanguage, so a delete only affects
            // that language's PDF.
            int LanguageID = ( (Item)cmbLanguage.SelectedItem ).Key;
            // The dictionary indexer adds the key when it is missing, so deleting works even if
            // nothing was staged for this language; any earlier staged file is discarded.
            m_LangDepPDF1[ LanguageID ] = new File();
            m_LangDepPDF1[ LanguageID ].InternalName = "PDF1";
            m_LangDepPDF1[ LanguageID ].LanguageID = LanguageID;
            m_LangDepPDF1[ LanguageID ].VolatileTag = false;
            txtPDF1.Text = string.Empty;
            // Clearing the combo selection keeps it in line with the emptied text box.
            cmbPDF1.SelectedIndex = -1;
        }

        /// <summary>
        /// Slot PDF2: InternalName must equal "PDF2", or Save's removal will not find the stored
        /// file.
        /// </summary>
        private void btnDeletePDF2_Click( object sender , EventArgs e )
        {
            Changed = true;
            if ( OnChange != null )
            {
                OnChange( this , e );
            }
            int LanguageID = ( (Item)cmbLanguage.SelectedItem ).Key;
            m_LangDepPDF2[ LanguageID ] = new File();
            m_LangDepPDF2[ LanguageID ].InternalName = "PDF2";
            m_LangDepPDF2[ LanguageID ].LanguageID = LanguageID;
            // False rather than null, because null would make Save skip the slot entirely.
            m_LangDepPDF2[ LanguageID ].VolatileTag = false;
            txtPDF2.Text = string.Empty;
            cmbPDF2.SelectedIndex = -1;
        }

        /// <summary>
        /// Slot PDF3 deletion, same scheme; other languages in m_LangDepPDF3 keep their staged
        /// entries.
        /// </summary>
        private void btnDeletePDF3_Click( object sender , EventArgs e )
        {
            Changed = true;
            if ( OnChange != null )
            {
                OnChange( this , e );
            }
            int LanguageID = ( (Item)cmbLanguage.SelectedItem ).Key;
            m_LangDepPDF3[ LanguageID ] = new File();
            m_LangDepPDF3[ LanguageID ].InternalName = "PDF3";
            m_LangDepPDF3[ LanguageID ].LanguageID = LanguageID;
            m_LangDepPDF3[ LanguageID ].VolatileTag = false;
            txtPDF3.Text = string.Empty;
            cmbPDF3.SelectedIndex = -1;
        }

        /// <summary>
        /// Slot PDF4 deletion; repeated clicks simply replace the fresh entry again.
        /// </summary>
        private void btnDeletePDF4_Click( object sender , EventArgs e )
        {
            Changed = true;
            if ( OnChange != null )
            {
                OnChange( this , e );
            }
            int LanguageID = ( (Item)cmbLanguage.SelectedItem ).Key;
            m_LangDepPDF4[ LanguageID ] = new File();
            m_LangDepPDF4[ LanguageID ].InternalName = "PDF4";
            m_LangDepPDF4[ LanguageID ].LanguageID = LanguageID;
            m_LangDepPDF4[ LanguageID ].VolatileTag = false;
            txtPDF4.Text = string.Empty;
            cmbPDF4.SelectedIndex = -1;
        }

        /// <summary>
        /// Slot PDF5 deletion; the text box and combo are cleared only after the staged entry is in
        /// place.
        /// </summary>
        private void btnDeletePDF5_Click( object sender , EventArgs e )
        {
            Changed = true;
            if ( OnChange != null )
            {
                OnChange( this , e );
            }
            int LanguageID = ( (Item)cmbLanguage.SelectedItem ).Key;
            m_LangDepPDF5[ LanguageID ] = new File();
            m_LangDepPDF5[ LanguageID ].InternalName = "PDF5";
            m_LangDepPDF5[ LanguageID ].LanguageID = LanguageID;
            m_LangDepPDF5[ LanguageID ].VolatileTag = false;
            txtPDF5.Text = string.Empty;
            cmbPDF5.SelectedIndex = -1;
        }

        /// <summary>
        /// Slot PDF6 deletion, keyed by the current language.
        /// </summary>
        private void btnDeletePDF6_Click( object sender , EventArgs e )
        {
            Changed = true;
            if ( OnChange != null )
            {
                OnChange( this , e );
            }
            int LanguageID = ( (Item)cmbLanguage.SelectedItem ).Key;
            m_LangDepPDF6[ LanguageID ] = new File();
            m_LangDepPDF6[ LanguageID ].InternalName = "PDF6";
            m_LangDepPDF6[ LanguageID ].LanguageID = LanguageID;
            m_LangDepPDF6[ LanguageID ].VolatileTag = false;
            txtPDF6.Text = string.Empty;
            cmbPDF6.SelectedIndex = -1;
        }

        /// <summary>
        /// Slot PDF7 deletion; the staged File carries no file content, only the markers Save
        /// needs.
        /// </summary>
        private void btnDeletePDF7_Click( object sender , EventArgs e )
        {
            Changed = true;
            if ( OnChange != null )
            {
                OnChange( this , e );
            }
            int LanguageID = ( (Item)cmbLanguage.SelectedItem ).Key;
            m_LangDepPDF7[ LanguageID ] = new File();
            m_LangDepPDF7[ LanguageID ].InternalName = "PDF7";
            m_LangDepPDF7[ LanguageID ].LanguageID = LanguageID;
            m_LangDepPDF7[ LanguageID ].VolatileTag = false;
            txtPDF7.Text = string.Empty;
            cmbPDF7.SelectedIndex = -1;
        }

        /// <summary>
        /// Slot PDF8 deletion; the removal takes effect only when Save or SaveToGroup runs.
        /// </summary>
        private void btnDeletePDF8_Click( object sender , EventArgs e )
        {
            Changed = true;
            if ( OnChange != null )
            {
                OnChange( this , e );
            }
            int LanguageID = ( (Item)cmbLanguage.SelectedItem ).Key;
            m_LangDepPDF8[ LanguageID ] = new File();
            m_LangDepPDF8[ LanguageID ].InternalName = "PDF8";
            m_LangDepPDF8[ LanguageID ].LanguageID = LanguageID;
            m_LangDepPDF8[ LanguageID ].VolatileTag = false;
            txtPDF8.Text = string.Empty;
            cmbPDF8.SelectedIndex = -1;
        }

        /// <summary>
        /// Slot PDF9 deletion, same scheme.
        /// </summary>
        private void btnDeletePDF9_Click( object sender , EventArgs e )
        {
            Changed = true;
            if ( OnChange != null )
            {
                OnChange( this , e );
            }
            int LanguageID = ( (Item)cmbLanguage.SelectedItem ).Key;
            m_LangDepPDF9[ LanguageID ] = new File();
            m_LangDepPDF9[ LanguageID ].InternalName = "PDF9";
            m_LangDepPDF9[ LanguageID ].LanguageID = LanguageID;
            m_LangDepPDF9[ LanguageID ].VolatileTag = false;
            txtPDF9.Text = string.Empty;
            cmbPDF9.SelectedIndex = -1;
        }

        /// <summary>
        /// Slot PDF10 deletion; "PDF10" must match the InternalName of the stored file for Save to
        /// remove it.
        /// </summary>
        private void btnDeletePDF10_Click( object sender , EventArgs e )
        {
            Changed = true;
            if ( OnChange != null )
            {
                OnChange( this , e );
            }
            int LanguageID = ( (Item)cmbLanguage.SelectedItem ).Key;
            m_LangDepPDF10[ LanguageID ] = new File();
            m_LangDepPDF10[ LanguageID ].InternalName = "PDF10";
            m_LangDepPDF10[ LanguageID ].LanguageID = LanguageID;
            m_LangDepPDF10[ LanguageID ].VolatileTag = false;
            txtPDF10.Text = string.Empty;
            cmbPDF10.SelectedIndex = -1;
        }

        /// <summary>
        /// Shows the PDF state of the newly chosen language. All ten PDF combos are reset to no
        /// selection and all texts to m_UnchangedIndicator, which stays visible for slots with
        /// nothing staged for this language. Slots with a staged entry then show its FileName. For
        /// a deleted slot, that is whatever a fresh File holds, as the delete handlers set no
        /// FileName.
        /// </summary>
        private void cmbLanguage_SelectedIndexChanged( object sender , EventArgs e )
        {
            int LanguageID = ( (Item)cmbLanguage.SelectedItem ).Key;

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

            // The indicator is written before the lookups below, so any slot without an entry for
            // this language keeps it.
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

            // ContainsKey is checked first, so languages never staged in a slot raise no lookup
            // error and keep the indicator.
            if ( m_LangDepPDF1.ContainsKey( LanguageID ) ) { txtPDF1.Text = m_LangDepPDF1[ LanguageID ].FileName; }
            if ( m_LangDepPDF2.ContainsKey( LanguageID ) ) { txtPDF2.Text = m_LangDepPDF2[ LanguageID ].FileName; }
            if ( m_LangDepPDF3.ContainsKey( LanguageID ) ) { txtPDF3.Text = m_LangDepPDF3[ LanguageID ].FileName; }
            if ( m_LangDepPDF4.ContainsKey( LanguageID ) ) { txtPDF4.Text = m_LangDepPDF4[ LanguageID ].FileName; }
            if ( m_LangDepPDF5.ContainsKey( LanguageID ) ) { txtPDF5.Text = m_LangDepPDF5[ LanguageID ].FileName; }
            if ( m_LangDepPDF6.ContainsKey( LanguageID ) ) { txtPDF6.Text = m_LangDepPDF6[ LanguageID ].FileName; }
            if ( m_LangDepPDF7.ContainsKey( LanguageID ) ) { txtPDF7.Text = m_LangDepPDF7[ LanguageID ].FileName; }
            if ( m_LangDepPDF8.ContainsKey( LanguageID ) ) { txtPDF8.Text = m_LangDepPDF8[ LanguageID ].FileName; }
            if ( m_LangDepPDF9.ContainsKey( LanguageID ) ) { txtPDF9.Text = m_LangDepPDF9[ LanguageID ].FileName; }
            if ( m_LangDepPDF10.ContainsKey( LanguageID ) ) { txtPDF10.Text = m_LangDepPDF10[ LanguageID ].FileName; }
        }

        /// <summary>
        /// Marks its sender as edited by setting the box's Tag to true, the flag Save checks before
        /// replacing that box's stored text. While Loading is true, text filled in by code leaves
        /// Tag untouched, so loaded text is not treated as an edit. The sender is cast to TextBox,
        /// so this handler suits text boxes only.
        /// </summary>
        private void Text_TextChanged( object sender , EventArgs e )
        {
            if ( Loading == false )
            {
                ( (TextBox)sender ).Tag = true;
                Changed = true;
                if ( OnChange != null )
                {
                    OnChange( this , e );
                }
            }
        }

        private void tabPictures_Click( object sender , EventArgs e )
        {

        }

        /// <summary>
        /// Stages the picture chosen in cmbPic1 as slot Pic1 of the current language. No selection
        /// returns at once, and changes made while Loading are ignored. The bytes are fetched using
        /// the file ID from the selected Item's Tag, and the staged File gets the fields Save
        /// matches on. Any exception in the block sets VolatileTag to false, so the next Save
        /// removes the stored Pic1 for this language.
        /// </summary>
        private void cmbPic1_SelectedIndexChanged( object sender , EventArgs e )
        {
            // SelectedIndex is -1 after a reset, and SelectedItem would then be null, so the
            // handler stops here before any cast.
            if ( cmbPic1.SelectedIndex < 0 ) return;
            if ( Loading == false )
            {
                int LanguageID = ( (Item)cmbLanguage.SelectedItem ).Key;
                // The item's Value is shown here and later stored as FileName.
                txtPic1.Text = ( (Item)cmbPic1.SelectedItem ).Value;
                Changed = true;
                if ( OnChange != null )
                {
                    OnChange( this , e );
                }

                try
                {
                    // A missing entry is created with ID -1; an existing entry is reused, and its
                    // fields are overwritten below.
                    if ( !m_LangDepPic1.ContainsKey( LanguageID ) )
                    {
                        m_LangDepPic1.Add( LanguageID , new File() );
                        m_LangDepPic1[ LanguageID ].ID = -1;
                    }

                    DB.OpenDBConnection();
                    // The (int) cast unboxes Tag and throws if Tag is not a boxed int, which leads
                    // to the catch block.
                    int FileID = (int)( (Item)cmbPic1.SelectedItem ).Tag;
                    m_LangDepPic1[ LanguageID ].BinaryContent = DB.GetFileContentUsingFileCache( FileID );
                    DB.CloseDBConnection();

                    // True tells Save to replace the stored picture with a clone of this entry.
                    m_LangDepPic1[ LanguageID ].VolatileTag = true;
                    m_LangDepPic1[ LanguageID ].NodeType = (int)eLuminaireNodeTypes.iFile; //5;
                    m_LangDepPic1[ LanguageID ].NodeSubType = (int)eLuminaireNodeSubTypes.iGenProp_Plan; //28;
                    m_LangDepPic1[ LanguageID ].FileName = ( (Item)cmbPic1.SelectedItem ).Value;
                    m_LangDepPic1[ LanguageID ].FileCategory = (int)eFileCategories.iFileCat_Photo; //1;
                    m_LangDepPic1[ LanguageID ].LanguageID = LanguageID;
                    // InternalName "Pic1" and LanguageID are what Save uses to find the stored
                    // picture to replace.
                    m_LangDepPic1[ LanguageID ].InternalName = "Pic1";
                    // The image is set last, so a failure here comes after VolatileTag was set to
                    // true, and the catch resets it.
                    pic1.Image = Helper.Bytes2Image( m_LangDepPic1[ LanguageID ].BinaryContent );
                }
                catch
                {
                    // After a failure, VolatileTag is false even for a freshly added entry, so the
                    // failed choice becomes a removal at Save; pic1 keeps the image it showed
                    // before.
                    m_LangDepPic1[ LanguageID ].VolatileTag = false;
                    txtPic1.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Slot Pic2 handler, same flow as Pic1, writing to m_LangDepPic2 and pic2.
        /// </summary>
        private void cmbPic2_SelectedIndexChanged( object sender , EventArgs e )
        {
            if ( cmbPic2.SelectedIndex < 0 ) return;
            if ( Loading == false )
            {
                // Language is read before the try, so the catch can reach the same dictionary
                // entry.
                int LanguageID = ( (Item)cmbLanguage.SelectedItem ).Key;
                txtPic2.Text = ( (Item)cmbPic2.SelectedItem ).Value;
                Changed = true;
                if ( OnChange != null )
                {
                    OnChange( this , e );
                }

                try
                {
                    // Entries of other languages in m_LangDepPic2 are never touched here.
                    if ( !m_LangDepPic2.ContainsKey( LanguageID ) )
                    {
                        m_LangDepPic2.Add( LanguageID , new File() );
                        m_LangDepPic2[ LanguageID ].ID = -1;
                    }

                    DB.OpenDBConnection();
                    int FileID = (int)( (Item)cmbPic2.SelectedItem ).Tag;
                    m_LangDepPic2[ LanguageID ].BinaryContent = DB.GetFileContentUsingFileCache( FileID );
                    DB.CloseDBConnection();

                    // The fields that follow are the ones Save's picture loop reads: subtype,
                    // category, InternalName and LanguageID.
                    m_LangDepPic2[ LanguageID ].VolatileTag = true;
                    m_LangDepPic2[ LanguageID ].NodeType = (int)eLuminaireNodeTypes.iFile; //5;
                    m_LangDepPic2[ LanguageID ].NodeSubType = (int)eLuminaireNodeSubTypes.iGenProp_Plan; //28;
                    m_LangDepPic2[ LanguageID ].FileName = ( (Item)cmbPic2.SelectedItem ).Value;
                    m_LangDepPic2[ LanguageID ].FileCategory = (int)eFileCategories.iFileCat_Photo;  //1;
                    m_LangDepPic2[ LanguageID ].LanguageID = LanguageID;
                    m_LangDepPic2[ LanguageID ].InternalName = "Pic2";
                    pic2.Image = Helper.Bytes2Image( m_LangDepPic2[ LanguageID ].BinaryContent );
                }
                catch
                {
                    // Clearing txtPic2 leaves cmbPic2 selected; only the staged entry and the text
                    // show the failure.
                    m_LangDepPic2[ LanguageID ].VolatileTag = false;
                    txtPic2.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Slot Pic3 handler; the staged entry stays in m_LangDepPic3 until Save clones it into the
        /// part.
        /// </summary>
        private void cmbPic3_SelectedIndexChanged( object sender , EventArgs e )
        {
            if ( cmbPic3.SelectedIndex < 0 ) return;
            if ( Loading == false )
            {
                int LanguageID = ( (Item)cmbLanguage.SelectedItem ).Key;
                txtPic3.Text = ( (Item)cmbPic3.SelectedItem ).Value;
                Changed = true;
                if ( OnChange != null )
                {
                    OnChange( this , e );
                }

                try
                {
                    // A later selection for the same language overwrites this entry instead of
                    // adding a second one.
                    if ( !m_LangDepPic3.ContainsKey( LanguageID ) )
                    {
                        m_LangDepPic3.Add( LanguageID , new File() );
                        m_LangDepPic3[ LanguageID ].ID = -1;
                    }

                    DB.OpenDBConnection();
                    int FileID = (int)( (Item)cmbPic3.SelectedItem ).Tag;
                    m_LangDepPic3[ LanguageID ].BinaryContent = DB.GetFileContentUsingFileCache( FileID );
                    DB.CloseDBConnection();

                    m_LangDepPic3[ LanguageID ].VolatileTag = true;
                    m_LangDepPic3[ LanguageID ].NodeType = (int)eLuminaireNodeTypes.iFile; //5;
                    m_LangDepPic3[ LanguageID ].NodeSubType = (int)eLuminaireNodeSubTypes.iGenProp_Plan; //28;
                    m_LangDepPic3[ LanguageID ].FileName = ( (Item)cmbPic3.SelectedItem ).Value;
                    m_LangDepPic3[ LanguageID ].FileCategory = (int)eFileCategories.iFileCat_Photo;  //1;
                    m_LangDepPic3[ LanguageID ].LanguageID = LanguageID;
                    // "Pic3" ties this entry to the stored photo that Save removes and replaces.
                    m_LangDepPic3[ LanguageID ].InternalName = "Pic3";
                    pic3.Image = Helper.Bytes2Image( m_LangDepPic3[ LanguageID ].BinaryContent );
                }
                catch
                {
                    // A failed load marks Pic3 of this language for removal at the next Save.
                    m_LangDepPic3[ LanguageID ].VolatileTag = false;
                    txtPic3.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Slot Pic4 handler, same flow; the selected Item supplies the shown name, the FileName
        /// and, through its Tag, the file ID.
        /// </summary>
        private void cmbPic4_SelectedIndexChanged( object sender , EventArgs e )
        {
            if ( cmbPic4.SelectedIndex < 0 ) return;
            if ( Loading == false )
            {
                int LanguageID = ( (Item)cmbLanguage.SelectedItem ).Key;
                txtPic4.Text = ( (Item)cmbPic4.SelectedItem ).Value;
                Changed = true;
                if ( OnChange != null )
                {
                    OnChange( this , e );
                }

                try
                {
                    // An entry added here starts with ID -1 before any content is loaded.
                    if ( !m_LangDepPic4.ContainsKey( LanguageID ) )
                    {
                        m_LangDepPic4.Add( LanguageID , new File() );
                        m_LangDepPic4[ LanguageID ].ID = -1;
                    }

                    DB.OpenDBConnection();
                    int FileID = (int)( (Item)cmbPic4.SelectedItem ).Tag;
                    m_LangDepPic4[ LanguageID ].BinaryContent = DB.GetFileContentUsingFileCache( FileID );
                    DB.CloseDBConnection();

                    // Set only after the content was fetched, so a failed fetch never leaves this
                    // entry marked true.
                    m_LangDepPic4[ LanguageID ].VolatileTag = true;
                    m_LangDepPic4[ LanguageID ].NodeType = (int)eLuminaireNodeTypes.iFile; //5;
                    m_LangDepPic4[ LanguageID ].NodeSubType = (int)eLuminaireNodeSubTypes.iGenProp_Plan; //28;
                    m_LangDepPic4[ LanguageID ].FileName = ( (Item)cmbPic4.SelectedItem ).Value;
                    m_LangDepPic4[ LanguageID ].FileCategory = (int)eFileCategories.iFileCat_Photo;  //1;
                    m_LangDepPic4[ LanguageID ].LanguageID = LanguageID;
                    // "Pic4" is the InternalName that Save matches against the stored photo.
                    m_LangDepPic4[ LanguageID ].InternalName = "Pic4";
                    pic4.Image = Helper.Bytes2Image( m_LangDepPic4[ LanguageID ].BinaryContent );
                }
                catch
                {
                    // Resets the marker and the shown name after a failure; pic4 keeps its
                    // previous image.
                    m_LangDepPic4[ LanguageID ].VolatileTag = false;
                    txtPic4.Text = string.Empty;
                }
            }
        }

        #endregion

    }

}
