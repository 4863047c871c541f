/*
 * Orders ListViewItems by the text of one subitem column, compared as strings, as numbers or as
 * dates, and negates the result when Desc is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ValdaRio.Framework.Utils
{
    public class ListViewSort : IComparer
    {
        private int Col;
        private bool Desc;
        private SortType sortType;

        public ListViewSort()
        {
            Col = 0;
        }

        /// <summary>
        /// Desc must be a boxed bool: any other object makes the cast throw InvalidCastException,
        /// and null throws NullReferenceException.
        /// </summary>
        public ListViewSort(int column, Object Desc, SortType sortType = SortType.String)
        {
            this.Desc = (bool)Desc;
            this.Col = column;
            this.sortType = sortType;
        }

        public int Compare(Object x, Object y)
        {
            int result = 0;

            // Cast the objects to be compared to ListViewItem objects
            string aText = (x as ListViewItem).SubItems[Col].Text;
            // Both arguments must be ListViewItems with at least Col + 1 subitems, or these
            // lookups throw.
            string bText = (y as ListViewItem).SubItems[Col].Text;

            switch (sortType)
            {
                case SortType.String:
                    result = String.Compare(aText, bText);
                    break;
                case SortType.Value:
                    double a;
                    // A failed parse leaves 0, so text such as "n/a" sorts level with "0" and
                    // before "5".
                    double.TryParse(aText, out a);

                    double b;
                    double.TryParse(bText, out b);
                    result = a.CompareTo(b);
                    break;
                case SortType.DateTime:
                    DateTime c;
                    // Dates are compared only when both texts parse; if either fails, this pair
                    // falls back to string order.
                    if (DateTime.TryParse(aText, out c))
                    {
                        DateTime d;
                        if (DateTime.TryParse(bText, out d))
                        {
                            result = DateTime.Compare(c, d);
                        }
                        else
                        {
                            result = String.Compare(aText, bText);
                        }
                    }
                    else
                    {
                        result = String.Compare(aText, bText);
                    }
                    break;
                // Any other SortType value leaves 0, so all items compare equal.
                default:
                    break;
            }

            // Compare の値を反転させる
            if (Desc)
            {
                return -result;
            }
            else
            {
                return result;
            }
        }
    }
}
