namespace pfcls
{
    using System;

    public interface IpfcParameterOwner
    {
        /// <summary>
        /// Returns null when the owner has no parameter of that name.
        /// </summary>
        IpfcParameter GetParam(string Name);
        IpfcParameters ListParams();
    }
}
