/*
 * Resolves file and folder paths under the user's roaming and local application-data folders,
 * creates any missing folder levels, and applies a FileExistsAction when the target file is
 * already there. Most roaming paths are built from a product folder and a sub-product folder read
 * through ConfigAppDomain, with resource strings as defaults. The GetFileName overloads are the
 * common route that the XML serialize, deserialize, delete, rename and copy helpers go through.
 * GetFileName, GetFileNameInFolder, GetFileNameInToolsFolder and GetFullPath share one
 * existing-file policy: Delete removes the file, AddIndex picks the first free numbered name, and
 * DeleteOrAddIndex tries to delete and falls back to numbering. Every member is static and no
 * state is kept, so each call reads the configured folder names again. A last group edits the
 * Revit host's library path table through UIControlledApplication.
 */
using System;
using System.IO;
using MeldaBex.DebugUtilities;
using MeldaBex.Utilities.Properties;
using MeldaBex.Utilities.SerializationUtils;
using Autodesk.Revit.UI;
using System.Collections.Generic;

namespace MeldaBex.Utilities.AppDomainUtils
{
  /// <summary>
  /// Builds and prepares paths under the per-user roaming and local data folders. The folder names
  /// come from AppDomain data, with resource strings used as defaults.
  /// </summary>
  public class ApplicationData
  {
    /// <summary>
    /// Maps the flag onto the enum overload, with true meaning Delete and false meaning None, so
    /// neither indexing action can be reached through this overload.
    /// </summary>
    public static string GetFileName(string FileName, bool DeleteIfExist)
    {
      if (DeleteIfExist)
      {
        return ApplicationData.GetFileName(FileName, ApplicationData.FileExistsAction.Delete);
      }
      else
      {
        return ApplicationData.GetFileName(FileName, ApplicationData.FileExistsAction.None);
      }
    }

    /// <summary>
    /// Uses the same flag-to-enum mapping as GetFileName(string, bool), but the file is placed in
    /// the product folder itself.
    /// </summary>
    public static string GetFileNameInToolsFolder(string FileName, bool DeleteIfExist)
    {
      if (DeleteIfExist)
      {
        return ApplicationData.GetFileNameInToolsFolder(FileName, ApplicationData.FileExistsAction.Delete);
      }
      else
      {
        return ApplicationData.GetFileNameInToolsFolder(FileName, ApplicationData.FileExistsAction.None);
      }
    }

    /// <summary>
    /// Returns the roaming folder plus the product name plus the sub-product name. If the _HACK key
    /// is set, it takes precedence over the sub-product key. Nothing is created here.
    /// </summary>
    public static string GetApplicationDataAndToolFolder()
    {
      string appDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
      string defaultProductFolder = MeldaBex.Utilities.Properties.Resources.ApplicationData_Product3I;
      string defaultSubProductFolder = MeldaBex.Utilities.Properties.Resources.ApplicationData_SubProduct3I;
      string productFolder = ConfigAppDomain.GetValue("ApplicationData_Product3I", defaultProductFolder);
      string subProductFolder = ConfigAppDomain.GetValue("ApplicationData_SubProduct3I", defaultSubProductFolder);
      subProductFolder = ConfigAppDomain.GetValue("ApplicationData_SubProduct3I_HACK", subProductFolder);
      // For example, product Prod and sub-product Sub with no _HACK value give <roaming>\Prod\Sub.
      // The folder may not exist yet.
      string relativeFolder = Path.Combine(productFolder, subProductFolder);
      return Path.Combine(appDataFolderPath, relativeFolder);
    }

    /// <summary>
    /// The tool name takes the place of the sub-product folder, so neither sub-product key is read
    /// here.
    /// </summary>
    public static string GetApplicationDataAndToolFolder(string toolName)
    {
      string appDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

      string defaultProductFolder = MeldaBex.Utilities.Properties.Resources.ApplicationData_Product3I;
      string defaultSubProductFolder = MeldaBex.Utilities.Properties.Resources.ApplicationData_SubProduct3I;

      string productFolder = ConfigAppDomain.GetValue("ApplicationData_Product3I", defaultProductFolder);
      // If toolName is a rooted path, Path.Combine drops the product folder here and the roaming
      // root on the next line, and toolName is returned as it stands.
      string relativeFolder = Path.Combine(productFolder, toolName);
      return Path.Combine(appDataFolderPath, relativeFolder);
    }

    public static string GetApplicationData()
    {
      string appDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
      string defaultProductFolder = MeldaBex.Utilities.Properties.Resources.ApplicationData_Product3I;
      string productFolder = ConfigAppDomain.GetValue("ApplicationData_Product3I", defaultProductFolder);
      // Uses the same product lookup as GetToolNameFolder, joined to the roaming root. No folder
      // is created.
      return Path.Combine(appDataFolderPath, productFolder);
    }

    /// <summary>
    /// Puts the file under product\sub-product. Subfolders inside FileName are honoured, because
    /// the combined path is split again into a directory and a file name.
    /// </summary>
    public static string GetFileName(string FileName, ApplicationData.FileExistsAction fileExistsAction)
    {
      // FileName is reassigned, so the numbered names built further down also come from the
      // prepared name.
      FileName = StringUtils.PrepareFileName(FileName);
      string appDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

      string defaultProductFolder = MeldaBex.Utilities.Properties.Resources.ApplicationData_Product3I;
      string defaultSubProductFolder = MeldaBex.Utilities.Properties.Resources.ApplicationData_SubProduct3I;

      string productFolder = ConfigAppDomain.GetValue("ApplicationData_Product3I", defaultProductFolder);
      string subProductFolder = ConfigAppDomain.GetValue("ApplicationData_SubProduct3I", defaultSubProductFolder);
      subProductFolder = ConfigAppDomain.GetValue("ApplicationData_SubProduct3I_HACK", subProductFolder);
      string relativeFolder = Path.Combine(productFolder, subProductFolder);
      // For example, FileName sub\a.xml with product P and sub-product S gives combinedPath
      // P\S\sub\a.xml, fileName a.xml and relativeFolder P\S\sub, so sub is created as a folder
      // too.
      string combinedPath = Path.Combine(relativeFolder, FileName);
      string fileName = Path.GetFileName(combinedPath);
      relativeFolder = Path.GetDirectoryName(combinedPath);
      string folderPath = Path.Combine(appDataFolderPath, relativeFolder);
      // Creates each level one at a time, splitting on backslash only, so separators in the names
      // must be backslashes.
      if (!Directory.Exists(folderPath))
      {
        string[] parts = relativeFolder.Split(new char[]
        {
                    '\\'
        });
        // The walk starts at the roaming root and appends one part per pass, P, then P\S, then
        // P\S\sub, creating each level that is missing. The root itself is never created here.
        string currentPath = appDataFolderPath;
        for (int i = 0; i <= parts.Length - 1; i++)
        {
          currentPath = currentPath + "\\" + parts[i];
          if (!Directory.Exists(currentPath))
          {
            Directory.CreateDirectory(currentPath);
          }
        }
      }
      // The name is joined with a plain backslash. This gives the same result as Path.Combine
      // here, because fileName no longer holds a separator.
      string filePath = folderPath + "\\" + fileName;
      // A missing file is returned as it is for every action. With None, an existing file is also
      // returned untouched.
      if (File.Exists(filePath))
      {
        switch (fileExistsAction)
        {
          case ApplicationData.FileExistsAction.Delete:
            // The original path is returned after the file is handed to
            // InputOutputUtilities.DeleteFile, so the caller writes to the same name.
            InputOutputUtilities.DeleteFile(filePath);
            break;
          // If the old file cannot be deleted, a free name is chosen instead. For example,
          // report.xml becomes report1.xml, then report2.xml, and so on.
          case ApplicationData.FileExistsAction.DeleteOrAddIndex:
            {
              try
              {
                // If the delete succeeds, the original path is returned. Any exception, such as
                // the file being in use, switches to a numbered name instead.
                File.Delete(filePath);
              }
              catch (Exception)
              {
                // Numbering starts at 1, and the unnumbered name is never returned from here,
                // because the do-while builds a new name before its first test.
                int index = 1;
                do
                {
                  // The index is built from FileName as passed in, so any subfolder part of it is
                  // dropped and the indexed file lands directly in folderPath.
                  string indexedName = Path.GetFileNameWithoutExtension(FileName) + index.ToString() + Path.GetExtension(FileName);
                  filePath = Path.Combine(folderPath, indexedName);
                  index++;
                }
                while (File.Exists(filePath));
              }
              break;
            }
          case ApplicationData.FileExistsAction.AddIndex:
            {
              // AddIndex never deletes anything. For example, with a.xml, a1.xml and a2.xml
              // present, the loop tests a1.xml and a2.xml and returns a3.xml.
              int index = 1;
              do
              {
                string indexedName = Path.GetFileNameWithoutExtension(FileName) + index.ToString() + Path.GetExtension(FileName);
                filePath = Path.Combine(folderPath, indexedName);
                index++;
              }
              while (File.Exists(filePath));
              break;
            }
        }
      }
      return filePath;
    }

    /// <summary>
    /// Only the Delete action has any effect here; the other actions return the path unchanged,
    /// even if the file exists.
    /// </summary>
    public static string GetFileNameInUserLocal(string Folder, string FileName, ApplicationData.FileExistsAction fileExistsAction)
    {
      string localAppDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
      // Folder is taken relative to the local, non-roaming data root, and no product or
      // sub-product folder is added.
      string folderPath = Path.Combine(localAppDataFolderPath, Folder);
      if (!Directory.Exists(folderPath))
      {
        // Creates the levels one at a time in the same way as GetFileName, splitting Folder on
        // backslashes only.
        string[] parts = Folder.Split(new char[]
        {
                    '\\'
        });
        string currentPath = localAppDataFolderPath;
        for (int i = 0; i <= parts.Length - 1; i++)
        {
          currentPath = currentPath + "\\" + parts[i];
          if (!Directory.Exists(currentPath))
          {
            Directory.CreateDirectory(currentPath);
          }
        }
      }
      // Unlike GetFileName, FileName is combined here without StringUtils.PrepareFileName.
      string filePath = Path.Combine(folderPath, FileName);
      if (File.Exists(filePath) && fileExistsAction == ApplicationData.FileExistsAction.Delete)
      {
        InputOutputUtilities.DeleteFile(filePath);
      }
      return filePath;
    }

    /// <summary>
    /// The levels created are Folder plus the folders named in FileName; its last part is the file.
    /// </summary>
    public static string GetFileNameInFolder(string FileName, string Folder, ApplicationData.FileExistsAction fileExistsAction)
    {
      // Folder is used as given, with no roaming or local root added, so a relative Folder is
      // resolved against the process working directory. When Folder already exists, the creation
      // loop is skipped.
      string folderPath = Folder;
      if (!Directory.Exists(folderPath))
      {
        string[] parts = FileName.Split(new char[]
        {
                    '\\'
        });
        // The existence check comes before the append, so the first pass creates Folder itself and
        // the last part of FileName is never created as a folder.
        string currentPath = Folder;
        for (int i = 0; i <= parts.Length - 1; i++)
        {
          if (!Directory.Exists(currentPath))
          {
            Directory.CreateDirectory(currentPath);
          }
          currentPath = currentPath + "\\" + parts[i];
        }
      }
      // Joined by concatenation, so any subfolders in FileName stay part of filePath.
      string filePath = folderPath + "\\" + FileName;
      if (File.Exists(filePath))
      {
        switch (fileExistsAction)
        {
          case ApplicationData.FileExistsAction.Delete:
            InputOutputUtilities.DeleteFile(filePath);
            break;
          case ApplicationData.FileExistsAction.DeleteOrAddIndex:
            try
            {
              File.Delete(filePath);
            }
            catch (Exception)
            {
              int index = 1;
              do
              {
                // For example, FileName sub\a.xml gives Folder\a1.xml, not Folder\sub\a1.xml.
                string indexedName = Path.GetFileNameWithoutExtension(FileName) + index.ToString() + Path.GetExtension(FileName);
                filePath = Path.Combine(folderPath, indexedName);
                index++;
              }
              while (File.Exists(filePath));
            }
            break;
          case ApplicationData.FileExistsAction.AddIndex:
            {
              int index = 1;
              do
              {
                string indexedName = Path.GetFileNameWithoutExtension(FileName) + index.ToString() + Path.GetExtension(FileName);
                filePath = Path.Combine(folderPath, indexedName);
                index++;
              }
              while (File.Exists(filePath));
              break;
            }
        }
      }
      return filePath;
    }

    /// <summary>
    /// Returns only the configured product folder name, not a path, and creates nothing.
    /// </summary>
    public static string GetToolNameFolder()
    {
      string defaultProductFolder = MeldaBex.Utilities.Properties.Resources.ApplicationData_Product3I;
      return ConfigAppDomain.GetValue("ApplicationData_Product3I", defaultProductFolder);
    }

    /// <summary>
    /// fileExistsAction is ignored; the folder chain is created when it is missing and the combined
    /// path is returned.
    /// </summary>
    public static string GetFolderNameInFolder(string FolderName, string Folder, ApplicationData.FileExistsAction fileExistsAction)
    {
      // For example, FolderName x\y creates Folder\x and then Folder\x\y, and returns Folder\x\y.
      string folderPath = Path.Combine(Folder, FolderName);
      if (!Directory.Exists(folderPath))
      {
        string[] parts = FolderName.Split(new char[]
        {
                    '\\'
        });
        string currentPath = Folder;
        for (int i = 0; i <= parts.Length - 1; i++)
        {
          currentPath = currentPath + "\\" + parts[i];
          if (!Directory.Exists(currentPath))
          {
            Directory.CreateDirectory(currentPath);
          }
        }
      }
      return folderPath;
    }

    /// <summary>
    /// The file sits directly in the product folder, next to the sub-product folders, not inside
    /// them.
    /// </summary>
    public static string GetFileNameInToolsFolder(string FileName, ApplicationData.FileExistsAction fileExistsAction)
    {
      string appDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
      string defaultProductFolder = MeldaBex.Utilities.Properties.Resources.ApplicationData_Product3I;
      string productFolder = ConfigAppDomain.GetValue("ApplicationData_Product3I", defaultProductFolder);
      // No sub-product level is added here, so product P gives <roaming>\P and FileName is placed
      // directly in it.
      string folderPath = Path.Combine(appDataFolderPath, productFolder);
      if (!Directory.Exists(folderPath))
      {
        // The walk starts at the roaming root, so only the levels named in the product folder are
        // created.
        string[] parts = productFolder.Split(new char[]
        {
                    '\\'
        });
        string currentPath = appDataFolderPath;
        for (int i = 0; i <= parts.Length - 1; i++)
        {
          currentPath = currentPath + "\\" + parts[i];
          if (!Directory.Exists(currentPath))
          {
            Directory.CreateDirectory(currentPath);
          }
        }
      }
      // Unlike GetFileName, FileName is joined here without StringUtils.PrepareFileName.
      string filePath = folderPath + "\\" + FileName;
      if (File.Exists(filePath))
      {
        switch (fileExistsAction)
        {
          case ApplicationData.FileExistsAction.Delete:
            InputOutputUtilities.DeleteFile(filePath);
            break;
          case ApplicationData.FileExistsAction.DeleteOrAddIndex:
            {
              try
              {
                File.Delete(filePath);
              }
              catch (Exception)
              {
                int index = 1;
                do
                {
                  string indexedName = Path.GetFileNameWithoutExtension(FileName) + index.ToString() + Path.GetExtension(FileName);
                  filePath = Path.Combine(folderPath, indexedName);
                  index++;
                }
                while (File.Exists(filePath));
              }
              break;
            }
          case ApplicationData.FileExistsAction.AddIndex:
            {
              int index = 1;
              do
              {
                string indexedName = Path.GetFileNameWithoutExtension(FileName) + index.ToString() + Path.GetExtension(FileName);
                filePath = Path.Combine(folderPath, indexedName);
                index++;
              }
              while (File.Exists(filePath));
              break;
            }
        }
      }
      return filePath;
    }

    /// <summary>
    /// Any existing file is deleted first, so the object always replaces the earlier contents.
    /// </summary>
    public static void SerializeXml(object oSerializationObject, string sFileName)
    {
      // The path is resolved through GetFileName, so the file lands under the configured product
      // and sub-product folders, and those folders are created first.
      string filePath = ApplicationData.GetFileName(sFileName, true);
      Serializer.SerializeXml(oSerializationObject, filePath);
    }

    /// <summary>
    /// The folders are created here because GetFullPath only builds the path and does not create
    /// folders.
    /// </summary>
    public static void SerializeXml(object oSerializationObject, string sFileName, string productFolder, string subProductFolder)
    {
      // The caller's product and sub-product names are used instead of the configured ones, so
      // neither ConfigAppDomain nor the _HACK key affects this path.
      string subProductPath = Path.Combine(productFolder, subProductFolder);
      string appDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
      string folderPath = Path.Combine(appDataFolderPath, subProductPath);
      if (!Directory.Exists(folderPath))
      {
        string[] parts = subProductPath.Split(new char[]
        {
                    '\\'
        });
        string currentPath = appDataFolderPath;
        for (int i = 0; i <= parts.Length - 1; i++)
        {
          currentPath = currentPath + "\\" + parts[i];
          if (!Directory.Exists(currentPath))
          {
            Directory.CreateDirectory(currentPath);
          }
        }
      }
      // Delete clears any old file, so Serializer.SerializeXml writes to a free path.
      string filePath = ApplicationData.GetFullPath(folderPath, sFileName, ApplicationData.FileExistsAction.Delete);
      Serializer.SerializeXml(oSerializationObject, filePath);
    }

    public static void DeleteFile(string sFileName)
    {
      // Resolving the path through GetFileName also creates any missing product and sub-product
      // folders, so those folders remain after the delete.
      string filePath = ApplicationData.GetFileName(sFileName, true);
      InputOutputUtilities.DeleteFile(filePath);
    }

    /// <summary>
    /// Returns null when the file does not exist, so callers must handle a missing settings file.
    /// </summary>
    public static object DeserializeXml(Type oSerializationClass, string sFileName)
    {
      // False maps to None, so an existing file is kept. Missing folders are still created as a
      // side effect.
      string filePath = ApplicationData.GetFileName(sFileName, false);
      if (File.Exists(filePath))
      {
        return Serializer.DeserializeXml(oSerializationClass, filePath, false);
      }
      else
      {
        return null;
      }
    }

    public static object DeserializeXml(Type oSerializationClass, string sFileName, string productFolder, string subProductFolder)
    {
      string subProductPath = Path.Combine(productFolder, subProductFolder);
      string appDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
      string folderPath = Path.Combine(appDataFolderPath, subProductPath);
      // None leaves the file alone. No folders are created, because GetFullPath only joins the
      // path.
      string fullPath = GetFullPath(folderPath, sFileName, ApplicationData.FileExistsAction.None);
      if (File.Exists(fullPath))
      {
        return Serializer.DeserializeXml(oSerializationClass, fullPath, false);
      }
      else
      {
        return null;
      }
    }

    public static string GetFilePath(string sFileName, string productFolder, string subProductFolder)
    {
      string subProductPath = Path.Combine(productFolder, subProductFolder);
      string appDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
      string folderPath = Path.Combine(appDataFolderPath, subProductPath);
      // Returns the same path that the matching DeserializeXml overload reads, without creating
      // folders or touching the file.
      return GetFullPath(folderPath, sFileName, ApplicationData.FileExistsAction.None);
    }

    /// <summary>
    /// Joins the folder and file name with a backslash and never creates directories.
    /// </summary>
    public static string GetFullPath(string folder, string FileName, ApplicationData.FileExistsAction fileExistsAction)
    {
      // For example, folder X and FileName a.xml give X\a.xml. The numbering branches then use
      // Path.Combine with the same folder.
      string filePath = folder + "\\" + FileName;
      if (File.Exists(filePath))
      {
        switch (fileExistsAction)
        {
          case ApplicationData.FileExistsAction.Delete:
            InputOutputUtilities.DeleteFile(filePath);
            break;
          case ApplicationData.FileExistsAction.DeleteOrAddIndex:
            try
            {
              File.Delete(filePath);
            }
            catch (Exception)
            {
              int index = 1;
              do
              {
                string indexedName = Path.GetFileNameWithoutExtension(FileName) + index.ToString() + Path.GetExtension(FileName);
                filePath = Path.Combine(folder, indexedName);
                index++;
              }
              while (File.Exists(filePath));
            }
            break;
          case ApplicationData.FileExistsAction.AddIndex:
            {
              int index = 1;
              do
              {
                string indexedName = Path.GetFileNameWithoutExtension(FileName) + index.ToString() + Path.GetExtension(FileName);
                filePath = Path.Combine(folder, indexedName);
                index++;
              }
              while (File.Exists(filePath));
              break;
            }
        }
      }
      return filePath;
    }

    /// <summary>
    /// Tests by writing and then deleting a probe file. When the sub-product folder does not exist
    /// yet, the roaming root is tested instead. Every failure is reported as false.
    /// </summary>
    public static bool CheckWritePermissionsInApplicationDataFolder()
    {
      string appDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
      // This only builds the path and creates no folder, which is why the existence test below
      // decides which folder is probed.
      string folderPath = GetApplicationDataAndToolFolder();
      string testFilePath = folderPath + "\\test_Permissions.txt";
      if (Directory.Exists(folderPath))
      {
        try
        {
          // FileMode.Create overwrites any file with that name. The using blocks close the stream
          // before File.Delete runs, because an open handle would make the delete fail.
          using (FileStream fileStream = new FileStream(testFilePath, FileMode.Create))
          {
            using (TextWriter textWriter = new StreamWriter(fileStream))
            {
              textWriter.WriteLine("some text");
            }
          }
          // A failed delete after a successful write also gives false, and the probe file may then
          // be left in the folder.
          File.Delete(testFilePath);
        }
        catch (UnauthorizedAccessException)
        {
          return false;
        }
        catch (Exception)
        {
          return false;
        }
      }
      else
      {
        // Before the sub-product folder exists, the probe goes into the roaming root, so the
        // result then describes the root and not the product folder.
        testFilePath = appDataFolderPath + "\\test_Permissions.txt";
        try
        {
          using (FileStream fileStream = new FileStream(testFilePath, FileMode.Create))
          {
            using (TextWriter textWriter = new StreamWriter(fileStream))
            {
              textWriter.WriteLine("sometext");
            }
          }
          File.Delete(testFilePath);
        }
        catch (UnauthorizedAccessException)
        {
          return false;
        }
        catch (Exception)
        {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Returns true without any test when the folder does not exist.
    /// </summary>
    public static bool CheckWritePermissionsInApplicationDataFolder(string folder)
    {
      string testFilePath = folder + "\\test_Permissions.txt";
      if (Directory.Exists(folder))
      {
        try
        {
          // Uses the same probe as the parameterless overload, so an existing test_Permissions.txt
          // in folder is overwritten and then removed.
          using (FileStream fileStream = new FileStream(testFilePath, FileMode.Create))
         {
            using (TextWriter textWriter = new StreamWriter(fileStream))
            {
              textWriter.WriteLine("some text");
            }
          }
          File.Delete(testFilePath);
        }
        catch (UnauthorizedAccessException)
        {
          return false;
        }
        catch (Exception)
        {
          return false;
        }
      }
      return true;
    }

    /// <summary>
    /// Unlike the overload without this flag, every exception becomes null whatever catchExceptions
    /// holds.
    /// </summary>
    public static object DeserializeXml(Type oSerializationClass, string sFileName, bool catchExceptions)
    {
      try
      {
        // GetFileName runs inside the try, so errors from folder creation or name preparation are
        // also returned as null.
        string filePath = ApplicationData.GetFileName(sFileName, false);
        if (File.Exists(filePath))
        {
          return Serializer.DeserializeXml(oSerializationClass, filePath, false);
        }
        else
        {
          return null;
        }
      }
      catch
      {
        return null;
      }
    }

    public static object DeserializeXmlFromPath(Type oSerializationClass, string fullPath, bool useCanDeserializeToCheck = false)
    {
      // No configured folder is added here: fullPath is used as given, and
      // useCanDeserializeToCheck is passed through to Serializer.
      if (File.Exists(fullPath))
      {
        return Serializer.DeserializeXml(oSerializationClass, fullPath, false, useCanDeserializeToCheck);
      }
      else
      {
        return null;
      }
    }

    public static string GetFilePath(string sFileName)
    {
      // False keeps any existing file, but the product and sub-product folders are still created
      // if missing.
      return ApplicationData.GetFileName(sFileName, false);
    }

    /// <summary>
    /// Copy and then delete, rather than a move. Any existing target file is deleted first so that
    /// the copy can succeed. Failures are only logged.
    /// </summary>
    public static void RenameFile(string pathOld, string pathNew)
    {
      try
      {
        // Both names are resolved under the configured product and sub-product folders, so a
        // rename never moves a file out of them.
        string oldFullPath = ApplicationData.GetFileName(pathOld, false);
        string newFullPath = ApplicationData.GetFileName(pathNew, true);
        File.Copy(oldFullPath, newFullPath);
        // Runs only after the copy succeeds. If this delete fails, both files remain and the
        // exception is only logged.
        File.Delete(oldFullPath);
      }
      catch (Exception ex)
      {
        DebugUtils.WriteLine(" RenameFile(string pathOld, string pathNew)  ", ex);
      }
    }

    public static void SerializeXmlWithPath(object oSerializationObject, string fullPath)
    {
      Serializer.SerializeXml(oSerializationObject, fullPath);
    }

    public static string GetFolderPath(string productFolder, string subProductFolder)
    {
      // Only builds the path, and nothing is created or checked.
      string subProductPath = Path.Combine(productFolder, subProductFolder);
      string appDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
      return Path.Combine(appDataFolderPath, subProductPath);
    }

    public static void DeleteFileByFullPath(string fullPath)
    {
      try
      {
        // Any exception, including one from a missing directory, is swallowed. File.Delete already
        // does nothing for a missing file in an existing directory.
        File.Delete(fullPath);
      }
      catch (Exception) { }
    }

    /// <summary>
    /// Returns an empty string when the copy fails, and the target file has already been deleted by
    /// then.
    /// </summary>
    public static string CopyFile2IsolatedStorage(string sourceFullFileName, string destinationFileName)
    {
      // The target is resolved under the configured product and sub-product folders, which are
      // created if missing, and any file with that name is deleted so that File.Copy without
      // overwrite can succeed.
      string destinationFullName = ApplicationData.GetFileName(destinationFileName, true);
      try
      {
        File.Copy(sourceFullFileName, destinationFullName);
        return destinationFullName;
      }
      catch
      {
      }
      return String.Empty;
    }

    /// <summary>
    /// Stored under the "T4B " prefix. Old entries under the bare name and under both prefixes are
    /// removed first.
    /// </summary>
    public static void SetLibraryPaths(UIControlledApplication application, string displayName, string libraryPath)
    {   
      // Clears the bare, T4B and T4R entries first. The table is then read again, so the edit
      // below starts from the host's current state.
      ApplicationData.RemoveFromLibraryPath(application, displayName);
      IDictionary<string, string> libraryPaths = application.ControlledApplication.GetLibraryPaths();
      // For example, displayName Tools is stored under the key T4B Tools.
      displayName = "T4B " + displayName;
      foreach (KeyValuePair<string, string> current in libraryPaths)
      {
        if (current.Key.Equals(displayName))
        {
          if (!current.Value.Equals(libraryPath))
          {
            // The loop returns straight after this change, so the dictionary is never enumerated
            // again after being modified.
            libraryPaths.Remove(current);
            libraryPaths.Add(displayName, libraryPath);
            application.ControlledApplication.SetLibraryPaths(libraryPaths);
          }
          return;
        }
      }
      // Reached only when no key matched. The new entry is added and the whole table is written
      // back to the host.
      libraryPaths.Add(displayName, libraryPath);
      application.ControlledApplication.SetLibraryPaths(libraryPaths);
    }

    public static void RemoveLibraryPath(UIControlledApplication application, string displayName, string libraryPath)
    {   
      IDictionary<string, string> libraryPaths = application.ControlledApplication.GetLibraryPaths();
      // Removes the entry only when both the key and the value match, so an entry for displayName
      // that points to another path is kept and nothing is written.
      if (libraryPaths.Remove(new KeyValuePair<string, string>("T4B " + displayName, libraryPath)))
      {
        application.ControlledApplication.SetLibraryPaths(libraryPaths);
      }
    }

    /// <summary>
    /// Removes the bare name and the "T4B " and "T4R " variants. The host is only written when
    /// something was removed, and any failure is swallowed.
    /// </summary>
    public static void RemoveFromLibraryPath(UIControlledApplication application, string displayName)
    {     
      try
      {
        IDictionary<string, string> libraryPaths = application.ControlledApplication.GetLibraryPaths();
        string name = "T4B " + displayName;
        bool changed = false;
        // Each key is checked before removal, so changed becomes true only when an entry was
        // actually removed.
        if (libraryPaths.ContainsKey(displayName))
        {
          libraryPaths.Remove(displayName);
          changed = true;
        }
        if (libraryPaths.ContainsKey(name))
        {
          libraryPaths.Remove(name);
          changed = true;
        }
        name = "T4R " + displayName;
        if (libraryPaths.ContainsKey(name))
        {
          libraryPaths.Remove(name);
          changed = true;
        }
        if (changed)
        {
          application.ControlledApplication.SetLibraryPaths(libraryPaths);
        }
      }
      catch { }
    }

    /// <summary>
    /// Decides what happens when the target file already exists. None leaves it as it is.
    /// </summary>
    public enum FileExistsAction
    {
      /// <summary>
      /// None is the enum's zero value, so a FileExistsAction left at its default keeps existing
      /// files.
      /// </summary>
      None,
      Delete,
      /// <summary>
      /// Tries Delete first and falls back to AddIndex-style numbering only when the delete throws.
      /// </summary>
      DeleteOrAddIndex,
      AddIndex
    }

  }
}
