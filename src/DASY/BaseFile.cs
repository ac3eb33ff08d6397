using System;

namespace DASY
{
    /// <summary>
    /// Предаставляет функциональность файла, включающая полный путь до файла и возможность клонирования.
    /// </summary>
    [Serializable]
    public class BaseFile : ICloneable
    {
        public string FullPath { get; set; }

        public virtual object Clone()
        {
            // A shallow copy is enough because the only field is an immutable string.
            return MemberwiseClone();
        }
    }
}
