/*
 * Joins path segments left to right with Path.Combine. For example, {"a", "b", "c"} gives a, b and
 * c joined by the platform separator, while null or an empty array gives an empty string.
 */
using System.IO;

namespace framework.utilities {
    public static class PathUtilities {
        public static string buildPath(string[] paths) {
            if(paths == null || paths.Length == 0) {
                return "";
            }

            string path = paths[0];
            for(int i = 1; i < paths.Length; i++) {
                path = Path.Combine(path, paths[i]);
            }

            return path;
        }
    }
}
