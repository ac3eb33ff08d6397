namespace pfcls
{
    using System;

    public interface IpfcSolid
    {
        /// <summary>
        /// Null instructions regenerate with the defaults; a failed regeneration throws.
        /// </summary>
        void Regenerate(object Instrs);
        /// <summary>
        /// A null coordinate system name gives the properties in the model's default system.
        /// </summary>
        IpfcMassProperty GetMassProperty(object CoordSysName);
    }
}
