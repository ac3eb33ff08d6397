namespace pfcls
{
    using System;

    /// <summary>
    /// Names a model to open; made from a file name and handed to the session unread.
    /// </summary>
    public interface IpfcModelDescriptor
    {
    }
}
