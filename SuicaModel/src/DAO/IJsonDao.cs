/*
 * Reads and writes objects as JSON, from a file path or from a stream with a given encoding, and
 * has separate WithCryptography variants for files.
 */
using System.IO;
using System.Threading.Tasks;

namespace Suica.Model.DAO
{
    public interface IJsonDao
    {
        Task<T> DeserializeJsonAsync<T>(string jsonFilePath);

        Task<T> DeserializeJsonAsync<T>(Stream stream, System.Text.Encoding encoding);

        Task<bool> SerializeJsonAsync(string jsonFilePath, object obj);

        Task<T> DeserializeJsonWithCryptographyAsync<T>(string jsonFilePath);

        Task<bool> SerializeJsonWithCryptographyAsync(string jsonFilePath, object obj);
    }
}
