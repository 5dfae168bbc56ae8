/*
 * Finds and creates working folders under a per-version base folder in the machine-wide
 * application data folder, and copies a file or a folder tree into them. GetTemporaryDirectory
 * makes a new, randomly named folder. GetTemporaryDirectoryResume instead returns the existing
 * subfolder with the newest last-access time, so a later run can continue in a folder an earlier
 * run made. FileOrDirectoryCopyTo checks that the source exists before handing it to the recursive
 * copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;
using System.Reflection;

namespace VelvoZa
{
    public static class Common
    {
        public static string GetTempBasePath()
        {
            // The product version of the running assembly's file is the last path segment, so each
            // product version uses its own base folder; for example, version 1.2.0 ends the path
            // in \1.2.0.
            FileVersionInfo ver = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"app.vendor.example", @"NorsaBex", ver.ProductVersion);
        }

        /// <summary>ログ収集用のフォルダを作成して返す</summary>
        /// <returns>フォルダ</returns>
        public static string GetTemporaryDirectory()
        {
            return GetTemporaryDirectory(null);
        }
        /// <summary>ログ収集用のフォルダを作成して返す</summary>
        /// <returns>フォルダ</returns>
        public static string GetTemporaryDirectory(string midDir)
        {
           string tempDirectory = null; 
            if(string.IsNullOrEmpty(midDir))
            {
                // A random name gives a fresh folder on each call, and CreateDirectory below also
                // makes any missing parent, including the base folder.
                tempDirectory = Path.Combine(Common.GetTempBasePath(), Path.GetRandomFileName());
            }else{
                tempDirectory = Path.Combine(Path.Combine(Common.GetTempBasePath(), midDir), Path.GetRandomFileName());
            }
            Directory.CreateDirectory(tempDirectory);
            return tempDirectory;
        }
        public static string GetTemporaryDirectoryResume()
        {
            return GetTemporaryDirectoryResume(null);
        }
        public static string GetTemporaryDirectoryResume(string midDir)
        {
            string basedir = null;
            if(string.IsNullOrEmpty(midDir))
            {
                basedir = Common.GetTempBasePath();
            }else{
                basedir = Path.Combine(Common.GetTempBasePath(), midDir);
            }
            DirectoryInfo dir = new DirectoryInfo(basedir);
            if(!dir.Exists)
            {
                throw new DirectoryNotFoundException("No such folder: "+basedir);
            }
            // A missing base folder and a base folder without subfolders throw the same exception,
            // so callers cannot tell the two cases apart.
            if(!dir.EnumerateDirectories().Any())
            {
                throw new DirectoryNotFoundException("No such folder: "+basedir);
            }
            // Returns the subfolder whose LastAccessTime equals the newest one: with subfolders
            // accessed at 10:00 and 10:05, the 10:05 one wins, and on a tie the first one
            // enumerated is taken.
            return dir.EnumerateDirectories().First((i)=>{return i.LastAccessTime == dir.EnumerateDirectories().Max((x)=>{return x.LastAccessTime;});}).FullName;
        }

        /// <summary>フォルダ内のファイルまたはフォルダ直下をコピー</summary>
        /// <param name="sourceDirName">取得元</param>
        /// <param name="destDirName">取得先</param>
        public static void FileOrDirectoryCopyTo(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // getInfo makes Exists work for both files and folders, so a missing source of either
            // kind raises FileNotFoundException here rather than failing inside the copy.
            if(!getInfo(sourceDirName).Exists)
            {
                throw new FileNotFoundException("No such file: "+sourceDirName);
            }
            FileOrDirectoryCopy(sourceDirName, destDirName, copySubDirs);
        }

        public static FileSystemInfo getInfo(string sourceDirName)
        {
            if(Directory.Exists(sourceDirName))
            {
                return new DirectoryInfo(sourceDirName);
            }
            return new FileInfo(sourceDirName);
        }

        public static void FileOrDirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            // For a folder, its top-level files go into destDirName, and subfolders are copied
            // recursively only when copySubDirs is true. For a file, destDirName is the full
            // target file path. Copies never overwrite, so an existing target raises IOException.
            FileAttributes attr = File.GetAttributes(sourceDirName);

            if (attr.HasFlag(FileAttributes.Directory))
            {
                DirectoryInfo dir = new DirectoryInfo(sourceDirName);
                if (!Directory.Exists(destDirName))
                {
                    Directory.CreateDirectory(destDirName);
                }
                foreach (FileInfo file in dir.EnumerateFiles())
                {
                    string temppath = Path.Combine(destDirName, file.Name);
                    file.CopyTo(temppath, false);
                }

                if (copySubDirs)
                {
                    foreach (DirectoryInfo subdir in dir.EnumerateDirectories())
                    {
                        string temppath = Path.Combine(destDirName, subdir.Name);
                        Common.FileOrDirectoryCopy(subdir.FullName, temppath, copySubDirs);
                    }
                }
            }
            else
            {
                FileInfo file = new FileInfo(sourceDirName);
                file.CopyTo(destDirName, false);
            }
        }
    }
}
