/*
 * Builds a panel of tab pages for attaching extra PDFs, pictures and texts to an item, and uses
 * the license to decide which pages stay visible. Every constructor runs the designer setup and
 * sets two flags from the license features that match the part name. It then removes the PDF and
 * picture pages when files are not allowed and the text page when texts are not allowed, and calls
 * Init last. The path-based constructors also open a DBA on the given path; the parameterless one
 * leaves the part empty and opens none. Groups are loaded by copying their File and
 * LanguageDependentInformation entries into a fresh Article.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.IO;
using StructureEnums;
using Dial.IO;

namespace Structure
{
    /// <summary>
    /// Informationspanel
    /// </summary>
    public partial class AddInfoPanel : BasicToolPanel
    {
        #region variables

        /// <summary>
        /// Database access object, created only by the path-based constructor from its dbPath
        /// argument and set before Init runs; the parameterless constructor leaves it null.
        /// </summary>
        private DBA DB;

        /// <summary>
        /// Twenty label and rich text box pairs numbered 1 to 20; each labelWWPn belongs with the
        /// txtWWPn of the same number.
        /// </summary>
        private Label labelWWP1;
        private Label labelWWP2;
        private Label labelWWP3;
        private Label labelWWP4;
        private Label labelWWP5;
        private Label labelWWP6;
        private Label labelWWP7;
        private Label labelWWP8;
        private Label labelWWP9;
        private Label labelWWP10;
        private Label labelWWP11;
        private Label labelWWP12;
        private Label labelWWP13;
        private Label labelWWP14;
        private Label labelWWP15;
        private Label labelWWP16;
        private Label labelWWP17;
        private Label labelWWP18;
        private Label labelWWP19;
        private Label labelWWP20;
        private RichTextBox txtWWP1;
        private RichTextBox txtWWP2;
        private RichTextBox txtWWP3;
        private RichTextBox txtWWP4;
        private RichTextBox txtWWP5;
        private RichTextBox txtWWP6;
        private RichTextBox txtWWP7;
        private RichTextBox txtWWP8;
        private RichTextBox txtWWP9;
        private RichTextBox txtWWP10;
        private RichTextBox txtWWP11;
        private RichTextBox txtWWP12;
        private RichTextBox txtWWP13;
        private RichTextBox txtWWP14;
        private RichTextBox txtWWP15;
        private RichTextBox txtWWP16;
        private RichTextBox txtWWP17;
        private RichTextBox txtWWP18;
        private RichTextBox txtWWP19;
        private RichTextBox txtWWP20;

        /// <summary>
        /// Designer container that holds the components created by InitializeComponent.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Hosts the PDF, text and picture pages; the constructors remove pages from it, so its
        /// page count depends on the license flags.
        /// </summary>
        private TabControl tabInformation;
        /// <summary>
        /// PDF page with ten numbered slots, each made of a label, a combo box, an open button, a
        /// text box and a delete button sharing one number.
        /// </summary>
        private TabPage tabPDFs;
        private Label labelPDF1;
        private ComboBox cmbPDF1;
        private Button btnOpenPDF1;
        private TextBox txtPDF1;
        private ComboBox cmbPDF5;
        private Button btnOpenPDF5;
        private TextBox txtPDF5;
        private Label labelPDF5;
        private ComboBox cmbPDF4;
        private Button btnOpenPDF4;
        private TextBox txtPDF4;
        private Label labelPDF4;
        private ComboBox cmbPDF3;
        private Button btnOpenPDF3;
        private TextBox txtPDF3;
        private Label labelPDF3;
        private ComboBox cmbPDF2;
        private Button btnOpenPDF2;
        private TextBox txtPDF2;
        private Label labelPDF2;
        /// <summary>
        /// Text page with twenty numbered label and text box pairs, plus the cmbLanguage selector
        /// and the word wrap check box.
        /// </summary>
        private TabPage tabTexts;
        /// <summary>
        /// File dialog for choosing PDF files, shared by all ten PDF slots.
        /// </summary>
        private OpenFileDialog openPDFDialog;
        private Button btnDeletePDF1;
        private Button btnDeletePDF5;
        private Button btnDeletePDF4;
        private Button btnDeletePDF3;
        private Button btnDeletePDF2;
        private Label labelLanguage;
        private TextBox txtText10;
        private Label labelText10;
        private TextBox txtText9;
        private Label labelText9;
        private TextBox txtText8;
        private Label labelText8;
        private TextBox txtText7;
        private Label labelText7;
        private TextBox txtText6;
        private Label labelText6;
        private TextBox txtText5;
        private Label labelText5;
        private TextBox txtText4;
        private Label labelText4;
        private TextBox txtText3;
        private Label labelText3;
        private TextBox txtText2;
        private Label labelText2;
        private TextBox txtText1;
        private Label labelText1;
        /// <summary>
        /// Picture page with ten numbered slots that match the PDF slots and add one PictureBox per
        /// slot.
        /// </summary>
        private TabPage tabPictures;
        private Label labelLanguagePic;
        private ComboBox cmbLanguagePic;
        private Button btnDeletePic5;
        private Button btnDeletePic4;
        private Button btnDeletePic3;
        private Button btnDeletePic2;
        private Button btnDeletePic1;
        private ComboBox cmbPic5;
        private Button btnOpenPic5;
        private TextBox txtPic5;
        private Label labelPic5;
        private ComboBox cmbPic4;
        private Button btnOpenPic4;
        private TextBox txtPic4;
        private Label labelPic4;
        private ComboBox cmbPic3;
        private Button btnOpenPic3;
        private TextBox txtPic3;
        private Label labelPic3;
        private ComboBox cmbPic2;
        private Button btnOpenPic2;
        private TextBox txtPic2;
        private Label labelPic2;
        private ComboBox cmbPic1;
        private Button btnOpenPic1;
        private TextBox txtPic1;
        private Label labelPic1;
        /// <summary>
        /// File dialog for choosing pictures, shared by all ten picture slots.
        /// </summary>
        private OpenFileDialog openPictureDialog;
        private PictureBox pic5;
        private PictureBox pic4;
        private PictureBox pic3;
        private PictureBox pic2;
        private PictureBox pic1;
        private ComboBox cmbLanguage;
        private CheckBox chkAllowWordWraps;
        private TextBox txtText12;
        private Label labelText12;
        private TextBox txtText11;
        private Label labelText11;
        private TextBox txtText19;
        private Label labelText19;
        private TextBox txtText18;
        private Label labelText18;
        private TextBox txtText17;
        private Label labelText17;
        private TextBox txtText16;
        private Label labelText16;
        private TextBox txtText15;
        private Label labelText15;
        private TextBox txtText14;
        private Label labelText14;
        private TextBox txtText20;
        private Label labelText20;
        private TextBox txtText13;
        private Label labelText13;
        private Button btnDeletePDF10;
        private ComboBox cmbPDF10;
        private Button btnOpenPDF10;
        private TextBox txtPDF10;
        private Label labelPDF10;
        private Button btnDeletePDF9;
        private Button btnDeletePDF8;
        private Button btnDeletePDF7;
        private Button btnDeletePDF6;
        private ComboBox cmbPDF9;
        private Button btnOpenPDF9;
        private TextBox txtPDF9;
        private Label labelPDF9;
        private ComboBox cmbPDF8;
        private Button btnOpenPDF8;
        private TextBox txtPDF8;
        private Label labelPDF8;
        private ComboBox cmbPDF7;
        private Button btnOpenPDF7;
        private TextBox txtPDF7;
        private Label labelPDF7;
        private ComboBox cmbPDF6;
        private Button btnOpenPDF6;
        private TextBox txtPDF6;
        private Label labelPDF6;
        private PictureBox pic10;
        private PictureBox pic9;
        private PictureBox pic8;
        private PictureBox pic7;
        private PictureBox pic6;
        private Button btnDeletePic10;
        private Button btnDeletePic9;
        private Button btnDeletePic8;
        private Button btnDeletePic7;
        private Button btnDeletePic6;
        private ComboBox cmbPic10;
        private Button btnOpenPic10;
        private TextBox txtPic10;
        private Label labelPic10;
        private ComboBox cmbPic9;
        private Button btnOpenPic9;
        private TextBox txtPic9;
        private Label labelPic9;
        private ComboBox cmbPic8;
        private Button btnOpenPic8;
        private TextBox txtPic8;
        private Label labelPic8;
        private ComboBox cmbPic7;
        private Button btnOpenPic7;
        private TextBox txtPic7;
        private Label labelPic7;
        private ComboBox cmbPic6;
        private Button btnOpenPic6;
        private TextBox txtPic6;
        private Label labelPic6;

        #region member variables

        /// <summary>
        /// Set by the constructors from the license; when false, the PDF and picture pages are both
        /// removed.
        /// </summary>
        private bool m_HasAdditionalFiles = false;
        /// <summary>
        /// Set by the constructors from the license; when false, the text page is removed.
        /// </summary>
        private bool m_HasAdditionalTexts = false;
        /// <summary>
        /// Stores the multiMode constructor argument; it defaults to false for the shorter
        /// constructors.
        /// </summary>
        private bool m_MuliMode = false;

        /// <summary>
        /// One dictionary per PDF slot, mapping an integer key to a File; slot n of the PDF page
        /// pairs with m_LangDepPDFn.
        /// </summary>
        private Dictionary<int, File> m_LangDepPDF1 = new Dictionary<int, File>();
        private Dictionary<int, File> m_LangDepPDF2 = new Dictionary<int, File>();
        private Dictionary<int, File> m_LangDepPDF3 = new Dictionary<int, File>();
        private Dictionary<int, File> m_LangDepPDF4 = new Dictionary<int, File>();
        private Dictionary<int, File> m_LangDepPDF5 = new Dictionary<int, File>();
        private Dictionary<int, File> m_LangDepPDF6 = new Dictionary<int, File>();
        private Dictionary<int, File> m_LangDepPDF7 = new Dictionary<int, File>();
        private Dictionary<int, File> m_LangDepPDF8 = new Dictionary<int, File>();
        private Dictionary<int, File> m_LangDepPDF9 = new Dictionary<int, File>();
        private Dictionary<int, File> m_LangDepPDF10 = new Dictionary<int, File>();
        /// <summary>
        /// One dictionary per picture slot, built the same way as the PDF ones; slot n pairs with
        /// m_LangDepPicn.
        /// </summary>
        private Dictionary<int, File> m_LangDepPic1 = new Dictionary<int, File>();
        private Dictionary<int, File> m_LangDepPic2 = new Dictionary<int, File>();
        private Dictionary<int, File> m_LangDepPic3 = new Dictionary<int, File>();
        private Dictionary<int, File> m_LangDepPic4 = new Dictionary<int, File>();
        private Dictionary<int, File> m_LangDepPic5 = new Dictionary<int, File>();
        private Dictionary<int, File> m_LangDepPic6 = new Dictionary<int, File>();
        private Dictionary<int, File> m_LangDepPic7 = new Dictionary<int, File>();
        private Dictionary<int, File> m_LangDepPic8 = new Dictionary<int, File>();
        private Dictionary<int, File> m_LangDepPic9 = new Dictionary<int, File>();
        private Dictionary<int, File> m_LangDepPic10 = new Dictionary<int, File>();

        /// <summary>
        /// Part name that picks the license features to check; it stays empty unless the two- or
        /// three-argument constructor sets it.
        /// </summary>
        private string m_Part = string.Empty;
        /// <summary>
        /// Empty by default and set to "{unchanged}" only when the panel is built in multi mode.
        /// </summary>
        private string m_UnchangedIndicator = string.Empty;

        #endregion

        #region properties

        /// <summary>
        /// Raised to report edits; nothing in these constructors or in
        /// LoadLuminaireContentFromGroup raises it.
        /// </summary>
        public event System.EventHandler DataChanged;
        
        /// <summary>
        /// Backing field for Enabled; it records only the last value set and does not read the
        /// state back from the controls.
        /// </summary>
        private bool _enabled;
        public bool Enabled{
            get { return _enabled; }
            // Sets the flag, then applies the same value to each direct child of all three pages.
            // Pages removed from tabInformation are still updated because the fields keep their
            // references. Controls nested inside a container on a page are reached only if the
            // container passes the state on.
            set{
                _enabled = value;
                foreach (Control c in tabPDFs.Controls)
                    c.Enabled = value;
                foreach (Control c in tabPictures.Controls)
                    c.Enabled = value;
                foreach (Control c in tabTexts.Controls)
                    c.Enabled = value;
            }
        }

        #endregion

        #endregion

        #region ctors

        /// <summary>
        /// Chains to the two-argument constructor with an empty part, so the general license
        /// features AdditionalFiles and AdditionalTexts are used.
        /// </summary>
        public AddInfoPanel(string dbPath) : this(dbPath, string.Empty)
        {
        }

        /// <summary>
        /// Chains to the three-argument constructor with multi mode turned off.
        /// </summary>
        public AddInfoPanel(string dbPath, string part)
            : this(dbPath, part, false)
        {
        }

        /// <summary>
        /// Main constructor, the one the other path-based constructors all end in.
        /// </summary>
        public AddInfoPanel(string dbPath, string part, bool multiMode)
            :base()
        {
            // Must run first, because the tab pages removed below and the controls Init works on
            // are created here.
            InitializeComponent();

            m_MuliMode = multiMode;
            // Only multi mode gets a non-empty marker; otherwise m_UnchangedIndicator stays empty.
            if (m_MuliMode)
                m_UnchangedIndicator = "{unchanged}";

            #region PDF,BMP, Text

            // Both flags start false, so a part name matching none of the branches below gets no
            // extra pages unless the licensee check that follows turns them on.
            m_HasAdditionalFiles = false;
            m_HasAdditionalTexts = false;

            m_Part = part;

            string licenseKey = (string)ToolSettingsAccess.GetOption("LicenseKey");

            // Each known part name checks its own pair of license features. For example, "Lamp"
            // checks AdditionalFilesLamp and AdditionalTextsLamp, and "Group" and "GroupLamp"
            // share the Group features. The comparisons are exact and case-sensitive.
            if (m_Part == string.Empty)
            {
                m_HasAdditionalFiles = ToolLicense.HasLicenseFeature(licenseKey, LicenseFeatures1.AdditionalFiles);
                m_HasAdditionalTexts = ToolLicense.HasLicenseFeature(licenseKey, LicenseFeatures1.AdditionalTexts);
            }

            else if (m_Part == "Lamp")
            {
                m_HasAdditionalFiles = ToolLicense.HasLicenseFeature(licenseKey, LicenseFeatures1.AdditionalFilesLamp);
                m_HasAdditionalTexts = ToolLicense.HasLicenseFeature(licenseKey, LicenseFeatures1.AdditionalTextsLamp);
            }

            else if (m_Part == "Group" || m_Part == "GroupLamp")
            {
                m_HasAdditionalFiles = ToolLicense.HasLicenseFeature(licenseKey, LicenseFeatures1.AdditionalFilesGroup);
                m_HasAdditionalTexts = ToolLicense.HasLicenseFeature(licenseKey, LicenseFeatures1.AdditionalTextsGroup);
            }

            else if (m_Part == "Accessory")
            {
                m_HasAdditionalFiles = ToolLicense.HasLicenseFeature(licenseKey, LicenseFeatures1.AdditionalFilesAccessory);
                m_HasAdditionalTexts = ToolLicense.HasLicenseFeature(licenseKey, LicenseFeatures1.AdditionalTextsAccessory);
            }

            else if (m_Part == "AccessoryCombi")
            {
                m_HasAdditionalFiles = ToolLicense.HasLicenseFeature(licenseKey, LicenseFeatures1.AdditionalFilesAccessoryCombi);
                m_HasAdditionalTexts = ToolLicense.HasLicenseFeature(licenseKey, LicenseFeatures1.AdditionalTextsAccessoryCombi);
            }

            // Whatever the feature checks returned, a licensee name that equals one fixed value
            // after lowercasing turns both flags on. This happens here, after the part checks, so
            // it overrides them. The key is read from the settings a second time for this check.
            if (ToolLicense.GetLicensee((string)ToolSettingsAccess.GetOption("LicenseKey")).ToLower().Equals("dial"))
            {
                m_HasAdditionalFiles = true;
                m_HasAdditionalTexts = true;
            }
            
            // Opened before the tabs are trimmed and before Init, so Init can use DB.
            DB = new DBA(dbPath);

            // Files cover both PDFs and pictures, so one flag removes both pages. The Contains
            // checks keep Remove from acting on a page that is already gone.
            if (!m_HasAdditionalFiles)
            {
                if (tabInformation.TabPages.Contains(tabPDFs))
                    tabInformation.TabPages.Remove(tabPDFs); 
                
                if (tabInformation.TabPages.Contains(tabPictures))
                    tabInformation.TabPages.Remove(tabPictures);
            }

            // Texts are licensed on their own, so the text page can stay even when the file pages
            // are gone, and the reverse.
            if (!m_HasAdditionalTexts)
            {
                if (tabInformation.TabPages.Contains(tabTexts))
                    tabInformation.TabPages.Remove(tabTexts);
            }

            #endregion

            // Runs last, after the flags are set and the tab pages are removed, so it works on the
            // final page set.
            Init();
        }

        /// <summary>
        /// Builds the panel without a database path, so DB is not created; it does not set the part
        /// or multi mode, which keep their defaults.
        /// </summary>
        public AddInfoPanel()
            : base()
        {
            InitializeComponent();

            #region PDF,BMP, Text

            m_HasAdditionalFiles = false;
            m_HasAdditionalTexts = false;

            string licenseKey = (string)ToolSettingsAccess.GetOption("LicenseKey");

            // The part is still empty at this point, so only this first branch takes effect and
            // the general AdditionalFiles and AdditionalTexts features decide.
            if (m_Part == string.Empty)
            {
                m_HasAdditionalFiles = ToolLicense.HasLicenseFeature(licenseKey, LicenseFeatures1.AdditionalFiles);
                m_HasAdditionalTexts = ToolLicense.HasLicenseFeature(licenseKey, LicenseFeatures1.AdditionalTexts);
            }
            
            else if (m_Part == "Lamp")
            {
                m_HasAdditionalFiles = ToolLicense.HasLicenseFeature(licenseKey, LicenseFeatures1.AdditionalFilesLamp);
                m_HasAdditionalTexts = ToolLicense.HasLicenseFeature(licenseKey, LicenseFeatures1.AdditionalTextsLamp);
            }

            else if (m_Part == "Group")
            {
                m_HasAdditionalFiles = ToolLicense.HasLicenseFeature(licenseKey, LicenseFeatures1.AdditionalFilesGroup);
                m_HasAdditionalTexts = ToolLicense.HasLicenseFeature(licenseKey, LicenseFeatures1.AdditionalTextsGroup);
            }

            else if (m_Part == "Accessory")
            {
                m_HasAdditionalFiles = ToolLicense.HasLicenseFeature(licenseKey, LicenseFeatures1.AdditionalFilesAccessory);
                m_HasAdditionalTexts = ToolLicense.HasLicenseFeature(licenseKey, LicenseFeatures1.AdditionalTextsAccessory);
            }
            
            else if (m_Part == "AccessoryCombi")
            {
                m_HasAdditionalFiles = ToolLicense.HasLicenseFeature(licenseKey, LicenseFeatures1.AdditionalFilesAccessoryCombi);
                m_HasAdditionalTexts = ToolLicense.HasLicenseFeature(licenseKey, LicenseFeatures1.AdditionalTextsAccessoryCombi);
            }
            
            // The same licensee override as in the main constructor applies here, turning both
            // flags on for the one fixed name.
            if (ToolLicense.GetLicensee((string)ToolSettingsAccess.GetOption("LicenseKey")).ToLower().Equals("dial"))
            {
                m_HasAdditionalFiles = true;
                m_HasAdditionalTexts = true;
            }

            // Removes the pages the same way as the main constructor, so both constructors end up
            // with the same visible pages for the same flags.
            if (!m_HasAdditionalFiles)
            {
                if (tabInformation.TabPages.Contains(tabPDFs))
                    tabInformation.TabPages.Remove(tabPDFs); 
                
                if (tabInformation.TabPages.Contains(tabPictures))
                    tabInformation.TabPages.Remove(tabPictures);
            }

            if (!m_HasAdditionalTexts)
            {
                if (tabInformation.TabPages.Contains(tabTexts))
                    tabInformation.TabPages.Remove(tabTexts);
            }

            #endregion

            // Called without DB set, unlike in the path-based constructors.
            Init();
        }

        #endregion

        #region public methods

        /// <summary>
        /// Turns a group into an Article so that the loader written for articles can be reused for
        /// groups.
        /// </summary>
        public void LoadLuminaireContentFromGroup(Group group)
        {
            Article article = new Article();
            // Clears both lists first, so the article holds only what the loop below copies from
            // the group.
            article.Files.Clear();
            article.LangDepInfos.Clear();
            foreach (NumberedObject no in group.ContentList)
            {
                // Sorts by runtime type. An entry that is neither type, or whose Content is null,
                // is skipped. Because the two checks are separate rather than else-if, an object
                // that passed both would land in both lists. Order is kept, so a group with a
                // File, a LanguageDependentInformation and another File gives Files of two and
                // LangDepInfos of one, in their original order.
                if (no.Content is File)
                    article.Files.Add(no.Content as File);

                if (no.Content is LanguageDependentInformation)
                    article.LangDepInfos.Add(no.Content as LanguageDependentInformation);
            }

            // Hands the built article to LoadLuminaireContent, which does the actual loading, so
            // groups and articles share one loading path.
            LoadLuminaireContent(article);
        }

        #endregion
    }
}
