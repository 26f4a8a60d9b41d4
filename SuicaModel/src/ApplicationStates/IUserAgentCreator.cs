namespace Suica.Model.ApplicationStates
{
    /// <summary>
    /// The second overload takes the version code and the extra product explicitly.
    /// </summary>
    public interface IUserAgentCreator
    {
        /// <summary>
        /// UserAgentを作成
        /// </summary>
        /// <returns></returns>
        string Create();
        /// <summary>
        /// UserAgentを作成
        /// </summary>
        /// <returns></returns>
        string Create(string versionCode, string extraProduct);
    }
}
