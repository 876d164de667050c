/*
 * Builds a filter string from four selectors and tells listeners when the selection changes. Fill
 * loads each selector with "All" plus the repository's visible fields, with change notifications
 * held back by the filling flag, then raises FilterChanged once. Filter then makes one condition
 * for each selector holding a FieldInfo and joins them with " and ". When every selector is on
 * "All", the result is an empty string.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Renreza.MenuSelector.UI.Controls
{
    public partial class FilterControl : UserControl
    {
        public FilterControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True while Fill repopulates the selectors, so that index changes during clearing and
        /// reselecting do not raise FilterChanged on half-filled selectors.
        /// </summary>
        private bool filling;

        public event EventHandler FilterChanged;

        /// <summary>
        /// The filter of the selected fields, as the repository's lists take it.
        /// </summary>
        public string Filter
        {
            get
            {
                List<string> conditions = new List<string>();

                AddCondition(conditions, cusineComboBox, "Cusine='{0}'");
                AddCondition(conditions, typeComboBox, "Type='{0}'");
                // Only this condition uses argument {1}, the id passed through
                // MultiFieldInfo.ConvertToMultiInfoId, matched anywhere inside Category by LIKE.
                AddCondition(conditions, categoryComboBox, "Category LIKE '%{1}%'");
                // If GetIdString returns 30, this adds "PrepTime + CookTime <= 30".
                AddCondition(conditions, timeSpanComboBox, "PrepTime + CookTime <= {0}");

                // A chosen cusine and type with the rest on "All" give "Cusine='…' and Type='…'".
                return string.Join(" and ", conditions.ToArray());
            }
        }

        /// <summary>
        /// Offers the repository's visible fields, selects "All" in each selector and raises FilterChanged once.
        /// </summary>
        public void Fill(MenuRepository repository)
        {
            filling = true;
            Fill(cusineComboBox, repository.Cusines);
            Fill(typeComboBox, repository.Types);
            Fill(categoryComboBox, repository.ItemCategories);
            Fill(timeSpanComboBox, repository.TimeSpans);
            filling = false;

            // Called after filling is cleared, so listeners get a single notification for the
            // whole refill.
            ComboBox_SelectedIndexChanged(this, EventArgs.Empty);
        }

        private static void Fill(ComboBox comboBox, List<FieldInfo> fields)
        {
            comboBox.Items.Clear();
            comboBox.Items.Add("All");

            foreach (FieldInfo field in fields)
            {
                if (field.GetVisible())
                {
                    comboBox.Items.Add(field);
                }
            }

            // Index 0 is "All", so after a fill no selector adds a condition.
            comboBox.SelectedIndex = 0;
        }

        private static void AddCondition(List<string> conditions, ComboBox comboBox, string format)
        {
            // "All" is a plain string, so the as-cast gives null and the selector is skipped, as
            // it is with no selection.
            FieldInfo field = comboBox.SelectedItem as FieldInfo;

            if (field != null)
            {
                conditions.Add(string.Format(format, field.GetIdString(), MultiFieldInfo.ConvertToMultiInfoId(field.GetId())));
            }
        }

        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!filling && FilterChanged != null)
            {
                FilterChanged(this, e);
            }
        }
    }
}
