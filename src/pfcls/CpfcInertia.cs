namespace pfcls
{
    using System;

    public interface CpfcInertia
    {
        /// <summary>
        /// Row and column 0, 1, 2 stand for x, y, z; the tensor is symmetric.
        /// </summary>
        double Item(int Row, int Column);
    }
}
