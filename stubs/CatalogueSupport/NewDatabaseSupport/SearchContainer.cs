// Stand-in for the outside library NewDatabaseSupport (the catalogue's search support): the panel that holds
// the search boxes, fills them from the search table, filters the table by their choices and reports the rows left.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using SearchTableWorks.SearchContainerStructures.QueryFunctions;

namespace NewDatabaseSupport
{
    public class SearchContainer : Panel
    {
        public delegate void SelectionChangedHandler(object sender, SelectionChangedArgs args);

        public class SelectionChangedArgs : EventArgs
        {
            public SelectionChangedArgs(List<int> remainingIds)
            {
                RemainingIds = remainingIds;
            }

            /// <summary>
            /// The search table IDs (column ID) of the rows that match every choice.
            /// </summary>
            public List<int> RemainingIds { get; private set; }
        }

        private bool _filling;

        /// <summary>
        /// Raised after FillSearchBoxes, after a choice in a box and after Reset.
        /// </summary>
        public event SelectionChangedHandler SelectionChanged;

        /// <summary>
        /// The search table of one language, as NewDbSupporter.GetDataBaseSearchTable gives it.
        /// </summary>
        public DataTable SearchTable { get; set; }

        /// <summary>
        /// Fills every search box with the values its column holds in the rows that the other boxes' choices
        /// leave (an empty first entry means no choice), keeps the choices and raises SelectionChanged.
        /// </summary>
        public void FillSearchBoxes()
        {
            List<SearchBox> boxes = Controls.OfType<SearchBox>().ToList();
            Dictionary<string, string> choices = boxes.Where(b => b.IsSelected).ToDictionary(b => b.Column, b => (string)b.SelectedItem);

            _filling = true;
            foreach (SearchBox box in boxes)
            {
                Dictionary<string, string> others = choices.Where(c => c.Key != box.Column).ToDictionary(c => c.Key, c => c.Value);
                object[] values = RowFilter.Matching(SearchTable, others).Select(r => r[box.Column])
                    .Where(v => Convert.ToString(v) != string.Empty).Distinct().OrderBy(v => v)
                    .Select(v => (object)Convert.ToString(v)).Distinct().ToArray();
                box.Items.Clear();
                box.Items.Add(string.Empty);
                box.Items.AddRange(values);
                box.SelectedItem = choices.ContainsKey(box.Column) ? choices[box.Column] : string.Empty;
            }
            _filling = false;

            if (SelectionChanged != null)
            {
                SelectionChanged(this, new SelectionChangedArgs(RowFilter.Matching(SearchTable, choices).Select(r => Convert.ToInt32(r["ID"])).ToList()));
            }
        }

        /// <summary>
        /// Clears every choice, refills the boxes and raises SelectionChanged.
        /// </summary>
        public void Reset()
        {
            _filling = true;
            foreach (SearchBox box in Controls.OfType<SearchBox>())
            {
                box.IsSelected = false;
            }
            _filling = false;
            FillSearchBoxes();
        }

        /// <summary>
        /// A box's choice changed; the changes made while filling are not choices.
        /// </summary>
        internal void OnChoice()
        {
            if (!_filling)
            {
                FillSearchBoxes();
            }
        }
    }
}
