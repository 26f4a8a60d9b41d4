// Stand-in for the app's web API server: the "Recovery" jobs. Finishing a process the chip did not
// complete (NACMSB01), writing a charge that waits for the card (NAVARI01), releasing a lock the
// support center set up (NAVAUR01), and recording a card stopped by the negative list (NACMSB13).
// Each of the first three opens a piece of business (ServerState.StartBusiness) that NACMSB10
// completes once the chip has done its part. Answers come from ServerState.Recovery, the Pocket
// jobs' values and orders, and the members' cards.
using Newtonsoft.Json.Linq;

namespace ApiServer;

public partial class ApiHandlers
{
    /// <summary>The card is inside the gates (recoveryInformation / useDateInfo inOut flags): the chip cannot be rewritten there.</summary>
    private static ApiReply? InStationError(JToken? gateFlags) =>
        (bool?)gateFlags?["inOut"] == true || (bool?)gateFlags?["shinkansenInOut"] == true
            ? Reply(ServiceWarning, null, "MNACMSBW0001", "改札内ではこの手続きができません。改札の外で操作してください。")
            : null;

    private static ApiReply NoProcess() => Reply(ServiceError, null, "MNACMSBE0011", "継続する処理はありません。");

    /// <summary>The answer to a request that opened a business: the card, the business and what the chip writes.</summary>
    private static ApiReply ChipAccessReply(MemberCard card, int businessID, string linkageData) =>
        Reply(Succeeded, new JObject { ["cardList"] = new JArray(ChipAccess(card, businessID, linkageData)) }, optimist: card.Optimist);

    /// <summary>
    /// NACMSB01: continues the card's interrupted process. An interrupted pocket receipt or order
    /// payment is finished as it would have been (NACMSB10 then answers its complete info); any
    /// other process adds its amount to the card.
    /// </summary>
    [Api("NACMSB01")]
    private ApiReply RequestRecoveryProcess(JObject request, string? accessToken)
    {
        if (SessionCard(request, accessToken) is not { } found) return _state.MemberOfAccessToken(accessToken) == null ? NoSession(accessToken) : UnknownCard();
        if (InStationError(found.entry.SelectToken("icChipAccess.recoveryInformation")) is { } inStation) return inStation;
        if (_state.OpenProcess(found.card, CardProcess.Unfinished) is not { } process) return NoProcess();

        var card = found.card;
        var pocket = _state.Pocket.SuicaPockets.FirstOrDefault(p => p.SuicaPocketID == process.SuicaPocketID && ServerState.SameIDm(p.IDm, card.IDm));
        var order = _state.Pocket.Settlements.FirstOrDefault(s => s.SettlementID == process.SettlementID && ServerState.SameIDm(s.IDm, card.IDm));
        var change = pocket?.Amount ?? (order != null ? -order.Amount : process.Amount);
        var businessID = _state.StartBusiness(() =>
        {
            var result = new JObject();
            if (process.CompleteDate == null)
            {
                process.CompleteDate = DateTime.Now;
                card.Balance += change;
                card.Optimist++;
                if (pocket != null) pocket.CompleteDate = process.CompleteDate;
                if (order != null) order.CompleteDate = process.CompleteDate;
            }
            if (pocket != null)
            {
                var completeInfo = PocketItem(pocket);
                completeInfo["isLinkButtonDisplay"] = false;
                result["suicaPocketInfo"] = new JObject { ["completeInfo"] = completeInfo };
            }
            if (order != null)
            {
                var completeInfo = SettlementItem(order);
                completeInfo["isLinkButtonDisplay"] = false;
                result["sfSettlementInfo"] = new JObject { ["completeInfo"] = completeInfo };
            }
            return (card, result);
        });
        return ChipAccessReply(card, businessID, ChipLinkage(card, card.Balance + change, "recovery"));
    }

    /// <summary>
    /// NAVARI01: writes a charge that waits for the card (made while the card could not be
    /// reached). The card may not go above the stored-fare limit.
    /// </summary>
    [Api("NAVARI01")]
    private ApiReply RequestNextDaySFCharge(JObject request, string? accessToken)
    {
        if (SessionCard(request, accessToken) is not { } found) return _state.MemberOfAccessToken(accessToken) == null ? NoSession(accessToken) : UnknownCard();
        if (_state.OpenProcess(found.card, CardProcess.SfDownload) is not { } process) return NoProcess();
        var card = found.card;
        if (card.Balance + process.Amount > MaxCardBalance)
        {
            return Reply(ServiceWarning, null, "MNAVARIW0001", "受け取るとSuicaの残額の上限を超えるため、受け取れません。");
        }

        var businessID = _state.StartBusiness(() =>
        {
            if (process.CompleteDate == null)
            {
                process.CompleteDate = DateTime.Now;
                card.Balance += process.Amount;
                card.Optimist++;
            }
            return (card, new JObject());
        });
        return ChipAccessReply(card, businessID, ChipLinkage(card, card.Balance + process.Amount, "sfDownload"));
    }

    /// <summary>NAVAUR01: renews the card's use date, releasing the lock the support center set up.</summary>
    [Api("NAVAUR01")]
    private ApiReply RequestUseDateRenew(JObject request, string? accessToken)
    {
        if (SessionCard(request, accessToken) is not { } found) return _state.MemberOfAccessToken(accessToken) == null ? NoSession(accessToken) : UnknownCard();
        if (InStationError(found.entry.SelectToken("icChipAccess.useDateInfo")) is { } inStation) return inStation;
        if (_state.OpenProcess(found.card, CardProcess.UseDateRenew) is not { } process) return NoProcess();

        var card = found.card;
        var businessID = _state.StartBusiness(() =>
        {
            if (process.CompleteDate == null)
            {
                process.CompleteDate = DateTime.Now;
                card.Optimist++;
            }
            return (card, new JObject());
        });
        return ChipAccessReply(card, businessID, ChipLinkage(card, null, "useDateRenew"));
    }

    /// <summary>
    /// NACMSB13: records what the chip says of the card and the negative list. A card stopped by it
    /// is held as nega; a nega card the chip no longer stops is available again. Sent from the
    /// splash screen, so the card is found by its IDm, not by a session.
    /// </summary>
    [Api("NACMSB13")]
    private ApiReply RegistNega(JObject request, string? accessToken)
    {
        var list = new JArray();
        foreach (var entry in (request.SelectToken("payload.cardList") as JArray) ?? new JArray())
        {
            if (_state.FindCardByIDm((string?)entry["idm"]) is not { } found) return UnknownCard();
            var card = found.card;
            var stopped = (bool?)entry.SelectToken("icChipAccess.negaCheck.disabledByNegacheck") ?? false;
            var nega = _state.Recovery.NegaCards;
            nega.RemoveAll(idm => ServerState.SameIDm(idm, card.IDm));
            if (stopped)
            {
                nega.Add(card.IDm);
                card.CardCondition = "nega";
            }
            else if (card.CardCondition == "nega")
            {
                card.CardCondition = "available";
            }
            card.Optimist++;
            list.Add(new JObject { ["idm"] = card.IDm, ["cid"] = card.Cid });
        }
        return Reply(Succeeded, new JObject { ["cardList"] = list });
    }
}
