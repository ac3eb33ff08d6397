/*
 * Holds a dense matrix of doubles in a row-major two-dimensional array and provides element-wise
 * and matrix arithmetic, transpose, Frobenius norm and Gauss–Jordan inversion. Every operator
 * allocates and returns a new Matrix and leaves its operands unchanged; only the indexer, SetRow,
 * SetColumn and the private row helpers change a matrix in place. Row copies use Buffer.BlockCopy
 * with byte offsets, which relies on the row-major layout of .NET rectangular arrays. Inverse
 * applies the private DivideRow, SubtractRow, SwapRows and FindRowToReplaceZero helpers to a
 * working copy and to an identity matrix in lockstep.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DASY.Solver
{
    public class Matrix
    {
        /// <summary>
        /// Byte size of one double; every BlockCopy offset and length here is an element count
        /// times this, e.g. row 2 of a 4-column matrix starts at 2*4*8 = 64 bytes.
        /// </summary>
        private const int DoubleByteLength = 8;

        /// <summary>
        /// Element [i, j] sits at flat position i*Columns + j, which the block copies depend on.
        /// </summary>
        private readonly double[,] internalArray;

        /// <summary>
        /// Rejects zero or negative sizes, so every Matrix has at least one element; the seedless
        /// Aggregate calls in ToString rely on that, since Aggregate throws on an empty sequence.
        /// </summary>
        public Matrix(int rows, int columns)
        {
            if (rows <= 0 || columns <= 0)
            {
                throw new ArgumentException(string.Format("Wrong matrix size: {0}x{1}", rows, columns));
            }

            Rows = rows;
            Columns = columns;
            internalArray = new double[rows, columns];
        }


        public int Columns { get; private set; }
        /// <summary>
        /// A 1x1 matrix counts as both a column and a row, so it passes the checks in both
        /// SetColumn and SetRow.
        /// </summary>
        public bool IsColumn { get { return Columns == 1; } }
        public bool IsRow { get { return Rows == 1; } }
        public bool IsVector { get { return IsColumn || IsRow; } }
        public int Rows { get; private set; }

        /// <summary>
        /// Adds no bounds check of its own; an out-of-range index throws IndexOutOfRangeException
        /// from the underlying array.
        /// </summary>
        public Double this[int m, int n]
        {
            get { return internalArray[m, n]; }
            set { internalArray[m, n] = value; }
        }

        public static Matrix operator +(Matrix a, Matrix b)
        {
            if (a.Columns != b.Columns || a.Rows != b.Rows)
            {
                throw new Exception("Matrix addition: matrices must have the same dimensions.");
            }

            Matrix result = new Matrix(a.Rows, a.Columns);

            for (int i = 0; i < result.Rows; i++)
            {
                for (int j = 0; j < result.Columns; j++)
                {
                    result[i, j] = a[i, j] + b[i, j];
                }
            }

            return result;
        }

        /// <summary>
        /// Adds the scalar to every element; with the next overload the scalar may appear on either
        /// side.
        /// </summary>
        public static Matrix operator +(Matrix a, double b)
        {
            Matrix result = new Matrix(a.Rows, a.Columns);

            for (int i = 0; i < result.Rows; i++)
            {
                for (int j = 0; j < result.Columns; j++)
                {
                    result[i, j] = a[i, j] + b;
                }
            }

            return result;
        }

        public static Matrix operator +(double a, Matrix b)
        {
            Matrix result = new Matrix(b.Rows, b.Columns);

            for (int i = 0; i < result.Rows; i++)
            {
                for (int j = 0; j < result.Columns; j++)
                {
                    result[i, j] = a + b[i, j];
                }
            }

            return result;
        }

        /// <summary>
        /// Divides each element by the scalar; a zero divisor is not rejected and follows IEEE
        /// rules, giving infinities or NaN.
        /// </summary>
        public static Matrix operator /(Matrix a, double b)
        {
            Matrix result = new Matrix(a.Rows, a.Columns);

            for (int i = 0; i < result.Rows; i++)
            {
                for (int j = 0; j < result.Columns; j++)
                {
                    result[i, j] = a[i, j] / b;
                }
            }

            return result;
        }

        /// <summary>
        /// Row-by-column product: an m x k matrix times a k x n matrix gives m x n, e.g. 2x3 times
        /// 3x4 is 2x4, and each entry is a sum of 3 products.
        /// </summary>
        public static Matrix operator *(Matrix a, Matrix b)
        {
            if (a.Columns != b.Rows)
            {
                throw new Exception("Matrix multiplication: incompatible dimensions.");
            }

            Matrix result = new Matrix(a.Rows, b.Columns);

            for (int i = 0; i < result.Rows; i++)
            {
                for (int j = 0; j < result.Columns; j++)
                {
                    for (int index = 0; index < a.Columns; index++)
                    {
                        // Accumulates straight into result, which works because a new double array
                        // starts at zero.
                        result[i, j] = result[i, j] + a[i, index] * b[index, j];
                    }
                }
            }

            return result;
        }

        public static Matrix operator *(Matrix a, double b)
        {
            Matrix result = new Matrix(a.Rows, a.Columns);

            for (int i = 0; i < result.Rows; i++)
            {
                for (int j = 0; j < result.Columns; j++)
                {
                    result[i, j] = a[i, j] * b;
                }
            }

            return result;
        }

        public static Matrix operator *(double a, Matrix b)
        {
            Matrix result = new Matrix(b.Rows, b.Columns);

            for (int i = 0; i < result.Rows; i++)
            {
                for (int j = 0; j < result.Columns; j++)
                {
                    result[i, j] = a * b[i, j];
                }
            }

            return result;
        }

        public static Matrix operator -(Matrix a, Matrix b)
        {
            if (a.Columns != b.Columns || a.Rows != b.Rows)
            {
                throw new Exception("Matrix subtraction: matrices must have the same dimensions.");
            }

            Matrix result = new Matrix(a.Rows, a.Columns);

            for (int i = 0; i < result.Rows; i++)
            {
                for (int j = 0; j < result.Columns; j++)
                {
                    result[i, j] = a[i, j] - b[i, j];
                }
            }

            return result;
        }

        public static Matrix operator -(Matrix a, double b)
        {
            Matrix result = new Matrix(a.Rows, a.Columns);

            for (int i = 0; i < result.Rows; i++)
            {
                for (int j = 0; j < result.Columns; j++)
                {
                    result[i, j] = a[i, j] - b;
                }
            }

            return result;
        }

        /// <summary>
        /// Operand order is kept, so 5 - M gives 5 - M[i, j] for each element.
        /// </summary>
        public static Matrix operator -(double a, Matrix b)
        {
            Matrix result = new Matrix(b.Rows, b.Columns);

            for (int i = 0; i < result.Rows; i++)
            {
                for (int j = 0; j < result.Columns; j++)
                {
                    result[i, j] = a - b[i, j];
                }
            }

            return result;
        }

        /// <summary>
        /// Copies all Rows*Columns doubles in one raw byte block into a fresh matrix of the same
        /// shape, so later edits to either one do not affect the other.
        /// </summary>
        public Matrix Clone()
        {
            Matrix result = new Matrix(Rows, Columns);
            Buffer.BlockCopy(internalArray, 0, result.internalArray, 0, internalArray.Length * DoubleByteLength);
            return result;
        }

        /// <summary>
        /// Square root of the sum of squared elements, e.g. a row [3, 4] gives 5.
        /// </summary>
        public double FrobeniusNorm()
        {
            double result = 0;

            for (int i = 0; i < this.Rows; i++)
            {
                for (int j = 0; j < this.Columns; j++)
                {
                    result += this[i, j] * this[i, j];
                }
            }

            return Math.Sqrt(result);
        }

        /// <summary>
        /// Flattens row by row: [[1, 2], [3, 4]] yields {1, 2, 3, 4}.
        /// </summary>
        public double[] GetArray()
        {
            double[] result = new double[Rows * Columns];

            Buffer.BlockCopy(internalArray, 0, result, 0, internalArray.Length * DoubleByteLength);

            return result;
        }

        /// <summary>
        /// Copies one element at a time, because the entries of a column are not adjacent in
        /// row-major storage and cannot be block-copied.
        /// </summary>
        public Matrix GetColumn(int column)
        {
            Matrix result =  new Matrix(Rows, 1);

            for (int i = 0; i < Rows; i++)
            {
                result[i, 0] = this[i, column];
            }

            return result;
        }

        /// <summary>
        /// Copies the row as one contiguous block; an out-of-range row makes BlockCopy throw an
        /// argument exception rather than the indexer.
        /// </summary>
        public Matrix GetRow(int row)
        {
            Matrix result = new Matrix(1, Columns);

            Buffer.BlockCopy(internalArray, row * Columns * DoubleByteLength, result.internalArray, 0, Columns * DoubleByteLength);

            return result;
        }
        
        /// <summary>
        /// Gauss–Jordan elimination: the same row operations go to a working copy and to an
        /// identity matrix, so once the copy has become the identity, the second matrix holds the
        /// inverse. This matrix itself is not modified.
        /// </summary>
        public Matrix Inverse()
        {
            if (Columns != Rows)
            {
                throw new Exception("Matrix inverse: only square matrix can be inverted.");
            }

            Matrix tempMatrix = new Matrix(Rows, Columns);
            // Array.Copy spans the whole rectangular array, so every element reaches the working
            // matrix.
            Array.Copy(internalArray, tempMatrix.internalArray, internalArray.Length);

            Matrix result = new Matrix(tempMatrix.Columns, tempMatrix.Columns);

            for (int i = 0; i < result.Rows; i++)
            {
                result[i, i] = 1;
            }

            for (int i = 0; i < tempMatrix.Rows; i++)
            {
                // A pivot counts as zero only when its magnitude is below 1e-20; the swap is
                // mirrored on result so both matrices stay in step.
                if (Math.Abs(tempMatrix[i, i] - 0) < 1e-20)
                {
                    int newRowIndex = tempMatrix.FindRowToReplaceZero(i);

                    // No lower row has a nonzero entry in this column, so the matrix is singular.
                    if (newRowIndex == -1)
                    {
                        throw new Exception("Matrix inverse: matrix is not invertible.");
                    }

                    tempMatrix.SwapRows(i, newRowIndex);
                    result.SwapRows(i, newRowIndex);
                }

                //divide row
                result.DivideRow(i, tempMatrix[i, i]);
                // Runs after result is divided: dividing tempMatrix first would set its pivot to 1
                // and leave result unscaled.
                tempMatrix.DivideRow(i, tempMatrix[i, i]);

                for (int j = i + 1; j < tempMatrix.Rows; j++)
                {
                    // The pivot is now 1, so m is just the entry below it, and subtracting m times
                    // the pivot row zeroes tempMatrix[j, i].
                    double m = tempMatrix[j, i] / tempMatrix[i, i];
                    tempMatrix.SubtractRow(i, m, j);
                    result.SubtractRow(i, m, j);
                }
            }

            // Back substitution from the last column upward: every diagonal is already 1, so
            // subtracting tempMatrix[j, i] times row i clears the entry above it; for a 3x3 this
            // clears (1,2), then (0,2), then (0,1).
            for (int i = tempMatrix.Rows - 1; i > 0; i--)
            {
                for (int j = i - 1; j >= 0; j--)
                {
                    double m = tempMatrix[j, i];
                    tempMatrix.SubtractRow(i, m, j);
                    result.SubtractRow(i, m, j);
                }
            }

            return result;
        }

        /// <summary>
        /// Fills the column for each of this matrix's rows, so the vector needs at least Rows
        /// entries; any extra entries are ignored.
        /// </summary>
        public void SetColumn(int column, Matrix columnElements)
        {
            if (!columnElements.IsColumn)
            {
                throw new Exception("Set column: column elements are not column vector.");
            }

            for (int i = 0; i < Rows; i++)
            {
                this[i, column] = columnElements[i, 0];
            }
        }
        
        /// <summary>
        /// Copies Columns doubles from the start of rowElements' storage into the target row;
        /// rowElements must hold at least Columns entries for BlockCopy to succeed.
        /// </summary>
        public void SetRow(int row, Matrix rowElements)
        {
            if (!rowElements.IsRow)
            {
                throw new Exception("Set row: row elements are not row vector.");
            }

            Buffer.BlockCopy(rowElements.internalArray, 0, internalArray, row * Columns * DoubleByteLength, Columns * DoubleByteLength);
        }

        public override string ToString()
        {
            return ToString(true);
        }

        /// <summary>
        /// Formats elements with the invariant culture so decimals use a dot, joins elements with
        /// ", " and rows with "; " or line breaks, e.g. [[1, 2], [3, 4]] gives "1, 2; 3, 4".
        /// </summary>
        public string ToString(bool singleLine)
        {
            List<string> result = new List<string>();

            for (int i = 0; i < Rows; i++)
            {
                var row = GetRow(i).GetArray().Select(e => e.ToString(System.Globalization.CultureInfo.InvariantCulture))
                                              .Aggregate((w, n) => w + ", " + n);
                result.Add(row);
            }

            var separator = singleLine ? "; " : Environment.NewLine;
            return result.Aggregate((w, n) => w + separator + n);
        }

        /// <summary>
        /// Writes each element to the swapped index of a Columns x Rows result, e.g. a 2x3 matrix
        /// becomes 3x2.
        /// </summary>
        public Matrix Transpose()
        {
            Matrix result = new Matrix(Columns, Rows);

            for (int i = 0; i < Rows; i++)
            {
                for (int j = 0; j < Columns; j++)
                {
                    result.internalArray[j, i] = internalArray[i, j];
                }
            }

            return result;
        }

        /// <summary>
        /// Inverse uses this to scale a pivot row so that it has a leading 1.
        /// </summary>
        private void DivideRow(int row, double divisor)
        {
            for (int i = 0; i < Columns; i++)
            {
                this[row, i] /= divisor;
            }
        }

        /// <summary>
        /// Returns the first row below the given one whose entry in column row is not near zero, or
        /// -1 if there is none; the row index also serves as the column index because only diagonal
        /// pivots are checked.
        /// </summary>
        private int FindRowToReplaceZero(int row)
        {
            for (int i = row + 1; i < Rows; i++)
            {
                if (Math.Abs(this[i, row] - 0) > 1e-20)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Subtracts multiplier times row subtractRow from row subtractFromRow, across every
        /// column.
        /// </summary>
        private void SubtractRow(int subtractRow, double multiplier, int subtractFromRow)
        {
            for (int i = 0; i < Columns; i++)
            {
                this[subtractFromRow, i] -= this[subtractRow, i] * multiplier;
            }
        }

        /// <summary>
        /// Exchanges the two rows element by element; swapping a row with itself leaves it
        /// unchanged.
        /// </summary>
        private void SwapRows(int firstRow, int secondRow)
        {
            for (int i = 0; i < Columns; i++)
            {
                double temp = this[firstRow, i];
                this[firstRow, i] = this[secondRow, i];
                this[secondRow, i] = temp;
            }
        }
    }
}
