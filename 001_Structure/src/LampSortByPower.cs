/*
 * Sets each lamp equipment sort number of an article to its lamp power. It walks every data item's
 * LEO list and every optional lamp entry within it. No list is reordered here; only the SortNo
 * keys change.
 */
using Structure.DialuxDataStruture;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Structure
{
    /// <summary>
    /// Class sorting the LampData Equipment (used with luminaires) by 
    /// Lamp power (keeping the same equipment order)
    /// </summary>
    public class LampSortByPower : ILampSortMethod
    {
        public void Sort(Article article)
        {
            List<DataItem> dataItemList;
            // Any exception from GetDataItems is treated as an article without data items, so Sort
            // then does nothing.
            try
            {
                dataItemList = ULDEngine.GetDataItems(article);
            }
            catch (Exception)
            {
                dataItemList = new List<DataItem>(); //No lamps????
            }
            foreach(DataItem item in dataItemList)
	        {
                
                // Flattens the optional lamp data of every LEO in the item into one sequence.
                IEnumerable<LampData> empty = item.LEOList.SelectMany<LEO, LampData>(delegate(LEO leo)
                {
                    return leo.LampDataOptionals;
                });

                foreach (LampData lampData in empty)
                {
                    // When Power has a fraction, the int cast drops it, so 35.8 and 35.2 both give
                    // SortNo 35. Equal powers give equal sort numbers, so the existing order
                    // decides among them.
                    lampData.Equip.SortNo = (int)lampData.Lamp.LampData.Power;
                }
            }
	    
        }
    }
}
