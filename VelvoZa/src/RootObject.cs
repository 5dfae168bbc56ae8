/*
 * Plain classes that Json.NET fills from the configuration JSON by matching property names; any
 * array left out of the JSON stays null.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using System.ServiceProcess;
using Ionic.Zip;
using Ionic.Zlib;


namespace VelvoZa
{
    public class Rootobject
    {
        public Targetdata[] targetData { get; set; }
        public Targetexe[] targetExe { get; set; }
        public Userdata[] userData { get; set; }
        public Confdata[] confData { get; set; }
        public Maskdata[] maskData { get; set; }
        public Logconf[] logConf { get; set; }
    }

    public class Targetdata
    {
        public string Name { get; set; }
        public string Path { get; set; }
    }

    public class Targetexe
    {
        public string Name { get; set; }
        public string Path { get; set; }
    }

    public class Userdata
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public Targetdir[] TargetDir { get; set; }
    }

    public class Targetdir
    {
        public string Name { get; set; }
        public string Path { get; set; }
    }

    public class Confdata
    {
        public string Name { get; set; }
        public string Path { get; set; }
    }

    /// <summary>
    /// Name is a subfolder of the working folder. Type enables masking only when it is "Directory",
    /// Ignore lists file names to skip, and each Tag name is an XPath expression.
    /// </summary>
    public class Maskdata
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public Ignore[] Ignore { get; set; }
        public Tag[] Tag { get; set; }
    }

    public class Ignore
    {
        public string Name { get; set; }
    }

    public class Tag
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// OrgPath may contain %CommonApplicationData% or %ProgramFilesX86%. AltPath is the backup
    /// location relative to the working folder, and CanDelete allows deleting the original when no
    /// backup exists.
    /// </summary>
    public class Logconf
    {
        public string Name { get; set; }
        public string OrgPath { get; set; }
        public string AltPath { get; set; }
        public bool CanDelete { get; set; }
    }
}
