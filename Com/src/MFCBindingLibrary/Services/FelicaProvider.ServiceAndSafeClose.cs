/*
 * Adds the service identification, provisioning and teardown members of FelicaProvider, each
 * calling into MfiUtil. IdentifyService and ProvisionServerOperation wrap an async MfiUtil call in
 * a deferred observable and pass it, with a method constant, to Activate. GetServiceId, SafeClose
 * and SafeInactivate are plain async tasks. Provisioning logs FelicaException and MfiException,
 * while SafeClose and SafeInactivate log any exception, and each then returns Unit instead of
 * throwing.
 */
using Android.Content;
using Com.Torvaria.Mfc;
using Com.Torvaria.Mfc.Mfi;
using MFCCommonLibrary.Exceptions;
using MFCCommonLibrary.Interfaces;
using MFCCommonLibrary.Models;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace MFCBindingLibrary.Services
{
    /// <summary>
    /// Provider for manipulating Felica cards.
    /// </summary>
    public partial class FelicaProvider : IFelicaProvider
    {
        /// <inheritdoc />
        public async Task<string> GetServiceId()
        {
            // Only a null or empty ServiceId triggers GetCardList(true); afterwards ServiceId is
            // returned as it stands, so it can still be empty.
            if (string.IsNullOrEmpty(ServiceId))
            {
                await GetCardList(true);
            }
            return ServiceId;
        }

        /// <inheritdoc />
        public IObservable<eIdentifyServiceResult> IdentifyService() => Activate(Observable.FromAsync(async () =>
        {
            int result = await MfiUtil.IdentifyService();

            // Error is the fallback: any code other than 0, 1 or 2, for example -1, leaves it
            // unchanged.
            eIdentifyServiceResult resultEnum = eIdentifyServiceResult.Error;
            switch (result)
            {
                case 1:
                    resultEnum = eIdentifyServiceResult.Ok;
                    break;
                case 2:
                    resultEnum = eIdentifyServiceResult.IncorrectServiceId;
                    break;
                case 0:
                    resultEnum = eIdentifyServiceResult.Ng;
                    break;
                default:
                    break;
            }
            return resultEnum;
        }), METHOD_CMN_IDENTIFYSERVICE);

        /// <inheritdoc />
        public IObservable<Unit> ProvisionServerOperation() => Activate(Observable.FromAsync(async () =>
        {
            // Only FelicaException and MfiException are caught and logged, and the observable
            // still emits Unit.Default; any other exception escapes to the subscriber.
            try
            {
                await MfiUtil.ProvisionServerOperation();
            }
            catch (FelicaException e)
            {
                OutputLog("ProvisionServerOperation - Failed. (error:" + e.Message + ")");
            }
            catch (MfiException e)
            {
                OutputLog("ProvisionServerOperation - Failed. (error:" + e.Message + ")");
            }
            return Unit.Default;
        }), METHOD_MFI_PROVISIONSERVEROPERATION);

        /// <inheritdoc />
        public async Task<Unit> SafeClose()
        {
            // Every exception from Close is logged and swallowed, so callers always get Unit and
            // need no try block of their own.
            try
            {
                await MfiUtil.Close();
            }
            catch (Exception e)
            {
                OutputLog("SafeClose - Failed. (error:" + e.Message + ")");
            }
            return Unit.Default;
        }

        /// <inheritdoc />
        public async Task<Unit> SafeInactivate()
        {
            // Same pattern as SafeClose: any exception from Inactivate is logged and Unit is
            // returned.
            try
            {
                await MfiUtil.Inactivate();
            }
            catch (Exception e)
            {
                OutputLog("SafeInactivate - Failed. (error:" + e.Message + ")");
            }
            return Unit.Default;
        }
    }
}
