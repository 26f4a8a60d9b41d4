using Newtonsoft.Json;
using Suica.Model.DAO;

namespace Suica.Model.AutoLoginSettings;

/// <summary>The auto-login choice, kept in a JSON file through IJsonDao.</summary>
public class AutoLoginSettingsManager : IAutoLoginSettingsManager
{
    private readonly IJsonDao _jsonDao;
    private readonly string _filePath;

    public AutoLoginSettingsManager(IJsonDao jsonDao, string filePath)
    {
        _jsonDao = jsonDao;
        _filePath = filePath;
    }

    public bool IsAutoLoginEnabled { get; set; }

    /// <summary>A missing file is a first start: the setting stays off and loading succeeds.</summary>
    public async Task<bool> LoadAsync()
    {
        try
        {
            var saved = await _jsonDao.DeserializeJsonAsync<Settings>(_filePath);
            IsAutoLoginEnabled = saved?.IsAutoLoginEnabled ?? false;
            return true;
        }
        catch (JsonException)
        {
            return false;
        }
    }

    public Task<bool> SaveAsync() => _jsonDao.SerializeJsonAsync(_filePath, new Settings { IsAutoLoginEnabled = IsAutoLoginEnabled });

    private class Settings
    {
        public bool IsAutoLoginEnabled { get; set; }
    }
}
