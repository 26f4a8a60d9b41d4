/*
 * Card service over a settable IFelica: activation, open and close, external selection, and
 * balance, SF log, IDm and IC code reads.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Com.Torvaria.Mfc
{
    /// <summary>
    /// Inheriting _FelicaEventListener lets an implementation pass itself as the listener argument
    /// of IFelica.ActivateFelica.
    /// </summary>
    public interface IMFCService : _FelicaEventListener
    {
        IFelica Felica { get; set; }

        TaskCompletionSource<object> ActivateCompletionSource { get; }

        void ActivateFelica();

        void InactivateFelica();

        void Open();

        void Close();

        void PushToSendIntent();

        void SelectExternal(bool wired);

        int GetAmount();

        List<byte[]> GetSFLog();

        string GetIdm();

        string GetICCode();

        void ErrorOccurred(int id, string msg, AppInfo otherAppInfo);

        void Finished();
    }
}
