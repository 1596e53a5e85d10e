/*
 * Shows a small progress window while a background task walks a list of ID pairs. For each pair it
 * loads a file and calls Photometry.SetAbsoluteLdtIndicator when the file is detected as absolute
 * LDT photometry and its name ends in "ldt". Loading the form sets the progress range and starts
 * the task, and each item advances the bar on the UI thread. The window stays open until the task
 * sets _closingRequested and closes it; a user's close request only signals cancellation. Per-file
 * exceptions are appended to the shared error list, and the loop continues.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using StructureEnums;

namespace Structure.FixTools
{
    public class AbsoluteLdcFixForm : Form
    {
        private bool _closingRequested;
        /// <summary>
        /// Only Item2 of each pair is used, as the file ID passed to GetFile.
        /// </summary>
        private readonly List<Tuple<int, int>> _absolutePhotoGeoIds;
        private readonly DBA _dba;
        /// <summary>
        /// The caller owns this list; entries are added to it from the worker thread.
        /// </summary>
        private List<DatabaseStructureUpdater.ErrorItem> _errors;
        private IContainer components;
        private Label lblInfo;
        private ProgressBar progressBar;
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();

        public AbsoluteLdcFixForm(List<Tuple<int, int>> absolutePhotoGeoIds, DBA dba, List<DatabaseStructureUpdater.ErrorItem> errors)
        {
            _errors = errors;
            _absolutePhotoGeoIds = absolutePhotoGeoIds;
            _dba = dba;
            InitializeComponent();
        }

        private void AbsoluteLdcFixFormLoad(object sender, EventArgs e)
        {
            progressBar.Minimum = progressBar.Value = 0;
            // Maximum equals the item count, so the bar is full once every item has added one.
            progressBar.Maximum = _absolutePhotoGeoIds.Count;
            FixAbsoluteLdcsAsync();            
        }

        /// <summary>
        /// Fixes the absolute ldcs. into the dbstructure
        /// </summary>
        private void FixAbsoluteLdcsAsync()
        {
            // The token only stops the task if cancellation comes before it starts. Once the task
            // is running, cancellation is checked explicitly after each item.
            Task.Factory.StartNew(() =>
                                      {
                                          foreach (var photometryLampGeo in _absolutePhotoGeoIds)
                                          {
                                              try
                                              {
                                                  var ldcFile = _dba.GetFile(photometryLampGeo.Item2, true, false);
                                                  var ldcType = Photometry.GetPhotometryType(ldcFile.BinaryContent,
                                                                                             ldcFile.FileName);
                                                  // Both the detected type and the file name must
                                                  // agree. The name check ignores case because it uses
                                                  // ToLower, so "A.LDT" qualifies.
                                                  if (ldcType == PhotometryMeasurementType.LdtAbsolutePhotometry &&
                                                      ldcFile.FileName.ToLower().EndsWith("ldt"))
                                                  {
                                                      Photometry.SetAbsoluteLdtIndicator(ldcFile, _dba);
                                                  }

                                              }
                                              catch (Exception ex)
                                              {
                                                  _errors.Add(new DatabaseStructureUpdater.ErrorItem(ex,"Exception during absolute ldc fix on startup"));
                                              }

                                              // Cancellation is checked after the current item is
                                              // finished, including its error handling, so no file
                                              // is left half-processed by the loop.
                                              if (_cts.Token.IsCancellationRequested)
                                              {
                                                  break;
                                              }

                                              // The progress bar must be changed on the UI thread,
                                              // so the increment goes through Invoke, which waits
                                              // for the change to complete.
                                              Invoke(new Action(() => progressBar.Value += 1));
                                          }
                                          // This flag is set before Close so the FormClosing
                                          // handler lets this close go through.
                                          _closingRequested = true;
                                          Invoke(new Action(Close));
                                      }, _cts.Token);
                
        }

        private void AbsoluteLdcFixFormFormClosing(object sender, FormClosingEventArgs e)
        {
            // Every close attempt requests cancellation. A user's close is then refused, and the
            // worker's own Close after the loop ends the form.
            _cts.Cancel(true);
            if (!_closingRequested)
            {
                e.Cancel = true;
            }         
        }        

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lblInfo = new Label();
            progressBar = new ProgressBar();
            SuspendLayout();
            // 
            // lblInfo
            // 
            lblInfo.Location = new Point(13, 13);
            lblInfo.Name = "lblInfo";
            lblInfo.Size = new Size(416, 48);
            lblInfo.TabIndex = 1;
            lblInfo.Text = "Absolute photometries without absolute indicator found. Please wait, setting indicator automatically.";
            // 
            // progressBar
            // 
            progressBar.Location = new Point(16, 81);
            progressBar.Name = "progressBar";
            progressBar.Size = new Size(413, 23);
            progressBar.TabIndex = 2;
            // 
            // AbsoluteLdcFixForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(446, 116);
            Controls.Add(progressBar);
            Controls.Add(lblInfo);
            Name = "AbsoluteLdcFixForm";
            FormClosing += AbsoluteLdcFixFormFormClosing;
            Load += AbsoluteLdcFixFormLoad;
            ResumeLayout(false);
        }
    }
}
