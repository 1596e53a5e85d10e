// Stand-in for the outside library NewDatabaseSupport (the catalogue's search support): a search box, a drop-down
// list of the values of one search table column, placed in a SearchContainer.
using System;
using System.Windows.Forms;
using SearchTableWorks;
using SearchTableWorks.SearchInformationClasses;

namespace NewDatabaseSupport
{
    public class SearchBox : ComboBox
    {
        public SearchBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        public SearchCategories Category { get; set; }

        public CategoryType CategoryType { get; set; }

        public ProductParts ProductPart { get; set; }

        /// <summary>
        /// True while a value (not the empty first entry) is chosen; setting false clears the choice.
        /// </summary>
        public bool IsSelected
        {
            get { return SelectedIndex > 0; }
            set
            {
                if (!value && Items.Count > 0)
                {
                    SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// The search table column of this box, e.g. Group1_Name for ProductPart Family and Category Name.
        /// </summary>
        internal string Column
        {
            get { return SearchColumns.Name(ProductPart, Category); }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            SearchContainer container = Parent as SearchContainer;
            if (container != null)
            {
                container.OnChoice();
            }
        }
    }
}
