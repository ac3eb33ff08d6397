namespace pfcls
{
    using System;

    public interface IpfcSession
    {
        /// <summary>
        /// Brings the model into the session and shows it in a window; the window's Model is the
        /// opened model.
        /// </summary>
        IpfcWindow OpenFile(IpfcModelDescriptor MdlDescr);
    }
}
