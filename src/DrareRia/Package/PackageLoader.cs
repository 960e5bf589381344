using System.IO;
using UnityEngine;

namespace DrareRia.Package
{
    /// <summary>
    /// Finds the files of the package shipped with the game, under the StreamingAssets folder.
    /// </summary>
    public static class PackageLoader
    {
        /// <summary>
        /// Full path of the package file at the given relative path, such as "table/Config.json",
        /// or null when the package has no such file; the miss is logged unless logError is false.
        /// </summary>
        public static string ResolvePath(string path, bool logError = true)
        {
            var fullPath = Path.Combine(Application.streamingAssetsPath, path);
            if (File.Exists(fullPath))
            {
                return fullPath;
            }

            if (logError)
            {
                Debug.LogError("PackageLoader: no file " + path + " in the package");
            }
            return null;
        }
    }
}
