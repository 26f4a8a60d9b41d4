using System;
using System.Threading.Tasks;

namespace Suica.Model.ApplicationStates
{
    /// <summary>
    /// 端末固有IDの取得
    /// </summary>
    public interface IDeviceIDProvider
    {
        /// <summary>
        /// 端末固有IDの取得
        /// </summary>
        /// <returns>The device identifier async.</returns>
        Task<Guid> GetDeviceIDAsync();
    }
}
