using MFCBindingLibrary.Services.Mock;

namespace Suica.App
{
    /// <summary>Where the JSON wallet (the chip's stand-in) keeps its property and wallet files.</summary>
    public sealed class WalletFilePaths : IMFIPropertyFilePathResolver
    {
        public WalletFilePaths(string propertyJsonFilePath, string walletJsonFilePath)
        {
            PropertyJsonFilePath = propertyJsonFilePath;
            WalletJsonFilePath = walletJsonFilePath;
        }

        public string PropertyJsonFilePath { get; }

        public string WalletJsonFilePath { get; }
    }
}
