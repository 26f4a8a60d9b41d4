/*
 * Exposes paths to two JSON files, for property and wallet data.
 */
namespace MFCBindingLibrary.Services.Mock
{
    public interface IMFIPropertyFilePathResolver
    {
        string PropertyJsonFilePath { get; }
        string WalletJsonFilePath { get; }
    }
}
