namespace pfcls
{
    using System;

    public interface CpfcPrincipalAxes
    {
        /// <summary>
        /// Index 0, 1, 2 gives the first, second and third principal axis.
        /// </summary>
        CpfcVector3D Item(int Index);
    }
}
