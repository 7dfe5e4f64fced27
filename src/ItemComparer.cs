/*
 * Orders ListView rows by the text of one column, trying dates first, then decimals, then plain
 * strings. Column and Order are read on every Compare call, so the caller sets them before a sort
 * starts.
 */
namespace List_Janitor
{
    public class ItemComparer : System.Collections.IComparer
    {
        public int Column { get; set; }
        public System.Windows.Forms.SortOrder Order { get; set; }

        public ItemComparer(int colIndex)
        {
            Column = colIndex;
            // A new comparer starts with no direction, which Compare treats as ascending because
            // only Descending flips the result.
            Order = System.Windows.Forms.SortOrder.None;
        }

        public int Compare(object a, object b)
        {
            int result;

            System.Windows.Forms.ListViewItem x = a as System.Windows.Forms.ListViewItem;
            System.Windows.Forms.ListViewItem y = b as System.Windows.Forms.ListViewItem;

            if (x == null &&
                y == null)
            {
                result = 0;
            }
            else if (x == null)
            {
                result = -1;
            }
            else if (y == null)
            {
                result = 1;
            }

            if (x == y)
            {
                // Nothing to do, they are equal.
                result = 0;
            }

            System.DateTime date1;
            // Text that does not parse as a date becomes MinValue, which the next step reads as
            // "not a date".
            if (!System.DateTime.TryParse(x.SubItems[Column].Text, out date1))
            {
                date1 = System.DateTime.MinValue;
            }

            System.DateTime date2;
            if (!System.DateTime.TryParse(y.SubItems[Column].Text, out date2))
            {
                date2 = System.DateTime.MinValue;
            }

            result = System.DateTime.Compare(date1, date2);

            // If either cell is not a date, the date result is discarded and the pair is compared
            // as numbers instead. For "abc" against "2.5", both the date parse and the decimal
            // parse of "abc" fail, so string.Compare decides.
            if (date1 == System.DateTime.MinValue || date2 == System.DateTime.MinValue)
            {
                decimal num1;
                if (!decimal.TryParse(x.SubItems[Column].Text, out num1))
                {
                    num1 = decimal.MinValue;
                }

                decimal num2;
                if (!decimal.TryParse(y.SubItems[Column].Text, out num2))
                {
                    num2 = decimal.MinValue;
                }

                result = decimal.Compare(num1, num2);

                if (num1 == decimal.MinValue || num2 == decimal.MinValue)
                {
                    result = string.Compare(x.SubItems[Column].Text, y.SubItems[Column].Text);
                }
            }

            // Negating turns an ascending result into a descending one, so 1 becomes -1.
            if (Order == System.Windows.Forms.SortOrder.Descending)
            {
                result *= -1;
            }


            return result;
        }
    }
}
