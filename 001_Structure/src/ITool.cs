using System.ComponentModel;
using System.Drawing;

namespace Structure
{
    /// <summary>
    /// Interface which is required to support tool which are able to access the ralneren files and the database
    /// </summary>
    public interface ITool
    {
        /// <summary>
        /// Passes the manufacturer name shown by the tool.
        /// </summary>
        void SetManufName(string name);

        /// <summary>
        /// Set the logo of the tool
        /// </summary>
        /// <param name="content">Image data which should be used as a logo for the tool</param>
        void SetManufLogo(byte[] content);

        /// <summary>
        /// This method is called when the project is loaded and the manufacturer has to fill its controls with the relevant data of the project
        /// </summary>
        /// <param name="sideBarIdentifier">string which should be used to indetify if the related item of the left sided treeview was marked</param>
        void LoadContent(string sideBarIdentifier, CancelEventArgs e);

        /// <summary>
        /// Called so the tool can enable its entries in the side bar.
        /// </summary>
        void ActivateSideBarItems();

    }
}
