/*
 * Stores the refresh token as the whole text of one file and reads it back trimmed, with an empty
 * string meaning no token; saving a null or empty token deletes the file instead. Fingerprint
 * checks never prompt: each call adds one to an error counter and returns the error code at once.
 * Both states are behavior subjects, so a new subscriber gets the current value straight away.
 */
using System;
using System.IO;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;

namespace Suica.Model.ApplicationStates
{
    /// <summary>
    /// Keeps the refresh token in a file, so the next start can log in again without the
    /// password. The host has no fingerprint sensor: a fingerprint check ends as an error (7).
    /// </summary>
    public class RefleshTokenProvider : IRefleshTokenProvider
    {
        /// <summary>CheckFingerprintViewModel: 0 success, 7 error, anything else a cancel.</summary>
        private const int FingerprintError = 7;

        private readonly string _filePath;
        /// <summary>
        /// Starts false; cancelling pushes false again, and nothing here sets it to true.
        /// </summary>
        private readonly BehaviorSubject<bool> _isExecutingFingerprint = new(false);
        private readonly BehaviorSubject<int> _fingerprintErrorCount = new(0);

        public RefleshTokenProvider(string filePath)
        {
            _filePath = filePath;
        }

        public bool IsUserAllowUseFingerPrint { get; set; }

        public IObservable<bool> IsExecutingFingerprint => _isExecutingFingerprint.AsObservable();

        public IObservable<int> FingerprintErrorCount => _fingerprintErrorCount.AsObservable();

        public async Task<string> GetTokenAsync()
        {
            // Trim drops spaces or a newline around the saved text; a missing file gives "" rather
            // than null.
            return File.Exists(_filePath) ? (await File.ReadAllTextAsync(_filePath)).Trim() : "";
        }

        public void SaveToken(string token)
        {
            if (string.IsNullOrEmpty(token))
            {
                RemoveToken();
                return;
            }
            // WriteAllText needs the folder to exist, so it is created first; an existing folder
            // is left as it is.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_filePath))!);
            File.WriteAllText(_filePath, token);
        }

        public void RemoveToken()
        {
            if (File.Exists(_filePath))
            {
                File.Delete(_filePath);
            }
        }

        public Task<int> CheckFingerprint()
        {
            // Counts from the last value, so the first call makes it 1 and the second 2.
            _fingerprintErrorCount.OnNext(_fingerprintErrorCount.Value + 1);
            return Task.FromResult(FingerprintError);
        }

        public Task<int> CheckFingerprint(object activity) => CheckFingerprint();

        public void CancelExecutingFingerprint()
        {
            _isExecutingFingerprint.OnNext(false);
        }
    }
}
