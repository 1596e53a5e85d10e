using CatalogueResource = StandardCatalogue.Properties.Localization.CatalogueResource;

namespace StandardCatalogue
{
    public partial class Catalogue
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Catalogue));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panSearch = new System.Windows.Forms.Panel();
            this.lbCreatePdf = new System.Windows.Forms.Label();
            this.btPdfCreator = new System.Windows.Forms.Button();
            this.lblExportPhotometry = new System.Windows.Forms.Label();
            this.lblAddTODB = new System.Windows.Forms.Label();
            this.lblSendToDialux = new System.Windows.Forms.Label();
            this.btnExportLdt = new System.Windows.Forms.Button();
            this.pbLDC = new System.Windows.Forms.PictureBox();
            this.pbPicture = new System.Windows.Forms.PictureBox();
            this.lblFound = new System.Windows.Forms.Label();
            this.btnUseArticleInDx = new System.Windows.Forms.Button();
            this.btnAddArticleToUserDb = new System.Windows.Forms.Button();
            this.dgvResult = new System.Windows.Forms.DataGridView();
            this.m_SearchContainer = new NewDatabaseSupport.SearchContainer();
            this.searchBox1 = new NewDatabaseSupport.SearchBox();
            this.searchBox2 = new NewDatabaseSupport.SearchBox();
            this.searchBox3 = new NewDatabaseSupport.SearchBox();
            this.searchBox4 = new NewDatabaseSupport.SearchBox();
            this.searchBox5 = new NewDatabaseSupport.SearchBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblSearch = new System.Windows.Forms.Label();
            this.btnClearSearch = new System.Windows.Forms.Button();
            this.htmlDetailText = new ModelText.ModelEditControl.ScrollableControl();
            this.rtbDetail = new System.Windows.Forms.RichTextBox();
            this.lblVersion = new System.Windows.Forms.Label();
            this.pbLogo = new System.Windows.Forms.PictureBox();
            this.lblDetail = new System.Windows.Forms.Label();
            this.panUpdate = new System.Windows.Forms.Panel();
            this.pgbSLD = new System.Windows.Forms.ProgressBar();
            this.dgvSLD = new System.Windows.Forms.DataGridView();
            this.colDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFilename = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNoAdded = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colChanged = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colInfo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnDownloadUpd = new System.Windows.Forms.Button();
            this.panManuf = new System.Windows.Forms.Panel();
            this.lblMail = new System.Windows.Forms.LinkLabel();
            this.rtbManufText = new System.Windows.Forms.RichTextBox();
            this.htmlManufText = new ModelText.ModelEditControl.ScrollableControl();
            this.pbManufPic = new System.Windows.Forms.PictureBox();
            this.lblWeb = new System.Windows.Forms.LinkLabel();
            this.tabSearch = new System.Windows.Forms.Label();
            this.tabManuf = new System.Windows.Forms.Label();
            this.tabDetail = new System.Windows.Forms.Label();
            this.tabUpdate = new System.Windows.Forms.Label();
            this.ttToolTips = new System.Windows.Forms.ToolTip(this.components);
            this.lblExit = new System.Windows.Forms.LinkLabel();
            this.picExit = new System.Windows.Forms.PictureBox();
            this.ldtFolderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            this.pbNewUpdate = new System.Windows.Forms.PictureBox();
            this.UpdateToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.CheckUpdateTimer = new System.Windows.Forms.Timer(this.components);
            this.panSearch.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLDC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).BeginInit();
            this.m_SearchContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.panUpdate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSLD)).BeginInit();
            this.panManuf.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbManufPic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picExit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbNewUpdate)).BeginInit();
            this.SuspendLayout();
            // 
            // panSearch
            // 
            this.panSearch.BackColor = System.Drawing.Color.Transparent;
            this.panSearch.BackgroundImage = CatalogueResource.PanelBack;
            resources.ApplyResources(this.panSearch, "panSearch");
            this.panSearch.Controls.Add(this.lbCreatePdf);
            this.panSearch.Controls.Add(this.btPdfCreator);
            this.panSearch.Controls.Add(this.lblExportPhotometry);
            this.panSearch.Controls.Add(this.lblAddTODB);
            this.panSearch.Controls.Add(this.lblSendToDialux);
            this.panSearch.Controls.Add(this.btnExportLdt);
            this.panSearch.Controls.Add(this.pbLDC);
            this.panSearch.Controls.Add(this.pbPicture);
            this.panSearch.Controls.Add(this.lblFound);
            this.panSearch.Controls.Add(this.btnUseArticleInDx);
            this.panSearch.Controls.Add(this.btnAddArticleToUserDb);
            this.panSearch.Controls.Add(this.dgvResult);
            this.panSearch.Controls.Add(this.m_SearchContainer);
            this.panSearch.Controls.Add(this.htmlDetailText);
            this.panSearch.Controls.Add(this.rtbDetail);
            this.panSearch.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.panSearch.ForeColor = System.Drawing.SystemColors.ControlText;
            this.panSearch.Name = "panSearch";
            // 
            // lbCreatePdf
            // 
            resources.ApplyResources(this.lbCreatePdf, "lbCreatePdf");
            this.lbCreatePdf.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lbCreatePdf.Name = "lbCreatePdf";
            this.lbCreatePdf.Click += new System.EventHandler(this.CreatePdfDocument);
            this.lbCreatePdf.MouseEnter += new System.EventHandler(this.clickLabel_MouseEnter);
            this.lbCreatePdf.MouseLeave += new System.EventHandler(this.clickLabel_MouseLeave);
            // 
            // btPdfCreator
            // 
            this.btPdfCreator.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btPdfCreator, "btPdfCreator");
            this.btPdfCreator.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btPdfCreator.ForeColor = System.Drawing.Color.FromArgb(95, 92, 92);
            this.btPdfCreator.Name = "btPdfCreator";
            this.btPdfCreator.UseVisualStyleBackColor = false;
            this.btPdfCreator.Click += new System.EventHandler(this.CreatePdfDocument);
            // 
            // lblExportPhotometry
            // 
            resources.ApplyResources(this.lblExportPhotometry, "lblExportPhotometry");
            this.lblExportPhotometry.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblExportPhotometry.Name = "lblExportPhotometry";
            this.lblExportPhotometry.Click += new System.EventHandler(this.btnExportLdt_Click);
            this.lblExportPhotometry.MouseEnter += new System.EventHandler(this.clickLabel_MouseEnter);
            this.lblExportPhotometry.MouseLeave += new System.EventHandler(this.clickLabel_MouseLeave);
            // 
            // lblAddTODB
            // 
            resources.ApplyResources(this.lblAddTODB, "lblAddTODB");
            this.lblAddTODB.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblAddTODB.Name = "lblAddTODB";
            this.lblAddTODB.Click += new System.EventHandler(this.lblAddTODB_Click);
            this.lblAddTODB.MouseEnter += new System.EventHandler(this.clickLabel_MouseEnter);
            this.lblAddTODB.MouseLeave += new System.EventHandler(this.clickLabel_MouseLeave);
            // 
            // lblSendToDialux
            // 
            resources.ApplyResources(this.lblSendToDialux, "lblSendToDialux");
            this.lblSendToDialux.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblSendToDialux.Name = "lblSendToDialux";
            this.lblSendToDialux.Click += new System.EventHandler(this.lblSendToDialux_Click);
            this.lblSendToDialux.MouseEnter += new System.EventHandler(this.clickLabel_MouseEnter);
            this.lblSendToDialux.MouseLeave += new System.EventHandler(this.clickLabel_MouseLeave);
            // 
            // btnExportLdt
            // 
            this.btnExportLdt.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnExportLdt, "btnExportLdt");
            this.btnExportLdt.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnExportLdt.ForeColor = System.Drawing.Color.FromArgb(95, 92, 92);
            this.btnExportLdt.Name = "btnExportLdt";
            this.btnExportLdt.UseVisualStyleBackColor = false;
            this.btnExportLdt.Click += new System.EventHandler(this.btnExportLdt_Click);
            // 
            // pbLDC
            // 
            this.pbLDC.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.pbLDC, "pbLDC");
            this.pbLDC.Name = "pbLDC";
            this.pbLDC.TabStop = false;
            this.pbLDC.Paint += new System.Windows.Forms.PaintEventHandler(this.pbPicture_Paint);
            // 
            // pbPicture
            // 
            this.pbPicture.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.pbPicture, "pbPicture");
            this.pbPicture.Name = "pbPicture";
            this.pbPicture.TabStop = false;
            this.pbPicture.Paint += new System.Windows.Forms.PaintEventHandler(this.pbPicture_Paint);
            // 
            // lblFound
            // 
            resources.ApplyResources(this.lblFound, "lblFound");
            this.lblFound.ForeColor = System.Drawing.Color.Black;
            this.lblFound.Name = "lblFound";
            // 
            // btnUseArticleInDx
            // 
            this.btnUseArticleInDx.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnUseArticleInDx, "btnUseArticleInDx");
            this.btnUseArticleInDx.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnUseArticleInDx.ForeColor = System.Drawing.Color.FromArgb(95, 92, 92);
            this.btnUseArticleInDx.Image = CatalogueResource.iconAddToProject;
            this.btnUseArticleInDx.Name = "btnUseArticleInDx";
            this.ttToolTips.SetToolTip(this.btnUseArticleInDx, CatalogueResource.SendToDialuxButtonToolTipText);
            this.btnUseArticleInDx.UseVisualStyleBackColor = false;
            this.btnUseArticleInDx.Click += new System.EventHandler(this.btnUseArticleInDx_Click);
            // 
            // btnAddArticleToUserDb
            // 
            this.btnAddArticleToUserDb.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btnAddArticleToUserDb, "btnAddArticleToUserDb");
            this.btnAddArticleToUserDb.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAddArticleToUserDb.ForeColor = System.Drawing.Color.FromArgb(95, 92, 92);
            this.btnAddArticleToUserDb.Image = CatalogueResource.iconAddToUserDb;
            this.btnAddArticleToUserDb.Name = "btnAddArticleToUserDb";
            this.ttToolTips.SetToolTip(this.btnAddArticleToUserDb, CatalogueResource.SendToMyDatabaseButtonToolTip);
            this.btnAddArticleToUserDb.UseVisualStyleBackColor = false;
            this.btnAddArticleToUserDb.Click += new System.EventHandler(this.btnAddArticleToUserDb_Click);
            // 
            // dgvResult
            // 
            this.dgvResult.AllowUserToAddRows = false;
            this.dgvResult.AllowUserToDeleteRows = false;
            this.dgvResult.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Yellow;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.dgvResult.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvResult.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dgvResult.BackgroundColor = System.Drawing.Color.Black;
            this.dgvResult.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvResult.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            resources.ApplyResources(this.dgvResult, "dgvResult");
            this.dgvResult.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvResult.ColumnHeadersVisible = false;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Yellow;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvResult.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvResult.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgvResult.Name = "dgvResult";
            this.dgvResult.ReadOnly = true;
            this.dgvResult.RowHeadersVisible = false;
            this.dgvResult.RowTemplate.Height = 18;
            this.dgvResult.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvResult.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvResult.ShowCellErrors = false;
            this.dgvResult.ShowCellToolTips = false;
            this.dgvResult.ShowEditingIcon = false;
            this.dgvResult.ShowRowErrors = false;
            this.dgvResult.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dgvResult_Scroll);
            this.dgvResult.Sorted += new System.EventHandler(this.dgvResult_Sorted);
            this.dgvResult.Paint += new System.Windows.Forms.PaintEventHandler(this.dgvResult_Paint);
            this.dgvResult.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.dgvResult_MouseDoubleClick);
            this.dgvResult.MouseEnter += new System.EventHandler(this.dgvResult_MouseEnter);
            // 
            // m_SearchContainer
            // 
            this.m_SearchContainer.Controls.Add(this.searchBox1);
            this.m_SearchContainer.Controls.Add(this.searchBox2);
            this.m_SearchContainer.Controls.Add(this.searchBox3);
            this.m_SearchContainer.Controls.Add(this.searchBox4);
            this.m_SearchContainer.Controls.Add(this.searchBox5);
            this.m_SearchContainer.Controls.Add(this.progressBar1);
            this.m_SearchContainer.Controls.Add(this.label5);
            this.m_SearchContainer.Controls.Add(this.label3);
            this.m_SearchContainer.Controls.Add(this.label4);
            this.m_SearchContainer.Controls.Add(this.label2);
            this.m_SearchContainer.Controls.Add(this.label1);
            this.m_SearchContainer.Controls.Add(this.lblSearch);
            this.m_SearchContainer.Controls.Add(this.btnClearSearch);
            resources.ApplyResources(this.m_SearchContainer, "m_SearchContainer");
            this.m_SearchContainer.Name = "m_SearchContainer";
            this.m_SearchContainer.SearchTable = null;
            this.m_SearchContainer.SelectionChanged += new NewDatabaseSupport.SearchContainer.SelectionChangedHandler(this.m_SearchContainer_SelectionChanged);
            // 
            // searchBox1
            // 
            this.searchBox1.BackColor = System.Drawing.SystemColors.Window;
            this.searchBox1.Category = SearchTableWorks.SearchCategories.Name;
            this.searchBox1.CategoryType = SearchTableWorks.CategoryType.Text;
            this.searchBox1.ForeColor = System.Drawing.SystemColors.Window;
            this.searchBox1.FormattingEnabled = true;
            this.searchBox1.IsSelected = false;
            resources.ApplyResources(this.searchBox1, "searchBox1");
            this.searchBox1.Name = "searchBox1";
            this.searchBox1.ProductPart = SearchTableWorks.ProductParts.Assortment;
            // 
            // searchBox2
            // 
            this.searchBox2.Category = SearchTableWorks.SearchCategories.Name;
            this.searchBox2.CategoryType = SearchTableWorks.CategoryType.Text;
            this.searchBox2.FormattingEnabled = true;
            this.searchBox2.IsSelected = false;
            resources.ApplyResources(this.searchBox2, "searchBox2");
            this.searchBox2.Name = "searchBox2";
            this.searchBox2.ProductPart = SearchTableWorks.ProductParts.Family;
            // 
            // searchBox3
            // 
            this.searchBox3.Category = SearchTableWorks.SearchCategories.MountingType;
            this.searchBox3.CategoryType = SearchTableWorks.CategoryType.Text;
            this.searchBox3.FormattingEnabled = true;
            this.searchBox3.IsSelected = false;
            resources.ApplyResources(this.searchBox3, "searchBox3");
            this.searchBox3.Name = "searchBox3";
            this.searchBox3.ProductPart = SearchTableWorks.ProductParts.Article;
            // 
            // searchBox4
            // 
            this.searchBox4.Category = SearchTableWorks.SearchCategories.Name;
            this.searchBox4.CategoryType = SearchTableWorks.CategoryType.Text;
            this.searchBox4.FormattingEnabled = true;
            this.searchBox4.IsSelected = false;
            resources.ApplyResources(this.searchBox4, "searchBox4");
            this.searchBox4.Name = "searchBox4";
            this.searchBox4.ProductPart = SearchTableWorks.ProductParts.Lamp;
            // 
            // searchBox5
            // 
            this.searchBox5.Category = SearchTableWorks.SearchCategories.Number;
            this.searchBox5.CategoryType = SearchTableWorks.CategoryType.Text;
            this.searchBox5.FormattingEnabled = true;
            this.searchBox5.IsSelected = false;
            resources.ApplyResources(this.searchBox5, "searchBox5");
            this.searchBox5.Name = "searchBox5";
            this.searchBox5.ProductPart = SearchTableWorks.ProductParts.Article;
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lblSearch
            // 
            resources.ApplyResources(this.lblSearch, "lblSearch");
            this.lblSearch.Name = "lblSearch";
            // 
            // btnClearSearch
            // 
            resources.ApplyResources(this.btnClearSearch, "btnClearSearch");
            this.btnClearSearch.Name = "btnClearSearch";
            this.btnClearSearch.UseVisualStyleBackColor = true;
            this.btnClearSearch.Click += new System.EventHandler(this.btnClearSearch_Click);
            // 
            // htmlDetailText
            // 
            resources.ApplyResources(this.htmlDetailText, "htmlDetailText");
            this.htmlDetailText.Name = "htmlDetailText";
            // 
            // rtbDetail
            // 
            this.rtbDetail.BackColor = System.Drawing.Color.Black;
            this.rtbDetail.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbDetail.Cursor = System.Windows.Forms.Cursors.Default;
            this.rtbDetail.DetectUrls = false;
            this.rtbDetail.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.rtbDetail, "rtbDetail");
            this.rtbDetail.Name = "rtbDetail";
            this.rtbDetail.ReadOnly = true;
            // 
            // lblVersion
            // 
            this.lblVersion.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.ForeColor = System.Drawing.Color.GreenYellow;
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.UseCompatibleTextRendering = true;
            // 
            // pbLogo
            // 
            this.pbLogo.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.pbLogo, "pbLogo");
            this.pbLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbLogo.Image = CatalogueResource.logo;
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.TabStop = false;
            this.pbLogo.Click += new System.EventHandler(this.pbLogo_Click);
            // 
            // lblDetail
            // 
            this.lblDetail.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lblDetail, "lblDetail");
            this.lblDetail.Name = "lblDetail";
            // 
            // panUpdate
            // 
            this.panUpdate.BackColor = System.Drawing.Color.Transparent;
            this.panUpdate.BackgroundImage = CatalogueResource.PanelBack;
            resources.ApplyResources(this.panUpdate, "panUpdate");
            this.panUpdate.Controls.Add(this.pgbSLD);
            this.panUpdate.Controls.Add(this.dgvSLD);
            this.panUpdate.Controls.Add(this.btnDownloadUpd);
            this.panUpdate.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.panUpdate.Name = "panUpdate";
            // 
            // pgbSLD
            // 
            resources.ApplyResources(this.pgbSLD, "pgbSLD");
            this.pgbSLD.ForeColor = System.Drawing.Color.FromArgb(0, 94, 149);
            this.pgbSLD.Name = "pgbSLD";
            this.pgbSLD.Step = 1;
            // 
            // dgvSLD
            // 
            this.dgvSLD.AllowUserToAddRows = false;
            this.dgvSLD.AllowUserToDeleteRows = false;
            this.dgvSLD.AllowUserToResizeColumns = false;
            this.dgvSLD.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgvSLD, "dgvSLD");
            this.dgvSLD.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvSLD.BackgroundColor = System.Drawing.Color.White;
            this.dgvSLD.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvSLD.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSLD.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDate,
            this.colFilename,
            this.colNoAdded,
            this.colChanged,
            this.colRem,
            this.colInfo});
            this.dgvSLD.Name = "dgvSLD";
            this.dgvSLD.ReadOnly = true;
            this.dgvSLD.RowHeadersVisible = false;
            this.dgvSLD.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvSLD.RowTemplate.Height = 18;
            this.dgvSLD.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvSLD.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSLD.ShowCellErrors = false;
            this.dgvSLD.ShowCellToolTips = false;
            this.dgvSLD.ShowEditingIcon = false;
            this.dgvSLD.ShowRowErrors = false;
            this.dgvSLD.Paint += new System.Windows.Forms.PaintEventHandler(this.dgvSLD_Paint);
            // 
            // colDate
            // 
            this.colDate.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colDate, "colDate");
            this.colDate.Name = "colDate";
            this.colDate.ReadOnly = true;
            // 
            // colFilename
            // 
            this.colFilename.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colFilename, "colFilename");
            this.colFilename.Name = "colFilename";
            this.colFilename.ReadOnly = true;
            // 
            // colNoAdded
            // 
            this.colNoAdded.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colNoAdded, "colNoAdded");
            this.colNoAdded.Name = "colNoAdded";
            this.colNoAdded.ReadOnly = true;
            // 
            // colChanged
            // 
            this.colChanged.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colChanged, "colChanged");
            this.colChanged.Name = "colChanged";
            this.colChanged.ReadOnly = true;
            // 
            // colRem
            // 
            this.colRem.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colRem, "colRem");
            this.colRem.Name = "colRem";
            this.colRem.ReadOnly = true;
            // 
            // colInfo
            // 
            this.colInfo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colInfo, "colInfo");
            this.colInfo.Name = "colInfo";
            this.colInfo.ReadOnly = true;
            // 
            // btnDownloadUpd
            // 
            resources.ApplyResources(this.btnDownloadUpd, "btnDownloadUpd");
            this.btnDownloadUpd.BackColor = System.Drawing.Color.Transparent;
            this.btnDownloadUpd.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnDownloadUpd.ForeColor = System.Drawing.Color.FromArgb(95, 92, 92);
            this.btnDownloadUpd.Image = CatalogueResource.iconDownloadUpdate;
            this.btnDownloadUpd.Name = "btnDownloadUpd";
            this.ttToolTips.SetToolTip(this.btnDownloadUpd, CatalogueResource.DownloadButtonToolTip);
            this.btnDownloadUpd.UseVisualStyleBackColor = false;
            this.btnDownloadUpd.Click += new System.EventHandler(this.btnDownloadUpd_Click);
            // 
            // panManuf
            // 
            this.panManuf.BackColor = System.Drawing.Color.Transparent;
            this.panManuf.BackgroundImage = CatalogueResource.PanelBack;
            resources.ApplyResources(this.panManuf, "panManuf");
            this.panManuf.Controls.Add(this.lblMail);
            this.panManuf.Controls.Add(this.rtbManufText);
            this.panManuf.Controls.Add(this.htmlManufText);
            this.panManuf.Controls.Add(this.pbManufPic);
            this.panManuf.Controls.Add(this.lblWeb);
            this.panManuf.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.panManuf.Name = "panManuf";
            // 
            // lblMail
            // 
            this.lblMail.ActiveLinkColor = System.Drawing.Color.White;
            resources.ApplyResources(this.lblMail, "lblMail");
            this.lblMail.BackColor = System.Drawing.Color.Transparent;
            this.lblMail.ForeColor = System.Drawing.Color.White;
            this.lblMail.LinkColor = System.Drawing.Color.White;
            this.lblMail.Name = "lblMail";
            this.lblMail.VisitedLinkColor = System.Drawing.Color.White;
            this.lblMail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblMail_LinkClicked);
            // 
            // rtbManufText
            // 
            this.rtbManufText.BackColor = System.Drawing.Color.Black;
            this.rtbManufText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbManufText.Cursor = System.Windows.Forms.Cursors.Arrow;
            resources.ApplyResources(this.rtbManufText, "rtbManufText");
            this.rtbManufText.ForeColor = System.Drawing.Color.Black;
            this.rtbManufText.Name = "rtbManufText";
            this.rtbManufText.ReadOnly = true;
            this.rtbManufText.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.rtbManufText_LinkClicked);
            // 
            // htmlManufText
            // 
            resources.ApplyResources(this.htmlManufText, "htmlManufText");
            this.htmlManufText.Name = "htmlManufText";
            // 
            // pbManufPic
            // 
            resources.ApplyResources(this.pbManufPic, "pbManufPic");
            this.pbManufPic.Image = CatalogueResource.ManufPicture;
            this.pbManufPic.Name = "pbManufPic";
            this.pbManufPic.TabStop = false;
            // 
            // lblWeb
            // 
            resources.ApplyResources(this.lblWeb, "lblWeb");
            this.lblWeb.BackColor = System.Drawing.Color.Transparent;
            this.lblWeb.ForeColor = System.Drawing.Color.White;
            this.lblWeb.Name = "lblWeb";
            this.lblWeb.TabStop = true;
            this.lblWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblWeb_LinkClicked);
            // 
            // tabSearch
            // 
            this.tabSearch.BackColor = System.Drawing.Color.Transparent;
            this.tabSearch.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.tabSearch, "tabSearch");
            this.tabSearch.ForeColor = System.Drawing.Color.GreenYellow;
            this.tabSearch.Name = "tabSearch";
            this.tabSearch.Click += new System.EventHandler(this.tabSearch_Click);
            this.tabSearch.Paint += new System.Windows.Forms.PaintEventHandler(this.tab_Paint);
            // 
            // tabManuf
            // 
            this.tabManuf.BackColor = System.Drawing.Color.Transparent;
            this.tabManuf.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.tabManuf, "tabManuf");
            this.tabManuf.ForeColor = System.Drawing.Color.GreenYellow;
            this.tabManuf.Name = "tabManuf";
            this.tabManuf.Click += new System.EventHandler(this.tabManuf_Click);
            this.tabManuf.Paint += new System.Windows.Forms.PaintEventHandler(this.tab_Paint);
            // 
            // tabDetail
            // 
            this.tabDetail.BackColor = System.Drawing.Color.Transparent;
            this.tabDetail.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.tabDetail, "tabDetail");
            this.tabDetail.ForeColor = System.Drawing.Color.GreenYellow;
            this.tabDetail.Name = "tabDetail";
            this.tabDetail.Click += new System.EventHandler(this.tabDetail_Click);
            this.tabDetail.Paint += new System.Windows.Forms.PaintEventHandler(this.tab_Paint);
            // 
            // tabUpdate
            // 
            this.tabUpdate.BackColor = System.Drawing.Color.Transparent;
            this.tabUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.tabUpdate, "tabUpdate");
            this.tabUpdate.ForeColor = System.Drawing.Color.GreenYellow;
            this.tabUpdate.Name = "tabUpdate";
            this.tabUpdate.Click += new System.EventHandler(this.tabUpdate_Click);
            this.tabUpdate.Paint += new System.Windows.Forms.PaintEventHandler(this.tab_Paint);
            // 
            // ttToolTips
            // 
            this.ttToolTips.ShowAlways = true;
            // 
            // lblExit
            // 
            this.lblExit.ActiveLinkColor = System.Drawing.Color.Silver;
            resources.ApplyResources(this.lblExit, "lblExit");
            this.lblExit.BackColor = System.Drawing.Color.Transparent;
            this.lblExit.DisabledLinkColor = System.Drawing.Color.FromArgb(119, 93, 63);
            this.lblExit.ForeColor = System.Drawing.Color.FromArgb(119, 93, 63);
            this.lblExit.LinkColor = System.Drawing.Color.FromArgb(119, 93, 63);
            this.lblExit.Name = "lblExit";
            this.lblExit.TabStop = true;
            this.lblExit.VisitedLinkColor = System.Drawing.Color.FromArgb(119, 93, 63);
            this.lblExit.Click += new System.EventHandler(this.lblExit_Click);
            this.lblExit.MouseEnter += new System.EventHandler(this.lblClearSearch_Enter);
            this.lblExit.MouseLeave += new System.EventHandler(this.lblClearSearch_Leave);
            // 
            // picExit
            // 
            this.picExit.BackColor = System.Drawing.Color.Transparent;
            this.picExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picExit.Image = CatalogueResource.iconClose;
            resources.ApplyResources(this.picExit, "picExit");
            this.picExit.Name = "picExit";
            this.picExit.TabStop = false;
            this.picExit.Click += new System.EventHandler(this.picExit_Click);
            // 
            // pbNewUpdate
            // 
            this.pbNewUpdate.BackColor = System.Drawing.Color.Transparent;
            this.pbNewUpdate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pbNewUpdate.Image = CatalogueResource.DIAL_SPI_BadgeUpdate;
            resources.ApplyResources(this.pbNewUpdate, "pbNewUpdate");
            this.pbNewUpdate.Name = "pbNewUpdate";
            this.pbNewUpdate.TabStop = false;
            this.pbNewUpdate.Click += new System.EventHandler(this.tabUpdate_Click);
            // 
            // CheckUpdateTimer
            // 
            this.CheckUpdateTimer.Interval = 60000;
            this.CheckUpdateTimer.Tick += new System.EventHandler(this.CheckForUpdates);
            // 
            // Catalogue
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = CatalogueResource.background;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pbNewUpdate);
            this.Controls.Add(this.pbLogo);
            this.Controls.Add(this.picExit);
            this.Controls.Add(this.lblExit);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.tabSearch);
            this.Controls.Add(this.tabManuf);
            this.Controls.Add(this.tabDetail);
            this.Controls.Add(this.tabUpdate);
            this.Controls.Add(this.panManuf);
            this.Controls.Add(this.panSearch);
            this.Controls.Add(this.panUpdate);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Catalogue";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.dlgFrontend_FormClosing);
            this.Load += new System.EventHandler(this.Catalogue_Load);
            this.Move += new System.EventHandler(this.dlgFrontend_Move);
            this.panSearch.ResumeLayout(false);
            this.panSearch.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLDC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvResult)).EndInit();
            this.m_SearchContainer.ResumeLayout(false);
            this.m_SearchContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.panUpdate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSLD)).EndInit();
            this.panManuf.ResumeLayout(false);
            this.panManuf.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbManufPic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picExit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbNewUpdate)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel panSearch;
        private System.Windows.Forms.PictureBox pbLogo;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblDetail;
        private System.Windows.Forms.Panel panUpdate;
        private System.Windows.Forms.Panel panManuf;
        private System.Windows.Forms.Button btnAddArticleToUserDb;
        private System.Windows.Forms.Button btnUseArticleInDx;
        private System.Windows.Forms.RichTextBox rtbDetail;
        private System.Windows.Forms.Button btnDownloadUpd;
        private System.Windows.Forms.RichTextBox rtbManufText;
        private System.Windows.Forms.PictureBox pbManufPic;
        private System.Windows.Forms.Label lblFound;
        private System.Windows.Forms.Label tabSearch;
        private System.Windows.Forms.Label tabManuf;
        private System.Windows.Forms.Label tabDetail;
        private System.Windows.Forms.Label tabUpdate;
        private System.Windows.Forms.PictureBox pbPicture;
        private System.Windows.Forms.LinkLabel lblWeb;
        private System.Windows.Forms.LinkLabel lblMail;
        private System.Windows.Forms.DataGridView dgvSLD;
        private System.Windows.Forms.ToolTip ttToolTips;
        private System.Windows.Forms.ProgressBar pgbSLD;
        private System.Windows.Forms.PictureBox pbLDC;
        private System.Windows.Forms.LinkLabel lblExit;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFilename;
        private System.Windows.Forms.DataGridViewTextBoxColumn colNoAdded;
        private System.Windows.Forms.DataGridViewTextBoxColumn colChanged;
        private System.Windows.Forms.DataGridViewTextBoxColumn colRem;
        private System.Windows.Forms.DataGridViewTextBoxColumn colInfo;
        private System.Windows.Forms.PictureBox picExit;
        private System.Windows.Forms.DataGridView dgvResult;
        private NewDatabaseSupport.SearchContainer m_SearchContainer;
        private System.Windows.Forms.Button btnClearSearch;
        private System.Windows.Forms.Label lblSearch;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private NewDatabaseSupport.SearchBox searchBox1;
        private NewDatabaseSupport.SearchBox searchBox2;
        private NewDatabaseSupport.SearchBox searchBox3;
        private NewDatabaseSupport.SearchBox searchBox4;
        private NewDatabaseSupport.SearchBox searchBox5;
        private System.Windows.Forms.Button btnExportLdt;
        private System.Windows.Forms.FolderBrowserDialog ldtFolderBrowser;
        private System.Windows.Forms.Label lblSendToDialux;
        private System.Windows.Forms.Label lblAddTODB;
        private System.Windows.Forms.Label lblExportPhotometry;
        private ModelText.ModelEditControl.ScrollableControl htmlManufText;
        private System.Windows.Forms.Button btPdfCreator;
        private System.Windows.Forms.Label lbCreatePdf;
        private ModelText.ModelEditControl.ScrollableControl htmlDetailText;
        private System.Windows.Forms.PictureBox pbNewUpdate;
        private System.Windows.Forms.ToolTip UpdateToolTip;
        private System.Windows.Forms.Timer CheckUpdateTimer;
    }
}
