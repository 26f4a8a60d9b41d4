/*
 * Returns the build ID text that is embedded as a resource in this library's assembly.
 */
using System.IO;
using System.Reflection;
using System.Text;

namespace MobileSuicaNGAPI.Util
{
    /// <summary>
    /// ビルド情報ユーティリティ
    /// </summary>
    public static class BuildInfoUtil
    {
        /// <summary>
        /// ビルドIDを取得
        /// </summary>
        /// <returns></returns>
        public static string GetBuildID()
        {
            // Manifest resource names are the default namespace plus the folder path, so renaming
            // or moving the file changes this name.
            var resourceName = "MobileSuicaNGAPI.Resources.BuildID.txt";

            // If no resource has this name, GetManifestResourceStream returns null and the
            // StreamReader constructor throws ArgumentNullException.
            using(var stream = Assembly.GetAssembly(typeof(BuildInfoUtil)).GetManifestResourceStream(resourceName))
            using(var reader = new StreamReader(stream, Encoding.UTF8))
            {
                // The whole text is returned unchanged, including any trailing newline.
                return reader.ReadToEnd();
            }
        }
    }
}
