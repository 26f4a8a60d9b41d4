namespace Suica.Model.ApplicationStates
{
    /// <summary>The app's User-Agent: app version, OS version, model, then any extra product.</summary>
    public class UserAgentCreator : IUserAgentCreator
    {
        private readonly IVersionInfoService _versionInfoService;

        public UserAgentCreator(IVersionInfoService versionInfoService)
        {
            _versionInfoService = versionInfoService;
        }

        public string Create() => Create(_versionInfoService.BuildVersion, "");

        public string Create(string versionCode, string extraProduct)
        {
            // Example: version 10, OS 14 and model X give "Suica/10 (14; X)".
            var userAgent = $"Suica/{versionCode} ({_versionInfoService.OSVersion}; {_versionInfoService.Model})";
            // An empty extra product adds no trailing space.
            return string.IsNullOrEmpty(extraProduct) ? userAgent : userAgent + " " + extraProduct;
        }
    }
}
