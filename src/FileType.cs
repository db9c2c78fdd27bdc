using System;
using Microsoft.Win32;
using System.IO;

namespace TeamEXPRO
{
  /// <summary>
  /// A class to perform file type calculations.
  /// </summary>
  public class FileType
  {
    /// <summary>
    /// Returns empty for a null, empty or extensionless name, the lowercased extension when the
    /// registry has no usable entry, and otherwise the default value of the ProgID's own key, which
    /// may be null.
    /// </summary>
    public static string Get(string filename)
    {
      if (string.IsNullOrEmpty(filename))
      {
        return string.Empty;
      }

      string ext = Path.GetExtension(filename);

      if (string.IsNullOrEmpty(ext))
      {
        return string.Empty;
      }

      // Lowercasing keeps the extension returned on fallback in one form, for example ".TXT" and
      // ".txt" both give ".txt".
      ext = ext.ToLower();

      // Find the key that stores the information about the FileExtension.
      RegistryKey fileExtKey = Registry.ClassesRoot.OpenSubKey(ext);
      if (fileExtKey == null)
      {
        return ext;
      }

      // Get the name of the program to which files having the given file extension belong.
      string fileType = (string)fileExtKey.GetValue(string.Empty);
      fileExtKey.Close();

      if (string.IsNullOrEmpty(fileType))
      {
        return ext;
      }

      // Handle a specific situation for Photoshop image PSD files
      if (fileType.StartsWith("Photoshop.Image."))
      {
        return "PSD Image";
      }

      // Now get the name of the application associated with the above retrieved program.
      fileExtKey = Registry.ClassesRoot.OpenSubKey(fileType);
      if (fileExtKey == null)
      {
        return ext;
      }

      string appName = (string)fileExtKey.GetValue(string.Empty);
      fileExtKey.Close();
      return appName;
    }
  }
}
