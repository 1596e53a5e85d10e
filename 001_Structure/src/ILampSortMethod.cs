using System.Windows.Forms;

using Dial.Graphics.Spectral;

using Structure.Database;
using Structure.GlobalConstants;

namespace Structure
{
	#region SortLamps.cs

	/// <summary>
	/// Contains all avaiable methods to sort lamps
	/// </summary>
	public interface ILampSortMethod
	{
		/// <summary>
		/// sort method
		/// </summary>
		/// <param name="article"></param>
		void Sort(Article article);
	}

	#endregion
}
