using System.IO;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Suica.Debug.Utility;

namespace Suica.Model.DAO
{
    /// <summary>
    /// JSON files and streams through Newtonsoft.Json. A missing file reads as default, as the
    /// callers expect (AppProperties falls back to its asset, JsonPreferenceManager to defaults).
    /// </summary>
    public class JsonDao : IJsonDao
    {
        public async Task<T> DeserializeJsonAsync<T>(string jsonFilePath)
        {
            if (string.IsNullOrEmpty(jsonFilePath) || !File.Exists(jsonFilePath))
            {
                return default;
            }
            var json = await File.ReadAllTextAsync(jsonFilePath, Encoding.UTF8);
            return JsonConvert.DeserializeObject<T>(json);
        }

        public async Task<T> DeserializeJsonAsync<T>(Stream stream, Encoding encoding)
        {
            if (stream == null)
            {
                return default;
            }
            using var reader = new StreamReader(stream, encoding);
            return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync());
        }

        /// <summary>Writes through a temporary file, so a failed write leaves the old file whole.</summary>
        public async Task<bool> SerializeJsonAsync(string jsonFilePath, object obj)
        {
            try
            {
                var directory = Path.GetDirectoryName(Path.GetFullPath(jsonFilePath));
                if (!string.IsNullOrEmpty(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                var temporary = jsonFilePath + ".tmp";
                await File.WriteAllTextAsync(temporary, JsonConvert.SerializeObject(obj, Formatting.Indented), Encoding.UTF8);
                File.Move(temporary, jsonFilePath, overwrite: true);
                return true;
            }
            catch (IOException ex)
            {
                Logger.Error(ex, "SerializeJsonAsync failed: " + jsonFilePath);
                return false;
            }
        }

        // Nothing in the app reads or writes an encrypted JSON file, and the host has no key store.
        public Task<T> DeserializeJsonWithCryptographyAsync<T>(string jsonFilePath) =>
            throw new System.NotSupportedException("Encrypted JSON files are not used on this host.");

        public Task<bool> SerializeJsonWithCryptographyAsync(string jsonFilePath, object obj) =>
            throw new System.NotSupportedException("Encrypted JSON files are not used on this host.");
    }
}
