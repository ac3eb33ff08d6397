/*
 * Orders strings so that numbers sort by value. Two strings that both parse as doubles are
 * compared numerically. Two names that share the prefix in front of x's trailing digits are
 * compared by their numeric suffixes. Every other pair falls back to ordinal comparison.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DASY
{
    public class CustomComparer : System.Collections.Generic.IComparer<string>
    {
        public int Compare(string x, string y)
        {
            double numX;
            double numY;
            bool bNumbersX = Global.TryParseDouble(x, out numX);
            bool bNumbersY = Global.TryParseDouble(y, out numY);
            bool  bNumbers = bNumbersX && bNumbersY;

            if (!bNumbers)
            {
                // One of the names is not a pure number, see if there is a common base and
                // some numbers at the end, which should then also be compared as numbers, not 
                // as strings
                int iCnt = 0;
                // Only x's trailing digits fix the base length. If y's remainder does not parse as
                // a number, the pair stays non-numeric.
                for (int i = x.Length-1; i >= 0; i--)
                {
                    if (!Char.IsNumber(x[i]))
                    {
                        break;
                    }
                    iCnt++;
                }

                // Example: "Node9" against "Node10" gives iCnt 1 and base "Node", so 9 is compared
                // with 10 and "Node9" sorts first, unlike ordinal order.
                if (iCnt > 0)
                {
                    int iBase = x.Length - iCnt;
                    // y must be longer than the base so it has a suffix to parse. x always is,
                    // because iCnt is positive.
                    if ((x.Length > iBase) && (y.Length > iBase) &&
                        (String.CompareOrdinal(x.Substring(0,iBase),y.Substring(0,iBase)) == 0))
                    {
                        bNumbersX = Global.TryParseDouble(x.Substring(iBase), out numX);
                        bNumbersY = Global.TryParseDouble(y.Substring(iBase), out numY);
                        bNumbers = bNumbersX && bNumbersY;

                    }

                }
            }

            int iRes;
            if (bNumbers)
            {
                double diff = numX - numY;
                // Differences below 1e-20 count as equal instead of requiring an exact match.
                if (Math.Abs(diff) < 1e-20)
                    iRes = 0;
                else if (diff > 0)
                    iRes = 1;
                else
                    iRes = -1;
            }
            else
            {
                iRes = String.CompareOrdinal(x, y);
            }
            return iRes;

        }
    }

}
