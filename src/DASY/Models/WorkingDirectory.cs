/*
 * Holds a directory setting that is either used as given or resolved against the assembly
 * directory, and combines it with file names to give file paths. It is stored as a
 * workingDirectory XML element whose text is the path and whose absolutePath attribute is the
 * flag.
 */
using System;
using System.IO;
using System.Xml.Linq;

namespace DASY.Models
{
    public class WorkingDirectory : ICloneable
    {
        /// <summary>
        /// Defaults to an empty relative path, which GetFullPath resolves to the assembly directory
        /// itself.
        /// </summary>
        public WorkingDirectory()
        {
            Path = string.Empty;
            AbsolutePath = false;
        }

        public bool AbsolutePath { get; set; }
        public string Path { get; set; }
        
        public static WorkingDirectory CreateFromXml(XElement xml)
        {
            return new WorkingDirectory
            {
                Path = Xml.GetString(xml, string.Empty),
                AbsolutePath = Xml.GetBool(xml.Attribute("absolutePath"), false)
            };
        }

        /// <summary>
        /// A shallow copy suffices because the members are a bool and an immutable string.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }

        public string GetFilePath(string fileName)
        {
            string directory = GetFullPath();
            
            return System.IO.Path.Combine(directory, fileName);
        }

        /// <summary>
        /// Example: relative Path "data" with assembly directory C:\App gives C:\App\data. An
        /// absolute Path is returned exactly as stored, without normalization.
        /// </summary>
        public string GetFullPath()
        {
            string newPath;
            if (AbsolutePath)
            {
                newPath = Path;
            }
            else
            {
                string path = string.IsNullOrEmpty(Path) ? Global.AssemblyDir : Path;
                string curDir = Directory.GetCurrentDirectory();
                // GetFullPath resolves against the process-wide current directory, so it is
                // briefly switched and then restored, also when the path does not resolve. Other
                // threads can see the temporary value in between.
                Directory.SetCurrentDirectory(Global.AssemblyDir);
                try
                {
                    newPath = System.IO.Path.GetFullPath(path);
                }
                finally
                {
                    Directory.SetCurrentDirectory(curDir);
                }
            }
            return newPath;
        }

        public XElement ToXml()
        {
            return new XElement("workingDirectory", new XAttribute("absolutePath", AbsolutePath), Path);
        }
    }
}
