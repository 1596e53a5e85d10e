using System;
using System.Windows.Forms;

namespace Structure
{
  /// <summary>
  /// This panel handles the additional informations of a luminaire:
  /// texts 
  /// pictures
  /// pdfs
  /// </summary>
  public partial class AddInfoPanel : BasicToolPanel
  {
    /// <summary>
    /// Link boxes are read-only, so files arrive only by browsing or dropping.
    /// </summary>
    private void InitializeComponent()
    {
      this.tabInformation = new System.Windows.Forms.TabControl();
      this.tabPDFs = new System.Windows.Forms.TabPage();
      this.btnDeletePDF10 = new System.Windows.Forms.Button();
      this.cmbPDF10 = new System.Windows.Forms.ComboBox();
      this.btnOpenPDF10 = new System.Windows.Forms.Button();
      this.txtPDF10 = new System.Windows.Forms.TextBox();
      this.labelPDF10 = new System.Windows.Forms.Label();
      this.btnDeletePDF9 = new System.Windows.Forms.Button();
      this.btnDeletePDF8 = new System.Windows.Forms.Button();
      this.btnDeletePDF7 = new System.Windows.Forms.Button();
      this.btnDeletePDF6 = new System.Windows.Forms.Button();
      this.cmbPDF9 = new System.Windows.Forms.ComboBox();
      this.btnOpenPDF9 = new System.Windows.Forms.Button();
      this.txtPDF9 = new System.Windows.Forms.TextBox();
      this.labelPDF9 = new System.Windows.Forms.Label();
      this.cmbPDF8 = new System.Windows.Forms.ComboBox();
      this.btnOpenPDF8 = new System.Windows.Forms.Button();
      this.txtPDF8 = new System.Windows.Forms.TextBox();
      this.labelPDF8 = new System.Windows.Forms.Label();
      this.cmbPDF7 = new System.Windows.Forms.ComboBox();
      this.btnOpenPDF7 = new System.Windows.Forms.Button();
      this.txtPDF7 = new System.Windows.Forms.TextBox();
      this.labelPDF7 = new System.Windows.Forms.Label();
      this.cmbPDF6 = new System.Windows.Forms.ComboBox();
      this.btnOpenPDF6 = new System.Windows.Forms.Button();
      this.txtPDF6 = new System.Windows.Forms.TextBox();
      this.labelPDF6 = new System.Windows.Forms.Label();
      this.labelLanguage = new System.Windows.Forms.Label();
      this.cmbLanguage = new System.Windows.Forms.ComboBox();
      this.btnDeletePDF5 = new System.Windows.Forms.Button();
      this.btnDeletePDF4 = new System.Windows.Forms.Button();
      this.btnDeletePDF3 = new System.Windows.Forms.Button();
      this.btnDeletePDF2 = new System.Windows.Forms.Button();
      this.btnDeletePDF1 = new System.Windows.Forms.Button();
      this.cmbPDF5 = new System.Windows.Forms.ComboBox();
      this.btnOpenPDF5 = new System.Windows.Forms.Button();
      this.txtPDF5 = new System.Windows.Forms.TextBox();
      this.labelPDF5 = new System.Windows.Forms.Label();
      this.cmbPDF4 = new System.Windows.Forms.ComboBox();
      this.btnOpenPDF4 = new System.Windows.Forms.Button();
      this.txtPDF4 = new System.Windows.Forms.TextBox();
      this.labelPDF4 = new System.Windows.Forms.Label();
      this.cmbPDF3 = new System.Windows.Forms.ComboBox();
      this.btnOpenPDF3 = new System.Windows.Forms.Button();
      this.txtPDF3 = new System.Windows.Forms.TextBox();
      this.labelPDF3 = new System.Windows.Forms.Label();
      this.cmbPDF2 = new System.Windows.Forms.ComboBox();
      this.btnOpenPDF2 = new System.Windows.Forms.Button();
      this.txtPDF2 = new System.Windows.Forms.TextBox();
      this.labelPDF2 = new System.Windows.Forms.Label();
      this.cmbPDF1 = new System.Windows.Forms.ComboBox();
      this.btnOpenPDF1 = new System.Windows.Forms.Button();
      this.txtPDF1 = new System.Windows.Forms.TextBox();
      this.labelPDF1 = new System.Windows.Forms.Label();
      this.tabPictures = new System.Windows.Forms.TabPage();
      this.pic10 = new System.Windows.Forms.PictureBox();
      this.pic9 = new System.Windows.Forms.PictureBox();
      this.pic8 = new System.Windows.Forms.PictureBox();
      this.pic7 = new System.Windows.Forms.PictureBox();
      this.pic6 = new System.Windows.Forms.PictureBox();
      this.btnDeletePic10 = new System.Windows.Forms.Button();
      this.btnDeletePic9 = new System.Windows.Forms.Button();
      this.btnDeletePic8 = new System.Windows.Forms.Button();
      this.btnDeletePic7 = new System.Windows.Forms.Button();
      this.btnDeletePic6 = new System.Windows.Forms.Button();
      this.cmbPic10 = new System.Windows.Forms.ComboBox();
      this.btnOpenPic10 = new System.Windows.Forms.Button();
      this.txtPic10 = new System.Windows.Forms.TextBox();
      this.labelPic10 = new System.Windows.Forms.Label();
      this.cmbPic9 = new System.Windows.Forms.ComboBox();
      this.btnOpenPic9 = new System.Windows.Forms.Button();
      this.txtPic9 = new System.Windows.Forms.TextBox();
      this.labelPic9 = new System.Windows.Forms.Label();
      this.cmbPic8 = new System.Windows.Forms.ComboBox();
      this.btnOpenPic8 = new System.Windows.Forms.Button();
      this.txtPic8 = new System.Windows.Forms.TextBox();
      this.labelPic8 = new System.Windows.Forms.Label();
      this.cmbPic7 = new System.Windows.Forms.ComboBox();
      this.btnOpenPic7 = new System.Windows.Forms.Button();
      this.txtPic7 = new System.Windows.Forms.TextBox();
      this.labelPic7 = new System.Windows.Forms.Label();
      this.cmbPic6 = new System.Windows.Forms.ComboBox();
      this.btnOpenPic6 = new System.Windows.Forms.Button();
      this.txtPic6 = new System.Windows.Forms.TextBox();
      this.labelPic6 = new System.Windows.Forms.Label();
      this.pic5 = new System.Windows.Forms.PictureBox();
      this.pic4 = new System.Windows.Forms.PictureBox();
      this.pic3 = new System.Windows.Forms.PictureBox();
      this.pic2 = new System.Windows.Forms.PictureBox();
      this.pic1 = new System.Windows.Forms.PictureBox();
      this.labelLanguagePic = new System.Windows.Forms.Label();
      this.cmbLanguagePic = new System.Windows.Forms.ComboBox();
      this.btnDeletePic5 = new System.Windows.Forms.Button();
      this.btnDeletePic4 = new System.Windows.Forms.Button();
      this.btnDeletePic3 = new System.Windows.Forms.Button();
      this.btnDeletePic2 = new System.Windows.Forms.Button();
      this.btnDeletePic1 = new System.Windows.Forms.Button();
      this.cmbPic5 = new System.Windows.Forms.ComboBox();
      this.btnOpenPic5 = new System.Windows.Forms.Button();
      this.txtPic5 = new System.Windows.Forms.TextBox();
      this.labelPic5 = new System.Windows.Forms.Label();
      this.cmbPic4 = new System.Windows.Forms.ComboBox();
      this.btnOpenPic4 = new System.Windows.Forms.Button();
      this.txtPic4 = new System.Windows.Forms.TextBox();
      this.labelPic4 = new System.Windows.Forms.Label();
      this.cmbPic3 = new System.Windows.Forms.ComboBox();
      this.btnOpenPic3 = new System.Windows.Forms.Button();
      this.txtPic3 = new System.Windows.Forms.TextBox();
      this.labelPic3 = new System.Windows.Forms.Label();
      this.cmbPic2 = new System.Windows.Forms.ComboBox();
      this.btnOpenPic2 = new System.Windows.Forms.Button();
      this.txtPic2 = new System.Windows.Forms.TextBox();
      this.labelPic2 = new System.Windows.Forms.Label();
      this.cmbPic1 = new System.Windows.Forms.ComboBox();
      this.btnOpenPic1 = new System.Windows.Forms.Button();
      this.txtPic1 = new System.Windows.Forms.TextBox();
      this.labelPic1 = new System.Windows.Forms.Label();
      this.tabTexts = new System.Windows.Forms.TabPage();
      this.txtText19 = new System.Windows.Forms.TextBox();
      this.labelText19 = new System.Windows.Forms.Label();
      this.txtText18 = new System.Windows.Forms.TextBox();
      this.labelText18 = new System.Windows.Forms.Label();
      this.txtText17 = new System.Windows.Forms.TextBox();
      this.labelText17 = new System.Windows.Forms.Label();
      this.txtText16 = new System.Windows.Forms.TextBox();
      this.labelText16 = new System.Windows.Forms.Label();
      this.txtText15 = new System.Windows.Forms.TextBox();
      this.labelText15 = new System.Windows.Forms.Label();
      this.txtText14 = new System.Windows.Forms.TextBox();
      this.labelText14 = new System.Windows.Forms.Label();
      this.txtText20 = new System.Windows.Forms.TextBox();
      this.labelText20 = new System.Windows.Forms.Label();
      this.txtText13 = new System.Windows.Forms.TextBox();
      this.labelText13 = new System.Windows.Forms.Label();
      this.txtText11 = new System.Windows.Forms.TextBox();
      this.labelText11 = new System.Windows.Forms.Label();
      this.chkAllowWordWraps = new System.Windows.Forms.CheckBox();
      this.txtText10 = new System.Windows.Forms.TextBox();
      this.txtText12 = new System.Windows.Forms.TextBox();
      this.labelText10 = new System.Windows.Forms.Label();
      this.txtText9 = new System.Windows.Forms.TextBox();
      this.labelText9 = new System.Windows.Forms.Label();
      this.txtText8 = new System.Windows.Forms.TextBox();
      this.labelText8 = new System.Windows.Forms.Label();
      this.txtText7 = new System.Windows.Forms.TextBox();
      this.labelText7 = new System.Windows.Forms.Label();
      this.txtText6 = new System.Windows.Forms.TextBox();
      this.labelText6 = new System.Windows.Forms.Label();
      this.txtText5 = new System.Windows.Forms.TextBox();
      this.labelText5 = new System.Windows.Forms.Label();
      this.txtText4 = new System.Windows.Forms.TextBox();
      this.labelText4 = new System.Windows.Forms.Label();
      this.txtText3 = new System.Windows.Forms.TextBox();
      this.labelText3 = new System.Windows.Forms.Label();
      this.txtText2 = new System.Windows.Forms.TextBox();
      this.labelText2 = new System.Windows.Forms.Label();
      this.txtText1 = new System.Windows.Forms.TextBox();
      this.labelText1 = new System.Windows.Forms.Label();
      this.labelText12 = new System.Windows.Forms.Label();
      this.openPDFDialog = new System.Windows.Forms.OpenFileDialog();
      this.openPictureDialog = new System.Windows.Forms.OpenFileDialog();
      this.tabInformation.SuspendLayout();
      this.tabPDFs.SuspendLayout();
      this.tabPictures.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pic10)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pic9)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pic8)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pic7)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pic6)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pic5)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pic4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pic3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pic2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pic1)).BeginInit();
      this.tabTexts.SuspendLayout();
      this.SuspendLayout();
      //
      // tabInformation
      //
      this.tabInformation.Anchor = (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                  | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.tabInformation.Controls.Add(this.tabPDFs);
      this.tabInformation.Controls.Add(this.tabPictures);
      this.tabInformation.Controls.Add(this.tabTexts);
      this.tabInformation.Location = new System.Drawing.Point(3, 3);
      this.tabInformation.Name = "tabInformation";
      this.tabInformation.SelectedIndex = 0;
      this.tabInformation.Size = new System.Drawing.Size(404, 449);
      this.tabInformation.TabIndex = 0;
      this.tabInformation.SelectedIndexChanged += new System.EventHandler(this.tabInformation_SelectedIndexChanged);
      this.tabInformation.TabIndexChanged += new System.EventHandler(this.tabInformation_TabIndexChanged);
      //
      // tabPDFs
      //
      this.tabPDFs.AutoScroll = true;
      this.tabPDFs.Controls.Add(this.btnDeletePDF10);
      this.tabPDFs.Controls.Add(this.cmbPDF10);
      this.tabPDFs.Controls.Add(this.btnOpenPDF10);
      this.tabPDFs.Controls.Add(this.txtPDF10);
      this.tabPDFs.Controls.Add(this.labelPDF10);
      this.tabPDFs.Controls.Add(this.btnDeletePDF9);
      this.tabPDFs.Controls.Add(this.btnDeletePDF8);
      this.tabPDFs.Controls.Add(this.btnDeletePDF7);
      this.tabPDFs.Controls.Add(this.btnDeletePDF6);
      this.tabPDFs.Controls.Add(this.cmbPDF9);
      this.tabPDFs.Controls.Add(this.btnOpenPDF9);
      this.tabPDFs.Controls.Add(this.txtPDF9);
      this.tabPDFs.Controls.Add(this.labelPDF9);
      this.tabPDFs.Controls.Add(this.cmbPDF8);
      this.tabPDFs.Controls.Add(this.btnOpenPDF8);
      this.tabPDFs.Controls.Add(this.txtPDF8);
      this.tabPDFs.Controls.Add(this.labelPDF8);
      this.tabPDFs.Controls.Add(this.cmbPDF7);
      this.tabPDFs.Controls.Add(this.btnOpenPDF7);
      this.tabPDFs.Controls.Add(this.txtPDF7);
      this.tabPDFs.Controls.Add(this.labelPDF7);
      this.tabPDFs.Controls.Add(this.cmbPDF6);
      this.tabPDFs.Controls.Add(this.btnOpenPDF6);
      this.tabPDFs.Controls.Add(this.txtPDF6);
      this.tabPDFs.Controls.Add(this.labelPDF6);
      this.tabPDFs.Controls.Add(this.labelLanguage);
      this.tabPDFs.Controls.Add(this.cmbLanguage);
      this.tabPDFs.Controls.Add(this.btnDeletePDF5);
      this.tabPDFs.Controls.Add(this.btnDeletePDF4);
      this.tabPDFs.Controls.Add(this.btnDeletePDF3);
      this.tabPDFs.Controls.Add(this.btnDeletePDF2);
      this.tabPDFs.Controls.Add(this.btnDeletePDF1);
      this.tabPDFs.Controls.Add(this.cmbPDF5);
      this.tabPDFs.Controls.Add(this.btnOpenPDF5);
      this.tabPDFs.Controls.Add(this.txtPDF5);
      this.tabPDFs.Controls.Add(this.labelPDF5);
      this.tabPDFs.Controls.Add(this.cmbPDF4);
      this.tabPDFs.Controls.Add(this.btnOpenPDF4);
      this.tabPDFs.Controls.Add(this.txtPDF4);
      this.tabPDFs.Controls.Add(this.labelPDF4);
      this.tabPDFs.Controls.Add(this.cmbPDF3);
      this.tabPDFs.Controls.Add(this.btnOpenPDF3);
      this.tabPDFs.Controls.Add(this.txtPDF3);
      this.tabPDFs.Controls.Add(this.labelPDF3);
      this.tabPDFs.Controls.Add(this.cmbPDF2);
      this.tabPDFs.Controls.Add(this.btnOpenPDF2);
      this.tabPDFs.Controls.Add(this.txtPDF2);
      this.tabPDFs.Controls.Add(this.labelPDF2);
      this.tabPDFs.Controls.Add(this.cmbPDF1);
      this.tabPDFs.Controls.Add(this.btnOpenPDF1);
      this.tabPDFs.Controls.Add(this.txtPDF1);
      this.tabPDFs.Controls.Add(this.labelPDF1);
      this.tabPDFs.Location = new System.Drawing.Point(4, 22);
      this.tabPDFs.Name = "tabPDFs";
      this.tabPDFs.Padding = new System.Windows.Forms.Padding(3);
      this.tabPDFs.Size = new System.Drawing.Size(396, 423);
      this.tabPDFs.TabIndex = 0;
      this.tabPDFs.Text = "PDFs";
      this.tabPDFs.UseVisualStyleBackColor = true;
      //
      // btnDeletePDF10
      //
      this.btnDeletePDF10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDeletePDF10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDeletePDF10.ForeColor = System.Drawing.Color.Red;
      this.btnDeletePDF10.Location = new System.Drawing.Point(353, 746);
      this.btnDeletePDF10.Name = "btnDeletePDF10";
      this.btnDeletePDF10.Size = new System.Drawing.Size(20, 23);
      this.btnDeletePDF10.TabIndex = 49;
      this.btnDeletePDF10.Text = "X";
      this.btnDeletePDF10.UseVisualStyleBackColor = true;
      this.btnDeletePDF10.Click += new System.EventHandler(this.btnDeletePDF10_Click);
      //
      // cmbPDF10
      //
      this.cmbPDF10.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.cmbPDF10.FormattingEnabled = true;
      this.cmbPDF10.Location = new System.Drawing.Point(9, 773);
      this.cmbPDF10.Name = "cmbPDF10";
      this.cmbPDF10.Size = new System.Drawing.Size(364, 21);
      this.cmbPDF10.TabIndex = 39;
      this.cmbPDF10.SelectedIndexChanged += new System.EventHandler(this.cmbPDF10_SelectedIndexChanged);
      //
      // btnOpenPDF10
      //
      this.btnOpenPDF10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOpenPDF10.Location = new System.Drawing.Point(320, 746);
      this.btnOpenPDF10.Name = "btnOpenPDF10";
      this.btnOpenPDF10.Size = new System.Drawing.Size(27, 23);
      this.btnOpenPDF10.TabIndex = 38;
      this.btnOpenPDF10.Text = "...";
      this.btnOpenPDF10.UseVisualStyleBackColor = true;
      this.btnOpenPDF10.Click += new System.EventHandler(this.btnOpenPDF10_Click);
      //
      // txtPDF10
      //
      this.txtPDF10.AllowDrop = true;
      this.txtPDF10.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.txtPDF10.Location = new System.Drawing.Point(9, 745);
      this.txtPDF10.Name = "txtPDF10";
      this.txtPDF10.ReadOnly = true;
      this.txtPDF10.Size = new System.Drawing.Size(305, 20);
      this.txtPDF10.TabIndex = 37;
      this.txtPDF10.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtPDF2_DragDrop);
      this.txtPDF10.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtPDF2_DragEnter);
      //
      // labelPDF10
      //
      this.labelPDF10.AutoSize = true;
      this.labelPDF10.Location = new System.Drawing.Point(6, 730);
      this.labelPDF10.Name = "labelPDF10";
      this.labelPDF10.Size = new System.Drawing.Size(43, 13);
      this.labelPDF10.TabIndex = 36;
      this.labelPDF10.Text = "PDF10:";
      //
      // btnDeletePDF9
      //
      this.btnDeletePDF9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDeletePDF9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDeletePDF9.ForeColor = System.Drawing.Color.Red;
      this.btnDeletePDF9.Location = new System.Drawing.Point(353, 671);
      this.btnDeletePDF9.Name = "btnDeletePDF9";
      this.btnDeletePDF9.Size = new System.Drawing.Size(20, 23);
      this.btnDeletePDF9.TabIndex = 48;
      this.btnDeletePDF9.Text = "X";
      this.btnDeletePDF9.UseVisualStyleBackColor = true;
      this.btnDeletePDF9.Click += new System.EventHandler(this.btnDeletePDF9_Click);
      //
      // btnDeletePDF8
      //
      this.btnDeletePDF8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDeletePDF8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDeletePDF8.ForeColor = System.Drawing.Color.Red;
      this.btnDeletePDF8.Location = new System.Drawing.Point(353, 594);
      this.btnDeletePDF8.Name = "btnDeletePDF8";
      this.btnDeletePDF8.Size = new System.Drawing.Size(20, 23);
      this.btnDeletePDF8.TabIndex = 47;
      this.btnDeletePDF8.Text = "X";
      this.btnDeletePDF8.UseVisualStyleBackColor = true;
      this.btnDeletePDF8.Click += new System.EventHandler(this.btnDeletePDF8_Click);
      //
      // btnDeletePDF7
      //
      this.btnDeletePDF7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDeletePDF7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDeletePDF7.ForeColor = System.Drawing.Color.Red;
      this.btnDeletePDF7.Location = new System.Drawing.Point(353, 518);
      this.btnDeletePDF7.Name = "btnDeletePDF7";
      this.btnDeletePDF7.Size = new System.Drawing.Size(20, 23);
      this.btnDeletePDF7.TabIndex = 46;
      this.btnDeletePDF7.Text = "X";
      this.btnDeletePDF7.UseVisualStyleBackColor = true;
      this.btnDeletePDF7.Click += new System.EventHandler(this.btnDeletePDF7_Click);
      //
      // btnDeletePDF6
      //
      this.btnDeletePDF6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDeletePDF6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDeletePDF6.ForeColor = System.Drawing.Color.Red;
      this.btnDeletePDF6.Location = new System.Drawing.Point(353, 442);
      this.btnDeletePDF6.Name = "btnDeletePDF6";
      this.btnDeletePDF6.Size = new System.Drawing.Size(20, 23);
      this.btnDeletePDF6.TabIndex = 45;
      this.btnDeletePDF6.Text = "X";
      this.btnDeletePDF6.UseVisualStyleBackColor = true;
      this.btnDeletePDF6.Click += new System.EventHandler(this.btnDeletePDF6_Click);
      //
      // cmbPDF9
      //
      this.cmbPDF9.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.cmbPDF9.FormattingEnabled = true;
      this.cmbPDF9.Location = new System.Drawing.Point(9, 698);
      this.cmbPDF9.Name = "cmbPDF9";
      this.cmbPDF9.Size = new System.Drawing.Size(364, 21);
      this.cmbPDF9.TabIndex = 35;
      this.cmbPDF9.SelectedIndexChanged += new System.EventHandler(this.cmbPDF9_SelectedIndexChanged);
      //
      // btnOpenPDF9
      //
      this.btnOpenPDF9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOpenPDF9.Location = new System.Drawing.Point(320, 671);
      this.btnOpenPDF9.Name = "btnOpenPDF9";
      this.btnOpenPDF9.Size = new System.Drawing.Size(27, 23);
      this.btnOpenPDF9.TabIndex = 34;
      this.btnOpenPDF9.Text = "...";
      this.btnOpenPDF9.UseVisualStyleBackColor = true;
      this.btnOpenPDF9.Click += new System.EventHandler(this.btnOpenPDF9_Click);
      //
      // txtPDF9
      //
      this.txtPDF9.AllowDrop = true;
      this.txtPDF9.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.txtPDF9.Location = new System.Drawing.Point(9, 670);
      this.txtPDF9.Name = "txtPDF9";
      this.txtPDF9.ReadOnly = true;
      this.txtPDF9.Size = new System.Drawing.Size(305, 20);
      this.txtPDF9.TabIndex = 33;
      this.txtPDF9.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtPDF2_DragDrop);
      this.txtPDF9.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtPDF2_DragEnter);
      //
      // labelPDF9
      //
      this.labelPDF9.AutoSize = true;
      this.labelPDF9.Location = new System.Drawing.Point(6, 655);
      this.labelPDF9.Name = "labelPDF9";
      this.labelPDF9.Size = new System.Drawing.Size(37, 13);
      this.labelPDF9.TabIndex = 32;
      this.labelPDF9.Text = "PDF9:";
      //
      // cmbPDF8
      //
      this.cmbPDF8.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.cmbPDF8.FormattingEnabled = true;
      this.cmbPDF8.Location = new System.Drawing.Point(9, 621);
      this.cmbPDF8.Name = "cmbPDF8";
      this.cmbPDF8.Size = new System.Drawing.Size(364, 21);
      this.cmbPDF8.TabIndex = 31;
      this.cmbPDF8.SelectedIndexChanged += new System.EventHandler(this.cmbPDF8_SelectedIndexChanged);
      //
      // btnOpenPDF8
      //
      this.btnOpenPDF8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOpenPDF8.Location = new System.Drawing.Point(320, 594);
      this.btnOpenPDF8.Name = "btnOpenPDF8";
      this.btnOpenPDF8.Size = new System.Drawing.Size(27, 23);
      this.btnOpenPDF8.TabIndex = 30;
      this.btnOpenPDF8.Text = "...";
      this.btnOpenPDF8.UseVisualStyleBackColor = true;
      this.btnOpenPDF8.Click += new System.EventHandler(this.btnOpenPDF8_Click);
      //
      // txtPDF8
      //
      this.txtPDF8.AllowDrop = true;
      this.txtPDF8.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.txtPDF8.Location = new System.Drawing.Point(9, 593);
      this.txtPDF8.Name = "txtPDF8";
      this.txtPDF8.ReadOnly = true;
      this.txtPDF8.Size = new System.Drawing.Size(305, 20);
      this.txtPDF8.TabIndex = 29;
      this.txtPDF8.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtPDF2_DragDrop);
      this.txtPDF8.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtPDF2_DragEnter);
      //
      // labelPDF8
      //
      this.labelPDF8.AutoSize = true;
      this.labelPDF8.Location = new System.Drawing.Point(6, 578);
      this.labelPDF8.Name = "labelPDF8";
      this.labelPDF8.Size = new System.Drawing.Size(37, 13);
      this.labelPDF8.TabIndex = 28;
      this.labelPDF8.Text = "PDF8:";
      //
      // cmbPDF7
      //
      this.cmbPDF7.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.cmbPDF7.FormattingEnabled = true;
      this.cmbPDF7.Location = new System.Drawing.Point(9, 545);
      this.cmbPDF7.Name = "cmbPDF7";
      this.cmbPDF7.Size = new System.Drawing.Size(364, 21);
      this.cmbPDF7.TabIndex = 27;
      this.cmbPDF7.SelectedIndexChanged += new System.EventHandler(this.cmbPDF7_SelectedIndexChanged);
      //
      // btnOpenPDF7
      //
      this.btnOpenPDF7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOpenPDF7.Location = new System.Drawing.Point(320, 518);
      this.btnOpenPDF7.Name = "btnOpenPDF7";
      this.btnOpenPDF7.Size = new System.Drawing.Size(27, 23);
      this.btnOpenPDF7.TabIndex = 26;
      this.btnOpenPDF7.Text = "...";
      this.btnOpenPDF7.UseVisualStyleBackColor = true;
      this.btnOpenPDF7.Click += new System.EventHandler(this.btnOpenPDF7_Click);
      //
      // txtPDF7
      //
      this.txtPDF7.AllowDrop = true;
      this.txtPDF7.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.txtPDF7.Location = new System.Drawing.Point(9, 517);
      this.txtPDF7.Name = "txtPDF7";
      this.txtPDF7.ReadOnly = true;
      this.txtPDF7.Size = new System.Drawing.Size(305, 20);
      this.txtPDF7.TabIndex = 25;
      this.txtPDF7.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtPDF2_DragDrop);
      this.txtPDF7.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtPDF2_DragEnter);
      //
      // labelPDF7
      //
      this.labelPDF7.AutoSize = true;
      this.labelPDF7.Location = new System.Drawing.Point(6, 502);
      this.labelPDF7.Name = "labelPDF7";
      this.labelPDF7.Size = new System.Drawing.Size(37, 13);
      this.labelPDF7.TabIndex = 24;
      this.labelPDF7.Text = "PDF7:";
      //
      // cmbPDF6
      //
      this.cmbPDF6.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.cmbPDF6.FormattingEnabled = true;
      this.cmbPDF6.Location = new System.Drawing.Point(9, 468);
      this.cmbPDF6.Name = "cmbPDF6";
      this.cmbPDF6.Size = new System.Drawing.Size(364, 21);
      this.cmbPDF6.TabIndex = 23;
      this.cmbPDF6.SelectedIndexChanged += new System.EventHandler(this.cmbPDF6_SelectedIndexChanged);
      //
      // btnOpenPDF6
      //
      this.btnOpenPDF6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOpenPDF6.Location = new System.Drawing.Point(320, 442);
      this.btnOpenPDF6.Name = "btnOpenPDF6";
      this.btnOpenPDF6.Size = new System.Drawing.Size(27, 23);
      this.btnOpenPDF6.TabIndex = 22;
      this.btnOpenPDF6.Text = "...";
      this.btnOpenPDF6.UseVisualStyleBackColor = true;
      this.btnOpenPDF6.Click += new System.EventHandler(this.btnOpenPDF6_Click);
      //
      // txtPDF6
      //
      this.txtPDF6.AllowDrop = true;
      this.txtPDF6.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.txtPDF6.Location = new System.Drawing.Point(9, 441);
      this.txtPDF6.Name = "txtPDF6";
      this.txtPDF6.ReadOnly = true;
      this.txtPDF6.Size = new System.Drawing.Size(305, 20);
      this.txtPDF6.TabIndex = 21;
      this.txtPDF6.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtPDF2_DragDrop);
      this.txtPDF6.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtPDF2_DragEnter);
      //
      // labelPDF6
      //
      this.labelPDF6.AutoSize = true;
      this.labelPDF6.Location = new System.Drawing.Point(6, 425);
      this.labelPDF6.Name = "labelPDF6";
      this.labelPDF6.Size = new System.Drawing.Size(37, 13);
      this.labelPDF6.TabIndex = 20;
      this.labelPDF6.Text = "PDF6:";
      //
      // labelLanguage
      //
      this.labelLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.labelLanguage.AutoSize = true;
      this.labelLanguage.Location = new System.Drawing.Point(91, 3);
      this.labelLanguage.Name = "labelLanguage";
      this.labelLanguage.Size = new System.Drawing.Size(58, 13);
      this.labelLanguage.TabIndex = 50;
      this.labelLanguage.Text = "Language:";
      //
      // cmbLanguage
      //
      this.cmbLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.cmbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbLanguage.FormattingEnabled = true;
      this.cmbLanguage.Location = new System.Drawing.Point(94, 19);
      this.cmbLanguage.Name = "cmbLanguage";
      this.cmbLanguage.Size = new System.Drawing.Size(141, 21);
      this.cmbLanguage.TabIndex = 51;
      this.cmbLanguage.SelectedIndexChanged += new System.EventHandler(this.cmbLanguage_SelectedIndexChanged);
      //
      // btnDeletePDF5
      //
      this.btnDeletePDF5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDeletePDF5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDeletePDF5.ForeColor = System.Drawing.Color.Red;
      this.btnDeletePDF5.Location = new System.Drawing.Point(353, 366);
      this.btnDeletePDF5.Name = "btnDeletePDF5";
      this.btnDeletePDF5.Size = new System.Drawing.Size(20, 23);
      this.btnDeletePDF5.TabIndex = 44;
      this.btnDeletePDF5.Text = "X";
      this.btnDeletePDF5.UseVisualStyleBackColor = true;
      this.btnDeletePDF5.Click += new System.EventHandler(this.btnDeletePDF5_Click);
      //
      // btnDeletePDF4
      //
      this.btnDeletePDF4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDeletePDF4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDeletePDF4.ForeColor = System.Drawing.Color.Red;
      this.btnDeletePDF4.Location = new System.Drawing.Point(353, 289);
      this.btnDeletePDF4.Name = "btnDeletePDF4";
      this.btnDeletePDF4.Size = new System.Drawing.Size(20, 23);
      this.btnDeletePDF4.TabIndex = 43;
      this.btnDeletePDF4.Text = "X";
      this.btnDeletePDF4.UseVisualStyleBackColor = true;
      this.btnDeletePDF4.Click += new System.EventHandler(this.btnDeletePDF4_Click);
      //
      // btnDeletePDF3
      //
      this.btnDeletePDF3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDeletePDF3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDeletePDF3.ForeColor = System.Drawing.Color.Red;
      this.btnDeletePDF3.Location = new System.Drawing.Point(353, 212);
      this.btnDeletePDF3.Name = "btnDeletePDF3";
      this.btnDeletePDF3.Size = new System.Drawing.Size(20, 23);
      this.btnDeletePDF3.TabIndex = 42;
      this.btnDeletePDF3.Text = "X";
      this.btnDeletePDF3.UseVisualStyleBackColor = true;
      this.btnDeletePDF3.Click += new System.EventHandler(this.btnDeletePDF3_Click);
      //
      // btnDeletePDF2
      //
      this.btnDeletePDF2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDeletePDF2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDeletePDF2.ForeColor = System.Drawing.Color.Red;
      this.btnDeletePDF2.Location = new System.Drawing.Point(353, 136);
      this.btnDeletePDF2.Name = "btnDeletePDF2";
      this.btnDeletePDF2.Size = new System.Drawing.Size(20, 23);
      this.btnDeletePDF2.TabIndex = 41;
      this.btnDeletePDF2.Text = "X";
      this.btnDeletePDF2.UseVisualStyleBackColor = true;
      this.btnDeletePDF2.Click += new System.EventHandler(this.btnDeletePDF2_Click);
      //
      // btnDeletePDF1
      //
      this.btnDeletePDF1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDeletePDF1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDeletePDF1.ForeColor = System.Drawing.Color.Red;
      this.btnDeletePDF1.Location = new System.Drawing.Point(353, 60);
      this.btnDeletePDF1.Name = "btnDeletePDF1";
      this.btnDeletePDF1.Size = new System.Drawing.Size(20, 23);
      this.btnDeletePDF1.TabIndex = 40;
      this.btnDeletePDF1.Text = "X";
      this.btnDeletePDF1.UseVisualStyleBackColor = true;
      this.btnDeletePDF1.Click += new System.EventHandler(this.btnDeletePDF1_Click);
      //
      // cmbPDF5
      //
      this.cmbPDF5.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.cmbPDF5.FormattingEnabled = true;
      this.cmbPDF5.Location = new System.Drawing.Point(9, 393);
      this.cmbPDF5.Name = "cmbPDF5";
      this.cmbPDF5.Size = new System.Drawing.Size(364, 21);
      this.cmbPDF5.TabIndex = 19;
      this.cmbPDF5.SelectedIndexChanged += new System.EventHandler(this.cmbPDF5_SelectedIndexChanged);
      //
      // btnOpenPDF5
      //
      this.btnOpenPDF5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOpenPDF5.Location = new System.Drawing.Point(320, 366);
      this.btnOpenPDF5.Name = "btnOpenPDF5";
      this.btnOpenPDF5.Size = new System.Drawing.Size(27, 23);
      this.btnOpenPDF5.TabIndex = 18;
      this.btnOpenPDF5.Text = "...";
      this.btnOpenPDF5.UseVisualStyleBackColor = true;
      this.btnOpenPDF5.Click += new System.EventHandler(this.btnOpenPDF5_Click);
      //
      // txtPDF5
      //
      this.txtPDF5.AllowDrop = true;
      this.txtPDF5.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.txtPDF5.Location = new System.Drawing.Point(9, 364);
      this.txtPDF5.Name = "txtPDF5";
      this.txtPDF5.ReadOnly = true;
      this.txtPDF5.Size = new System.Drawing.Size(305, 20);
      this.txtPDF5.TabIndex = 17;
      this.txtPDF5.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtPDF2_DragDrop);
      this.txtPDF5.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtPDF2_DragEnter);
      //
      // labelPDF5
      //
      this.labelPDF5.AutoSize = true;
      this.labelPDF5.Location = new System.Drawing.Point(6, 350);
      this.labelPDF5.Name = "labelPDF5";
      this.labelPDF5.Size = new System.Drawing.Size(37, 13);
      this.labelPDF5.TabIndex = 16;
      this.labelPDF5.Text = "PDF5:";
      //
      // cmbPDF4
      //
      this.cmbPDF4.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.cmbPDF4.FormattingEnabled = true;
      this.cmbPDF4.Location = new System.Drawing.Point(9, 316);
      this.cmbPDF4.Name = "cmbPDF4";
      this.cmbPDF4.Size = new System.Drawing.Size(364, 21);
      this.cmbPDF4.TabIndex = 15;
      this.cmbPDF4.SelectedIndexChanged += new System.EventHandler(this.cmbPDF4_SelectedIndexChanged);
      //
      // btnOpenPDF4
      //
      this.btnOpenPDF4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOpenPDF4.Location = new System.Drawing.Point(320, 289);
      this.btnOpenPDF4.Name = "btnOpenPDF4";
      this.btnOpenPDF4.Size = new System.Drawing.Size(27, 23);
      this.btnOpenPDF4.TabIndex = 14;
      this.btnOpenPDF4.Text = "...";
      this.btnOpenPDF4.UseVisualStyleBackColor = true;
      this.btnOpenPDF4.Click += new System.EventHandler(this.btnOpenPDF4_Click);
      //
      // txtPDF4
      //
      this.txtPDF4.AllowDrop = true;
      this.txtPDF4.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.txtPDF4.Location = new System.Drawing.Point(9, 289);
      this.txtPDF4.Name = "txtPDF4";
      this.txtPDF4.ReadOnly = true;
      this.txtPDF4.Size = new System.Drawing.Size(305, 20);
      this.txtPDF4.TabIndex = 13;
      this.txtPDF4.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtPDF2_DragDrop);
      this.txtPDF4.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtPDF2_DragEnter);
      //
      // labelPDF4
      //
      this.labelPDF4.AutoSize = true;
      this.labelPDF4.Location = new System.Drawing.Point(6, 273);
      this.labelPDF4.Name = "labelPDF4";
      this.labelPDF4.Size = new System.Drawing.Size(37, 13);
      this.labelPDF4.TabIndex = 12;
      this.labelPDF4.Text = "PDF4:";
      //
      // cmbPDF3
      //
      this.cmbPDF3.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.cmbPDF3.FormattingEnabled = true;
      this.cmbPDF3.Location = new System.Drawing.Point(9, 239);
      this.cmbPDF3.Name = "cmbPDF3";
      this.cmbPDF3.Size = new System.Drawing.Size(364, 21);
      this.cmbPDF3.TabIndex = 11;
      this.cmbPDF3.SelectedIndexChanged += new System.EventHandler(this.cmbPDF3_SelectedIndexChanged);
      //
      // btnOpenPDF3
      //
      this.btnOpenPDF3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOpenPDF3.Location = new System.Drawing.Point(320, 212);
      this.btnOpenPDF3.Name = "btnOpenPDF3";
      this.btnOpenPDF3.Size = new System.Drawing.Size(27, 23);
      this.btnOpenPDF3.TabIndex = 10;
      this.btnOpenPDF3.Text = "...";
      this.btnOpenPDF3.UseVisualStyleBackColor = true;
      this.btnOpenPDF3.Click += new System.EventHandler(this.btnOpenPDF3_Click);
      //
      // txtPDF3
      //
      this.txtPDF3.AllowDrop = true;
      this.txtPDF3.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.txtPDF3.Location = new System.Drawing.Point(9, 212);
      this.txtPDF3.Name = "txtPDF3";
      this.txtPDF3.ReadOnly = true;
      this.txtPDF3.Size = new System.Drawing.Size(305, 20);
      this.txtPDF3.TabIndex = 9;
      this.txtPDF3.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtPDF2_DragDrop);
      this.txtPDF3.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtPDF2_DragEnter);
      //
      // labelPDF3
      //
      this.labelPDF3.AutoSize = true;
      this.labelPDF3.Location = new System.Drawing.Point(6, 196);
      this.labelPDF3.Name = "labelPDF3";
      this.labelPDF3.Size = new System.Drawing.Size(37, 13);
      this.labelPDF3.TabIndex = 8;
      this.labelPDF3.Text = "PDF3:";
      //
      // cmbPDF2
      //
      this.cmbPDF2.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.cmbPDF2.FormattingEnabled = true;
      this.cmbPDF2.Location = new System.Drawing.Point(9, 163);
      this.cmbPDF2.Name = "cmbPDF2";
      this.cmbPDF2.Size = new System.Drawing.Size(364, 21);
      this.cmbPDF2.TabIndex = 7;
      this.cmbPDF2.SelectedIndexChanged += new System.EventHandler(this.cmbPDF2_SelectedIndexChanged);
      //
      // btnOpenPDF2
      //
      this.btnOpenPDF2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOpenPDF2.Location = new System.Drawing.Point(320, 136);
      this.btnOpenPDF2.Name = "btnOpenPDF2";
      this.btnOpenPDF2.Size = new System.Drawing.Size(27, 23);
      this.btnOpenPDF2.TabIndex = 6;
      this.btnOpenPDF2.Text = "...";
      this.btnOpenPDF2.UseVisualStyleBackColor = true;
      this.btnOpenPDF2.Click += new System.EventHandler(this.btnOpenPDF2_Click);
      //
      // txtPDF2
      //
      this.txtPDF2.AllowDrop = true;
      this.txtPDF2.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.txtPDF2.Location = new System.Drawing.Point(9, 136);
      this.txtPDF2.Name = "txtPDF2";
      this.txtPDF2.ReadOnly = true;
      this.txtPDF2.Size = new System.Drawing.Size(305, 20);
      this.txtPDF2.TabIndex = 5;
      this.txtPDF2.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtPDF2_DragDrop);
      this.txtPDF2.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtPDF2_DragEnter);
      //
      // labelPDF2
      //
      this.labelPDF2.AutoSize = true;
      this.labelPDF2.Location = new System.Drawing.Point(6, 120);
      this.labelPDF2.Name = "labelPDF2";
      this.labelPDF2.Size = new System.Drawing.Size(37, 13);
      this.labelPDF2.TabIndex = 4;
      this.labelPDF2.Text = "PDF2:";
      //
      // cmbPDF1
      //
      this.cmbPDF1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.cmbPDF1.FormattingEnabled = true;
      this.cmbPDF1.Location = new System.Drawing.Point(9, 86);
      this.cmbPDF1.Name = "cmbPDF1";
      this.cmbPDF1.Size = new System.Drawing.Size(364, 21);
      this.cmbPDF1.TabIndex = 3;
      this.cmbPDF1.SelectedIndexChanged += new System.EventHandler(this.cmbPDF1_SelectedIndexChanged);
      //
      // btnOpenPDF1
      //
      this.btnOpenPDF1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOpenPDF1.Location = new System.Drawing.Point(320, 60);
      this.btnOpenPDF1.Name = "btnOpenPDF1";
      this.btnOpenPDF1.Size = new System.Drawing.Size(27, 23);
      this.btnOpenPDF1.TabIndex = 2;
      this.btnOpenPDF1.Text = "...";
      this.btnOpenPDF1.UseVisualStyleBackColor = true;
      this.btnOpenPDF1.Click += new System.EventHandler(this.btnOpenPDF1_Click);
      //
      // txtPDF1
      //
      this.txtPDF1.AllowDrop = true;
      this.txtPDF1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.txtPDF1.Location = new System.Drawing.Point(9, 60);
      this.txtPDF1.Name = "txtPDF1";
      this.txtPDF1.ReadOnly = true;
      this.txtPDF1.Size = new System.Drawing.Size(305, 20);
      this.txtPDF1.TabIndex = 1;
      this.txtPDF1.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtPDF2_DragDrop);
      this.txtPDF1.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtPDF2_DragEnter);
      //
      // labelPDF1
      //
      this.labelPDF1.AutoSize = true;
      this.labelPDF1.Location = new System.Drawing.Point(6, 43);
      this.labelPDF1.Name = "labelPDF1";
      this.labelPDF1.Size = new System.Drawing.Size(37, 13);
      this.labelPDF1.TabIndex = 0;
      this.labelPDF1.Text = "PDF1:";
      //
      // tabPictures
      //
      this.tabPictures.AutoScroll = true;
      this.tabPictures.Controls.Add(this.pic10);
      this.tabPictures.Controls.Add(this.pic9);
      this.tabPictures.Controls.Add(this.pic8);
      this.tabPictures.Controls.Add(this.pic7);
      this.tabPictures.Controls.Add(this.pic6);
      this.tabPictures.Controls.Add(this.btnDeletePic10);
      this.tabPictures.Controls.Add(this.btnDeletePic9);
      this.tabPictures.Controls.Add(this.btnDeletePic8);
      this.tabPictures.Controls.Add(this.btnDeletePic7);
      this.tabPictures.Controls.Add(this.btnDeletePic6);
      this.tabPictures.Controls.Add(this.cmbPic10);
      this.tabPictures.Controls.Add(this.btnOpenPic10);
      this.tabPictures.Controls.Add(this.txtPic10);
      this.tabPictures.Controls.Add(this.labelPic10);
      this.tabPictures.Controls.Add(this.cmbPic9);
      this.tabPictures.Controls.Add(this.btnOpenPic9);
      this.tabPictures.Controls.Add(this.txtPic9);
      this.tabPictures.Controls.Add(this.labelPic9);
      this.tabPictures.Controls.Add(this.cmbPic8);
      this.tabPictures.Controls.Add(this.btnOpenPic8);
      this.tabPictures.Controls.Add(this.txtPic8);
      this.tabPictures.Controls.Add(this.labelPic8);
      this.tabPictures.Controls.Add(this.cmbPic7);
      this.tabPictures.Controls.Add(this.btnOpenPic7);
      this.tabPictures.Controls.Add(this.txtPic7);
      this.tabPictures.Controls.Add(this.labelPic7);
      this.tabPictures.Controls.Add(this.cmbPic6);
      this.tabPictures.Controls.Add(this.btnOpenPic6);
      this.tabPictures.Controls.Add(this.txtPic6);
      this.tabPictures.Controls.Add(this.labelPic6);
      this.tabPictures.Controls.Add(this.pic5);
      this.tabPictures.Controls.Add(this.pic4);
      this.tabPictures.Controls.Add(this.pic3);
      this.tabPictures.Controls.Add(this.pic2);
      this.tabPictures.Controls.Add(this.pic1);
      this.tabPictures.Controls.Add(this.labelLanguagePic);
      this.tabPictures.Controls.Add(this.cmbLanguagePic);
      this.tabPictures.Controls.Add(this.btnDeletePic5);
      this.tabPictures.Controls.Add(this.btnDeletePic4);
      this.tabPictures.Controls.Add(this.btnDeletePic3);
      this.tabPictures.Controls.Add(this.btnDeletePic2);
      this.tabPictures.Controls.Add(this.btnDeletePic1);
      this.tabPictures.Controls.Add(this.cmbPic5);
      this.tabPictures.Controls.Add(this.btnOpenPic5);
      this.tabPictures.Controls.Add(this.txtPic5);
      this.tabPictures.Controls.Add(this.labelPic5);
      this.tabPictures.Controls.Add(this.cmbPic4);
      this.tabPictures.Controls.Add(this.btnOpenPic4);
      this.tabPictures.Controls.Add(this.txtPic4);
      this.tabPictures.Controls.Add(this.labelPic4);
      this.tabPictures.Controls.Add(this.cmbPic3);
      this.tabPictures.Controls.Add(this.btnOpenPic3);
      this.tabPictures.Controls.Add(this.txtPic3);
      this.tabPictures.Controls.Add(this.labelPic3);
      this.tabPictures.Controls.Add(this.cmbPic2);
      this.tabPictures.Controls.Add(this.btnOpenPic2);
      this.tabPictures.Controls.Add(this.txtPic2);
      this.tabPictures.Controls.Add(this.labelPic2);
      this.tabPictures.Controls.Add(this.cmbPic1);
      this.tabPictures.Controls.Add(this.btnOpenPic1);
      this.tabPictures.Controls.Add(this.txtPic1);
      this.tabPictures.Controls.Add(this.labelPic1);
      this.tabPictures.Location = new System.Drawing.Point(4, 22);
      this.tabPictures.Name = "tabPictures";
      this.tabPictures.Padding = new System.Windows.Forms.Padding(3);
      this.tabPictures.Size = new System.Drawing.Size(396, 423);
      this.tabPictures.TabIndex = 2;
      this.tabPictures.Text = "Pictures";
      this.tabPictures.UseVisualStyleBackColor = true;
      this.tabPictures.Click += new System.EventHandler(this.tabPictures_Click);
      //
      // pic10
      //
      this.pic10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.pic10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pic10.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pic10.Location = new System.Drawing.Point(309, 732);
      this.pic10.Name = "pic10";
      this.pic10.Size = new System.Drawing.Size(64, 64);
      this.pic10.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.pic10.TabIndex = 66;
      this.pic10.TabStop = false;
      this.pic10.Click += new System.EventHandler(this.pic10_Click);
      //
      // pic9
      //
      this.pic9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.pic9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pic9.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pic9.Location = new System.Drawing.Point(309, 655);
      this.pic9.Name = "pic9";
      this.pic9.Size = new System.Drawing.Size(64, 64);
      this.pic9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.pic9.TabIndex = 65;
      this.pic9.TabStop = false;
      this.pic9.Click += new System.EventHandler(this.pic9_Click);
      //
      // pic8
      //
      this.pic8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.pic8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pic8.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pic8.Location = new System.Drawing.Point(309, 579);
      this.pic8.Name = "pic8";
      this.pic8.Size = new System.Drawing.Size(64, 64);
      this.pic8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.pic8.TabIndex = 64;
      this.pic8.TabStop = false;
      this.pic8.Click += new System.EventHandler(this.pic8_Click);
      //
      // pic7
      //
      this.pic7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.pic7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pic7.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pic7.Location = new System.Drawing.Point(309, 502);
      this.pic7.Name = "pic7";
      this.pic7.Size = new System.Drawing.Size(64, 64);
      this.pic7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.pic7.TabIndex = 63;
      this.pic7.TabStop = false;
      this.pic7.Click += new System.EventHandler(this.pic7_Click);
      //
      // pic6
      //
      this.pic6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.pic6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pic6.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pic6.Location = new System.Drawing.Point(309, 425);
      this.pic6.Name = "pic6";
      this.pic6.Size = new System.Drawing.Size(64, 64);
      this.pic6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.pic6.TabIndex = 62;
      this.pic6.TabStop = false;
      this.pic6.Click += new System.EventHandler(this.pic6_Click);
      //
      // btnDeletePic10
      //
      this.btnDeletePic10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDeletePic10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDeletePic10.ForeColor = System.Drawing.Color.Red;
      this.btnDeletePic10.Location = new System.Drawing.Point(283, 744);
      this.btnDeletePic10.Name = "btnDeletePic10";
      this.btnDeletePic10.Size = new System.Drawing.Size(20, 23);
      this.btnDeletePic10.TabIndex = 49;
      this.btnDeletePic10.Text = "X";
      this.btnDeletePic10.UseVisualStyleBackColor = true;
      this.btnDeletePic10.Click += new System.EventHandler(this.btnDeletePic10_Click);
      //
      // btnDeletePic9
      //
      this.btnDeletePic9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDeletePic9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDeletePic9.ForeColor = System.Drawing.Color.Red;
      this.btnDeletePic9.Location = new System.Drawing.Point(283, 667);
      this.btnDeletePic9.Name = "btnDeletePic9";
      this.btnDeletePic9.Size = new System.Drawing.Size(20, 23);
      this.btnDeletePic9.TabIndex = 48;
      this.btnDeletePic9.Text = "X";
      this.btnDeletePic9.UseVisualStyleBackColor = true;
      this.btnDeletePic9.Click += new System.EventHandler(this.btnDeletePic9_Click);
      //
      // btnDeletePic8
      //
      this.btnDeletePic8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDeletePic8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDeletePic8.ForeColor = System.Drawing.Color.Red;
      this.btnDeletePic8.Location = new System.Drawing.Point(283, 590);
      this.btnDeletePic8.Name = "btnDeletePic8";
      this.btnDeletePic8.Size = new System.Drawing.Size(20, 23);
      this.btnDeletePic8.TabIndex = 47;
      this.btnDeletePic8.Text = "X";
      this.btnDeletePic8.UseVisualStyleBackColor = true;
      this.btnDeletePic8.Click += new System.EventHandler(this.btnDeletePic8_Click);
      //
      // btnDeletePic7
      //
      this.btnDeletePic7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDeletePic7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDeletePic7.ForeColor = System.Drawing.Color.Red;
      this.btnDeletePic7.Location = new System.Drawing.Point(283, 514);
      this.btnDeletePic7.Name = "btnDeletePic7";
      this.btnDeletePic7.Size = new System.Drawing.Size(20, 23);
      this.btnDeletePic7.TabIndex = 46;
      this.btnDeletePic7.Text = "X";
      this.btnDeletePic7.UseVisualStyleBackColor = true;
      this.btnDeletePic7.Click += new System.EventHandler(this.btnDeletePic7_Click);
      //
      // btnDeletePic6
      //
      this.btnDeletePic6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDeletePic6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDeletePic6.ForeColor = System.Drawing.Color.Red;
      this.btnDeletePic6.Location = new System.Drawing.Point(283, 438);
      this.btnDeletePic6.Name = "btnDeletePic6";
      this.btnDeletePic6.Size = new System.Drawing.Size(20, 23);
      this.btnDeletePic6.TabIndex = 45;
      this.btnDeletePic6.Text = "X";
      this.btnDeletePic6.UseVisualStyleBackColor = true;
      this.btnDeletePic6.Click += new System.EventHandler(this.btnDeletePic6_Click);
      //
      // cmbPic10
      //
      this.cmbPic10.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.cmbPic10.FormattingEnabled = true;
      this.cmbPic10.Location = new System.Drawing.Point(9, 774);
      this.cmbPic10.Name = "cmbPic10";
      this.cmbPic10.Size = new System.Drawing.Size(294, 21);
      this.cmbPic10.TabIndex = 39;
      this.cmbPic10.SelectedIndexChanged += new System.EventHandler(this.cmbPic10_SelectedIndexChanged);
      //
      // btnOpenPic10
      //
      this.btnOpenPic10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOpenPic10.Location = new System.Drawing.Point(250, 744);
      this.btnOpenPic10.Name = "btnOpenPic10";
      this.btnOpenPic10.Size = new System.Drawing.Size(27, 23);
      this.btnOpenPic10.TabIndex = 38;
      this.btnOpenPic10.Text = "...";
      this.btnOpenPic10.UseVisualStyleBackColor = true;
      this.btnOpenPic10.Click += new System.EventHandler(this.btnOpenPic10_Click);
      //
      // txtPic10
      //
      this.txtPic10.AllowDrop = true;
      this.txtPic10.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.txtPic10.Location = new System.Drawing.Point(9, 747);
      this.txtPic10.Name = "txtPic10";
      this.txtPic10.ReadOnly = true;
      this.txtPic10.Size = new System.Drawing.Size(235, 20);
      this.txtPic10.TabIndex = 37;
      this.txtPic10.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtPic1_DragDrop);
      this.txtPic10.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtPic1_DragEnter);
      //
      // labelPic10
      //
      this.labelPic10.AutoSize = true;
      this.labelPic10.Location = new System.Drawing.Point(6, 731);
      this.labelPic10.Name = "labelPic10";
      this.labelPic10.Size = new System.Drawing.Size(58, 13);
      this.labelPic10.TabIndex = 36;
      this.labelPic10.Text = "Picture 10:";
      //
      // cmbPic9
      //
      this.cmbPic9.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.cmbPic9.FormattingEnabled = true;
      this.cmbPic9.Location = new System.Drawing.Point(9, 697);
      this.cmbPic9.Name = "cmbPic9";
      this.cmbPic9.Size = new System.Drawing.Size(294, 21);
      this.cmbPic9.TabIndex = 35;
      this.cmbPic9.SelectedIndexChanged += new System.EventHandler(this.cmbPic9_SelectedIndexChanged);
      //
      // btnOpenPic9
      //
      this.btnOpenPic9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOpenPic9.Location = new System.Drawing.Point(250, 667);
      this.btnOpenPic9.Name = "btnOpenPic9";
      this.btnOpenPic9.Size = new System.Drawing.Size(27, 23);
      this.btnOpenPic9.TabIndex = 34;
      this.btnOpenPic9.Text = "...";
      this.btnOpenPic9.UseVisualStyleBackColor = true;
      this.btnOpenPic9.Click += new System.EventHandler(this.btnOpenPic9_Click);
      //
      // txtPic9
      //
      this.txtPic9.AllowDrop = true;
      this.txtPic9.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.txtPic9.Location = new System.Drawing.Point(9, 670);
      this.txtPic9.Name = "txtPic9";
      this.txtPic9.ReadOnly = true;
      this.txtPic9.Size = new System.Drawing.Size(235, 20);
      this.txtPic9.TabIndex = 33;
      this.txtPic9.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtPic1_DragDrop);
      this.txtPic9.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtPic1_DragEnter);
      //
      // labelPic9
      //
      this.labelPic9.AutoSize = true;
      this.labelPic9.Location = new System.Drawing.Point(6, 654);
      this.labelPic9.Name = "labelPic9";
      this.labelPic9.Size = new System.Drawing.Size(52, 13);
      this.labelPic9.TabIndex = 32;
      this.labelPic9.Text = "Picture 9:";
      //
      // cmbPic8
      //
      this.cmbPic8.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.cmbPic8.FormattingEnabled = true;
      this.cmbPic8.Location = new System.Drawing.Point(9, 620);
      this.cmbPic8.Name = "cmbPic8";
      this.cmbPic8.Size = new System.Drawing.Size(294, 21);
      this.cmbPic8.TabIndex = 31;
      this.cmbPic8.SelectedIndexChanged += new System.EventHandler(this.cmbPic8_SelectedIndexChanged);
      //
      // btnOpenPic8
      //
      this.btnOpenPic8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOpenPic8.Location = new System.Drawing.Point(250, 590);
      this.btnOpenPic8.Name = "btnOpenPic8";
      this.btnOpenPic8.Size = new System.Drawing.Size(27, 23);
      this.btnOpenPic8.TabIndex = 30;
      this.btnOpenPic8.Text = "...";
      this.btnOpenPic8.UseVisualStyleBackColor = true;
      this.btnOpenPic8.Click += new System.EventHandler(this.btnOpenPic8_Click);
      //
      // txtPic8
      //
      this.txtPic8.AllowDrop = true;
      this.txtPic8.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.txtPic8.Location = new System.Drawing.Point(9, 593);
      this.txtPic8.Name = "txtPic8";
      this.txtPic8.ReadOnly = true;
      this.txtPic8.Size = new System.Drawing.Size(235, 20);
      this.txtPic8.TabIndex = 29;
      this.txtPic8.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtPic1_DragDrop);
      this.txtPic8.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtPic1_DragEnter);
      //
      // labelPic8
      //
      this.labelPic8.AutoSize = true;
      this.labelPic8.Location = new System.Drawing.Point(6, 577);
      this.labelPic8.Name = "labelPic8";
      this.labelPic8.Size = new System.Drawing.Size(52, 13);
      this.labelPic8.TabIndex = 28;
      this.labelPic8.Text = "Picture 8:";
      //
      // cmbPic7
      //
      this.cmbPic7.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.cmbPic7.FormattingEnabled = true;
      this.cmbPic7.Location = new System.Drawing.Point(9, 544);
      this.cmbPic7.Name = "cmbPic7";
      this.cmbPic7.Size = new System.Drawing.Size(294, 21);
      this.cmbPic7.TabIndex = 27;
      this.cmbPic7.SelectedIndexChanged += new System.EventHandler(this.cmbPic7_SelectedIndexChanged);
      //
      // btnOpenPic7
      //
      this.btnOpenPic7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOpenPic7.Location = new System.Drawing.Point(250, 514);
      this.btnOpenPic7.Name = "btnOpenPic7";
      this.btnOpenPic7.Size = new System.Drawing.Size(27, 23);
      this.btnOpenPic7.TabIndex = 26;
      this.btnOpenPic7.Text = "...";
      this.btnOpenPic7.UseVisualStyleBackColor = true;
      this.btnOpenPic7.Click += new System.EventHandler(this.btnOpenPic7_Click);
      //
      // txtPic7
      //
      this.txtPic7.AllowDrop = true;
      this.txtPic7.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.txtPic7.Location = new System.Drawing.Point(9, 517);
      this.txtPic7.Name = "txtPic7";
      this.txtPic7.ReadOnly = true;
      this.txtPic7.Size = new System.Drawing.Size(235, 20);
      this.txtPic7.TabIndex = 25;
      this.txtPic7.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtPic1_DragDrop);
      this.txtPic7.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtPic1_DragEnter);
      //
      // labelPic7
      //
      this.labelPic7.AutoSize = true;
      this.labelPic7.Location = new System.Drawing.Point(6, 501);
      this.labelPic7.Name = "labelPic7";
      this.labelPic7.Size = new System.Drawing.Size(52, 13);
      this.labelPic7.TabIndex = 24;
      this.labelPic7.Text = "Picture 7:";
      //
      // cmbPic6
      //
      this.cmbPic6.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.cmbPic6.FormattingEnabled = true;
      this.cmbPic6.Location = new System.Drawing.Point(9, 467);
      this.cmbPic6.Name = "cmbPic6";
      this.cmbPic6.Size = new System.Drawing.Size(294, 21);
      this.cmbPic6.TabIndex = 23;
      this.cmbPic6.SelectedIndexChanged += new System.EventHandler(this.cmbPic6_SelectedIndexChanged);
      //
      // btnOpenPic6
      //
      this.btnOpenPic6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOpenPic6.Location = new System.Drawing.Point(250, 438);
      this.btnOpenPic6.Name = "btnOpenPic6";
      this.btnOpenPic6.Size = new System.Drawing.Size(27, 23);
      this.btnOpenPic6.TabIndex = 22;
      this.btnOpenPic6.Text = "...";
      this.btnOpenPic6.UseVisualStyleBackColor = true;
      this.btnOpenPic6.Click += new System.EventHandler(this.btnOpenPic6_Click);
      //
      // txtPic6
      //
      this.txtPic6.AllowDrop = true;
      this.txtPic6.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.txtPic6.Location = new System.Drawing.Point(9, 441);
      this.txtPic6.Name = "txtPic6";
      this.txtPic6.ReadOnly = true;
      this.txtPic6.Size = new System.Drawing.Size(235, 20);
      this.txtPic6.TabIndex = 21;
      this.txtPic6.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtPic1_DragDrop);
      this.txtPic6.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtPic1_DragEnter);
      //
      // labelPic6
      //
      this.labelPic6.AutoSize = true;
      this.labelPic6.Location = new System.Drawing.Point(6, 425);
      this.labelPic6.Name = "labelPic6";
      this.labelPic6.Size = new System.Drawing.Size(52, 13);
      this.labelPic6.TabIndex = 20;
      this.labelPic6.Text = "Picture 6:";
      //
      // pic5
      //
      this.pic5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.pic5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pic5.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pic5.Location = new System.Drawing.Point(309, 351);
      this.pic5.Name = "pic5";
      this.pic5.Size = new System.Drawing.Size(64, 64);
      this.pic5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.pic5.TabIndex = 36;
      this.pic5.TabStop = false;
      this.pic5.Click += new System.EventHandler(this.pic5_Click);
      //
      // pic4
      //
      this.pic4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.pic4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pic4.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pic4.Location = new System.Drawing.Point(309, 274);
      this.pic4.Name = "pic4";
      this.pic4.Size = new System.Drawing.Size(64, 64);
      this.pic4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.pic4.TabIndex = 35;
      this.pic4.TabStop = false;
      this.pic4.Click += new System.EventHandler(this.pic4_Click);
      //
      // pic3
      //
      this.pic3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.pic3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pic3.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pic3.Location = new System.Drawing.Point(309, 198);
      this.pic3.Name = "pic3";
      this.pic3.Size = new System.Drawing.Size(64, 64);
      this.pic3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.pic3.TabIndex = 34;
      this.pic3.TabStop = false;
      this.pic3.Click += new System.EventHandler(this.pic3_Click);
      //
      // pic2
      //
      this.pic2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.pic2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pic2.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pic2.Location = new System.Drawing.Point(309, 121);
      this.pic2.Name = "pic2";
      this.pic2.Size = new System.Drawing.Size(64, 64);
      this.pic2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.pic2.TabIndex = 33;
      this.pic2.TabStop = false;
      this.pic2.Click += new System.EventHandler(this.pic2_Click);
      //
      // pic1
      //
      this.pic1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.pic1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pic1.Cursor = System.Windows.Forms.Cursors.Hand;
      this.pic1.Location = new System.Drawing.Point(309, 44);
      this.pic1.Name = "pic1";
      this.pic1.Size = new System.Drawing.Size(64, 64);
      this.pic1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.pic1.TabIndex = 32;
      this.pic1.TabStop = false;
      this.pic1.Click += new System.EventHandler(this.pic1_Click);
      //
      // labelLanguagePic
      //
      this.labelLanguagePic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.labelLanguagePic.AutoSize = true;
      this.labelLanguagePic.Location = new System.Drawing.Point(92, 3);
      this.labelLanguagePic.Name = "labelLanguagePic";
      this.labelLanguagePic.Size = new System.Drawing.Size(58, 13);
      this.labelLanguagePic.TabIndex = 50;
      this.labelLanguagePic.Text = "Language:";
      //
      // cmbLanguagePic
      //
      this.cmbLanguagePic.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.cmbLanguagePic.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbLanguagePic.FormattingEnabled = true;
      this.cmbLanguagePic.Location = new System.Drawing.Point(95, 19);
      this.cmbLanguagePic.Name = "cmbLanguagePic";
      this.cmbLanguagePic.Size = new System.Drawing.Size(141, 21);
      this.cmbLanguagePic.TabIndex = 51;
      this.cmbLanguagePic.SelectedIndexChanged += new System.EventHandler(this.cmbLanguagePic_SelectedIndexChanged);
      //
      // btnDeletePic5
      //
      this.btnDeletePic5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDeletePic5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDeletePic5.ForeColor = System.Drawing.Color.Red;
      this.btnDeletePic5.Location = new System.Drawing.Point(283, 363);
      this.btnDeletePic5.Name = "btnDeletePic5";
      this.btnDeletePic5.Size = new System.Drawing.Size(20, 23);
      this.btnDeletePic5.TabIndex = 44;
      this.btnDeletePic5.Text = "X";
      this.btnDeletePic5.UseVisualStyleBackColor = true;
      this.btnDeletePic5.Click += new System.EventHandler(this.btnDeletePic5_Click);
      //
      // btnDeletePic4
      //
      this.btnDeletePic4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDeletePic4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDeletePic4.ForeColor = System.Drawing.Color.Red;
      this.btnDeletePic4.Location = new System.Drawing.Point(283, 286);
      this.btnDeletePic4.Name = "btnDeletePic4";
      this.btnDeletePic4.Size = new System.Drawing.Size(20, 23);
      this.btnDeletePic4.TabIndex = 43;
      this.btnDeletePic4.Text = "X";
      this.btnDeletePic4.UseVisualStyleBackColor = true;
      this.btnDeletePic4.Click += new System.EventHandler(this.btnDeletePic4_Click);
      //
      // btnDeletePic3
      //
      this.btnDeletePic3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDeletePic3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDeletePic3.ForeColor = System.Drawing.Color.Red;
      this.btnDeletePic3.Location = new System.Drawing.Point(283, 209);
      this.btnDeletePic3.Name = "btnDeletePic3";
      this.btnDeletePic3.Size = new System.Drawing.Size(20, 23);
      this.btnDeletePic3.TabIndex = 42;
      this.btnDeletePic3.Text = "X";
      this.btnDeletePic3.UseVisualStyleBackColor = true;
      this.btnDeletePic3.Click += new System.EventHandler(this.btnDeletePic3_Click);
      //
      // btnDeletePic2
      //
      this.btnDeletePic2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDeletePic2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDeletePic2.ForeColor = System.Drawing.Color.Red;
      this.btnDeletePic2.Location = new System.Drawing.Point(283, 133);
      this.btnDeletePic2.Name = "btnDeletePic2";
      this.btnDeletePic2.Size = new System.Drawing.Size(20, 23);
      this.btnDeletePic2.TabIndex = 41;
      this.btnDeletePic2.Text = "X";
      this.btnDeletePic2.UseVisualStyleBackColor = true;
      this.btnDeletePic2.Click += new System.EventHandler(this.btnDeletePic2_Click);
      //
      // btnDeletePic1
      //
      this.btnDeletePic1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnDeletePic1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnDeletePic1.ForeColor = System.Drawing.Color.Red;
      this.btnDeletePic1.Location = new System.Drawing.Point(283, 57);
      this.btnDeletePic1.Name = "btnDeletePic1";
      this.btnDeletePic1.Size = new System.Drawing.Size(20, 23);
      this.btnDeletePic1.TabIndex = 40;
      this.btnDeletePic1.Text = "X";
      this.btnDeletePic1.UseVisualStyleBackColor = true;
      this.btnDeletePic1.Click += new System.EventHandler(this.btnDeletePic1_Click);
      //
      // cmbPic5
      //
      this.cmbPic5.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.cmbPic5.FormattingEnabled = true;
      this.cmbPic5.Location = new System.Drawing.Point(9, 393);
      this.cmbPic5.Name = "cmbPic5";
      this.cmbPic5.Size = new System.Drawing.Size(294, 21);
      this.cmbPic5.TabIndex = 19;
      this.cmbPic5.SelectedIndexChanged += new System.EventHandler(this.cmbPic5_SelectedIndexChanged);
      //
      // btnOpenPic5
      //
      this.btnOpenPic5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOpenPic5.Location = new System.Drawing.Point(250, 363);
      this.btnOpenPic5.Name = "btnOpenPic5";
      this.btnOpenPic5.Size = new System.Drawing.Size(27, 23);
      this.btnOpenPic5.TabIndex = 18;
      this.btnOpenPic5.Text = "...";
      this.btnOpenPic5.UseVisualStyleBackColor = true;
      this.btnOpenPic5.Click += new System.EventHandler(this.btnOpenPic5_Click);
      //
      // txtPic5
      //
      this.txtPic5.AllowDrop = true;
      this.txtPic5.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.txtPic5.Location = new System.Drawing.Point(9, 366);
      this.txtPic5.Name = "txtPic5";
      this.txtPic5.ReadOnly = true;
      this.txtPic5.Size = new System.Drawing.Size(235, 20);
      this.txtPic5.TabIndex = 17;
      this.txtPic5.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtPic1_DragDrop);
      this.txtPic5.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtPic1_DragEnter);
      //
      // labelPic5
      //
      this.labelPic5.AutoSize = true;
      this.labelPic5.Location = new System.Drawing.Point(6, 350);
      this.labelPic5.Name = "labelPic5";
      this.labelPic5.Size = new System.Drawing.Size(52, 13);
      this.labelPic5.TabIndex = 16;
      this.labelPic5.Text = "Picture 5:";
      //
      // cmbPic4
      //
      this.cmbPic4.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.cmbPic4.FormattingEnabled = true;
      this.cmbPic4.Location = new System.Drawing.Point(9, 316);
      this.cmbPic4.Name = "cmbPic4";
      this.cmbPic4.Size = new System.Drawing.Size(294, 21);
      this.cmbPic4.TabIndex = 15;
      this.cmbPic4.SelectedIndexChanged += new System.EventHandler(this.cmbPic4_SelectedIndexChanged);
      //
      // btnOpenPic4
      //
      this.btnOpenPic4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOpenPic4.Location = new System.Drawing.Point(250, 286);
      this.btnOpenPic4.Name = "btnOpenPic4";
      this.btnOpenPic4.Size = new System.Drawing.Size(27, 23);
      this.btnOpenPic4.TabIndex = 14;
      this.btnOpenPic4.Text = "...";
      this.btnOpenPic4.UseVisualStyleBackColor = true;
      this.btnOpenPic4.Click += new System.EventHandler(this.btnOpenPic4_Click);
      //
      // txtPic4
      //
      this.txtPic4.AllowDrop = true;
      this.txtPic4.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.txtPic4.Location = new System.Drawing.Point(9, 289);
      this.txtPic4.Name = "txtPic4";
      this.txtPic4.ReadOnly = true;
      this.txtPic4.Size = new System.Drawing.Size(235, 20);
      this.txtPic4.TabIndex = 13;
      this.txtPic4.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtPic1_DragDrop);
      this.txtPic4.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtPic1_DragEnter);
      //
      // labelPic4
      //
      this.labelPic4.AutoSize = true;
      this.labelPic4.Location = new System.Drawing.Point(6, 273);
      this.labelPic4.Name = "labelPic4";
      this.labelPic4.Size = new System.Drawing.Size(52, 13);
      this.labelPic4.TabIndex = 12;
      this.labelPic4.Text = "Picture 4:";
      //
      // cmbPic3
      //
      this.cmbPic3.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.cmbPic3.FormattingEnabled = true;
      this.cmbPic3.Location = new System.Drawing.Point(9, 239);
      this.cmbPic3.Name = "cmbPic3";
      this.cmbPic3.Size = new System.Drawing.Size(294, 21);
      this.cmbPic3.TabIndex = 11;
      this.cmbPic3.SelectedIndexChanged += new System.EventHandler(this.cmbPic3_SelectedIndexChanged);
      //
      // btnOpenPic3
      //
      this.btnOpenPic3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOpenPic3.Location = new System.Drawing.Point(250, 209);
      this.btnOpenPic3.Name = "btnOpenPic3";
      this.btnOpenPic3.Size = new System.Drawing.Size(27, 23);
      this.btnOpenPic3.TabIndex = 10;
      this.btnOpenPic3.Text = "...";
      this.btnOpenPic3.UseVisualStyleBackColor = true;
      this.btnOpenPic3.Click += new System.EventHandler(this.btnOpenPic3_Click);
      //
      // txtPic3
      //
      this.txtPic3.AllowDrop = true;
      this.txtPic3.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.txtPic3.Location = new System.Drawing.Point(9, 212);
      this.txtPic3.Name = "txtPic3";
      this.txtPic3.ReadOnly = true;
      this.txtPic3.Size = new System.Drawing.Size(235, 20);
      this.txtPic3.TabIndex = 9;
      this.txtPic3.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtPic1_DragDrop);
      this.txtPic3.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtPic1_DragEnter);
      //
      // labelPic3
      //
      this.labelPic3.AutoSize = true;
      this.labelPic3.Location = new System.Drawing.Point(6, 196);
      this.labelPic3.Name = "labelPic3";
      this.labelPic3.Size = new System.Drawing.Size(52, 13);
      this.labelPic3.TabIndex = 8;
      this.labelPic3.Text = "Picture 3:";
      //
      // cmbPic2
      //
      this.cmbPic2.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.cmbPic2.FormattingEnabled = true;
      this.cmbPic2.Location = new System.Drawing.Point(9, 163);
      this.cmbPic2.Name = "cmbPic2";
      this.cmbPic2.Size = new System.Drawing.Size(294, 21);
      this.cmbPic2.TabIndex = 7;
      this.cmbPic2.SelectedIndexChanged += new System.EventHandler(this.cmbPic2_SelectedIndexChanged);
      //
      // btnOpenPic2
      //
      this.btnOpenPic2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOpenPic2.Location = new System.Drawing.Point(250, 133);
      this.btnOpenPic2.Name = "btnOpenPic2";
      this.btnOpenPic2.Size = new System.Drawing.Size(27, 23);
      this.btnOpenPic2.TabIndex = 6;
      this.btnOpenPic2.Text = "...";
      this.btnOpenPic2.UseVisualStyleBackColor = true;
      this.btnOpenPic2.Click += new System.EventHandler(this.btnOpenPic2_Click);
      //
      // txtPic2
      //
      this.txtPic2.AllowDrop = true;
      this.txtPic2.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.txtPic2.Location = new System.Drawing.Point(9, 136);
      this.txtPic2.Name = "txtPic2";
      this.txtPic2.ReadOnly = true;
      this.txtPic2.Size = new System.Drawing.Size(235, 20);
      this.txtPic2.TabIndex = 5;
      this.txtPic2.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtPic1_DragDrop);
      this.txtPic2.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtPic1_DragEnter);
      //
      // labelPic2
      //
      this.labelPic2.AutoSize = true;
      this.labelPic2.Location = new System.Drawing.Point(6, 120);
      this.labelPic2.Name = "labelPic2";
      this.labelPic2.Size = new System.Drawing.Size(52, 13);
      this.labelPic2.TabIndex = 4;
      this.labelPic2.Text = "Picture 2:";
      //
      // cmbPic1
      //
      this.cmbPic1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.cmbPic1.FormattingEnabled = true;
      this.cmbPic1.Location = new System.Drawing.Point(9, 86);
      this.cmbPic1.Name = "cmbPic1";
      this.cmbPic1.Size = new System.Drawing.Size(294, 21);
      this.cmbPic1.TabIndex = 3;
      this.cmbPic1.SelectedIndexChanged += new System.EventHandler(this.cmbPic1_SelectedIndexChanged);
      //
      // btnOpenPic1
      //
      this.btnOpenPic1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOpenPic1.Location = new System.Drawing.Point(250, 57);
      this.btnOpenPic1.Name = "btnOpenPic1";
      this.btnOpenPic1.Size = new System.Drawing.Size(27, 23);
      this.btnOpenPic1.TabIndex = 2;
      this.btnOpenPic1.Text = "...";
      this.btnOpenPic1.UseVisualStyleBackColor = true;
      this.btnOpenPic1.Click += new System.EventHandler(this.btnOpenPic1_Click);
      //
      // txtPic1
      //
      this.txtPic1.AllowDrop = true;
      this.txtPic1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right));
      this.txtPic1.Location = new System.Drawing.Point(9, 60);
      this.txtPic1.Name = "txtPic1";
      this.txtPic1.ReadOnly = true;
      this.txtPic1.Size = new System.Drawing.Size(235, 20);
      this.txtPic1.TabIndex = 1;
      this.txtPic1.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtPic1_DragDrop);
      this.txtPic1.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtPic1_DragEnter);
      //
      // labelPic1
      //
      this.labelPic1.AutoSize = true;
      this.labelPic1.Location = new System.Drawing.Point(6, 44);
      this.labelPic1.Name = "labelPic1";
      this.labelPic1.Size = new System.Drawing.Size(52, 13);
      this.labelPic1.TabIndex = 0;
      this.labelPic1.Text = "Picture 1:";
      //
      // tabTexts
      //
      this.tabTexts.AutoScroll = true;
      this.tabTexts.Controls.Add(this.txtText19);
      this.tabTexts.Controls.Add(this.labelText19);
      this.tabTexts.Controls.Add(this.txtText18);
      this.tabTexts.Controls.Add(this.labelText18);
      this.tabTexts.Controls.Add(this.txtText17);
      this.tabTexts.Controls.Add(this.labelText17);
      this.tabTexts.Controls.Add(this.txtText16);
      this.tabTexts.Controls.Add(this.labelText16);
      this.tabTexts.Controls.Add(this.txtText15);
      this.tabTexts.Controls.Add(this.labelText15);
      this.tabTexts.Controls.Add(this.txtText14);
      this.tabTexts.Controls.Add(this.labelText14);
      this.tabTexts.Controls.Add(this.txtText20);
      this.tabTexts.Controls.Add(this.labelText20);
      this.tabTexts.Controls.Add(this.txtText13);
      this.tabTexts.Controls.Add(this.labelText13);
      this.tabTexts.Controls.Add(this.txtText11);
      this.tabTexts.Controls.Add(this.labelText11);
      this.tabTexts.Controls.Add(this.chkAllowWordWraps);
      this.tabTexts.Controls.Add(this.txtText10);
      this.tabTexts.Controls.Add(this.txtText12);
      this.tabTexts.Controls.Add(this.labelText10);
      this.tabTexts.Controls.Add(this.txtText9);
      this.tabTexts.Controls.Add(this.labelText9);
      this.tabTexts.Controls.Add(this.txtText8);
      this.tabTexts.Controls.Add(this.labelText8);
      this.tabTexts.Controls.Add(this.txtText7);
      this.tabTexts.Controls.Add(this.labelText7);
      this.tabTexts.Controls.Add(this.txtText6);
      this.tabTexts.Controls.Add(this.labelText6);
      this.tabTexts.Controls.Add(this.txtText5);
      this.tabTexts.Controls.Add(this.labelText5);
      this.tabTexts.Controls.Add(this.txtText4);
      this.tabTexts.Controls.Add(this.labelText4);
      this.tabTexts.Controls.Add(this.txtText3);
      this.tabTexts.Controls.Add(this.labelText3);
      this.tabTexts.Controls.Add(this.txtText2);
      this.tabTexts.Controls.Add(this.labelText2);
      this.tabTexts.Controls.Add(this.txtText1);
      this.tabTexts.Controls.Add(this.labelText1);
      this.tabTexts.Controls.Add(this.labelText12);
      this.tabTexts.Location = new System.Drawing.Point(4, 22);
      this.tabTexts.Name = "tabTexts";
      this.tabTexts.Padding = new System.Windows.Forms.Padding(3);
      this.tabTexts.Size = new System.Drawing.Size(396, 423);
      this.tabTexts.TabIndex = 1;
      this.tabTexts.Text = "Texts";
      this.tabTexts.UseVisualStyleBackColor = true;
      //
      // txtText19
      //
      this.txtText19.AllowDrop = true;
      this.txtText19.Location = new System.Drawing.Point(13, 781);
      this.txtText19.Name = "txtText19";
      this.txtText19.Size = new System.Drawing.Size(357, 20);
      this.txtText19.TabIndex = 48;
      this.txtText19.TextChanged += new System.EventHandler(this.Text_TextChanged);
      this.txtText19.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtText1_DragDrop);
      this.txtText19.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtText1_DragEnter);
      //
      // labelText19
      //
      this.labelText19.AutoSize = true;
      this.labelText19.Location = new System.Drawing.Point(11, 765);
      this.labelText19.Name = "labelText19";
      this.labelText19.Size = new System.Drawing.Size(43, 13);
      this.labelText19.TabIndex = 47;
      this.labelText19.Text = "Text19:";
      //
      // txtText18
      //
      this.txtText18.AllowDrop = true;
      this.txtText18.Location = new System.Drawing.Point(12, 737);
      this.txtText18.Name = "txtText18";
      this.txtText18.Size = new System.Drawing.Size(357, 20);
      this.txtText18.TabIndex = 46;
      this.txtText18.TextChanged += new System.EventHandler(this.Text_TextChanged);
      this.txtText18.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtText1_DragDrop);
      this.txtText18.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtText1_DragEnter);
      //
      // labelText18
      //
      this.labelText18.AutoSize = true;
      this.labelText18.Location = new System.Drawing.Point(10, 721);
      this.labelText18.Name = "labelText18";
      this.labelText18.Size = new System.Drawing.Size(43, 13);
      this.labelText18.TabIndex = 45;
      this.labelText18.Text = "Text18:";
      //
      // txtText17
      //
      this.txtText17.AllowDrop = true;
      this.txtText17.Location = new System.Drawing.Point(11, 694);
      this.txtText17.Name = "txtText17";
      this.txtText17.Size = new System.Drawing.Size(357, 20);
      this.txtText17.TabIndex = 44;
      this.txtText17.TextChanged += new System.EventHandler(this.Text_TextChanged);
      this.txtText17.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtText1_DragDrop);
      this.txtText17.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtText1_DragEnter);
      //
      // labelText17
      //
      this.labelText17.AutoSize = true;
      this.labelText17.Location = new System.Drawing.Point(9, 678);
      this.labelText17.Name = "labelText17";
      this.labelText17.Size = new System.Drawing.Size(43, 13);
      this.labelText17.TabIndex = 43;
      this.labelText17.Text = "Text17:";
      //
      // txtText16
      //
      this.txtText16.AllowDrop = true;
      this.txtText16.Location = new System.Drawing.Point(12, 651);
      this.txtText16.Name = "txtText16";
      this.txtText16.Size = new System.Drawing.Size(357, 20);
      this.txtText16.TabIndex = 42;
      this.txtText16.TextChanged += new System.EventHandler(this.Text_TextChanged);
      this.txtText16.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtText1_DragDrop);
      this.txtText16.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtText1_DragEnter);
      //
      // labelText16
      //
      this.labelText16.AutoSize = true;
      this.labelText16.Location = new System.Drawing.Point(10, 635);
      this.labelText16.Name = "labelText16";
      this.labelText16.Size = new System.Drawing.Size(43, 13);
      this.labelText16.TabIndex = 41;
      this.labelText16.Text = "Text16:";
      //
      // txtText15
      //
      this.txtText15.AllowDrop = true;
      this.txtText15.Location = new System.Drawing.Point(11, 607);
      this.txtText15.Name = "txtText15";
      this.txtText15.Size = new System.Drawing.Size(357, 20);
      this.txtText15.TabIndex = 40;
      this.txtText15.TextChanged += new System.EventHandler(this.Text_TextChanged);
      this.txtText15.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtText1_DragDrop);
      this.txtText15.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtText1_DragEnter);
      //
      // labelText15
      //
      this.labelText15.AutoSize = true;
      this.labelText15.Location = new System.Drawing.Point(9, 591);
      this.labelText15.Name = "labelText15";
      this.labelText15.Size = new System.Drawing.Size(43, 13);
      this.labelText15.TabIndex = 39;
      this.labelText15.Text = "Text15:";
      //
      // txtText14
      //
      this.txtText14.AllowDrop = true;
      this.txtText14.Location = new System.Drawing.Point(10, 564);
      this.txtText14.Name = "txtText14";
      this.txtText14.Size = new System.Drawing.Size(357, 20);
      this.txtText14.TabIndex = 38;
      this.txtText14.TextChanged += new System.EventHandler(this.Text_TextChanged);
      this.txtText14.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtText1_DragDrop);
      this.txtText14.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtText1_DragEnter);
      //
      // labelText14
      //
      this.labelText14.AutoSize = true;
      this.labelText14.Location = new System.Drawing.Point(8, 548);
      this.labelText14.Name = "labelText14";
      this.labelText14.Size = new System.Drawing.Size(43, 13);
      this.labelText14.TabIndex = 37;
      this.labelText14.Text = "Text14:";
      //
      // txtText20
      //
      this.txtText20.AllowDrop = true;
      this.txtText20.Location = new System.Drawing.Point(13, 825);
      this.txtText20.Name = "txtText20";
      this.txtText20.Size = new System.Drawing.Size(357, 20);
      this.txtText20.TabIndex = 50;
      this.txtText20.TextChanged += new System.EventHandler(this.Text_TextChanged);
      this.txtText20.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtText1_DragDrop);
      this.txtText20.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtText1_DragEnter);
      //
      // labelText20
      //
      this.labelText20.AutoSize = true;
      this.labelText20.Location = new System.Drawing.Point(11, 809);
      this.labelText20.Name = "labelText20";
      this.labelText20.Size = new System.Drawing.Size(43, 13);
      this.labelText20.TabIndex = 49;
      this.labelText20.Text = "Text20:";
      //
      // txtText13
      //
      this.txtText13.AllowDrop = true;
      this.txtText13.Location = new System.Drawing.Point(10, 521);
      this.txtText13.Name = "txtText13";
      this.txtText13.Size = new System.Drawing.Size(357, 20);
      this.txtText13.TabIndex = 36;
      this.txtText13.TextChanged += new System.EventHandler(this.Text_TextChanged);
      this.txtText13.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtText1_DragDrop);
      this.txtText13.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtText1_DragEnter);
      //
      // labelText13
      //
      this.labelText13.AutoSize = true;
      this.labelText13.Location = new System.Drawing.Point(8, 505);
      this.labelText13.Name = "labelText13";
      this.labelText13.Size = new System.Drawing.Size(43, 13);
      this.labelText13.TabIndex = 35;
      this.labelText13.Text = "Text13:";
      //
      // txtText11
      //
      this.txtText11.AllowDrop = true;
      this.txtText11.Location = new System.Drawing.Point(9, 435);
      this.txtText11.Name = "txtText11";
      this.txtText11.Size = new System.Drawing.Size(357, 20);
      this.txtText11.TabIndex = 32;
      this.txtText11.TextChanged += new System.EventHandler(this.Text_TextChanged);
      this.txtText11.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtText1_DragDrop);
      this.txtText11.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtText1_DragEnter);
      //
      // labelText11
      //
      this.labelText11.AutoSize = true;
      this.labelText11.Location = new System.Drawing.Point(6, 419);
      this.labelText11.Name = "labelText11";
      this.labelText11.Size = new System.Drawing.Size(43, 13);
      this.labelText11.TabIndex = 31;
      this.labelText11.Text = "Text11:";
      //
      // chkAllowWordWraps
      //
      this.chkAllowWordWraps.AutoSize = true;
      this.chkAllowWordWraps.Location = new System.Drawing.Point(133, 6);
      this.chkAllowWordWraps.Name = "chkAllowWordWraps";
      this.chkAllowWordWraps.Size = new System.Drawing.Size(114, 17);
      this.chkAllowWordWraps.TabIndex = 51;
      this.chkAllowWordWraps.Text = "Allow Word Wraps";
      this.chkAllowWordWraps.UseVisualStyleBackColor = true;
      this.chkAllowWordWraps.CheckedChanged += new System.EventHandler(this.chkAllowWordWraps_CheckedChanged);
      //
      // txtText10
      //
      this.txtText10.AllowDrop = true;
      this.txtText10.Location = new System.Drawing.Point(9, 394);
      this.txtText10.Name = "txtText10";
      this.txtText10.Size = new System.Drawing.Size(357, 20);
      this.txtText10.TabIndex = 30;
      this.txtText10.TextChanged += new System.EventHandler(this.Text_TextChanged);
      this.txtText10.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtText1_DragDrop);
      this.txtText10.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtText1_DragEnter);
      //
      // txtText12
      //
      this.txtText12.AllowDrop = true;
      this.txtText12.Location = new System.Drawing.Point(9, 478);
      this.txtText12.Name = "txtText12";
      this.txtText12.Size = new System.Drawing.Size(357, 20);
      this.txtText12.TabIndex = 34;
      this.txtText12.TextChanged += new System.EventHandler(this.Text_TextChanged);
      this.txtText12.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtText1_DragDrop);
      this.txtText12.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtText1_DragEnter);
      //
      // labelText10
      //
      this.labelText10.AutoSize = true;
      this.labelText10.Location = new System.Drawing.Point(6, 378);
      this.labelText10.Name = "labelText10";
      this.labelText10.Size = new System.Drawing.Size(43, 13);
      this.labelText10.TabIndex = 29;
      this.labelText10.Text = "Text10:";
      //
      // txtText9
      //
      this.txtText9.AllowDrop = true;
      this.txtText9.Location = new System.Drawing.Point(9, 355);
      this.txtText9.Name = "txtText9";
      this.txtText9.Size = new System.Drawing.Size(357, 20);
      this.txtText9.TabIndex = 19;
      this.txtText9.TextChanged += new System.EventHandler(this.Text_TextChanged);
      this.txtText9.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtText1_DragDrop);
      this.txtText9.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtText1_DragEnter);
      //
      // labelText9
      //
      this.labelText9.AutoSize = true;
      this.labelText9.Location = new System.Drawing.Point(6, 339);
      this.labelText9.Name = "labelText9";
      this.labelText9.Size = new System.Drawing.Size(37, 13);
      this.labelText9.TabIndex = 18;
      this.labelText9.Text = "Text9:";
      //
      // txtText8
      //
      this.txtText8.AllowDrop = true;
      this.txtText8.Location = new System.Drawing.Point(9, 316);
      this.txtText8.Name = "txtText8";
      this.txtText8.Size = new System.Drawing.Size(357, 20);
      this.txtText8.TabIndex = 17;
      this.txtText8.TextChanged += new System.EventHandler(this.Text_TextChanged);
      this.txtText8.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtText1_DragDrop);
      this.txtText8.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtText1_DragEnter);
      //
      // labelText8
      //
      this.labelText8.AutoSize = true;
      this.labelText8.Location = new System.Drawing.Point(6, 300);
      this.labelText8.Name = "labelText8";
      this.labelText8.Size = new System.Drawing.Size(37, 13);
      this.labelText8.TabIndex = 16;
      this.labelText8.Text = "Text8:";
      //
      // txtText7
      //
      this.txtText7.AllowDrop = true;
      this.txtText7.Location = new System.Drawing.Point(9, 277);
      this.txtText7.Name = "txtText7";
      this.txtText7.Size = new System.Drawing.Size(357, 20);
      this.txtText7.TabIndex = 15;
      this.txtText7.TextChanged += new System.EventHandler(this.Text_TextChanged);
      this.txtText7.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtText1_DragDrop);
      this.txtText7.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtText1_DragEnter);
      //
      // labelText7
      //
      this.labelText7.AutoSize = true;
      this.labelText7.Location = new System.Drawing.Point(6, 261);
      this.labelText7.Name = "labelText7";
      this.labelText7.Size = new System.Drawing.Size(37, 13);
      this.labelText7.TabIndex = 14;
      this.labelText7.Text = "Text7:";
      //
      // txtText6
      //
      this.txtText6.AllowDrop = true;
      this.txtText6.Location = new System.Drawing.Point(9, 238);
      this.txtText6.Name = "txtText6";
      this.txtText6.Size = new System.Drawing.Size(357, 20);
      this.txtText6.TabIndex = 13;
      this.txtText6.TextChanged += new System.EventHandler(this.Text_TextChanged);
      this.txtText6.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtText1_DragDrop);
      this.txtText6.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtText1_DragEnter);
      //
      // labelText6
      //
      this.labelText6.AutoSize = true;
      this.labelText6.Location = new System.Drawing.Point(6, 222);
      this.labelText6.Name = "labelText6";
      this.labelText6.Size = new System.Drawing.Size(37, 13);
      this.labelText6.TabIndex = 12;
      this.labelText6.Text = "Text6:";
      //
      // txtText5
      //
      this.txtText5.AllowDrop = true;
      this.txtText5.Location = new System.Drawing.Point(9, 199);
      this.txtText5.Name = "txtText5";
      this.txtText5.Size = new System.Drawing.Size(357, 20);
      this.txtText5.TabIndex = 11;
      this.txtText5.TextChanged += new System.EventHandler(this.Text_TextChanged);
      this.txtText5.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtText1_DragDrop);
      this.txtText5.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtText1_DragEnter);
      //
      // labelText5
      //
      this.labelText5.AutoSize = true;
      this.labelText5.Location = new System.Drawing.Point(6, 183);
      this.labelText5.Name = "labelText5";
      this.labelText5.Size = new System.Drawing.Size(37, 13);
      this.labelText5.TabIndex = 10;
      this.labelText5.Text = "Text5:";
      //
      // txtText4
      //
      this.txtText4.AllowDrop = true;
      this.txtText4.Location = new System.Drawing.Point(9, 160);
      this.txtText4.Name = "txtText4";
      this.txtText4.Size = new System.Drawing.Size(357, 20);
      this.txtText4.TabIndex = 9;
      this.txtText4.TextChanged += new System.EventHandler(this.Text_TextChanged);
      this.txtText4.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtText1_DragDrop);
      this.txtText4.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtText1_DragEnter);
      //
      // labelText4
      //
      this.labelText4.AutoSize = true;
      this.labelText4.Location = new System.Drawing.Point(6, 144);
      this.labelText4.Name = "labelText4";
      this.labelText4.Size = new System.Drawing.Size(37, 13);
      this.labelText4.TabIndex = 8;
      this.labelText4.Text = "Text4:";
      //
      // txtText3
      //
      this.txtText3.AllowDrop = true;
      this.txtText3.Location = new System.Drawing.Point(9, 121);
      this.txtText3.Name = "txtText3";
      this.txtText3.Size = new System.Drawing.Size(357, 20);
      this.txtText3.TabIndex = 7;
      this.txtText3.TextChanged += new System.EventHandler(this.Text_TextChanged);
      this.txtText3.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtText1_DragDrop);
      this.txtText3.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtText1_DragEnter);
      //
      // labelText3
      //
      this.labelText3.AutoSize = true;
      this.labelText3.Location = new System.Drawing.Point(6, 105);
      this.labelText3.Name = "labelText3";
      this.labelText3.Size = new System.Drawing.Size(37, 13);
      this.labelText3.TabIndex = 6;
      this.labelText3.Text = "Text3:";
      //
      // txtText2
      //
      this.txtText2.AllowDrop = true;
      this.txtText2.Location = new System.Drawing.Point(9, 82);
      this.txtText2.Name = "txtText2";
      this.txtText2.Size = new System.Drawing.Size(357, 20);
      this.txtText2.TabIndex = 5;
      this.txtText2.TextChanged += new System.EventHandler(this.Text_TextChanged);
      this.txtText2.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtText1_DragDrop);
      this.txtText2.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtText1_DragEnter);
      //
      // labelText2
      //
      this.labelText2.AutoSize = true;
      this.labelText2.Location = new System.Drawing.Point(6, 66);
      this.labelText2.Name = "labelText2";
      this.labelText2.Size = new System.Drawing.Size(37, 13);
      this.labelText2.TabIndex = 4;
      this.labelText2.Text = "Text2:";
      //
      // txtText1
      //
      this.txtText1.AllowDrop = true;
      this.txtText1.Location = new System.Drawing.Point(9, 43);
      this.txtText1.Name = "txtText1";
      this.txtText1.Size = new System.Drawing.Size(357, 20);
      this.txtText1.TabIndex = 3;
      this.txtText1.TextChanged += new System.EventHandler(this.Text_TextChanged);
      this.txtText1.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtText1_DragDrop);
      this.txtText1.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtText1_DragEnter);
      //
      // labelText1
      //
      this.labelText1.AutoSize = true;
      this.labelText1.Location = new System.Drawing.Point(6, 27);
      this.labelText1.Name = "labelText1";
      this.labelText1.Size = new System.Drawing.Size(37, 13);
      this.labelText1.TabIndex = 2;
      this.labelText1.Text = "Text1:";
      //
      // labelText12
      //
      this.labelText12.AutoSize = true;
      this.labelText12.Location = new System.Drawing.Point(7, 462);
      this.labelText12.Name = "labelText12";
      this.labelText12.Size = new System.Drawing.Size(43, 13);
      this.labelText12.TabIndex = 33;
      this.labelText12.Text = "Text12:";
      //
      // openPDFDialog
      //
      this.openPDFDialog.Filter = "PDF-Files|*.pdf";
      //
      // openPictureDialog
      //
      this.openPictureDialog.Filter = "Picture-Files|*.jpg;*.jpeg;*.bmp;*.png;*.gif;*.tif;*.wmf;*.emf|All files|*.*";
      //
      // AddInfoPanel
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.Controls.Add(this.tabInformation);
      this.Name = "AddInfoPanel";
      this.Size = new System.Drawing.Size(413, 452);
      this.Load += new System.EventHandler(this.AddInfoPanel_Load);
      this.tabInformation.ResumeLayout(false);
      this.tabPDFs.ResumeLayout(false);
      this.tabPDFs.PerformLayout();
      this.tabPictures.ResumeLayout(false);
      this.tabPictures.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pic10)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pic9)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pic8)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pic7)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pic6)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pic5)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pic4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pic3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pic2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pic1)).EndInit();
      this.tabTexts.ResumeLayout(false);
      this.tabTexts.PerformLayout();
      this.ResumeLayout(false);

    }
  }
}
