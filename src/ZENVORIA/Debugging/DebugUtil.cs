/*
 * Holds debug helpers: wireframe drawing through Debug.DrawLine, revealing a path in the system
 * file browser, and a dump-box scheme that builds per-session file paths and zips them. Dump paths
 * depend on two static fields. InitMain stores the application data path. The first path request
 * fixes a UTC stamp that names the session folder, so every later file of the run goes into that
 * same folder. Each file name gets a local-time prefix, and ZipSessionFolder packs the whole
 * session folder into an archive next to it. Callers prepare folders themselves with
 * CreateDirectory before writing.
 */
using Object = UnityEngine.Object;
using System.IO;
using extIO = System.IO;
using extLinq = System.Linq;

using UnityEngine;
using System.Diagnostics;
using System;
using Debug = UnityEngine.Debug;

namespace ZENVORIA.Debugging
{
    public static class DebugUtil
    {

        /// <summary>
        /// Name of the folder placed in the parent of Application.dataPath; session folders and zip
        /// archives sit directly inside it.
        /// </summary>
        private const string DUMPBOX_FOLDER_NAME = "DumpBox";

        // ================================================================
        // INIT
        // ----------------------------------------------------------------
        private static string FIRST_FILE_TIMESTAMP = null;
        /// <summary>
        /// Stays empty until InitMain runs, and dump paths are built from its parent directory, so
        /// InitMain has to be called before any dump path is requested. The session stamp above
        /// stays null until the first request and is then reused for the rest of the run.
        /// </summary>
        private static string APP_DATA_FOLDER = "";
        public static void InitMain()
        {
            APP_DATA_FOLDER = Application.dataPath;
        }


        // ================================================================
        // DRAW
        // ----------------------------------------------------------------
        public static void DebugDrawBounds(Bounds bounds, Color color, float duration)
        {
            // Bounds.size is the full size, which DebugDrawBox halves back into extents.
            DebugDrawBox(bounds.center, bounds.size, color, duration);
        }



        /// <summary>
        /// Draws an axis-aligned box centred on pos, where size is the full edge length on each
        /// axis, so size (2,2,2) puts every corner one unit from pos on each axis.
        /// </summary>
        public static void DebugDrawBox(Vector3 pos, Vector3 size, Color color, float duration)
        {
            Vector3 extents = size * 0.5F;

            // Build the eight points in world-space.
            Vector3 p0 = pos + new Vector3(extents.x, extents.y, extents.z);
            Vector3 p1 = pos + new Vector3(extents.x, extents.y, -extents.z);
            Vector3 p2 = pos + new Vector3(-extents.x, extents.y, -extents.z);
            Vector3 p3 = pos + new Vector3(-extents.x, extents.y, extents.z);
            Vector3 p4 = pos + new Vector3(extents.x, -extents.y, extents.z);
            Vector3 p5 = pos + new Vector3(extents.x, -extents.y, -extents.z);
            Vector3 p6 = pos + new Vector3(-extents.x, -extents.y, -extents.z);
            Vector3 p7 = pos + new Vector3(-extents.x, -extents.y, extents.z);

            // p0–p3 form the top face (+y) and p4–p7 the bottom face with the same winding, so
            // corners i and i+4 share a vertical edge. The three groups of four lines are the top
            // ring, the bottom ring and the verticals, twelve edges in all.
            Debug.DrawLine(p0, p1, color, duration);
            Debug.DrawLine(p1, p2, color, duration);
            Debug.DrawLine(p2, p3, color, duration);
            Debug.DrawLine(p3, p0, color, duration);

            Debug.DrawLine(p4, p5, color, duration);
            Debug.DrawLine(p5, p6, color, duration);
            Debug.DrawLine(p6, p7, color, duration);
            Debug.DrawLine(p7, p4, color, duration);

            Debug.DrawLine(p0, p4, color, duration);
            Debug.DrawLine(p1, p5, color, duration);
            Debug.DrawLine(p2, p6, color, duration);
            Debug.DrawLine(p3, p7, color, duration);
        }


        /// <summary>
        /// Draws a ring sector on the XZ plane around origin as two polylines joined by two radial
        /// lines. arcLeft and arcRight are in degrees, forward's y is ignored, and an innerRadius
        /// of 0 turns the sector into a pie slice.
        /// </summary>
        public static void DrawArcSector(Vector3 origin, Vector3 forward,
            float arcLeft, float arcRight,
            float innerRadius, float outerRadius,
            Color color, float duration)
        {
            // Angles are measured from +x toward +z. The sweep starts arcRight degrees below
            // forward's angle and advances by (arcRight - arcLeft) in total, so it ends at
            // forward's angle minus arcLeft.
            float startAngle = Mathf.Atan2(forward.z, forward.x) - arcRight * Mathf.Deg2Rad;

            // Uses one segment per started 20 degrees, plus one. With arcRight 45 and arcLeft -45
            // this gives ceil(90/20)+1 = 6 segments of 15 degrees each. Equal arc values still
            // give one zero-length segment.
            int arcScale = Mathf.CeilToInt(Mathf.Abs(arcRight - arcLeft) / 20f) + 1;
            float arcInterval = (arcRight - arcLeft) * Mathf.Deg2Rad / arcScale;

            Vector3 innerPointPrev, outterPointPrev;
            Vector3 dir = new Vector3(Mathf.Cos(startAngle), 0, Mathf.Sin(startAngle));

            innerPointPrev = origin + dir * innerRadius;
            outterPointPrev = origin + dir * outerRadius;

            // Radial edge at the start angle; the matching edge at the end angle is drawn after
            // the loop.
            Debug.DrawLine(innerPointPrev, outterPointPrev, color, duration);

            // Each step draws one chord on the inner ring and one on the outer ring, then carries
            // the endpoints forward so consecutive chords share vertices.
            for (int i = 1; i <= arcScale; i++)
            {
                startAngle += arcInterval;
                dir = new Vector3(Mathf.Cos(startAngle), 0, Mathf.Sin(startAngle));

                Vector3 innerPointCurrent = origin + dir * innerRadius;
                Vector3 outterPointCurrent = origin + dir * outerRadius;

                Debug.DrawLine(innerPointPrev, innerPointCurrent, color, duration);
                Debug.DrawLine(outterPointPrev, outterPointCurrent, color, duration);

                innerPointPrev = innerPointCurrent;
                outterPointPrev = outterPointCurrent;
            }

            Debug.DrawLine(innerPointPrev, outterPointPrev, color, duration);
        }



        // ================================================================
        // OPEN IN FILE BROWSER
        // ----------------------------------------------------------------
        public static class OpenInFileBrowser
        {
            /// <summary>
            /// Matches by substring of SystemInfo.operatingSystem; an OS string containing neither
            /// marker leaves both properties false.
            /// </summary>
            public static bool IsInMacOS
            {
                get
                {
                    return SystemInfo.operatingSystem.IndexOf("Mac OS") == -1 ? false : true;
                }
            }

            public static bool IsInWinOS
            {
                get
                {
                    return SystemInfo.operatingSystem.IndexOf("Windows") == -1 ? false : true;
                }
            }

            /// <summary>
            /// openInsidesOfFolder is never set to true here, so the arguments always start with
            /// -R, which makes open reveal the item in Finder rather than open it. The path is
            /// wrapped in quotes unless it is already quoted.
            /// </summary>
            public static void OpenInMac(string path)
            {
                bool openInsidesOfFolder = false;

                // try mac
                string macPath = path.Replace("\\", "/"); // mac finder doesn't like backward slashes

                if (!macPath.StartsWith("\""))
                {
                    macPath = "\"" + macPath;
                }

                if (!macPath.EndsWith("\""))
                {
                    macPath = macPath + "\"";
                }
                string arguments = (openInsidesOfFolder ? "" : "-R ") + macPath;

                // Process.Start raises Win32Exception when the program cannot be started, so on a
                // system without open the call ends quietly.
                try
                {
                    Process.Start("open", arguments);
                }
                catch (System.ComponentModel.Win32Exception e)
                {
                    // tried to open mac finder in windows
                    // just silently skip error
                    // we currently have no platform define for the current OS we are in, so we resort to this
                    e.HelpLink = ""; // do anything with this variable to silence warning about not using it
                }
            }

            /// <summary>
            /// An existing directory is opened as its own root with /root,. Anything else,
            /// including a file or a path that does not exist, goes to /select,, which shows the
            /// containing folder with the item highlighted. The path is passed unquoted.
            /// </summary>
            public static void OpenInWin(string path)
            {
                bool openInsidesOfFolder = false;
                // try windows
                string winPath = path.Replace("/", "\\"); // windows explorer doesn't like forward slashes

                if (Directory.Exists(winPath))
                {
                    openInsidesOfFolder = true;
                }

                try
                {
                    Process.Start("explorer.exe", (openInsidesOfFolder ? "/root," : "/select,") + winPath);
                }
                catch (System.ComponentModel.Win32Exception e)
                {
                    // tried to open win explorer in mac
                    // just silently skip error
                    // we currently have no platform define for the current OS we are in, so we resort to this
                    e.HelpLink = ""; // do anything with this variable to silence warning about not using it
                }
            }

            /// <summary>
            /// Tries the detected platform first. When the OS string matches neither marker, it
            /// attempts both, and each call swallows the failure of the program that is not
            /// present.
            /// </summary>
            public static void Open(string path)
            {
                if (IsInWinOS)
                {
                    OpenInWin(path);
                    return;
                }
                else if (IsInMacOS)
                {
                    OpenInMac(path);
                    return;
                }

                OpenInWin(path);
                OpenInMac(path);
            }
        }

        // ======================	
        // Specialized Dumpbox Code
        public static string GetFullPathForDumpBoxFilename(string fileName, string fileExtension = ".txt")
        {
            // The stamp is fixed on the first call and kept for the rest of the run, so all dump
            // files of one session land in one folder. It uses UTC, while file-name prefixes use
            // local time.
            if (string.IsNullOrEmpty(FIRST_FILE_TIMESTAMP))
            {
                FIRST_FILE_TIMESTAMP = GetTimeStamp(utc:true);
            }
            
            // For a dataPath of X/Game/Assets and fileName log, the result is
            // X/Game/DumpBox/<session stamp>/<local stamp>_log.txt.
            string fullPath = Path.Combine(Path.GetDirectoryName(APP_DATA_FOLDER), DUMPBOX_FOLDER_NAME);
            fullPath = Path.Combine(fullPath, FIRST_FILE_TIMESTAMP);
            // A null or empty fileName returns the session folder itself, with no file part.
            if (string.IsNullOrEmpty(fileName))
            {
                return fullPath;
            }
            // Stamps have one-second resolution, so the same fileName requested twice within one
            // second yields the same path.
            string generatedFileName = GetTimeStamp(utc: false) + "_" + GetFileName(fileName, fileExtension);

            fullPath = Path.Combine(fullPath, generatedFileName);
            return fullPath;
        }

        /// <summary>
        /// Takes a file path, not a folder. It creates the parent folder of path, so passing a
        /// result of GetFullPathForDumpBoxFilename prepares the session folder for that file.
        /// </summary>
        public static void CreateDirectory(string path)
        {
            // NOTE: CreateDirectory handles case where directory already exists, so we don't
            //		need to check.
            string folderPath = Path.GetDirectoryName(path);
            if (!Directory.Exists(folderPath))
            { 
                Directory.CreateDirectory(folderPath);
            }
        }

        /// <summary>
        /// The format yyyyMMdd_HH-mm-ss sorts lexically in time order and contains no colons, which
        /// Windows file names do not allow.
        /// </summary>
        public static string GetTimeStamp(bool utc)
        {
            DateTime date = (utc ? DateTime.UtcNow : DateTime.Now);
            return date.ToString("yyyyMMdd_HH-mm-ss");
        }

        /// <summary>
        /// Appends defaultExtension only when fileName has none: log becomes log.txt, while log.csv
        /// stays unchanged.
        /// </summary>
        static string GetFileName(string fileName, string defaultExtension = ".txt")
        {
            var generatedFileName = fileName;

            // check to see if we need to add a file extension
            if (string.IsNullOrEmpty(extIO.Path.GetExtension(fileName)))
            {
                generatedFileName += defaultExtension;
            }
            return generatedFileName;
        }

        /// <summary>
        /// Without a name, the archive is named after the session stamp; a name without an
        /// extension gets .zip.
        /// </summary>
        public static string ZipSessionFolder(string zipFileName)
        {
            if (string.IsNullOrEmpty(zipFileName))
            {
                zipFileName = FIRST_FILE_TIMESTAMP;
            }

            if (!extIO.Path.HasExtension(zipFileName))
            {
                zipFileName += ".zip";
            }
            // Building a path for a placeholder file and taking its directory yields the session
            // folder, and it also fixes the session stamp if no file was requested yet. The
            // archive goes into that folder's parent, the DumpBox folder, so it does not sit
            // inside the folder it packs.
            var generatedSessionFolder = extIO.Path.GetDirectoryName(GetFullPathForDumpBoxFilename("dummy"));
            var generatedZipPath = extIO.Path.Combine(extIO.Path.GetDirectoryName(generatedSessionFolder), zipFileName);

            // The archive is written to the path given to the constructor when Save runs; the
            // using block disposes the ZipFile afterwards.
            using (var zipfile = new Ionic.Zip.ZipFile(generatedZipPath))
            {
                zipfile.AddDirectory(generatedSessionFolder);
                zipfile.Save();
            }
            return generatedZipPath;
        }
    }
}
