/*
 * Opens a stream for a file path asynchronously.
 */
using System.IO;
using System.Threading.Tasks;

namespace Suica.Model.Interfaces
{
    public interface IStreamProvider
    {
        Task<Stream> GetStreamAsync(string filePath);
    }

}
