/*
 * Holds an auto-login flag with async load and save calls that each return a bool.
 */
using System.Text.Json.Serialization;

namespace Suica.Model.AutoLoginSettings;

public interface IAutoLoginSettingsManager
{
    Task<bool> LoadAsync();
    Task<bool> SaveAsync();
    bool IsAutoLoginEnabled { get; set; }
}
