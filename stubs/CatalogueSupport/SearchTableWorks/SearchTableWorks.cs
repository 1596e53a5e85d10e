// Stand-in for the outside library SearchTableWorks (the catalogue's search table vocabulary): the product
// parts and search categories that name the columns of the search table, and the row filter of the search boxes.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace SearchTableWorks
{
    /// <summary>
    /// The part of a product a search table column describes. Assortment and Family are the article's
    /// groups of node subtype 2 and 1 (columns Group2_… and Group1_…).
    /// </summary>
    public enum ProductParts
    {
        Assortment,
        Family,
        Article,
        Lamp,
        Equipment
    }

    /// <summary>
    /// What a search table column holds of its product part, e.g. Lamp + Flux = column Lamp_Flux.
    /// </summary>
    public enum SearchCategories
    {
        Name,
        Number,
        MountingType,
        ProductType,
        Flux,
        Color,
        NrLamps,
        LDC,
        Picture,
        Description,
        DescriptionId
    }

    /// <summary>
    /// How a search box treats its values.
    /// </summary>
    public enum CategoryType
    {
        Text
    }
}

namespace SearchTableWorks.SearchInformationClasses
{
    /// <summary>
    /// Names the search table columns after their product part and search category.
    /// </summary>
    public static class SearchColumns
    {
        /// <summary>
        /// The column name, e.g. (Family, Name) gives "Group1_Name" and (Article, Number) "Article_Number".
        /// </summary>
        public static string Name(ProductParts part, SearchCategories category)
        {
            string prefix = part == ProductParts.Assortment ? "Group2" : part == ProductParts.Family ? "Group1" : part.ToString();
            return prefix + "_" + category;
        }

        /// <summary>
        /// The (product part, search category) pair of a column name, ignoring case.
        /// </summary>
        public static KeyValuePair<int, int> Parse(string column)
        {
            foreach (ProductParts part in Enum.GetValues(typeof(ProductParts)))
            {
                foreach (SearchCategories category in Enum.GetValues(typeof(SearchCategories)))
                {
                    if (string.Equals(Name(part, category), column, StringComparison.OrdinalIgnoreCase))
                    {
                        return new KeyValuePair<int, int>((int)part, (int)category);
                    }
                }
            }
            throw new ArgumentException("No search table column is named " + column);
        }
    }
}

namespace SearchTableWorks.SearchContainerStructures.QueryFunctions
{
    /// <summary>
    /// Filters the search table by the choices of the search boxes.
    /// </summary>
    public static class RowFilter
    {
        /// <summary>
        /// The rows whose columns show the chosen values (column name → value as the boxes show it).
        /// </summary>
        public static IEnumerable<DataRow> Matching(DataTable table, Dictionary<string, string> choices)
        {
            return table.Rows.Cast<DataRow>().Where(row => choices.All(choice => Convert.ToString(row[choice.Key]) == choice.Value));
        }
    }
}
