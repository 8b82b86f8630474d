using System.IO;

namespace MeldaBex.Revit.Extentions.Utilities
{
    public static class FileNameUtils
    {
        /// <summary>False when the name holds a character a file name cannot have, or is empty and allowEmpty is false.</summary>
        public static bool IsFileNameValid(string name, bool allowEmpty)
        {
            if (string.IsNullOrWhiteSpace(name))
                return allowEmpty;
            return name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>The name with each character a file name cannot have replaced by "_".</summary>
        public static string FixFileNameValid(string name)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, '_');
            return name;
        }
    }
}
