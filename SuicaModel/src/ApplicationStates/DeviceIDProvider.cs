using System;
using System.IO;
using System.Threading.Tasks;

namespace Suica.Model.ApplicationStates
{
    /// <summary>
    /// The device ID: made once and kept in a file, so the server sees the same device on every
    /// start.
    /// </summary>
    public class DeviceIDProvider : IDeviceIDProvider
    {
        private readonly string _filePath;

        public DeviceIDProvider(string filePath)
        {
            _filePath = filePath;
        }

        public async Task<Guid> GetDeviceIDAsync()
        {
            if (File.Exists(_filePath) && Guid.TryParse(await File.ReadAllTextAsync(_filePath), out var saved))
            {
                return saved;
            }
            var id = Guid.NewGuid();
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_filePath))!);
            await File.WriteAllTextAsync(_filePath, id.ToString());
            return id;
        }
    }
}
