/*
 * Main catalogue window. The two-argument constructor fixes the GUI and database languages, shows
 * a splash screen and starts polling through DialuxWatcher. Load then opens the product database
 * through NewDbSupporter, fills the search boxes, styles every control from resource strings and
 * shows the start tab. A choice in the search container reaches FillList through
 * m_SearchContainer_SelectionChanged and is bound to dgvResult, and a row selection drives
 * ShowAdditionalData to show the description, picture and LDC image. Selected rows can be sent on,
 * exported as photometry or written to a temporary PDF. Update checks run once after startup on a
 * task and then on each CheckUpdateTimer tick, with their results marshalled back to the UI
 * thread.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using NewDatabaseSupport;
using Dial.Catalogues.PeripheryObserver;
using Dial.Catalogues.PeripheryObserver.EventArgs;
using Dial.Catalogues.PeripheryObserver.PeripheryWatchers;
using Dial.Catalogues.UpdateDetection;
using Dial.Infrastructure.Logging;
using ModelText.ModelDom.Nodes;
using PdfStandardDocument;
using PhotometryExport;
using SearchTableWorks;
using SearchTableWorks.SearchContainerStructures.QueryFunctions;
using SearchTableWorks.SearchInformationClasses;
using Structure;
using CatalogueResource = StandardCatalogue.Properties.Localization.CatalogueResource;
using File = System.IO.File;

#endregion

namespace StandardCatalogue
{
    public partial class Catalogue : Form
    {
        /// <summary>
        /// Column names looked up in dgvResult rows by ShowAdditionalData, ExportSelectedLdcs and
        /// CreatePdfDocument. FillList also assigns ArticleIdColumnName as the header text of
        /// whichever id column the query returns.
        /// </summary>
        private const string ArticleIdColumnName = "ArticleNodeId";
        private const string LdcColumnName = "Article_LDC";
        private const string DescIdColumnName = "Article_DescriptionId";
        private const string ArtPicColumnName = "Article_Picture";
        private const GraphicsUnit FontGraphicsUnit = GraphicsUnit.Pixel;
        /// <summary>
        /// Static so that the static InitSplashScreen can create it before the form exists.
        /// Catalogue_Load advances it with PerformStep and finally hides it; on the cancel path it
        /// also disposes it.
        /// </summary>
        private static SplashScreen _splashScreen;
        /// <summary>
        /// Executed on the UI thread whenever DialuxWatcher reports NotRunning. VoidCallUp is the
        /// default, and the two-argument constructor replaces it with CloseApplicationCallUp when
        /// constBoolIsStandAlone reads "false".
        /// </summary>
        private readonly StandardCatalogue.CallUpFunctions.ICallUp _dialuxClosedStrategy = new StandardCatalogue.CallUpFunctions.VoidCallUp();
        /// <summary>
        /// Started in the constructor with a 2000 ms interval; its PeripheryChanged event is what
        /// enables or disables the two send-to buttons.
        /// </summary>
        private readonly TimedNotifyer _dialuxNotifyer = new TimedNotifyer();
        /// <summary>
        /// Filled by InitDialog from the ClickArea resource and keyed by each area's ID attribute.
        /// Every entry records the control name, the language section it came from, a rectangle and
        /// a URL, and the mouse handlers scan all entries on every event.
        /// </summary>
        private readonly Dictionary<string, ClickAreaExpr> _clickareas = new Dictionary<string, ClickAreaExpr>();
        /// <summary>
        /// Tab that is currently shown. TabChange reads it before switching so it can return to
        /// that tab after the Update tab has started the updater.
        /// </summary>
        private Tabs _currentTab;
        private Tabs _startTab;
        private int _tabDistance;
        private NewDbSupporter _newDbAccess;
        private UpdateDetector _updater;
        private PhotometryExporter _photometryExporter;
        private PhotometricFolderBrowser _photometricFolderBrowser;
        /// <summary>
        /// Query field list parsed from constQueryFields on the first search selection and reused
        /// for every later result query.
        /// </summary>
        private List<KeyValuePair<int, int>> _resultFields;
        /// <summary>
        /// Paths of PDFs written in this session. It stays null until the first PDF;
        /// dlgFrontend_FormClosing deletes every listed file.
        /// </summary>
        private List<string> _pdfFiles;
        private Color _colBorderColor;
        private Color _colButtonBorder;
        private Color _colButtonClick;
        private Color _colButtonMouseOver;
        private Color _colClearSearchLabelColor;
        private Color _colDescriptionBackColor;
        private Color _colDescriptionForeColor;
        private Color _colExitLabelColor;
        private Color _colFoundLabelColor;
        private Color _colListAlternatingBackColor;
        private Color _colListAlternatingForeColor;
        private Color _colListHighlightBackColor;
        private Color _colListHighlightForeColor;
        private Color _colListNormBackColor;
        private Color _colListNormForeColor;
        private Color _colManufBackColor;
        private Color _colManufForeColor;
        private Color _colSearchBoxContentColor;
        private Color _colSearchBoxLabelColor;
        private Color _colSearchLabelColor;
        private Color _colTabNotSelectedColor;
        private Color _colTabSelectedColor;
        private Color _colVersionLabelColor;
        private Font _normFont;
        private string _normFontName;
        private int _normFontSizeInPx;
        private FontStyle _normFontStyle;
        private Font _smallFont;
        private string _smallFontName;
        private int _smallFontSizeInPx;
        private FontStyle _smallFontStyle;
        private Font _tabFont;
        private string _tabFontName;
        private int _tabFontSizeInPx;
        private FontStyle _tabFontStyle;
        private FontStyle _tabSelFontStyle;
        private Font _versionFont;
        private string _versionFontName;
        private int _versionFontSizeInPx;
        private FontStyle _versionFontStyle;
        private Font _sendLblFont;
        private string _sendLblFontName;
        private int _sendLblFontSizeInPx;
        private FontStyle _sendLblFontStyle;
        /// <summary>
        /// Stays -1 until the first FillList, which stores that result's row count here; lblFound
        /// shows it as the total next to each later count.
        /// </summary>
        private int _foundProductCounter = -1;
        private string _strManufName;
        private string _strManufMail;
        private string _strManufWebsite;
        private string _databasePath;
        /// <summary>
        /// Reentrancy gate for the result list. Only at 0 do FillList and
        /// dgvResult_SelectionChanged run. Each lowers it to -1 for its own duration, so selection
        /// events raised by rebinding the grid or by ShowAdditionalData are dropped, and then
        /// raises it back to 0.
        /// </summary>
        private int _allowListSelectedItemChanged;
        /// <summary>
        /// LCID 2057 is only the initial value; the two-argument constructor overwrites both
        /// fields, and Load sets the database id to 0 when the search table lacks that language.
        /// </summary>
        private int _databaseLanguageId = 2057;
        private int _guiLanguageId = 2057;
        private bool _emphasizeBold;
        /// <summary>
        /// Set when the database path cannot be set up, the version check fails or the search table
        /// cannot be built; Catalogue_Load then closes the application instead of showing it.
        /// </summary>
        private bool _cancelLoading;
        private bool _showLabelButtons;
        private bool _showImageButtons;
        private bool _showButtonsUserDb;
        private bool _showPdfCreatorButton;
        /// <summary>
        /// Last folder confirmed in the photometry export dialog. It stays empty until the first
        /// confirmed export and afterwards takes precedence as the dialog's initial folder.
        /// </summary>
        private string _ldtTempPath = string.Empty;
        private bool _underlineClickLabels;
        /// <summary>
        /// Fonts saved by clickLabel_MouseEnter and keyed by control Name, so that
        /// clickLabel_MouseLeave can put back the exact font that was replaced.
        /// </summary>
        private readonly Dictionary<string, Font> _originalControlFonts = new Dictionary<string, Font>();

        /// <summary>
        /// Builds the controls only. No language, splash, watcher or database path setup happens
        /// here, so _databasePath and _strManufName remain null.
        /// </summary>
        public Catalogue()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The order matters: the languages and UI culture must be fixed before
        /// InitializeComponent, because ComponentResourceManager.ApplyResources picks localized
        /// layout and text by CurrentUICulture.
        /// </summary>
        public Catalogue(int databaseLcid, int guiLcid)
        {
            // The comparison ignores case, so "False" or "FALSE" also select the strategy that
            // reacts to the watched process going away.
            if (string.Equals(CatalogueResource.constBoolIsStandAlone, "false", StringComparison.InvariantCultureIgnoreCase))
            {
                _dialuxClosedStrategy = new StandardCatalogue.CallUpFunctions.CloseApplicationCallUp();
            }

            // Caller values are stored first; SetFrontendLanguage may still replace the GUI id,
            // and SetDatabaseLanguage fills in the database id only when it is below 1.
            _guiLanguageId = guiLcid;
            _databaseLanguageId = databaseLcid;

            // Frontend Language: Read from Resource-Files - if "Culture.AUTO" has been chosen
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(_guiLanguageId);

            // Rejects the placeholder manufacturer names before anything is built. Both
            // comparisons ignore case, so for example "StdTemplate" or "DIAL" also throw.
            if (string.Equals(CatalogueResource.constManufName.ToLower(), "stdtemplate", StringComparison.InvariantCultureIgnoreCase) ||
                string.Equals(CatalogueResource.constManufName, "dial", StringComparison.InvariantCultureIgnoreCase))
            {
                throw new ArgumentException(string.Format("Wrong constManufName: {0}", CatalogueResource.constManufName));
            }

            // SetFrontendLanguage can switch CurrentUICulture again when the LanguageId resource
            // holds a number.
            SetFrontendLanguage();
            SetDatabaseLanguage();

            // The splash is shown before InitializeComponent and before the database path is set
            // up, the slower steps of construction.
            InitSplashScreen();

            this.InitializeComponent();

            // Both send-to controls start disabled and are enabled only after the notifier first
            // reports the watched process as present.
            DisableDxButtons();

            // The handler must be attached before Start so that no notification can be missed.
            _dialuxNotifyer.IntervalMilliSeconds = 2000;
            _dialuxNotifyer.SetPeripheryWatcher(new DialuxWatcher());
            _dialuxNotifyer.PeripheryChanged += DialuxNotifyer_PeripheryChanged;
            _dialuxNotifyer.Start();

            try
            {
                _strManufName = CatalogueResource.constManufName;
                // SetDBPath derives the database location from the executable path and the
                // manufacturer name; any exception it throws is reported in the catch below and
                // sets _cancelLoading.
                _databasePath = CUtilities.SetDBPath(Application.ExecutablePath, _strManufName);

                this.dgvResult.Show();
            }
            catch (Exception exception)
            {
                // In case of an failed database connection
                this._cancelLoading = true;
                // The resource text contains literal backslash-n sequences, which Replace turns
                // into real line breaks before display.
                MessageBox.Show(CatalogueResource.errorLoadFailMsg.Replace("\\n", "\n"), CatalogueResource.errorLoadFailTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

                StringBuilder sb = new StringBuilder();
                sb.AppendLine(exception.Message);
                sb.AppendLine();
                sb.Append("Manufacturer: ");
                sb.AppendLine(this._strManufName);
                sb.AppendLine();
                sb.AppendLine("Pathes: ");
                sb.AppendLine(this._databasePath);

                // The report holds the exception message, the manufacturer name and the database
                // path, each followed by an empty line.
                CUtilities.WritePlugInErrorInformation(exception.Source, exception.TargetSite.ToString(), sb.ToString(), exception.StackTrace);
            }
        }

        /// <summary>
        /// Acts only when the id is 0 or negative. Example: constructor value 0 with LanguageId
        /// resource "1234" gives 1234; with a non-numeric resource it gives 0, which Load treats
        /// like any other id.
        /// </summary>
        private void SetDatabaseLanguage()
        {
            if (this._databaseLanguageId >= 1)
            {
                return;
            }

            // Search Database Language from Resource-File if it is empty.
            int languageId;
            bool isLanguageIdInResourceFile = int.TryParse(CatalogueResource.LanguageId, out languageId);

            this._databaseLanguageId = isLanguageIdInResourceFile ? languageId : 0;
        }

        /// <summary>
        /// A numeric LanguageId resource overrides the caller's GUI id and resets the UI culture.
        /// Example: guiLcid 1234 with resource "5678" ends as 5678; with a non-numeric resource the
        /// caller's value stays.
        /// </summary>
        private void SetFrontendLanguage()
        {
            int languageIdFromResourceFile;

            bool isLanguageIdValid = int.TryParse(CatalogueResource.LanguageId, out languageIdFromResourceFile);

            if (isLanguageIdValid && languageIdFromResourceFile != _guiLanguageId)
            {
                _guiLanguageId = languageIdFromResourceFile;
                // Frontend Language: Read from Resource-Files - if "Culture.AUTO" has been chosen
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(_guiLanguageId);
            }
        }

        /// <summary>
        /// Creates the shared splash screen, starts it and centres it on the primary screen.
        /// </summary>
        private static void InitSplashScreen()
        {
            _splashScreen = new SplashScreen();
            // Sets the splash progress; Catalogue_Load later advances it with three PerformStep
            // calls.
            _splashScreen.Init(0, 9, 1);

            _splashScreen.Show();

            // Centres against the primary screen bounds. Example: bounds 0,0,1920,1080 and a 400
            // by 300 splash give location (760, 390).
            _splashScreen.Location = new Point(
                Screen.PrimaryScreen.Bounds.Left + (Screen.PrimaryScreen.Bounds.Width - _splashScreen.Width) / 2,
                Screen.PrimaryScreen.Bounds.Top + (Screen.PrimaryScreen.Bounds.Height - _splashScreen.Height) / 2);

            // Invalidate plus Update paints the splash at once rather than waiting for the message
            // loop, which is busy with construction.
            _splashScreen.Invalidate(true);
            _splashScreen.Update();
        }

        /// <summary>
        /// Maps the watcher's state onto the send-to buttons. Invoke runs each step on the form's
        /// UI thread, as control properties must be changed there.
        /// </summary>
        private void DialuxNotifyer_PeripheryChanged(object sender, PeripheryNotificationEventArgs args)
        {
            switch (args.PeripheryState)
            {
                // Changed and Unchanged both mean the watched process is present, so both enable
                // the buttons.
                case Dial.Catalogues.PeripheryObserver.PeripheryState.Changed:
                case Dial.Catalogues.PeripheryObserver.PeripheryState.Unchanged:
                    Invoke(new MethodInvoker(EnableDxButtons));
                    break;
                // The buttons are disabled first, and then the chosen strategy runs.
                case Dial.Catalogues.PeripheryObserver.PeripheryState.NotRunning:
                    Invoke(new MethodInvoker(DisableDxButtons));
                    Invoke(new MethodInvoker(CallDialuxNotRunningStrategy));
                    break;
            }
        }

        private void CallDialuxNotRunningStrategy()
        {
            _dialuxClosedStrategy.Execute();
        }

        #region InitDialog

        /// <summary>
        /// Called once from Catalogue_Load after the search table is set. It reads all layout,
        /// color, font and text settings from CatalogueResource strings and applies them to the
        /// controls; the resource strings are parsed through CUtilities helpers.
        /// </summary>
        private void InitDialog()
        {
            Text = CatalogueResource.WindowTitle;
            // The start tab is also the initial _currentTab, so the first TabChange call has a
            // valid tab to return to.
            _startTab = CUtilities.GetStartTabFromString(CatalogueResource.constStartTab);
            _currentTab = _startTab;
            _tabDistance = CUtilities.GetTabDistanceFromString(CatalogueResource.constTabDistance);
            // Read by EmphasizeText and DeEmphasizeText; when false, tab and exit-label hovering
            // never changes boldness.
            _emphasizeBold = CUtilities.GetBoolFromString(CatalogueResource.constBoolEmphasizeTabsBold);
            CUtilities.GetBoolFromString(CatalogueResource.constBoolAppendPowerToLampNames);
            CUtilities.GetBoolFromString(CatalogueResource.constBoolBorderManufTextBox);
            CUtilities.GetBoolFromString(CatalogueResource.constBoolBorderDescriptionTextBox);
            _strManufWebsite = CatalogueResource.constManufWebsite;
            _strManufMail = CatalogueResource.constManufMail;

            // Default Value for Underline Buttons is 'Yes'
            bool.TryParse(CatalogueResource.constBoolUnderlineClickLabels, out _underlineClickLabels);

            // Default Value for ShowUserDbButtons is 'Yes'
            bool.TryParse(CatalogueResource.constBoolShowButtonsUserDb, out _showButtonsUserDb);

            // Default Value for PdfCreator-Button is 'No'
            bool.TryParse(CatalogueResource.constBoolShowPdfCreatorButton, out _showPdfCreatorButton);

            // bool.TryParse accepts only "true" or "false" in any case; any other text, including
            // an empty string, leaves the flag false.
            bool.TryParse(CatalogueResource.constBoolShowImageButtons, out _showImageButtons);
            bool.TryParse(CatalogueResource.constBoolShowLabelButtons, out _showLabelButtons);

            // Default Value for Image Buttons & Label Buttons is True and True
            if (!_showImageButtons && !_showLabelButtons)
            {
                // When both flags end up false, image buttons are forced on so that the function
                // buttons never all disappear.
                _showImageButtons = true;
            }

            // Both readers must run before the setup below, which assigns their color and font
            // fields to controls. The fonts are built in pixel units.
            ReadColorsFromResource();
            ReadFontsFromResource();
            #region init lblClearSearch

            // lblSearch is styled here and excluded later in SetValuesAndFonts, so the search-box
            // label color does not overwrite its color.
            lblSearch.Font = _normFont;
            lblSearch.Text = CatalogueResource.SearchTitleText;
            lblSearch.ForeColor = _colSearchLabelColor;

            #endregion

            #region init lblExit

            lblExit.Font = _normFont;
            lblExit.Text = CatalogueResource.ExitTitleText;
            lblExit.ForeColor = _colExitLabelColor;
            // Gives the exit image the same tooltip text as the exit label.
            var tTExit = new ToolTip();
            tTExit.SetToolTip(picExit, CatalogueResource.ExitTitleText);

            #endregion


            #region init btnClearSearch

            // Text and font are applied only when the button has no image, so an image button
            // stays without a caption.
            if (btnClearSearch.Image == null)
            {
                btnClearSearch.Font = _normFont;
                btnClearSearch.ForeColor = _colClearSearchLabelColor;
                btnClearSearch.Text = CatalogueResource.ClearSearchTitleText;
            }
            var tTClearSearch = new ToolTip();
            tTClearSearch.SetToolTip(btnClearSearch, CatalogueResource.ClearSearchTitleText);

            #endregion

            #region init lblFound

            lblFound.Font = _smallFont;
            lblFound.ForeColor = _colFoundLabelColor;

            #endregion

            #region init lblVersion

            lblVersion.Font = _versionFont;
            lblVersion.ForeColor = _colVersionLabelColor;

            #endregion

            #region init lfSendTo 

            // Fonts & Colors of LabeledButtons.
            lblAddTODB.Font = _sendLblFont;
            // All four labelled buttons share the font built from the constSendLbl resources.
            lblSendToDialux.Font = _sendLblFont;
            lblExportPhotometry.Font = _sendLblFont;
            lbCreatePdf.Font = _sendLblFont;

            //Form Colours of ImageButtons
            btnAddArticleToUserDb.FlatAppearance.BorderColor = _colButtonBorder;
            // The flat appearance colors only show when the button's FlatStyle is Flat; they are
            // set the same way for every image button here.
            btnAddArticleToUserDb.FlatAppearance.MouseDownBackColor = _colButtonClick;
            btnAddArticleToUserDb.FlatAppearance.MouseOverBackColor = _colButtonMouseOver;
            btnAddArticleToUserDb.Font = _normFont;
            ttToolTips.SetToolTip(btnAddArticleToUserDb, CatalogueResource.SendToMyDatabaseButtonToolTip);

            btnClearSearch.FlatAppearance.BorderColor = _colButtonBorder;
            btnClearSearch.FlatAppearance.MouseDownBackColor = _colButtonClick;
            btnClearSearch.FlatAppearance.MouseOverBackColor = _colButtonMouseOver;
            btnClearSearch.Font = _normFont;
            ttToolTips.SetToolTip(btnClearSearch, CatalogueResource.ClearSearchTitleText);

            btnDownloadUpd.FlatAppearance.BorderColor = _colButtonBorder;
            btnDownloadUpd.FlatAppearance.MouseDownBackColor = _colButtonClick;
            btnDownloadUpd.FlatAppearance.MouseOverBackColor = _colButtonMouseOver;
            btnDownloadUpd.Font = _normFont;
            ttToolTips.SetToolTip(btnDownloadUpd, CatalogueResource.DownloadButtonToolTip);

            btnUseArticleInDx.FlatAppearance.BorderColor = _colButtonBorder;
            btnUseArticleInDx.FlatAppearance.MouseDownBackColor = _colButtonClick;
            btnUseArticleInDx.FlatAppearance.MouseOverBackColor = _colButtonMouseOver;
            btnUseArticleInDx.Font = _normFont;
            ttToolTips.SetToolTip(btnUseArticleInDx, CatalogueResource.SendToDialuxButtonToolTipText);

            btnExportLdt.FlatAppearance.BorderColor = _colButtonBorder;
            btnExportLdt.FlatAppearance.MouseDownBackColor = _colButtonClick;
            btnExportLdt.FlatAppearance.MouseOverBackColor = _colButtonMouseOver;
            btnExportLdt.Font = _normFont;

            btPdfCreator.FlatAppearance.BorderColor = _colButtonBorder;
            btPdfCreator.FlatAppearance.MouseDownBackColor = _colButtonClick;
            btPdfCreator.FlatAppearance.MouseOverBackColor = _colButtonMouseOver;
            btPdfCreator.Font = _normFont;
            ttToolTips.SetToolTip(btPdfCreator, CatalogueResource.CreatePdfToolTipText);
            // The export image button gets its tooltip here, next to the PDF button's.
            ttToolTips.SetToolTip(btnExportLdt, CatalogueResource.SavePhotometryButtonToolTip);

            // Texts of Labeled Buttons
            lblSendToDialux.Text = CatalogueResource.SendToDialuxButtonToolTipText;
            // Labelled buttons reuse tooltip texts as captions, except photometry export, which
            // has its own label text.
            lbCreatePdf.Text = CatalogueResource.CreatePdfToolTipText;
            lblAddTODB.Text = CatalogueResource.SendToMyDatabaseButtonToolTip;
            lblExportPhotometry.Text = CatalogueResource.SavePhotometryLabelText;

            #endregion

            #region init tab*

            tabSearch.Font = _tabFont;
            tabSearch.ForeColor = _colTabNotSelectedColor;

            tabDetail.Font = _tabFont;
            tabDetail.ForeColor = _colTabNotSelectedColor;

            tabUpdate.Font = _tabFont;
            tabUpdate.ForeColor = _colTabNotSelectedColor;

            tabManuf.Font = _tabFont;
            tabManuf.ForeColor = _colTabNotSelectedColor;

            #endregion

            #region init dgvList

            // Normal and alternating row styles share the same highlight colors, so a selected row
            // looks the same whichever band it falls on.
            var defCStyle = new DataGridViewCellStyle
            {
                SelectionBackColor = _colListHighlightBackColor,
                SelectionForeColor = _colListHighlightForeColor,
                BackColor = _colListNormBackColor,
                ForeColor = _colListNormForeColor
            };

            dgvResult.RowsDefaultCellStyle = defCStyle;

            var altDefCStyle = new DataGridViewCellStyle
            {
                SelectionBackColor = _colListHighlightBackColor,
                SelectionForeColor = _colListHighlightForeColor,
                BackColor = _colListAlternatingBackColor,
                ForeColor = _colListAlternatingForeColor
            };

            dgvResult.AlternatingRowsDefaultCellStyle = altDefCStyle;
            // The same normal font is applied to cells and headers, so the result and update lists
            // match the rest of the window.
            dgvResult.DefaultCellStyle.Font = this._normFont;
            dgvResult.ColumnHeadersDefaultCellStyle.Font = this._normFont;

            #endregion

            #region initrtbManufText

            rtbDetail.Font = _normFont;
            rtbDetail.ForeColor = _colDescriptionForeColor;
            rtbDetail.BackColor = _colDescriptionBackColor;

            #endregion

            #region HTML-Description

            // When the HTML edit control receives focus, focus is passed straight on to the
            // Details tab label.
            htmlDetailText.editControl.GotFocus +=
                (s, args) => { tabDetail.Focus(); };
            // The scroll-bar check runs both when the HTML detail view changes visibility and
            // whenever the form is resized.
            htmlDetailText.VisibleChanged += this.OnHtmlDetailControlVisibleChanged;

            // Scrollbar for Detail-Pages not in focus ...:-/ - fontescall register both (manuf and detail)
            this.SizeChanged += this.OnHtmlDetailControlVisibleChanged;

            #endregion

            #region init dgvSLD

            // Header texts of the update list come from resources at runtime.
            colFilename.HeaderText = CatalogueResource.SLDFilenameColumnText;
            colInfo.HeaderText = CatalogueResource.SLDInfoColumnText;
            colDate.HeaderText = CatalogueResource.SLDDateColumnText;
            colNoAdded.HeaderText = CatalogueResource.SLDAddedColumnText;
            colRem.HeaderText = CatalogueResource.SLDRemovedColumnText;
            colChanged.HeaderText = CatalogueResource.SLDChangedText;

            // The update list gets the same row coloring as the result list.
            var defSldCStyle = new DataGridViewCellStyle
            {
                SelectionBackColor = _colListHighlightBackColor,
                SelectionForeColor = _colListHighlightForeColor,
                BackColor = _colListNormBackColor,
                ForeColor = _colListNormForeColor
            };

            dgvSLD.RowsDefaultCellStyle = defSldCStyle;

            var altDefSldCStyle = new DataGridViewCellStyle
            {
                SelectionBackColor = _colListHighlightBackColor,
                SelectionForeColor = _colListHighlightForeColor,
                BackColor = _colListAlternatingBackColor,
                ForeColor = _colListAlternatingForeColor
            };

            dgvSLD.AlternatingRowsDefaultCellStyle = altDefSldCStyle;
            dgvSLD.DefaultCellStyle.Font = _normFont;
            dgvSLD.ColumnHeadersDefaultCellStyle.Font = _normFont;

            #endregion

            #region initrtbManufText

            rtbManufText.ForeColor = _colManufForeColor;
            // The manufacturer text uses a fixed Arial 10 font rather than one of the
            // resource-configured fonts.
            rtbManufText.Font = new Font(new Font("Arial", 10, FontStyle.Regular), FontStyle.Regular);
            rtbManufText.BackColor = _colManufBackColor;

            // The manufacturer text format is told by its prefix: "<!DOCTYPE" loads the HTML view,
            // "{\rtf1" is assigned as RTF, and anything else is shown as plain text.
            if (CatalogueResource.ManufacturerInformationText.StartsWith("<!DOCTYPE"))
            {
                htmlManufText.BackColor = this._colManufBackColor;
                using (var stringReader = new StringReader(CatalogueResource.ManufacturerInformationText))
                {
                    // The reader is disposed right after openDocument has consumed it.
                    this.htmlManufText.modelEdit.openDocument(stringReader);
                }

                htmlManufText.editControl.GotFocus += (s, args) =>
                {
                    tabManuf.Focus();
                };
                htmlManufText.VisibleChanged += this.OnHtmlManufControlVisibleChanged;

                // Scrollbar for Manuf-Pages not in focus ...:-/ - fontescall register both (manuf and detail)
                this.SizeChanged += this.OnHtmlManufControlVisibleChanged;
                // Registers link handling on the top-level elements of the loaded document, then
                // swaps which of the two manufacturer views is visible.
                CUtilities.SetHtmlLinkEventListener(htmlManufText.modelEdit.domDocument.childNodes.elements);
                this.rtbManufText.Visible = false;
                this.htmlManufText.Visible = true;
            }
            else if (CatalogueResource.ManufacturerInformationText.StartsWith("{\\rtf1"))
            {
                rtbManufText.Rtf = CatalogueResource.ManufacturerInformationText;
            }
            else
            {
                rtbManufText.Text = CatalogueResource.ManufacturerInformationText;
            }

            #endregion

            #region init lblMail

            // Appends the address to the text that the designer resources already gave the label.
            lblMail.Text += CatalogueResource.constManufMail;
            lblMail.LinkColor = _colManufForeColor;
            // Unlike lblWeb, which derives from the normal font, the mail link uses a fixed Arial
            // 9 font.
            lblMail.Font = new Font("Arial", 9, FontStyle.Regular);

            #endregion

            #region init lblWeb

            lblWeb.Text += CatalogueResource.constManufWebsite;
            lblWeb.LinkColor = _colManufForeColor;
            lblWeb.Font = new Font(_normFont, FontStyle.Regular);

            #endregion

            #region read clickareas from define-file

            // Any exception while reading click areas is swallowed, and areas read before the
            // failure stay registered.
            try
            {
                // ASCII encoding turns every character outside 7-bit ASCII into '?', so the XML
                // resource must be pure ASCII to load unchanged.
                ASCIIEncoding encoding = new ASCIIEncoding();
                byte[] resourceAsBytes = encoding.GetBytes(CatalogueResource.ClickArea);
                XmlDocument doc = new XmlDocument();
                doc.Load(new MemoryStream(resourceAsBytes));

                // Takes the first ClickAreaDefinition element; each of its children is a language
                // section.
                XmlNodeList languageDefinitions = doc.GetElementsByTagName("ClickAreaDefinition")[0].ChildNodes;
                // default & language read
                foreach (XmlNode languages in languageDefinitions)
                {
                    // Only the "default" section and the section named "l" plus the GUI LCID are
                    // read; for GUI id 1234 that is "l1234".
                    if ((Equals(languages.Name, "default")) || (Equals(languages.Name.ToLower(), string.Format("l{0}", this._guiLanguageId))))
                    {
                        // control read
                        foreach (XmlNode controls in languages.ChildNodes)
                        {
                            // FindControl resolves the element name to a control on the form;
                            // names with no match are skipped silently.
                            Control control = CUtilities.FindControl(this, controls.Name);

                            if (control != null)
                            {
                                // Handlers are attached once for each section that lists the
                                // control.
                                control.MouseMove += this.OnContolMouseMove;
                                control.MouseUp += new MouseEventHandler(this.OnControlMouseUp);
                                foreach (XmlNode clickarea in controls.ChildNodes)
                                {
                                    // Click area elements without attributes are skipped, since an
                                    // ID attribute is required further down.
                                    if (clickarea.Attributes == null || clickarea.Attributes.Count <= 0)
                                    {
                                        continue;
                                    }

                                    ClickAreaExpr expr = new ClickAreaExpr();

                                    expr.Control = control.Name;
                                    expr.Language = languages.Name;
                                    foreach (XmlNode att in clickarea.ChildNodes)
                                    {
                                        if (att.Attributes == null || att.Attributes.Count <= 0)
                                        {
                                            continue;
                                        }

                                        // Whatever its name, only the first attribute of each
                                        // child element supplies the value.
                                        XmlAttribute attribut = att.Attributes[0];
                                        switch (att.Name)
                                        {
                                            case "PosX":
                                                {
                                                    // Convert.ToInt32 throws on non-numeric text; the
                                                    // outer catch then ends reading for all remaining
                                                    // areas.
                                                    expr.PosX = Convert.ToInt32(attribut.Value);
                                                    break;
                                                }
                                            case "PosY":
                                                {
                                                    expr.PosY = Convert.ToInt32(attribut.Value);
                                                    break;
                                                }
                                            case "SizeX":
                                                {
                                                    expr.SizeX = Convert.ToInt32(attribut.Value);
                                                    break;
                                                }
                                            case "SizeY":
                                                {
                                                    expr.SizeY = Convert.ToInt32(attribut.Value);
                                                    break;
                                                }
                                            case "URL":
                                                {
                                                    expr.URL = attribut.Value;
                                                    break;
                                                }
                                        }
                                    }

                                    // Entries are stored by ID, so a later area with the same ID,
                                    // such as one in a language section after "default", replaces
                                    // the earlier one.
                                    string id = clickarea.Attributes["ID"].Value;
                                    this._clickareas[id] = expr;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignored
            }
            #endregion


            // Texts are emptied so that the Label's own painting shows no caption; tab_Paint draws
            // the title itself over the tab image.
            tabSearch.Text = string.Empty;
            tabDetail.Text = string.Empty;
            tabUpdate.Text = string.Empty;
            tabManuf.Text = string.Empty;
            // The titles are also kept in Tag, although tab_Paint takes its text straight from the
            // resources.
            tabSearch.Tag = CatalogueResource.TabSearchTitle;
            tabDetail.Tag = CatalogueResource.TabDetailsTitle;
            tabUpdate.Tag = CatalogueResource.TabUpdateTitle;
            tabManuf.Tag = CatalogueResource.TabManufTitle;


            #region SetValuesAndFonts
            // A fixed culture is used for lowercasing, so placeholder matching does not depend on
            // the current UI culture.
            CultureInfo language = new CultureInfo(2057);
            // search control read
            foreach (Control control in m_SearchContainer.Controls)
            {
                // Designer placeholder texts such as "article_name" are replaced by localized
                // captions; controls with other texts keep them.
                switch (control.Text.ToLower(language))
                {
                    case "group2_name":
                        control.Text = CatalogueResource.AssortmentCtrlText;
                        break;
                    case "group1_name":
                        control.Text = CatalogueResource.FamilyCtrlText;
                        break;
                    case "article_name":
                        control.Text = CatalogueResource.ArticleNameCtrlText;
                        break;
                    case "lamp_name":
                        control.Text = CatalogueResource.LampCtrlText;
                        break;
                    case "article_number":
                        control.Text = CatalogueResource.ArticleNoCtrlText;
                        break;
                    case "article_mountingtype":
                        control.Text = CatalogueResource.MountingTypeCtrlText;
                        break;
                    case "article_producttype":
                    case "article_producttypename":
                        control.Text = CatalogueResource.ProductTypeCtrlText;
                        break;
                    case "lamp_flux":
                        control.Text = CatalogueResource.FluxCtrlText;
                        break;
                    case "lamp_color":
                        control.Text = CatalogueResource.LampColourCtrlText;
                        break;
                    case "equipment_nrlamps":
                        control.Text = CatalogueResource.NumberLampsCtrlText;
                        break;
                }

                // Every control in the search container, labels and search boxes alike, gets the
                // normal font.
                control.Font = this._normFont;

                // Labels other than lblSearch get the label color, search boxes get the content
                // color, and all other controls keep their colors.
                if ((control is Label) && (control.Name != this.lblSearch.Name))
                {
                    Label ctrlLabel = control as Label;

                    ctrlLabel.ForeColor = this._colSearchBoxLabelColor;
                }
                else if (control is SearchBox)
                {
                    SearchBox ctrlSearchBox = control as SearchBox;

                    ctrlSearchBox.ForeColor = this._colSearchBoxContentColor;
                }
            }
#endregion

            // Visibility is set last, once all the flags have been parsed.
            InitializeFunctionButtons();
        }

        /// <summary>
        /// Image buttons follow _showImageButtons and labels follow _showLabelButtons; the
        /// user-database pair also needs _showButtonsUserDb, and the PDF image button needs
        /// _showPdfCreatorButton. Example: image true, label false, user DB true, PDF false shows
        /// the Dialux, user-DB and export image buttons and hides all labels.
        /// </summary>
        private void InitializeFunctionButtons()
        {
            btnUseArticleInDx.Visible = _showImageButtons;
            btnAddArticleToUserDb.Visible = _showImageButtons && _showButtonsUserDb;
            btnExportLdt.Visible = _showImageButtons;
            btPdfCreator.Visible = _showImageButtons && _showPdfCreatorButton;

            lblAddTODB.Visible = _showLabelButtons && _showButtonsUserDb;
            lblSendToDialux.Visible = _showLabelButtons;
            lblExportPhotometry.Visible = _showLabelButtons;
            lbCreatePdf.Visible = _showLabelButtons;
        }

        #endregion

        #region init Colors/Fonts

        /// <summary>
        /// Each font is built from a name, a pixel size and a style parsed from resources. The
        /// tab's selected style is kept separately because TabChange builds a new font with it for
        /// the active tab.
        /// </summary>
        private void ReadFontsFromResource()
        {
            this._normFontSizeInPx = CUtilities.GetFontSizeFromString(CatalogueResource.constNormFontSize);
            this._normFontName = CatalogueResource.constNormFontName;
            this._normFontStyle = CUtilities.GetFontStyleFromString(CatalogueResource.constNormFontStyle);

            this._smallFontSizeInPx = CUtilities.GetFontSizeFromString(CatalogueResource.constFontSmallSize);
            this._smallFontName = CatalogueResource.constFontSmallName;
            this._smallFontStyle = CUtilities.GetFontStyleFromString(CatalogueResource.constFontSmallStyle);

            this._tabFontSizeInPx = CUtilities.GetFontSizeFromString(CatalogueResource.constTabFontSize);
            this._tabFontName = CatalogueResource.constTabFontName;
            this._tabFontStyle = CUtilities.GetFontStyleFromString(CatalogueResource.constTabFontStyle);
            this._tabSelFontStyle = CUtilities.GetFontStyleFromString(CatalogueResource.constTabSelFontStyle);

            this._versionFontSizeInPx = CUtilities.GetFontSizeFromString(CatalogueResource.constVersionFontSize);
            this._versionFontName = CatalogueResource.constVersionFontName;
            this._versionFontStyle = CUtilities.GetFontStyleFromString(CatalogueResource.constVersionFontStyle);

            this._sendLblFontSizeInPx = CUtilities.GetFontSizeFromString(CatalogueResource.constSendLblFontSize);
            this._sendLblFontName = CatalogueResource.constSendLblFontName;
            this._sendLblFontStyle = CUtilities.GetFontStyleFromString(CatalogueResource.constSendLblFontFontStyle);


            // GraphicsUnit.Pixel makes each size a pixel height, so text size does not follow the
            // system font scaling.
            this._sendLblFont = new Font(this._sendLblFontName, this._sendLblFontSizeInPx,
                this._sendLblFontStyle, GraphicsUnit.Pixel);

            this._normFont = new Font(this._normFontName, this._normFontSizeInPx, this._normFontStyle, GraphicsUnit.Pixel);

            this._smallFont = new Font(this._smallFontName, this._smallFontSizeInPx, this._smallFontStyle, GraphicsUnit.Pixel);
            this._tabFont = new Font(this._tabFontName, this._tabFontSizeInPx, this._tabFontStyle, GraphicsUnit.Pixel);
            this._versionFont = new Font(this._versionFontName, this._versionFontSizeInPx, this._versionFontStyle, GraphicsUnit.Pixel);
        }

        /// <summary>
        /// Parses every configured color through CUtilities.GetColorFromString into the fields that
        /// InitDialog and the paint handlers use.
        /// </summary>
        private void ReadColorsFromResource()
        {
            this._colSearchBoxLabelColor = CUtilities.GetColorFromString(CatalogueResource.constColorSearchBoxLabel);
            this._colSearchBoxContentColor = CUtilities.GetColorFromString(CatalogueResource.constColorSearchBoxContent);
            this._colFoundLabelColor = CUtilities.GetColorFromString(CatalogueResource.constColorFoundLabel);
            this._colSearchLabelColor = CUtilities.GetColorFromString(CatalogueResource.constColorSearchLabel);
            this._colVersionLabelColor = CUtilities.GetColorFromString(CatalogueResource.constColorVersionLabel);
            this._colExitLabelColor = CUtilities.GetColorFromString(CatalogueResource.constColorExitLabel);
            this._colClearSearchLabelColor = CUtilities.GetColorFromString(CatalogueResource.constColorClearSearchLabel);
            this._colListHighlightForeColor = CUtilities.GetColorFromString(CatalogueResource.constColorListHighlightFore);
            this._colListHighlightBackColor = CUtilities.GetColorFromString(CatalogueResource.constColorListHighlightBack);
            this._colListAlternatingForeColor = CUtilities.GetColorFromString(CatalogueResource.constColorListAlternatingFore);
            this._colListAlternatingBackColor = CUtilities.GetColorFromString(CatalogueResource.constColorListAlternatingBack);
            this._colListNormForeColor = CUtilities.GetColorFromString(CatalogueResource.constColorListNormFore);
            this._colListNormBackColor = CUtilities.GetColorFromString(CatalogueResource.constColorListNormBack);
            this._colManufForeColor = CUtilities.GetColorFromString(CatalogueResource.constColorManufFore);
            this._colManufBackColor = CUtilities.GetColorFromString(CatalogueResource.constColorManufBack);
            this._colDescriptionForeColor = CUtilities.GetColorFromString(CatalogueResource.constColorDescriptionTextFore);
            this._colDescriptionBackColor = CUtilities.GetColorFromString(CatalogueResource.constColorDescriptionTextBack);
            this._colTabSelectedColor = CUtilities.GetColorFromString(CatalogueResource.constColorTabSelected);
            this._colTabNotSelectedColor = CUtilities.GetColorFromString(CatalogueResource.constColorTabNotSelected);
            this._colBorderColor = CUtilities.GetColorFromString(CatalogueResource.constColorBorder);

            this._colButtonBorder = CUtilities.GetColorFromString(CatalogueResource.constColorButtonBorder);
            this._colButtonClick = CUtilities.GetColorFromString(CatalogueResource.constColorButtonClick);
            this._colButtonMouseOver = CUtilities.GetColorFromString(CatalogueResource.constColorButtonMouseOver);

            var labelSendProperty = CUtilities.GetColorFromString(CatalogueResource.constColorLblSend);
        }
        #endregion

        #region functions

        /// <summary>
        /// Hides the vertical scroll bar of the HTML detail view when the control is taller than
        /// the scroll bar's Maximum. Example: height 300 and Maximum 250 hide it, while Maximum 600
        /// leaves it as it is. It only ever hides the bar and never shows it again.
        /// </summary>
        private void OnHtmlDetailControlVisibleChanged(object sender, EventArgs eventArgs)
        {
            foreach (object control in htmlDetailText.control.Controls)
            {
                if (control is VScrollBar)
                {
                    ScrollBar scrollbar = control as ScrollBar;

                    // Problem: We must check if Control Height is different from Detail-textbox - 
                    // Otherwise the Scrollbar is not updated ...
                    int ctrlHeight = this.htmlDetailText.Height;
                    int docHeight = scrollbar.Maximum;

                    if (ctrlHeight > docHeight)
                    {
                        scrollbar.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same scroll-bar rule as the detail handler to the HTML manufacturer view.
        /// </summary>
        private void OnHtmlManufControlVisibleChanged(object sender, EventArgs eventArgs)
        {
            foreach (object control in htmlManufText.control.Controls)
            {
                if (control is VScrollBar)
                {
                    ScrollBar scrollbar = control as ScrollBar;

                    // Problem: We must check if Control Height is different from Manuf-Textbox - 
                    // Otherwise the Scrollbar is not updated ...
                    int ctrlHeight = this.htmlManufText.Height;
                    int docHeight = scrollbar.Maximum;

                    if (ctrlHeight > docHeight)
                    {
                        scrollbar.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the hand cursor while the pointer is inside any click area that belongs to the
        /// control, and the default cursor otherwise. The cursor is reset at each matching area and
        /// the loop stops at the first hit, so one hit area is enough.
        /// </summary>
        private void OnContolMouseMove(object sender, MouseEventArgs args)
        {
            Control control = (Control)sender;
            foreach (KeyValuePair<string, ClickAreaExpr> expr in this._clickareas)
            {
                ClickAreaExpr value = expr.Value;
                if (Equals(value.Control, control.Name))
                {
                    control.Cursor = Cursors.Default;
                    if (IsInRectangle(value, new Point(args.X, args.Y)))
                    {
                        control.Cursor = Cursors.Hand;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Starts a process with the URL of the first click area that belongs to the control and
        /// contains the release point, then stops; a release outside every area does nothing.
        /// </summary>
        private void OnControlMouseUp(object sender, MouseEventArgs args)
        {
            Control control = (Control)sender;
            foreach (KeyValuePair<string, ClickAreaExpr> expr in this._clickareas)
            {
                ClickAreaExpr value = expr.Value;
                if (Equals(value.Control, control.Name))
                {
                    if (IsInRectangle(value, new Point(args.X, args.Y)))
                    {
                        // The URL is passed as the process file name.
                        Process process = new Process { StartInfo = { FileName = value.URL } };
                        process.Start();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Edges are inclusive: with PosX 10 and SizeX 20, X from 10 to 30 counts as inside, so the
        /// area is SizeX + 1 pixels wide.
        /// </summary>
        private static bool IsInRectangle(ClickAreaExpr expr, Point point)
        {
            return (point.X >= expr.PosX) && (point.X <= expr.PosX + expr.SizeX) && (point.Y >= expr.PosY) && (point.Y <= expr.PosY + expr.SizeY);
        }

        #region Tabs

        /// <summary>
        /// Hides the panels, resets all four tab labels to the unselected look, then styles the
        /// chosen tab and shows its panel. Search and Detail share panSearch and differ only in
        /// whether the search container or rtbDetail is visible.
        /// </summary>
        private void TabChange(Tabs tab)
        {
            Tabs lastTab = this._currentTab;

            // For Update no panel is hidden, so the current page stays on screen while the updater
            // is started.
            if (tab != Tabs.Update)
            {
                this.panSearch.Hide();
                this.panUpdate.Hide();
                this.panManuf.Hide();
            }

            this._currentTab = tab;

            // Each tab is reset to the plain font, the unselected color and the unselected image,
            // and sent to the back.
            this.DeEmphasizeText(this.tabSearch);
            this.tabSearch.ForeColor = this._colTabNotSelectedColor;
            this.tabSearch.Font = this._tabFont;
            this.tabSearch.Image = Properties.Localization.CatalogueResource.Tab_;
            this.tabSearch.SendToBack();
            this.DeEmphasizeText(this.tabDetail);
            this.tabDetail.ForeColor = this._colTabNotSelectedColor;
            this.tabDetail.Font = this._tabFont;
            this.tabDetail.Image = Properties.Localization.CatalogueResource.Tab_;
            this.tabDetail.SendToBack();
            this.DeEmphasizeText(this.tabUpdate);
            this.tabUpdate.ForeColor = this._colTabNotSelectedColor;
            this.tabUpdate.Font = this._tabFont;
            this.tabUpdate.Image = Properties.Localization.CatalogueResource.Tab_;
            this.tabUpdate.SendToBack();
            this.DeEmphasizeText(this.tabManuf);
            this.tabManuf.ForeColor = this._colTabNotSelectedColor;
            this.tabManuf.Font = this._tabFont;
            // The manufacturer tab uses the Tab and TabSel images, while the other three use Tab_
            // and Tab_Sel.
            this.tabManuf.Image = Properties.Localization.CatalogueResource.Tab;
            this.tabManuf.SendToBack();

            switch (this._currentTab)
            {
                case Tabs.Search:
                    this.EmphasizeText(this.tabSearch);
                    this.tabSearch.ForeColor = this._colTabSelectedColor;
                    // The selected tab gets a new font with the selected style built from the same
                    // name and pixel size.
                    this.tabSearch.Font = new Font(this._tabFontName, this._tabFontSizeInPx, this._tabSelFontStyle, GraphicsUnit.Pixel);
                    this.tabSearch.Image = Properties.Localization.CatalogueResource.Tab_Sel;

                    // The Search page shows the search container and hides rtbDetail; the Detail
                    // page does the opposite on the same panel.
                    this.m_SearchContainer.Show();

                    this.rtbDetail.Hide();
                    this.panSearch.Show();
                    this.tabSearch.BringToFront();
                    break;

                case Tabs.Detail:
                    this.EmphasizeText(this.tabDetail);
                    this.tabDetail.ForeColor = this._colTabSelectedColor;
                    this.tabDetail.Font = new Font(this._tabFontName, this._tabFontSizeInPx, this._tabSelFontStyle, GraphicsUnit.Pixel);
                    this.tabDetail.Image = Properties.Localization.CatalogueResource.Tab_Sel;

                    this.m_SearchContainer.Hide();

                    this.rtbDetail.Show();
                    this.panSearch.Show();
                    this.tabDetail.BringToFront();
                    break;

                case Tabs.Update:
                    this.EmphasizeText(this.tabUpdate);
                    this.tabUpdate.ForeColor = this._colTabSelectedColor;
                    this.tabUpdate.Font = new Font(this._tabFontName, this._tabFontSizeInPx, this._tabSelFontStyle, GraphicsUnit.Pixel);
                    this.tabUpdate.Image = Properties.Localization.CatalogueResource.Tab_Sel;
                    this.tabUpdate.BringToFront();

                    // The Update tab is never shown as a page: it starts the external updater and
                    // then calls TabChange again with the previous tab, which restores that tab's
                    // look and panel.
                    StartUpdater();

                    this.TabChange(lastTab);
                    break;

                case Tabs.Manuf:
                    this.EmphasizeText(this.tabManuf);
                    this.tabManuf.ForeColor = this._colTabSelectedColor;
                    this.tabManuf.Font = new Font(this._tabFontName, this._tabFontSizeInPx, this._tabSelFontStyle, GraphicsUnit.Pixel);
                    this.tabManuf.Image = Properties.Localization.CatalogueResource.TabSel;
                    this.panManuf.Show();
                    this.tabManuf.BringToFront();
                    break;
            }
        }

        /// <summary>
        /// Opens the manufacturer website through CUtilities.StartApplication.
        /// </summary>
        private void LoadManufPage()
        {
            CUtilities.StartApplication(_strManufWebsite, string.Empty, CUtilities.WindowStyle.Norm, false, false);
        }

        /// <summary>
        /// Bolds the control only when bold emphasis is configured and the font is not already
        /// bold. It repaints in every case.
        /// </summary>
        private void EmphasizeText(Control sender)
        {
            if ((this._emphasizeBold) && !sender.Font.Bold)
            {
                sender.Font = new Font(sender.Font, FontStyle.Bold);
            }
            sender.Refresh();
        }

        /// <summary>
        /// Removes bold only under the same setting; a control already in regular style stays as it
        /// is.
        /// </summary>
        private void DeEmphasizeText(Control sender)
        {
            if ((this._emphasizeBold) && sender.Font.Bold)
            {
                sender.Font = new Font(sender.Font, FontStyle.Regular);
            }
            sender.Refresh();
        }
        #endregion

        #region Data

        /// <summary>
        /// Picks the first selected row or, on first display, row 0 when nothing is selected, and
        /// returns when neither exists. Non-numeric ids become -1. When both the description-id and
        /// picture columns are present, the three-id overload is used; otherwise the article id
        /// drives the two-id overload.
        /// </summary>
        private void ShowAdditionalData(bool firstDisplay)
        {
            DataGridViewRow selectedRow;

            if (this.dgvResult.SelectedRows.Count > 0)
            {
                selectedRow = this.dgvResult.SelectedRows[0];
            }
            else if (firstDisplay && this.dgvResult.Rows.Count > 0)
            {
                selectedRow = this.dgvResult.Rows[0];
            }
            else
            {
                return;
            }

            int ldcId;
            // The LDC column must exist in every result, since it is read on both paths.
            if (!int.TryParse(selectedRow.Cells[LdcColumnName].Value.ToString(), out ldcId))
            {
                ldcId = -1;
            }

            // The column set depends on constQueryFields, so this check decides the lookup style
            // for the whole result.
            if (this.dgvResult.Columns.Contains(DescIdColumnName) && this.dgvResult.Columns.Contains(ArtPicColumnName))
            {
                int artId;
                int descId;

                if (!int.TryParse(selectedRow.Cells[ArtPicColumnName].Value.ToString(), out artId))
                {
                    artId = -1;
                }

                if (!int.TryParse(selectedRow.Cells[DescIdColumnName].Value.ToString(), out descId))
                {
                    descId = -1;
                }

                this.ShowAdditionalData(artId, ldcId, descId);
            }
            else
            {
                int artId;

                if (!int.TryParse(selectedRow.Cells[ArticleIdColumnName].Value.ToString(), out artId))
                {
                    artId = -1;
                }

                this.ShowAdditionalData(artId, ldcId);
            }
        }

        /// <summary>
        /// Looks up description, image and LDC by article id within one open connection. The
        /// description format is chosen by prefix: HTML goes to htmlDetailText, RTF and plain text
        /// go to rtbDetail, and only one of the two views stays visible.
        /// </summary>
        private void ShowAdditionalData(int artId, int ldcId)
        {
            this._newDbAccess.OpenCon();

            string desc = this._newDbAccess.GetProductDescription(artId, this._databaseLanguageId);

            if (desc.StartsWith("<!DOCTYPE"))
            {
                using (var stringReader = new StringReader(desc))
                {
                    this.htmlDetailText.modelEdit.openDocument(stringReader);
                }
                CUtilities.SetHtmlLinkEventListener(htmlDetailText.modelEdit.domDocument.childNodes.elements);
                this.rtbDetail.Visible = false;
                this.htmlDetailText.Visible = true;
            }
            else if (desc.StartsWith("{\\rtf1"))
            {
                this.rtbDetail.Rtf = desc;
                this.rtbDetail.Visible = true;
                this.htmlDetailText.Visible = false;
            }
            else
            {
                this.rtbDetail.Text = desc;
                this.rtbDetail.Visible = true;
                this.htmlDetailText.Visible = false;
            }

            // The LDC image is requested at the picture box's current width.
            this.pbPicture.Image = this._newDbAccess.GetProductImage(artId, this._databaseLanguageId);
            this.pbLDC.Image = this._newDbAccess.GetProductLdc(ldcId, this._databaseLanguageId, this.pbLDC.Width);

            this._newDbAccess.CloseCon();
        }

        /// <summary>
        /// Variant for results that carry separate picture and description ids. Each lookup sits in
        /// its own try, so a failure clears only that part of the display: the text, the picture or
        /// the LDC image.
        /// </summary>
        private void ShowAdditionalData(int artPicId, int ldcId, int descId)
        {
            this._newDbAccess.OpenCon();

            string desc = this._newDbAccess.GetProductDescriptionById(descId, this._databaseLanguageId);

            // The previous text is cleared before the new description is loaded, so a failure
            // leaves it empty instead of stale.
            this.rtbDetail.Clear();
            try
            {
                if (desc.StartsWith("<!DOCTYPE"))
                {
                    using (var stringReader = new StringReader(desc))
                    {
                        this.htmlDetailText.modelEdit.openDocument(stringReader);
                    }

                    CUtilities.SetHtmlLinkEventListener(htmlDetailText.modelEdit.domDocument.childNodes.elements);
                    this.rtbDetail.Visible = false;
                    this.htmlDetailText.Visible = true;
                }
                else
                {
                    // This path has no RTF branch: anything that is not HTML is cleaned by
                    // RemoveInvalidCharacters and shown as plain text.
                    this.rtbDetail.Text = RemoveInvalidCharacters(desc);
                    this.rtbDetail.Visible = true;
                    this.htmlDetailText.Visible = false;
                }
            }
            catch
            {
                // A failed description load leaves rtbDetail empty, with both views keeping
                // whatever visibility they had.
                this.rtbDetail.Clear();
            }

            try
            {
                // A failed image lookup shows no picture instead of the previous article's.
                this.pbPicture.Image = this._newDbAccess.GetProductImageById(artPicId, this._databaseLanguageId);
            }
            catch
            {
                this.pbPicture.Image = null;
            }

            try
            {
                this.pbLDC.Image = this._newDbAccess.GetProductLdc(ldcId, this._databaseLanguageId, this.pbLDC.Width);
            }
            catch
            {
                this.pbLDC.Image = null;
            }

            // The connection is closed here after all three lookups, since every lookup failure is
            // caught above.
            this._newDbAccess.CloseCon();
        }

        /// <summary>
        /// Removes all invalid characters which are configured in CatalogueResource.
        /// i.e. ListBox does not show text with \r\n characters.
        /// </summary>
        /// <param name="dirtyText">text which may contain invalid characters</param>
        /// <returns>clean text which can be shown in every control.</returns>
        private string RemoveInvalidCharacters(string dirtyText)
        {
            string cleanText = dirtyText;

            // constInvalidCharacters is a comma-separated list of decimal character codes; for
            // example "13,10" removes carriage returns and line feeds.
            string[] invalidChars = CatalogueResource.constInvalidCharacters.Split(',');
            int ascii;
            char invalidCharacter;

            foreach (string invalidChar in invalidChars)
            {
                // Entries that are not integers are skipped silently, and the remaining codes are
                // removed one after another.
                if (int.TryParse(invalidChar, out ascii))
                {
                    invalidCharacter = (char)ascii;

                    cleanText = cleanText.Replace(invalidCharacter.ToString(), string.Empty);
                }
            }

            return cleanText;
        }

        /// <summary>
        /// Fits columns to their cell contents, then widens the last visible column to fill the
        /// rest of the grid. Example: client width 500 with visible columns summing to 400 gives
        /// 97; when not all rows fit, subtracting a 17 px scroll bar leaves 80, which is added to
        /// the last column.
        /// </summary>
        private void SetColumnsInResult()
        {
            this.dgvResult.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCellsExceptHeader);

            // Extend the last visible column to fit right edge of DataGridview -- if none comes behind DataGridview
            int overAllWidth = 0;
            int lastVisibleColumnIndex = -1;

            foreach (DataGridViewColumn column in this.dgvResult.Columns)
            {
                if (!column.Visible)
                {
                    continue;
                }
                overAllWidth += column.Width;
                lastVisibleColumnIndex = column.Index;
            }

            // Three pixels are kept free on the right.
            int widthDiff = dgvResult.ClientRectangle.Width - overAllWidth - 3;

            // When not all rows are displayed, a vertical scroll bar takes space, so its width is
            // subtracted.
            if (dgvResult.DisplayedRowCount(true) < this.dgvResult.RowCount)
            {
                widthDiff -= SystemInformation.VerticalScrollBarWidth;
            }

            // Nothing is widened when the columns already fill the width or no column is visible.
            if ((widthDiff > 0) && (lastVisibleColumnIndex > -1))
            {
                this.dgvResult.Columns[lastVisibleColumnIndex].Width = this.dgvResult.Columns[lastVisibleColumnIndex].Width + widthDiff;
            }
        }

        #endregion

        /// <summary>
        /// Closes the form and then ends the message loops, so closing the window also ends the
        /// application.
        /// </summary>
        private void CloseApplication()
        {
            Close();
            Application.Exit();
        }

        #endregion

        #region button & tab Event

        /// <summary>
        /// Load sequence: remove stale PDFs, open and check the database, then either close on
        /// failure or fill the search boxes, apply resources, show the start tab, apply the
        /// configured sort, show the window and start update checks. The splash is advanced between
        /// these steps.
        /// </summary>
        private void Catalogue_Load(object sender, EventArgs e)
        {
            // Runs before the database checks, so stale PDFs are removed even when loading fails.
            DeleteOldPdfFiles();

            // Subscribed in code rather than in InitializeComponent, before the first FillList can
            // run.
            dgvResult.SelectionChanged += dgvResult_SelectionChanged;
            if (!this._cancelLoading)
            {
                _splashScreen.PerformStep();
                _splashScreen.TopMost = false;

                this._newDbAccess = new NewDbSupporter(this._databasePath, string.Empty, CatalogueResource.SearchProfile);

                // A failed check only sets the flag; the search-table and language checks below
                // still run before the form closes.
                if (!this._newDbAccess.CheckDbVersion())
                {
                    MessageBox.Show("Severe error!\r\nThe database version does not fit.\r\nThe catalogue has to be closed now.", "Severe error:",
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this._cancelLoading = true;
                }

                if (!this._newDbAccess.CheckAndBuildSearchTable(false, false))
                {
                    MessageBox.Show(CatalogueResource.CanNotBuildSearchTableMessage, CatalogueResource.CanNotBuildSearchTableTitle,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this._cancelLoading = true;
                }

                // When the search table has no entries for the chosen language, the database id
                // falls back to 0 for all later queries.
                if (!this._newDbAccess.IsLanguageInSearchTable(this._databaseLanguageId))
                {
                    this._databaseLanguageId = 0;
                }

                this.lblVersion.Text = CatalogueResource.VersionInformation;

                // Lets the database supply the manufacturer logo and version information,
                // overriding what was just set.
                CUtilities.SetManufacturerCatalogRessourceFromDb(this._newDbAccess, this._databaseLanguageId, pbLogo, lblVersion);
            }

            // Also reached when the constructor failed to set the database path, in which case
            // _newDbAccess was never created.
            if (this._cancelLoading)
            {
                Close();
                Application.Exit();
                _splashScreen.Hide();
                _splashScreen.Dispose();
                return;
            }

            // The search table must be assigned before FillSearchBoxes can populate the boxes.
            this.m_SearchContainer.SearchTable = this._newDbAccess.GetDataBaseSearchTable(this._databaseLanguageId);
            this.m_SearchContainer.FillSearchBoxes();

            _splashScreen.PerformStep();

            InitDialog();

            _splashScreen.PerformStep();

            // The other tabs take tabSearch's Top after the first TabChange, so all four share one
            // baseline.
            TabChange(_startTab);
            this.tabDetail.Top = tabSearch.Top;
            this.tabUpdate.Top = tabSearch.Top;
            this.tabManuf.Top = tabSearch.Top;

            // Sorts only when a column name is configured and the result grid has a column by that
            // name.
            if (!string.IsNullOrEmpty(CatalogueResource.constSortedColumnName))
            {
                if (this.dgvResult.Columns.Contains(CatalogueResource.constSortedColumnName))
                {
                    DataGridViewColumn dataGridViewColumn = this.dgvResult.Columns[CatalogueResource.constSortedColumnName];
                    if (dataGridViewColumn != null)
                    {
                        this.dgvResult.Sort(dataGridViewColumn, ListSortDirection.Ascending);
                    }
                }
            }

            _splashScreen.Hide();

            // Show Catalogue
            Show();

            // The first check runs on a task so that the network check does not delay showing the
            // window; the timer repeats it on each tick.
            Task.Factory.StartNew(FirstCheckForUpdates);
            CheckUpdateTimer.Enabled = true;
        }

        /// <summary>
        /// Waits 500 ms on the task thread before the first update check.
        /// </summary>
        private void FirstCheckForUpdates()
        {
            System.Threading.Thread.Sleep(500);
            CheckForUpdates(this, EventArgs.Empty);
        }

        /// <summary>
        /// Both send-to-Dialux controls are toggled together so that image and label stay in step.
        /// </summary>
        private void EnableDxButtons()
        {
            lblSendToDialux.Enabled = true;
            btnUseArticleInDx.Enabled = true;
        }

        private void DisableDxButtons()
        {
            lblSendToDialux.Enabled = false;
            btnUseArticleInDx.Enabled = false;
        }

        /// <summary>
        /// Deletes the PDFs written in this session, ignoring files that cannot be removed, then
        /// disposes the search container and aborts any running update check.
        /// </summary>
        private void dlgFrontend_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_pdfFiles != null)
            {
                foreach (string path in _pdfFiles)
                {
                    try
                    {
                        File.Delete(path);
                    }
                    catch (IOException)
                    { // ignored
                    }
                }
            }
            // The search container is disposed here, while the form is still closing.
            this.m_SearchContainer.Dispose();

            // _updater is null when no update check was ever started.
            if (_updater != null)
            {
                _updater.AbortUpdateCheck();
            }
        }

        /// <summary>
        /// Runs on every search selection: builds the result table for the remaining ids in the
        /// current database language and hands it to FillList.
        /// </summary>
        private void m_SearchContainer_SelectionChanged(object sender, NewDatabaseSupport.SearchContainer.SelectionChangedArgs args)
        {
            // init result table fields
            if (this._resultFields == null)
            {
                _resultFields = NewDbSupporter.ColumnsToEnumList(CatalogueResource.constQueryFields, ",");
            }

            // The parsed field list decides which columns the result table carries.
            DataTable resultTable = this._newDbAccess.GetResultTable(this._databaseLanguageId, args.RemainingIds, this._resultFields);
            
            FillList(resultTable);
        }

        /// <summary>
        /// Binds a new result table and sets column headers from the lowercased column names,
        /// hiding id, LDC, picture and description-id columns. It then resizes columns, updates the
        /// found count, shows details for the first row and re-sorts. The gate makes a call made
        /// while another refresh is in progress return without doing anything.
        /// </summary>
        private void FillList(DataTable t)
        {
            if (_allowListSelectedItemChanged == 0)
            {
                _allowListSelectedItemChanged--;

                // Setting DataSource raises selection changes, which dgvResult_SelectionChanged
                // ignores because the gate is now -1.
                this.dgvResult.DataSource = t;

                CultureInfo lang = new CultureInfo(2057);

                foreach (DataGridViewColumn column in this.dgvResult.Columns)
                {
                    if (column != null)
                    {
                        // Several spellings map to each header, so different constQueryFields
                        // forms such as "producttext.articleid as articleid" are all recognised.
                        switch (column.Name.ToLower(lang))
                        {
                            case "articleid":
                            case "producttext.articleid":
                            case "producttext.articleid as articleid":
                            case "articlenodeid":
                                // Id columns get ArticleIdColumnName as header text and are
                                // hidden, so they can be read but are never shown.
                                column.HeaderText = ArticleIdColumnName;
                                column.Visible = false;
                                break;

                            case "article_descriptionid":
                                column.Visible = false;
                                break;

                            case "articlename":
                            case "producttext.articlename":
                            case "article_name":
                                column.HeaderText = CatalogueResource.ResultArticleNameColumnText;
                                break;

                            case "articleno":
                            case "producttext.articleno":
                            case "article_number":
                                column.HeaderText = CatalogueResource.ResultArticleNoColumnText;
                                break;

                            case "orderno":
                            case "producttext.orderno":
                                column.HeaderText = CatalogueResource.ResultOrderNoColumnText;
                                break;

                            case "assortment":
                            case "assortment.text":
                            case "assortmenttext":
                            case "assortment.text as assortmenttext":
                            case "group2_name":
                                column.HeaderText = CatalogueResource.ResultAssortmentColumnText;
                                break;

                            case "family":
                            case "family.text":
                            case "familytext":
                            case "family.text as familytext":
                            case "group1_name":
                                column.HeaderText = CatalogueResource.ResultFamilyColumnText;
                                break;

                            case "flux":
                            case "lampdata.flux":
                            case "lamp_flux":
                                column.HeaderText = "Flux";
                                break;

                            case "lampname":
                            case "lampname.text":
                            case "lampnametext":
                            case "lampname.text as lampnametext":
                            case "lamp_name":
                                column.HeaderText = CatalogueResource.ResultLampNameColumnText;
                                break;

                            case "mountingtype":
                            case "mountingtype.text":
                            case "mountingtypetext":
                            case "mountingtype.text as mountingtext":
                            case "article_mountingtype":
                                column.HeaderText = CatalogueResource.ResultMountingColumnText;
                                break;

                            case "article_dcmountingtype":
                                column.HeaderText = CatalogueResource.ResultMountingColumnText;
                                break;

                            case "article_ldc":
                                column.Visible = false;
                                break;

                            case "article_picture":
                                column.Visible = false;
                                break;

                            case "article_description":
                                column.HeaderText = CatalogueResource.ResultDescriptionColumnText;
                                break;

                            // Columns with unknown names use their own name as header.
                            default:
                                column.HeaderText = column.Name;
                                break;
                        }
                    }
                }

                SetColumnsInResult();

                // The visible count is the current number of rows; the total is fixed by the first
                // fill.
                int foundProducts = this.dgvResult.RowCount;

                // First Input into Catalogue - All results -> Count them
                if (_foundProductCounter == -1)
                {
                    this._foundProductCounter = this.dgvResult.Rows.Count;
                }

                // Example: 12 current rows and a first result of 340 give "FoundText1 12
                // FoundText2 340", with both resource texts trimmed.
                this.lblFound.Text = string.Format("{0} {1} {2} {3}", CatalogueResource.FoundText1.Trim(), foundProducts.ToString(CultureInfo.InvariantCulture),
                    CatalogueResource.FoundText2.Trim(), this._foundProductCounter.ToString(CultureInfo.InvariantCulture));

                // Passing true shows row 0 even when no row is selected yet.
                ShowAdditionalData(true);


                // The gate is reopened before sorting, so selection changes caused by the sort do
                // reload details.
                _allowListSelectedItemChanged++;

                // Sortierung
                DataGridViewColumn dataGridViewColumn = this.dgvResult.Columns[CatalogueResource.constSortedColumnName];
                // The indexer returns null when no column has that name, which skips the sort.
                if (dataGridViewColumn != null)
                {
                    this.dgvResult.Sort(dataGridViewColumn, ListSortDirection.Ascending);
                }
            }
        }

        private void tabSearch_Click(object sender, EventArgs e)
        {
            TabChange(Tabs.Search);
        }

        private void tabDetail_Click(object sender, EventArgs e)
        {
            TabChange(Tabs.Detail);
        }

        /// <summary>
        /// Also the click handler of the update badge pbNewUpdate.
        /// </summary>
        private void tabUpdate_Click(object sender, EventArgs e)
        {
            TabChange(Tabs.Update);
        }

        private void tabManuf_Click(object sender, EventArgs e)
        {
            TabChange(Tabs.Manuf);
        }

        private void btnUseArticleInDx_Click(object sender, EventArgs e)
        {
            SendToDIALux();
        }

        private void btnAddArticleToUserDb_Click(object sender, EventArgs e)
        {
            SendToUserDB();
        }

        private void lblAddTODB_Click(object sender, EventArgs e)
        {
            SendToUserDB();
        }

        private void lblSendToDialux_Click(object sender, EventArgs e)
        {
            SendToDIALux();
        }

        private void btnExportLdt_Click(object sender, EventArgs e)
        {
            ExportSelectedLdcs();
        }

        /// <summary>
        /// Trims the process working set on Windows NT platforms, then resets all search boxes
        /// through the search container.
        /// </summary>
        private void ClearSearch()
        {
            // bug fix - reduce memory usage for DataGridView (when a lot of articles has been searched)
            if (Environment.OSVersion.Platform == PlatformID.Win32NT) // kernel32 exists only on Windows
                SetProcessWorkingSetSize(Process.GetCurrentProcess().Handle, -1, -1);

            // Reset clears the search choices; any resulting list refresh arrives through
            // SelectionChanged.
            this.m_SearchContainer.Reset();
        }

        private void btnClearSearch_Click(object sender, EventArgs e)
        {
            ClearSearch();
        }

        private void pbLogo_Click(object sender, EventArgs e)
        {
            LoadManufPage();
        }

        private void btnDownloadUpd_Click(object sender, EventArgs e)
        {
            StartUpdater();
        }

        /// <summary>
        /// Builds a command line of quoted arguments and starts CatalogueUpdater.exe from the
        /// Updater subfolder. The order is fixed: executable path; database and GUI LCIDs as one
        /// argument; database path; update folder; two update URLs built from the manufacturer
        /// name; an empty argument; fixed values; the log path; and more fixed values.
        /// </summary>
        private void StartUpdater()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("\"{0}\" ", Application.ExecutablePath);
            // Both ids go into a single quoted argument separated by a space, for example "1234
            // 1234".
            sb.AppendFormat("\"{0} {1}\" ", this._databaseLanguageId, this._guiLanguageId);
            sb.AppendFormat("\"{0}\" ", this._databasePath);
            // The update and log folders are placed under the common application data folder in a
            // subfolder named after the manufacturer.
            sb.AppendFormat("\"{0}\" ", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), string.Format("DIALux PlugIns\\{0}\\Updates", this._strManufName)));

            sb.AppendFormat("\"http://www.plugin-updates.example/{0}/CatalogueUpdateInformation.bin\" ", this._strManufName);
            sb.AppendFormat("\"http://www.plugin-updates.example/{0}/CatalogueDatabaseUpdateIndex.bin\" ", this._strManufName);
            sb.Append("\"\" ");
            sb.Append("\"3\" ");
            sb.Append("\"0\" ");
            sb.Append("\"1\" ");
            sb.Append("\"1\" ");
            sb.AppendFormat("\"{0}\" ", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), string.Format("DIALux PlugIns\\{0}\\Logs\\UpdateErrors.log", this._strManufName)));
            sb.Append("\"1\" ");
            sb.Append("\"4000\"");

            // The updater path is relative to the catalogue's startup folder.
            string path = Path.Combine(Application.StartupPath, "Updater\\CatalogueUpdater.exe");

            Dial.Processing.StartProcess(path, ProcessWindowStyle.Normal, sb.ToString(), false);
        }

        private void lblMail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the manufacturer mail address through CUtilities.StartApplication.
            CUtilities.StartApplication(_strManufMail, string.Empty, CUtilities.WindowStyle.Norm, false, true);
        }

        private void lblWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LoadManufPage();
        }

        /// <summary>
        /// Ctrl + double-click exports photometry for the selection; a plain double-click sends the
        /// selected rows to Dialux. Each action runs only while its image button is enabled, so a
        /// hidden but enabled button still permits it.
        /// </summary>
        private void dgvResult_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                if (!this.btnExportLdt.Enabled)
                    return;

                ExportSelectedLdcs();
            }
            else // Default Action over Doubleclick is Send to Dialux
            {
                if (!this.btnUseArticleInDx.Enabled)
                    return;

                // A double-click on headers or empty space hits no row and sends nothing.
                DataGridView.HitTestInfo hitTest = dgvResult.HitTest(e.X, e.Y);

                if (hitTest.RowIndex >= 0)
                {
                    foreach (DataGridViewRow row in this.dgvResult.SelectedRows)
                    {
                        // The article id is taken from the first cell of each selected row, and
                        // sending stops at the first row the database support reports as failed.
                        if (!this._newDbAccess.SendSelectedArticleToDialux(Convert.ToInt32(row.Cells[0].Value), this._databaseLanguageId, true))
                        {
                            break;
                        }
                    }
                }
            }
        }

        private void picExit_Click(object sender, EventArgs e)
        {
            CloseApplication();
        }

        private void lblExit_Click(object sender, EventArgs e)
        {
            CloseApplication();
        }

        private void dgvResult_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Draws a one-pixel solid border around the update list on each paint, parsing the border
        /// color from resources every time.
        /// </summary>
        private void dgvSLD_Paint(object sender, PaintEventArgs e)
        {
            if (dgvSLD.Visible)
            {
                Rectangle rect = this.dgvSLD.ClientRectangle;
                Color color = CUtilities.GetColorFromString(CatalogueResource.constColorBorder);
                ControlPaint.DrawBorder(e.Graphics, rect, color, ButtonBorderStyle.Solid);
            }
        }

        /// <summary>
        /// Shared paint handler of pbPicture and pbLDC that draws a 2 px border in the configured
        /// border color.
        /// </summary>
        private void pbPicture_Paint(object sender, PaintEventArgs e)
        {
            if (((Control)sender).Visible)
            {
                Pen borderpen = new Pen(this._colBorderColor, 2);
                Rectangle rect = e.ClipRectangle;
                rect.Width -= 1;
                rect.Height -= 1;
                e.Graphics.DrawRectangle(borderpen, e.ClipRectangle);
                borderpen.Dispose();
            }
        }

        // Set Positions of all Tabs
        private void SetTabPositions()
        {
            // Chains the tabs left to right. Example: tabSearch.Right 100 and a distance of 5 put
            // tabDetail.Left at 105, and so on to tabManuf.
            tabDetail.Left = tabSearch.Right + this._tabDistance;
            tabUpdate.Left = tabDetail.Right + this._tabDistance;
            tabManuf.Left = tabUpdate.Right + this._tabDistance;
        }

        /// <summary>
        /// Sizes the tab label to its image, re-chains the tab positions, draws the image and then
        /// the title taken from the resources, placed according to the label's TextAlign and
        /// Padding.
        /// </summary>
        private void tab_Paint(object sender, PaintEventArgs e)
        {
            Label tabControl = (Label)sender;
            // The tab image must be set before the first paint, since the label size is taken from
            // it.
            tabControl.Width = tabControl.Image.Width;
            tabControl.Height = tabControl.Image.Height;

            // Positions are recomputed on every tab paint because sizes change with the image.
            SetTabPositions();

            Rectangle tabRect = new Rectangle(0, 0, tabControl.Width, tabControl.Height);
            e.Graphics.DrawImage(tabControl.Image, tabRect);

            string text = string.Empty;
            switch (tabControl.Name)
            {
                case "tabSearch":
                    text = Properties.Localization.CatalogueResource.TabSearchTitle;
                    break;
                case "tabDetail":
                    text = Properties.Localization.CatalogueResource.TabDetailsTitle;
                    break;
                case "tabUpdate":
                    text = Properties.Localization.CatalogueResource.TabUpdateTitle;
                    break;
                case "tabManuf":
                    text = Properties.Localization.CatalogueResource.TabManufTitle;
                    break;
            }

            // The text is measured with the tab's current font, which differs between selected and
            // unselected tabs.
            Size diff = TextRenderer.MeasureText(text, tabControl.Font);

            int x;
            int y;

            // Example for MiddleCenter: a 120 by 30 tab with text measuring 80 by 16 gives x = 20
            // and y = 7, and the text is drawn at y + 1 = 8.
            switch (tabControl.TextAlign)
            {
                case ContentAlignment.TopLeft:
                    x = tabControl.Padding.Left;
                    y = tabControl.Padding.Top;
                    break;

                case ContentAlignment.TopCenter:
                    x = (tabRect.Width - diff.Width) / 2;
                    y = tabControl.Padding.Top;
                    break;

                case ContentAlignment.TopRight:
                    x = tabRect.Width - diff.Width - tabControl.Padding.Right;
                    y = tabControl.Padding.Top;
                    break;

                case ContentAlignment.MiddleLeft:
                    x = tabControl.Padding.Left;
                    y = (tabRect.Height - diff.Height) / 2;
                    break;

                case ContentAlignment.MiddleCenter:
                    x = (tabRect.Width - diff.Width) / 2;
                    y = (tabRect.Height - diff.Height) / 2;
                    break;

                case ContentAlignment.MiddleRight:
                    x = tabRect.Width - diff.Width - tabControl.Padding.Right;
                    y = (tabRect.Height - diff.Height) / 2;
                    break;

                case ContentAlignment.BottomLeft:
                    x = tabControl.Padding.Left;
                    y = tabRect.Height - diff.Height - tabControl.Padding.Bottom;
                    break;

                case ContentAlignment.BottomCenter:
                    x = (tabRect.Width - diff.Width) / 2;
                    y = tabRect.Height - diff.Height - tabControl.Padding.Bottom;
                    break;

                case ContentAlignment.BottomRight:
                    x = tabRect.Width - diff.Width - tabControl.Padding.Right;
                    y = tabRect.Height - diff.Height - tabControl.Padding.Bottom;
                    break;

                default:
                    // All nine ContentAlignment values are handled; any other value throws with
                    // the alignment name as message.
                    throw new Exception(tabControl.TextAlign.ToString());
            }
            e.Graphics.DrawString(text, tabControl.Font, new SolidBrush(tabControl.ForeColor), x, y + 1);
        }

        /// <summary>
        /// Attached in the designer to lblExit's MouseEnter; LinkLabel derives from Label, so the
        /// cast succeeds.
        /// </summary>
        private void lblClearSearch_Enter(object sender, EventArgs e)
        {
            var label = sender as Label;
            EmphasizeText(label);
        }

        private void lblClearSearch_Leave(object sender, EventArgs e)
        {
            var label = sender as Label;
            DeEmphasizeText(label);
        }

        /// <summary>
        /// Gives the grid focus as soon as the pointer enters, so wheel and key input reach it
        /// without a click.
        /// </summary>
        private void dgvResult_MouseEnter(object sender, EventArgs e)
        {
            var dgv = sender as DataGridView;
            if (dgv == null)
            {
                return;
            }

            dgv.Focus();
        }

        private void dgvResult_Scroll(object sender, ScrollEventArgs e)
        {
        }

        /// <summary>
        /// Writes the column names and then each row as tab-separated lines to the console. It
        /// needs at least one row, because the headers are read from rows[0].Table.
        /// </summary>
        public static void PrintTable(DataRow[] rows)
        {
            // Print the DataTable.
            var sb = new StringBuilder();
            for (int i = 0; i < rows[0].Table.Columns.Count; i++)
            {
                sb.Append((i > 0 ? "\t" : string.Empty) + rows[0].Table.Columns[i].ColumnName);
            }
            Console.WriteLine(sb.ToString());

            foreach (DataRow row in rows)
            {
                sb = new StringBuilder();
                for (int i = 0; i < row.ItemArray.Length; i++)
                {
                    sb.Append((i > 0 ? "\t" : "") + row.ItemArray[i]);
                }
                Console.WriteLine(sb.ToString());
            }
        }

        /// <summary>
        /// Shows details for the newly selected row only while no list refresh is running, and
        /// closes the gate meanwhile so nested selection events are ignored.
        /// </summary>
        private void dgvResult_SelectionChanged(object sender, EventArgs e)
        {
            if (_allowListSelectedItemChanged == 0)
            {
                _allowListSelectedItemChanged--;

                ShowAdditionalData(false);

                _allowListSelectedItemChanged++;
            }
        }

        /// <summary>
        /// After a sort, scrolls so that the first selected row is the top displayed row.
        /// </summary>
        private void dgvResult_Sorted(object sender, EventArgs e)
        {
            if (dgvResult.RowCount > 0 && dgvResult.SelectedRows.Count > 0)
            {
                dgvResult.FirstDisplayedScrollingRowIndex = dgvResult.SelectedRows[0].Index;
            }
        }

        /// <summary>
        /// Repaints both picture boxes when the window moves, so their borders are redrawn.
        /// </summary>
        private void dlgFrontend_Move(object sender, EventArgs e)
        {
            this.pbPicture.Refresh();
            this.pbLDC.Refresh();
        }

        /// <summary>
        /// Exports photometry for the selected rows into a folder chosen in
        /// PhotometricFolderBrowser, asking for confirmation above ten rows. The browser and
        /// exporter are created once and kept, so the chosen folder and options persist between
        /// exports.
        /// </summary>
        private void ExportSelectedLdcs()
        {
            DialogResult confirmationResult = DialogResult.Yes;
            // Warning, if more than 10 plots would be exported
            if (this.dgvResult.SelectedRows.Count > 10)
            {
                confirmationResult = MessageBox.Show(CatalogueResource.WarningExportLdc, CatalogueResource.WarningTitleExportLdc, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }

            if (confirmationResult == DialogResult.Yes)
            {
                // Created lazily on the first export and reused later.
                if (_photometricFolderBrowser == null)
                {
                    _photometricFolderBrowser = new PhotometricFolderBrowser();
                }

                if (_photometryExporter == null)
                {
                    this._photometryExporter = new PhotometryExporter(this._databasePath);
                }

                this._photometricFolderBrowser.AllowFolderCreation = true;
                this._photometricFolderBrowser.CancelText = CatalogueResource.Cancel;
                this._photometricFolderBrowser.ExportFormatText = CatalogueResource.PhotometryExportLabelFormat;
                this._photometricFolderBrowser.NoConvTex = CatalogueResource.PhotometryExportLabelOriginal;
                this._photometricFolderBrowser.OKText = CatalogueResource.OK;
                this._photometricFolderBrowser.TitleText = CatalogueResource.PhotometryExportTitle;

                // The desktop is offered as the initial folder only while the browser has no
                // folder path yet.
                if (string.IsNullOrEmpty(this._photometricFolderBrowser.FolderPath))
                {
                    if (Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Desktop)))
                    {
                        this._photometricFolderBrowser.InitialFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    }
                }

                // A folder from an earlier export takes precedence over the desktop default.
                if (!this._ldtTempPath.Equals(string.Empty))
                {
                    this._photometricFolderBrowser.InitialFolder = this._ldtTempPath;
                }

                if (this._photometricFolderBrowser.ShowDialog() == DialogResult.OK)
                {
                    // The confirmed folder is remembered both in the browser and in _ldtTempPath
                    // for the next export.
                    this._photometricFolderBrowser.InitialFolder = this._photometricFolderBrowser.FolderPath;
                    this._ldtTempPath = this._photometricFolderBrowser.FolderPath;
                    this.Cursor = Cursors.WaitCursor;
                    this.Refresh();

                    List<int> articelIds = new List<int>();
                    int tempId;
                    foreach (DataGridViewRow row in this.dgvResult.SelectedRows)
                    {
                        // Ids are read from the ArticleIdColumnName column; rows whose value is
                        // not an integer are left out.
                        if (int.TryParse(row.Cells[ArticleIdColumnName].Value.ToString(), out tempId))
                        {
                            articelIds.Add(tempId);
                        }
                    }

                    // Format and rotation come from the choices made in the browser dialog.
                    this._photometryExporter.ExportPhotometries(articelIds, 0,
                        this._photometricFolderBrowser.FolderPath,
                        CatalogueResource.constManufName,
                        this._photometricFolderBrowser.PhotometryType,
                       this._photometricFolderBrowser.RotateBy90);
                    this.Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Sends every selected row, identified by its first cell, to Dialux with the flag true,
        /// after confirmation when more than ten rows are selected. Sending stops at the first
        /// failure.
        /// </summary>
        private void SendToDIALux()
        {
            DialogResult confirmationResult = DialogResult.Yes;

            // Wenn mehr als 10 Markierte ein zweites Mal fragen
            if (this.dgvResult.SelectedRows.Count > 10)
            {
                confirmationResult = MessageBox.Show(CatalogueResource.AddToDXWarningMessage.Replace("\\n", "\n"),
                    CatalogueResource.AddToDXWarningTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }

            if (confirmationResult == DialogResult.Yes) // user confirmed
            {
                foreach (DataGridViewRow row in this.dgvResult.SelectedRows)
                {
                    if (!this._newDbAccess.SendSelectedArticleToDialux(Convert.ToInt32(row.Cells[0].Value), this._databaseLanguageId, true))
                    {
                        break;
                    }
                }
            }
            this.Refresh(); // Unschönes Darstelllungsrelikt der SLD überdecken
        }

        /// <summary>
        /// Same loop as SendToDIALux but with the flag false; the confirmation reuses the AddToDX
        /// warning texts.
        /// </summary>
        private void SendToUserDB()
        {
            DialogResult confirmationResult = DialogResult.Yes;

            // Wenn mehr als 10 Markierte ein zweites Mal fragen
            if (this.dgvResult.SelectedRows.Count > 10)
            {
                confirmationResult = MessageBox.Show(CatalogueResource.AddToDXWarningMessage.Replace("\\n", "\n"),
                    CatalogueResource.AddToDXWarningTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }

            if (confirmationResult == DialogResult.Yes) // user confirmed
            {
                foreach (DataGridViewRow row in this.dgvResult.SelectedRows)
                {
                    if (!this._newDbAccess.SendSelectedArticleToDialux(Convert.ToInt32(row.Cells[0].Value), this._databaseLanguageId, false))
                    {
                        break;
                    }
                }
            }
            this.Refresh(); // Unschönes Darstelllungsrelikt der SLD überdecken
        }

        /// <summary>
        /// When underlining is configured, remembers the label's font under its Name and switches
        /// to the same font with underline added.
        /// </summary>
        private void clickLabel_MouseEnter(object sender, EventArgs e)
        {
            if (!_underlineClickLabels)
            {
                return;
            }

            Control label = sender as Control;
            if (label == null)
            {
                return;
            }

            // The dictionary overwrites any earlier entry, so it always holds the font from the
            // latest enter.
            this._originalControlFonts[label.Name] = label.Font;
            label.Font = new Font(label.Font, label.Font.Style | FontStyle.Underline);
        }

        /// <summary>
        /// Restores the font saved on enter; a label with no saved entry is left as it is.
        /// </summary>
        private void clickLabel_MouseLeave(object sender, EventArgs e)
        {
            if (!_underlineClickLabels)
            {
                return;
            }

            Control label = sender as Control;
            if (label == null)
            {
                return;
            }

            if (this._originalControlFonts.ContainsKey(label.Name))
            {
                label.Font = this._originalControlFonts[label.Name];
            }
        }

        /// <summary>
        /// Builds a PDF for up to ten selected articles into a new temporary file, asking first
        /// when more than ten rows are selected. The database connection is opened before loading
        /// articles, and the finally block closes it and resets the cursor, also on the early
        /// return inside the try.
        /// </summary>
        private void CreatePdfDocument(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;

            DBA dbAccess = _newDbAccess.Dba;
            // Returns before any dialog when there is no database access object or no selected
            // row.
            if (dbAccess == null || dgvResult == null || dgvResult.SelectedRows.Count == 0)
            {
                this.Cursor = Cursors.Default;
                return;
            }

            // Declining the question leaves without creating anything; accepting still limits the
            // PDF to ten articles.
            if (dgvResult.SelectedRows.Count > 10)
            {
                DialogResult result = MessageBox.Show(CatalogueResource.PdfExportToManyMessage, CatalogueResource.PdfExportToManyTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                if (result != DialogResult.Yes)
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
            }

            DataGridViewSelectedRowCollection rows = dgvResult.SelectedRows;
            try
            {
                dbAccess.OpenDBConnection();

                List<Article> articleList = new List<Article>();
                foreach (DataGridViewRow row in rows)
                {
                    // Ids are converted from the ArticleIdColumnName cell;
                    // GetLuminaireUsingFileCache loads the article with 0 as second argument.
                    int articleId = Convert.ToInt32(row.Cells[ArticleIdColumnName].Value);
                    Article tempArticle = dbAccess.GetLuminaireUsingFileCache(articleId, 0);

                    // The count check comes after loading, so at most ten articles are added to
                    // the list.
                    if (articleList.Count >= 10)
                    {
                        break;
                    }
                    articleList.Add(tempArticle);
                }

                PdfStandardDocument.ManuInfoFallback manufInfo = this.GetPdfManuFallbackInfo();

                // When the first article could not be loaded, no PDF is made and no path is
                // registered.
                if (articleList[0] == null)
                {
                    return;
                }

                // The path is registered in _pdfFiles before creation, so dlgFrontend_FormClosing
                // deletes it even if creation fails.
                string tmpPath = this.GetTmpPdfPath();
                if (this._pdfFiles == null)
                {
                    this._pdfFiles = new List<string>();
                }

                this._pdfFiles.Add(tmpPath);

                // The creator is configured with the lamp and group filter rules from the
                // resources.
                IPdfCreator pdfCreator = new StandardPdf(CatalogueResource.PdfIgnoreLampRule, CatalogueResource.PdfIgnoreLampRuleLogic, CatalogueResource.PdfIgnoreGroupName, CatalogueResource.PdfExludeGroupName, CatalogueResource.PdfIgnoreLampDataRuleGroups, CatalogueResource.PdfIgnoreLampDataRuleExcludeGroups);

                pdfCreator.Translation = this.GetPdfTranslations();

                // The resource font is applied unless it is "Simsun" or the GUI LCID is 1055;
                // otherwise StandardPdf keeps its own font.
                if (!CatalogueResource.PdfFont.Equals("Simsun") && _guiLanguageId != 1055)
                {
                    pdfCreator.Font = CatalogueResource.PdfFont;
                }

                pdfCreator.CreatePdf(articleList, this._guiLanguageId, dbAccess, tmpPath, manufInfo);
            }
            catch (Exception ex)
            {
                // Failures are shown to the user and logged with message and stack trace through a
                // CUtilitiesLogger.
                MessageBox.Show(CatalogueResource.ExceptionCreatePDFFile, CatalogueResource.ExceptionTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                ILogger logger = new CUtilitiesLogger("PDF Log");
                logger.Error(string.Format("Failed to create PDF file {0} {1} {2}", ex.Message, Environment.NewLine, ex.StackTrace));
            }
            finally
            {
                this.Cursor = Cursors.Default;
                dbAccess.CloseDBConnection();
            }
        }

        /// <summary>
        /// Collects manufacturer fallback data for the PDF from resources; the logo is converted
        /// with 118 and 98 passed to GetImageByteArrayForPdf.
        /// </summary>
        private PdfStandardDocument.ManuInfoFallback GetPdfManuFallbackInfo()
        {
            PdfStandardDocument.ManuInfoFallback manufInfo = new PdfStandardDocument.ManuInfoFallback();
            manufInfo.Mail = CatalogueResource.constManufMail;
            manufInfo.Url = CatalogueResource.constManufWebsite;
            Image img = CatalogueResource.pdfLogo;
            manufInfo.Logo = StandardPdf.GetImageByteArrayForPdf(img, 118, 98);
            manufInfo.Adress = CatalogueResource.PdfManuAdressFallback;
            manufInfo.Name = CatalogueResource.PdfManuNameFallback;
            manufInfo.Description = CatalogueResource.PdfManuDescriptionFallback;
            // The database version is taken from lblVersion, whose text Load sets from the
            // resources and the database.
            manufInfo.DbVersion = this.lblVersion.Text;

            return manufInfo;
        }

        /// <summary>
        /// Copies the PDF wording from CatalogueResource into a Translation object.
        /// </summary>
        private PdfStandardDocument.Translation GetPdfTranslations()
        {
            PdfStandardDocument.Translation translation = new PdfStandardDocument.Translation
            {
                Dimension = CatalogueResource.Dimension,
                ErrorPdfIsOpen = CatalogueResource.ErrorPdfIsOpen,
                NoticeCreatedByDial = CatalogueResource.NoticeCreatedByDial,
                NoticeDescription = CatalogueResource.NoticeDescription,
                NoticeDesignSpecification = CatalogueResource.NoticeDesignSpecification,
                NoticeEquipment = CatalogueResource.NoticeEquipment,
                NoticeLdcPart = CatalogueResource.NoticeLdcPart,
                PdfEquipmentSingleHeadline = CatalogueResource.PdfEquipmentSingleHeadline,
                PdfEquipmentMultiHeadline = CatalogueResource.PdfEquipmentMultiHeadline,
            };

            return translation;
        }

        /// <summary>
        /// Deletes files left in the PDF output folder whose full path contains the manufacturer
        /// name and ".pdf"; files that cannot be deleted are skipped.
        /// </summary>
        private void DeleteOldPdfFiles()
        {
            string path = GetPathToPdfFolder();
            if (!Directory.Exists(path))
            {
                return;
            }

            foreach (string file in Directory.GetFiles(path))
            {
                // Both tests are substring matches on the full path, not exact name or extension
                // checks.
                if (file.Contains(CatalogueResource.constManufName) && file.Contains(".pdf"))
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception)
                    { // ignored
                    }
                }
            }
        }

        /// <summary>
        /// Returns the configured subfolder of the user's temp folder, creating it when missing.
        /// </summary>
        private static string GetPathToPdfFolder()
        {
            string path = Path.GetTempPath();
            path = Path.Combine(path, CatalogueResource.constNamePdfOutputDirectory);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        /// <summary>
        /// Finds the first free file name in the PDF folder. The first try is "Name.pdf"; because
        /// counter jumps from 0 to 2, the next tries are "Name (2).pdf", "Name (3).pdf" and so on.
        /// </summary>
        private string GetTmpPdfPath()
        {
            string folder = GetPathToPdfFolder();
            string path;
            int counter = 0;
            bool fileExsits;

            do
            {
                if (counter > 0)
                {
                    path = CatalogueResource.constManufName + " (" + counter + ")" + ".pdf";
                }
                else
                {
                    path = CatalogueResource.constManufName + ".pdf";
                }
                path = Path.Combine(folder, path);
                if (counter == 0)
                {
                    counter = 1;
                }
                counter++;
                fileExsits = File.Exists(path);
            }
            while (fileExsits);

            return path;
        }

        #endregion

        #region Updater

        /// <summary>
        /// Runs at startup and on each timer tick. Each call creates a new UpdateDetector, replaces
        /// _updater, subscribes OnUpdateAvailable and runs the database update check on a task;
        /// setup failures are written through WritePlugInErrorInformation.
        /// </summary>
        private void CheckForUpdates(object sender, EventArgs eventArgs)
        {
            try
            {
                ILogger logger = new CUtilitiesLogger("UpdateDetector");

                // The detector gets the manufacturer, the database path and the product version of
                // the running application.
                _updater = new UpdateDetector(CatalogueResource.constManufName, _databasePath, Application.ProductVersion, logger);

                _updater.IsUpdateAvailable += OnUpdateAvailable;
                Task.Factory.StartNew(_updater.CheckForDatabaseUpdate);
            }
            catch (Exception exception)
            {
                CUtilities.WritePlugInErrorInformation(exception.Source, exception.TargetSite.ToString(), "CheckForUpdates failed ", exception.StackTrace);
            }
        }

        /// <summary>
        /// Reacts only to a true result; null or false leaves the UI unchanged. UI changes are
        /// queued with BeginInvoke onto the form's thread, so the caller is not blocked.
        /// </summary>
        private void OnUpdateAvailable(bool? updateAvailable)
        {
            try
            {
                if (updateAvailable.HasValue && updateAvailable.Value)
                {
                    MethodInvoker mi = delegate
                    {
                        // The timer stops once an update has been found, so no further checks run.
                        this.CheckUpdateTimer.Enabled = false;

                        // Move to top
                        Point ptNewUpdatePos;
                        var popPoint = new Point();
                        // Puts the badge 2 px inside the right end of the update tab, centred
                        // vertically. Example: tab at X 300, width 120, badge width 16 gives X
                        // 402; tab Y 10, height 30, badge height 16 gives Y 17.
                        popPoint.X = (tabUpdate.Location.X + tabUpdate.Width) - pbNewUpdate.Width - 2;
                        popPoint.Y = tabUpdate.Location.Y + ((tabUpdate.Height - pbNewUpdate.Height) / 2);

                        ptNewUpdatePos = popPoint;
                        this.pbNewUpdate.Location = ptNewUpdatePos;

                        // Show symbol
                        this.pbNewUpdate.Visible = true;
                        this.UpdateToolTip.SetToolTip(this.pbNewUpdate, CatalogueResource.UpdateAvailable);

                        // Enable download button
                        this.btnDownloadUpd.Enabled = true;
                    };

                    this.BeginInvoke(mi);
                }
            }
            catch (Exception exception)
            {
                CUtilities.WritePlugInErrorInformation(exception.Source, exception.TargetSite.ToString(), "OnUpdateAvailable failed ", exception.StackTrace);
            }
        }

        #endregion

        #region ManuText

        /// <summary>
        /// Any link clicked in the manufacturer rich text opens the mail address, whatever the link
        /// text.
        /// </summary>
        private void rtbManufText_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            CUtilities.StartApplication(_strManufMail, string.Empty, CUtilities.WindowStyle.Norm, false, true);
        }
        #endregion

        #region IoControls
        
        /// <summary>
        /// The kernel32 entry point that ClearSearch calls with -1 for both limits, which asks
        /// Windows to trim the process working set.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
        private static extern bool SetProcessWorkingSetSize(IntPtr procHandle, int min, int max);

        #endregion
    }
}
