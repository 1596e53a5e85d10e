/*
 * Implements ICallUp with an Execute that returns at once and does nothing.
 */
namespace StandardCatalogue.CallUpFunctions
{
    public class VoidCallUp : ICallUp
    {
        #region ICallUp Members

        public void Execute()
        {
        }

        #endregion
    }
}
