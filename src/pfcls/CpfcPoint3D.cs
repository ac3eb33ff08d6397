namespace pfcls
{
    using System;

    public interface CpfcPoint3D
    {
        /// <summary>
        /// Index 0, 1, 2 gives x, y, z.
        /// </summary>
        double Item(int Index);
    }
}
