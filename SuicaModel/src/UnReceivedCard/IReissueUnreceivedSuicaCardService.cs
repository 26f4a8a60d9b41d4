/*
 * Reissues an unreceived card from its IDm and CID, and holds the reissued card's IDm and CID in
 * subjects.
 */
using System;
using System.Reactive.Subjects;

namespace Suica.Model.UnReceivedCard
{
    public interface IReissueUnreceivedSuicaCardService
    {
        Task<Suica.Model.Enum.BusinessResultCode> ReissueUnreceivedSuica(string reissueCardIDm, string reissueCardCid);
        ReplaySubject<string> ReissuedSuicaCardCid { get; }
        ReplaySubject<string> ReissuedSuicaCardIdm { get; }

    }
}
