/*
 * Asks DBA.SetMissingArticleUpdateGuids to fill in missing article update GUIDs and times that
 * call with a Stopwatch. It then writes one log entry through AddLoggingInformation, with a
 * message chosen by the returned LoggingEvent. FixIssue never calls UpdateRequired, so the work
 * runs whenever the path exists.
 */
using System;
using System.IO;
using System.Windows.Forms;
using StructureEnums;
using Structure.FixTools;
using Structure.Windows;

namespace Structure.FixTools
{
    /// <summary>
    /// add update guids to articels without it
    /// </summary>
    internal class MissingArticleUpdateGuidFixer : IIssueFixer
    {
        DBA _dba;       
        
        public void FixIssue(string pathToDatabaseToUpdate)
        {
            if (String.IsNullOrEmpty(pathToDatabaseToUpdate) ||
                !File.Exists(pathToDatabaseToUpdate)) return;

            _dba = new DBA(pathToDatabaseToUpdate, false);
            string exceptionInformation;
            // The measured time covers only the GUID update, not the logging that follows.
            var sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            LoggingEvent loggingEvent = _dba.SetMissingArticleUpdateGuids(out exceptionInformation);
            sw.Stop();
            // Each branch logs the returned event itself, with the product version and the elapsed
            // milliseconds appended to the message. The exception details from the out parameter
            // appear only in the Exception case.
            switch (loggingEvent)
            {
                case LoggingEvent.Exception:
                    _dba.AddLoggingInformation(loggingEvent, Application.ProductVersion, "Lumenworks Software Ltd", string.Format("{0} Took {1} millisecs.", string.Format("Unable to add missing article update GUIDs: {0}", exceptionInformation), sw.ElapsedMilliseconds), true);                        
                    break;
                case LoggingEvent.MissingArticleUpdateGuids:
                    _dba.AddLoggingInformation(loggingEvent, Application.ProductVersion, "Lumenworks Software Ltd", string.Format("{0} Took {1} millisecs.", "Added missing article update GUIDs.", sw.ElapsedMilliseconds), true);                        
                    break;
                case LoggingEvent.NoMissingArticleUpdateGuids:
                    _dba.AddLoggingInformation(loggingEvent, Application.ProductVersion, "Lumenworks Software Ltd", string.Format("{0} Took {1} millisecs.", "All articles have update GUIDs.", sw.ElapsedMilliseconds), true);                        
                    break;
                default:
                    // An unexpected result is still logged, with a message naming
                    // SetMissingArticleUpdateGuids as the source.
                    _dba.AddLoggingInformation(loggingEvent, Application.ProductVersion, "Lumenworks Software Ltd", string.Format("{0} Took {1} millisecs.", "Unsupported result in SetMissingArticleUpdateGuids()", sw.ElapsedMilliseconds), true);
                    break;
            }           
            
        }

        /// <summary>
        /// always refreshes because you could work with different dbs than the last one
        /// </summary>
        /// <returns></returns>
        public bool UpdateRequired()
        {
            // The configured DBPath is read and printed to the console, but it does not affect the
            // result, which is always true.
            var db = ToolSettingsAccess.GetOption("DBPath");
            Console.WriteLine(db);
            return true;
        }
    }
}
