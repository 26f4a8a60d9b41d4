/*
 * Test double for the refresh-token provider and token updater. The token fetch and both
 * fingerprint checks complete synchronously with fixed values, so code awaiting them never blocks.
 * Every other member throws NotImplementedException when touched.
 */
using System;
using System.Threading.Tasks;
using MobileSuicaNGAPI.Client.WebAPI;

namespace Suica.Model.ApplicationStates
{
    public class MockRefleshTokenProvider : IRefleshTokenProvider, IUpdateRefreshToken
    {
        public bool IsUserAllowUseFingerPrint { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }
        public IObservable<bool> IsExecutingFingerprint => throw new NotImplementedException();
        public IObservable<int> FingerprintErrorCount => throw new NotImplementedException();

        public void CancelExecutingFingerprint()
        {
            throw new NotImplementedException();
        }

        public Task<string> GetTokenAsync()
        {
            // Task.FromResult returns an already-completed task, so an await on it continues
            // immediately without any storage or network access.
            return Task.FromResult("");
        }

        public Task<int> CheckFingerprint()
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// The activity argument is ignored, so both overloads give the same result.
        /// </summary>
        public Task<int> CheckFingerprint(object activity)
        {
            return Task.FromResult(0);
        }

        public void RemoveToken()
        {
            throw new NotImplementedException();
        }

        public void SaveToken(string token)
        {
            throw new NotImplementedException();
        }
    }
}
