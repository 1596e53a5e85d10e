/*
 * Implements ICallUp so that calling Execute shuts down the running Windows Forms application.
 */
using System.Windows.Forms;

namespace StandardCatalogue.CallUpFunctions
{
    public class CloseApplicationCallUp : ICallUp
    {

        public void Execute()
        {
            Application.Exit();
        }
    }
}
