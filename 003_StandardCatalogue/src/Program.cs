/*
 * Starts the catalogue window. It quits early if the process check reports a running process.
 * Unless the resource marks the app stand-alone, it also quits when another copy of this
 * executable runs. It reads an optional start value and language id from the arguments and logs
 * UI-thread exceptions to the plug-in error file.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using CatalogueResource = StandardCatalogue.Properties.Localization.CatalogueResource;

namespace StandardCatalogue
{
   /// <summary>
   /// Main program/entry point
   /// </summary>
   static class Program
   {
      /// <summary>
      /// Application entry point
      /// </summary>
      [STAThread]
      static void Main(string [] arrArgs)
      {
         if (Dial.Processing.IsProcessRunning()) return;
         // The resource is compared as text, so only exactly "false" turns on the
         // duplicate-instance check.
         if (CatalogueResource.constBoolIsStandAlone == "false" && !CUtilities.TestStartUpConditionsMet())
         {
           Application.Exit();
           return;
         }

         int StartupParam;
         // A missing or non-numeric first argument gives 0; for example "abc" or no arguments both
         // start with 0.
         if (arrArgs.Length < 1 || !int.TryParse(arrArgs[0], out StartupParam))
         {
           StartupParam = 0;
         }

         int LanguageParam;
         // Falls back to the current culture's LCID, for example 1031 under German (Germany).
         if (arrArgs.Length < 2 || !int.TryParse(arrArgs[1], out LanguageParam))
         {
           LanguageParam = Application.CurrentCulture.LCID;
         }

         // Add the event handler for handling UI thread exceptions to the event.
         Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

         Application.SetCompatibleTextRenderingDefault(false);
         Application.Run(new Catalogue(StartupParam, LanguageParam));
      }

      private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
      {
        // Once this handler is attached, a UI-thread exception is only written to the log and the
        // message loop keeps running.
        CUtilities.WritePlugInErrorInformation(e.Exception.Source, e.Exception.TargetSite.ToString(), e.Exception.Message, e.Exception.StackTrace);
      }
    }
}
