using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.IO;
using System.Security.Principal;
using ModelText.ModelDom.Events;
using ModelText.ModelDom.Nodes;
using NewDatabaseSupport;
using CatalogueResource = StandardCatalogue.Properties.Localization.CatalogueResource;

namespace StandardCatalogue
{
   /// <summary>
   /// Static helpers shared by the catalogue forms. The only state they keep is the lock object for
   /// the log file.
   /// </summary>
   public class CUtilities
   {
	  /// <summary>
	  /// Flag used for window style opening a file
	  /// </summary>
	  public enum WindowStyle { 
		 Norm, /// Window style normal
		 Max,  /// Window style maximized
		 Min,  /// Window style minimized
		 Hid   /// Window style hidden
	  }

    /// <summary>
    /// Fills the logo box and the version label from the first manufacturer info entry. If the
    /// database object, the info list or its first entry is null, the method returns and both
    /// controls keep their current content.
    /// </summary>
    public static void SetManufacturerCatalogRessourceFromDb(NewDbSupporter newDbSupporter, int langId, PictureBox pbLogo, Label lbVersion)
    {
      var dba = newDbSupporter.Dba;

      // Null-Check
      if (dba == null)
      {
        return;
      }

      // Open database connection
      if (dba.State == System.Data.ConnectionState.Closed)
      {
        // The connection is opened only from the Closed state.
        dba.OpenDBConnection();
      }

      // Get manufacturer infos
      var mInfoList = dba.GetManufacturerInfoList(false);
      if (mInfoList == null)
      {
        return;
      }

      // Close database connection
      dba.CloseDBConnection();

      // Get first ManufacturerInfo (should have only one entry)
      var mInfo = mInfoList.
                  Select(info => info).
                  FirstOrDefault();

      // Return if mInfo is null
      if (mInfo == null)
        return;

      // Set logo
      var logo = mInfo.GetLogo(0);
      // If the logo has no binary content, or its bytes do not convert to a Bitmap, the current
      // image stays.
      if (logo != null && logo.BinaryContent != null)
      {
        var logoImage = Dial.Graphics.Imaging.ByteToImage(logo.BinaryContent) as Bitmap;
        if (logoImage != null)
        {
          pbLogo.Image = logoImage;
          // Zoom fits the logo into the box and keeps its aspect ratio.
          pbLogo.SizeMode = PictureBoxSizeMode.Zoom;
        }
      }

      // Set version
      var version = mInfo.GetDBVersion(langId);
      // The resource fallback is used only when the database gives no version. If both are empty,
      // the label keeps its text.
      if (!string.IsNullOrEmpty(version))
      {
        lbVersion.Text = version;
      }
      else if (!string.IsNullOrEmpty(CatalogueResource.PdfManuDbVersionFallback))
      {
        lbVersion.Text = CatalogueResource.PdfManuDbVersionFallback;
      }
    }

	  /// <summary>
	  /// Checks if an instance of the app is running
	  /// </summary>
	  /// <returns>Running instance</returns>
	  public static Process RunningInstance()
	  {
		 // Returns another process with the same process name and the same main module file name,
		 // or null if there is none. The current process is skipped by Id.
		 Process currentProc = Process.GetCurrentProcess();

		 /// Get processes
		 Process[] procs = Process.GetProcessesByName(currentProc.ProcessName);

		 /// Check if another process exists 
		 for (int i = 0; i < procs.Length; i++)
		 {
			if (i >= procs.Length) continue;
			if (procs[i] == null) continue;
			if (procs[i].Id == currentProc.Id) continue;
			try
			{
			   if (currentProc.MainModule == null) continue;
			   if (procs[i].MainModule == null) continue;
			   // Only file names are compared, so the same executable started from another folder
			   // also counts as running.
			   if (Path.GetFileName(procs[i].MainModule.FileName) == Path.GetFileName(currentProc.MainModule.FileName)) 
			   {
				  return procs[i];
			   }
			}
			catch (Exception)
			{
			   continue;
			}
		 }
		 return null;
	  }

	  /// <summary>
	  /// Test conditions
	  /// </summary>
	  /// <returns>Conditions met?</returns>
	  public static bool TestStartUpConditionsMet()
	  {
		 // True only when no other instance is found.
		 return CUtilities.RunningInstance() == null;
	  }

	  #region Ini/Reg Methods, Match Strings with enum(s)
	  /// <summary>
	  /// Converts string to menustrip tab distance
	  /// </summary>
	  /// <param name="str">String to convert</param>
	  public static int GetTabDistanceFromString(string str)
	  {
		 int ret;
		 // A null, empty or non-numeric string gives 0, because TryParse sets the out value to 0
		 // on failure.
		 int.TryParse(str,out ret);
		 return ret;
	  }

	  /// <summary>
	  /// Converts string to bool
	  /// </summary>
	  /// <param name="str">String to convert</param>
	  public static bool GetBoolFromString(string str)
	  {
      // The match ignores case. Any other text, including null, "1" or "yes", gives false.
      if ((str != string.Empty) && (string.Compare(str, "True", true) == 0))
      {
        return true;
      }

		 return false;
	  }

	  /// <summary>
	  /// Converts string to font size
	  /// </summary>
	  /// <param name="str">String to convert</param>
	  public static int GetFontSizeFromString(string str)
	  {
		 int ret;
		 // A null, empty or non-numeric string gives 0.
		 int.TryParse(str, out ret);
		 return ret;
	  }

	  /// <summary>
	  /// Converts html color string to color
	  /// </summary>
	  /// <param name="str">Color string to convert</param>
	  /// <returns>Color</returns>
	  public static Color GetColorFromString(string str)
	  {
		 // Accepts "#RRGGBB" and known color names. Text it cannot parse throws, and nothing here
		 // catches it.
		 Color ret = ColorTranslator.FromHtml(str);
		 return ret;
	  }

	  /// <summary>
	  /// Matches font style string to enum
	  /// </summary>
	  /// <param name="str">String to match</param>
	  /// <returns>Font style</returns>
	  public static FontStyle GetFontStyleFromString(string str)
	  {
		 FontStyle ret = FontStyle.Regular;
		 // A single name is matched after lowercasing and trimming. Unknown names give Regular,
		 // and null throws here.
		 switch (str.ToLower().Trim())
		 {
			case "bold":
			   ret = FontStyle.Bold;
			   break;
			case "italic":
			   ret = FontStyle.Italic;
			   break;
			case "strikeout":
			   ret = FontStyle.Strikeout;
			   break;
			case "underline":
			   ret = FontStyle.Underline;
			   break;
		 }
		 // For "Bold|Italic", the whole string matches no case and adds Regular, which is zero.
		 // Each part is then OR-ed in, so the result is Bold | Italic.
		 if (str.Contains("|")) 
		 {
		   string[] styles = str.Split('|');
		   foreach (string style in styles)
		   {
		     ret |= GetFontStyleFromString(style);
		   }
		 }
		 return ret;
	  }

	  /// <summary>
	  /// Converts string to enum
	  /// </summary>
	  /// <param name="str">String to convert</param>
	  /// <returns>Start tab</returns>
	  public static Tabs GetStartTabFromString(string str)
	  {
		 Tabs ret = Tabs.Search;
		 // Only "detail" and "manuf", in any case, change the tab. Anything else, including
		 // "update", starts on Search. Unlike font styles, the text is not trimmed.
		 switch (str.ToLower())
		 {
			case "detail":
			   ret = Tabs.Detail;
			   break;
			case "manuf":
			   ret = Tabs.Manuf;
			   break;
		 }
		 return ret;
	  }
	  #endregion

	  #region "open external files"

	  public static string SetDBPath(string strExePath, string strManufName)
	  {
       // Returns the catalogue database path for the manufacturer, or throws
       // FileNotFoundException.
       return GetDatabasePathManually(strManufName);
	  }

    /// <summary>
    /// Method to manually find database file if not found at default location
    /// </summary>
    private static string GetDatabasePathManually(string Manufacturer)
    {
      // Example: manufacturer "M" gives CommonApplicationData\DIALux PlugIns\M\Catalogue.dxb.
      var commonAppPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"DIALux PlugIns\"+ Manufacturer +"\\Catalogue.dxb");
      bool exists      = File.Exists(commonAppPath);

      if (!exists)
      {
          throw new System.IO.FileNotFoundException("Database file not found.");
      }

      // Everything is fine
      return commonAppPath;
    }

	  /// <summary>
	  /// Runs an application
	  /// </summary>
    /// <param name="strPath2exe">path to app</param>
	  /// <param name="args">arguments</param>
	  /// <param name="style">window style</param>
	  /// <param name="bWaitEnd">true to wait until the started app has exited</param>
	  /// <param name="eMail">determines if file is actually an eMail address</param>
	  public static void StartApplication(
		 string strPath2exe, 
		 string args,
		 WindowStyle style,
		 bool bWaitEnd,
		 bool eMail)
	  {
		 // Every exception from starting or waiting is swallowed, so the caller gets no sign of
		 // success or failure.
		 try
		 {
			ProcessStartInfo prStInf;
			/// Check for email
			if (eMail)
			{
			   /// Add mailto to string
			   if (strPath2exe.Contains("mailto:"))
			   {
				  prStInf = new ProcessStartInfo(strPath2exe);
			   }
			   else
			   {
				  // A plain address gets the mailto: prefix so the shell opens the default mail
				  // client. An address that already contains it is passed unchanged.
				  prStInf = new ProcessStartInfo("mailto:" + strPath2exe);
			   }
			}
			else
			{
			   prStInf = new ProcessStartInfo(strPath2exe);
			}

			/// Add args
			if (args != string.Empty) 
			{
			   prStInf.Arguments = args;
			}

			///Add window style
			switch (style)
			{
			   case CUtilities.WindowStyle.Max:
               prStInf.WindowStyle = ProcessWindowStyle.Maximized;
				  break;
			   case WindowStyle.Min:
               prStInf.WindowStyle = ProcessWindowStyle.Minimized;
				  break;
			   case WindowStyle.Hid:
               prStInf.WindowStyle = ProcessWindowStyle.Hidden;
				  break;
			   default:
               prStInf.WindowStyle = ProcessWindowStyle.Normal;
				  break;
			}
			
			// Shell execute lets documents, URLs and mailto: links open with their registered
			// handler.
			prStInf.UseShellExecute = true;
			Process strProc = Process.Start(prStInf);
			if (bWaitEnd) 
			{
			   // Blocks the calling thread until the started program exits.
			   strProc.WaitForExit();
			}
		 }
		 catch
		 {
         }
	  }
	  #endregion

	  #region Log plug in exception(s)
	  
    /// <summary>
    /// Logs errors to text file
    /// </summary>
    /// <param name="fileName">File that thrown error</param>
    /// <param name="method">Method that thrown error</param>
    /// <param name="errorMsg">Error message</param>
    public static void WritePlugInErrorInformation(string fileName, string method, string errorMsg)
    {
      // Passing an empty stack trace leaves out the Stack Trace block.
      WritePlugInErrorInformation(fileName, method, errorMsg, string.Empty);
    }

	  /// <summary>
	  /// Logs errors to text file
	  /// </summary>
	  /// <param name="fileName">File that thrown error</param>
	  /// <param name="method">Method that thrown error</param>
	  /// <param name="errorMsg">Error message</param>
    /// <param name="stackTrace">Stacktrace</param>
	  public static void WritePlugInErrorInformation(string fileName, string method, string errorMsg, string stackTrace)
	  {
		 /// CHECK PERSONAL DIRECTORY
		 /// => PERSONAL FOLDER + DIALUX FOLDER
		 string strPath = String.Format("{0}\\Dialux", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
		 // Entries are appended to Documents\Dialux\DIALux PlugIn Error Information.txt, and the
		 // file is never truncated.
		 if (!Directory.Exists(strPath))
		 {
			Directory.CreateDirectory(strPath);
		 }

		 /// CHECK FILE => PERSONAL FOLDER + DIALUX FOLDER + ERROR FILE
		 strPath = strPath + "\\DIALux PlugIn Error Information.txt";

		 System.Text.StringBuilder strBldStr = new System.Text.StringBuilder();

       strBldStr.AppendLine("\n\n\n#########################################################################################################################\n");
       strBldStr.Append("PlugIn Log for ");
       strBldStr.AppendLine(System.Windows.Forms.Application.ProductName);
       strBldStr.AppendLine();
       // The "/" in the format becomes the current culture's date separator. The time uses the
       // culture's long time format.
       strBldStr.AppendFormat("Date: {0} Time {1}", DateTime.Today.ToString("dd/MM/yyyy"), DateTime.Now.ToLongTimeString());
       strBldStr.AppendLine();
       strBldStr.AppendLine("Log Version 2.0");
       strBldStr.AppendLine();
       strBldStr.Append("Error in: ");
       strBldStr.AppendLine(fileName);
       strBldStr.Append("Method: ");
       strBldStr.AppendLine(method);
       strBldStr.AppendLine();
       strBldStr.AppendLine("Message: -----------------------------------------------------------------------");
       strBldStr.AppendLine(errorMsg);
       strBldStr.AppendLine();
       if (stackTrace != string.Empty) 
       {
         strBldStr.AppendLine("Stack Trace: -------------------------------------------------------------------");
         strBldStr.AppendLine(stackTrace);
         strBldStr.AppendLine();
       }

		 /// Lock the file access to prevent concurrent writes to the log file from other threads
		 lock(_lockObject) 
		 {
			// The lock serializes writers in this process only. A failed append is dropped
			// silently.
			try 
			{
			   File.AppendAllText(strPath, strBldStr.ToString());	
			}
			catch {}
		 }
	  }

    // ReSharper disable once InconsistentNaming
    private static readonly object _lockObject = new object();
	  #endregion

	  #region Finding Controls
	  /// <summary>
	  /// Finds the first control of type name
	  /// </summary>
	  /// <param name="root">Starting point of search</param>
	  /// <param name="name">Name of the first control you want to found</param>
	  public static Control FindControl(Control root, string name)
	  {
		 /// Check if this control has the name
		 if (root.Name != null && root.Name == name)
		 {
			// Searches depth-first: the root itself is checked first, then each child subtree in
			// Controls order. Returns null if nothing matches. root must not be null.
			return root;
		 }

		 /// Check subcontrols
		 foreach (Control control in root.Controls)
		 {
			Control tmp = FindControl(control, name);
			if (tmp != null)
			{
			   return tmp;
			}
		 }
		 return null;
	  }
	  #endregion

	  #region Html Links
	  /// <summary>
	  /// Registers click listeners on html anchors that open their link in a separate thread
	  /// </summary>
	  /// <param name="elements">Dom nodes to search for anchors</param>
	  public static void SetHtmlLinkEventListener(IEnumerable<IDomNode> elements)
	  {
		 // Recurses through all child nodes, so anchors at any depth get a listener.
		 foreach (IDomNode node in elements)
		 {
			/// Check for anchor
			if (node.nodeName == "a")
			{
			   IDomElement element = node as IDomElement;
			   if (element != null)
			   {
				  try
				  {
					 // Lowercasing makes the scheme check ignore case, and the link is opened in
					 // lowercase. If getAttribute returns null, ToLower throws and the catch skips
					 // this anchor.
					 string url = element.getAttribute("href").ToLower();
					 if (!url.StartsWith("http://") && !url.StartsWith("https://") && !url.StartsWith("mailto"))
					 {
						url = url.Insert(0, "http://");
					 }
					 ((IDomEventTarget)node).addEventListener(DomEventType.Click, new DomEventListener(delegate(IDomEvent domEvent)
					 {
						// url is declared inside the loop, so each listener captures its own link.
						// The link is started on a new thread so the click handler returns at
						// once.
						new Thread(() =>
						{
						   try
						   {
							  Process.Start(url);
						   }
						   catch (Exception)
						   {
						   }
						}).Start();
					 }), false);
				  }
				  catch (Exception)
				  {
				  }
			   }
			}

			/// Check child nodes
			if (node.childNodes != null && node.childNodes.count > 0)
			{
			   SetHtmlLinkEventListener(node.childNodes.elements);
			}
		 }
	  }
	  #endregion
   }
}
