using System.IO;
using System.Threading.Tasks;

namespace Suica.Model.Interfaces
{
    /// <summary>
    /// The app's bundled assets (Property.json, common.json, EkiKensakuMst.json), read from the
    /// asset folder the start gives. A missing asset reads as null.
    /// </summary>
    public class StreamProvider : IStreamProvider
    {
        private readonly string _assetDirectory;

        public StreamProvider(string assetDirectory)
        {
            _assetDirectory = assetDirectory;
        }

        public Task<Stream> GetStreamAsync(string filePath)
        {
            var path = Path.Combine(_assetDirectory, filePath);
            Stream stream = File.Exists(path) ? File.OpenRead(path) : null;
            return Task.FromResult(stream);
        }
    }
}
