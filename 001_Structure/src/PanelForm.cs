/*
 * Hosts a BasicToolPanel in a tool window with a Close button and lets the panel refuse closing.
 * The autoSize flag, fixed at construction, decides in SetPanel whether the window is sized to the
 * panel or the panel fills a resizable window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Structure;

namespace Structure
{
  public partial class PanelForm : Form
  {
    private BasicToolPanel _panel;
    private bool _autoSize;

    public PanelForm(bool autoSize)
    {
      InitializeComponent();
      _autoSize = autoSize;
      if (autoSize)
          this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
      else
          this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
    }

    public PanelForm()
    {
      InitializeComponent();
      this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
      _autoSize = true;
    }

    public void SetPanel(BasicToolPanel panel)
    {
      this.panel1.Controls.Add(panel);
      _panel = panel;
      if (_autoSize)
      {
          // The extra 80 pixels of height leave room below the panel for the Close button row.
          this.Size = new Size(_panel.Width, _panel.Height + 80);
      }
      else
      {
          _panel.Dock = DockStyle.Fill;
      }
    }

    private void PanelForm_Load(object sender, EventArgs e)
    {
      btnClose.Text = Resource1.Close;
    }

    private void button1_Click(object sender, EventArgs e)
    {

    }

    private void btnClose_Click(object sender, EventArgs e)
    {
      Close();
    }
    private void PanelForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (_panel != null)
      {
        // If ClosingRequest returns false, e.Cancel keeps the form open; if it returns true, the
        // form closes with DialogResult.Cancel.
        if (_panel.ClosingRequest())
        {          
          DialogResult = DialogResult.Cancel;
        }
        else
        {
          e.Cancel = true;
        }
      }
      else
      { 
        DialogResult = DialogResult.Cancel;
      }
    }


  }
}
