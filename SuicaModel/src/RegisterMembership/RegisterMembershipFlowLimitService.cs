/*
 * Decides whether the membership registration flow may proceed by asking a limit endpoint, and
 * remembers any wait the server imposes. A call made before the stored deadline returns false
 * without any request. Otherwise a 200 reply clears the deadline and returns true. A 503 reply
 * with a numeric Retry-After sets a new deadline and returns false. Any other reply throws.
 */
using MobileSuicaNGAPI.Client;
using MobileSuicaNGAPI.Exceptions;
using Suica.Debug.Utility;
using Suica.Model.ApplicationStates;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Suica.Model.RegisterMembership;

public class RegisterMembershipFlowLimitService : IRegisterMembershipFlowLimitService
{
    private readonly IWebAPI _webAPI;
    private readonly IAppProperties _appProperties;

    /// <summary>
    /// Local time before which calls are refused without contacting the server; MinValue means no
    /// wait is pending. It is held only in this instance's memory.
    /// </summary>
    DateTime RegisterMembershipLimit { get; set; } = DateTime.MinValue;

    public RegisterMembershipFlowLimitService(IWebAPI webAPI, IAppProperties appProperties)
    {
        _webAPI = webAPI;
        _appProperties = appProperties;
    }

    public async Task<bool> CheckAndSetRegisterMembershipLimit()
    {
        if (DateTime.Now < RegisterMembershipLimit)
        {
            Logger.Debug($"RegisterMembershipFlowLimit is limited {RegisterMembershipLimit}.");
            return false; // 制限の最長までは無視する。
        }

        if (string.IsNullOrEmpty(_appProperties.Environment.MemberLimitURL))
        {
            throw new NullReferenceException($"{nameof(_appProperties)}.{nameof(_appProperties.Environment)}.{nameof(_appProperties.Environment.MemberLimitURL)} is null or empty.");
        }
        using var response = await _webAPI.GetAsync(new Uri(_appProperties.Environment.MemberLimitURL));
        if (response.StatusCode == HttpStatusCode.OK)
        {
            RegisterMembershipLimit = DateTime.MinValue; // 値を初期化する。
        }
        else if (response.StatusCode == HttpStatusCode.ServiceUnavailable)
        {
            // Only the first header value is used, and it must be whole seconds: "120" blocks
            // calls for two minutes, while a date value fails parsing and throws.
            if (response.Headers.TryGetValues("Retry-After", out var values)
                && int.TryParse(values.FirstOrDefault(), out var seconds))
            {
                // 時間になるまで会員特典登録情報参照の送信を制限する。
                RegisterMembershipLimit = DateTime.Now.AddSeconds(seconds);

                Logger.Debug($"Response is RegisterMembershipFlow {seconds} Seconds Limit.({RegisterMembershipLimit})");
                return false;
            }
            else
            {
                throw new HttpSorryException(response);
            }
        }
        else
        {
            throw new HttpException(response);
        }

        // Reached only after a 200 response.
        return true;
    }



}
