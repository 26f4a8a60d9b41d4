// Stand-in for the app's web API server: the account group's state (confirm codes sent by mail,
// one-time keys, temporary registrations, cards being issued, physical cards that can be moved
// into the phone, common-ID accounts), seeded from data/account.json.
using Newtonsoft.Json;

namespace ApiServer;

/// <summary>The account group's data file (data/account.json).</summary>
public class AccountData
{
    /// <summary>The next member's group user number; each sign-up takes one.</summary>
    [JsonProperty("nextGroupUserNumber")] public int NextGroupUserNumber { get; set; } = 10000001;
    /// <summary>The next card's user number; each issued card takes one.</summary>
    [JsonProperty("nextUserNumber")] public int NextUserNumber { get; set; } = 20000001;
    /// <summary>The next temporary registration number (NAKAEN01 userNumberTemp).</summary>
    [JsonProperty("nextUserNumberTemp")] public int NextUserNumberTemp { get; set; } = 1;
    /// <summary>Prefix of the card IDs the server gives new cards (the rest is the user number).</summary>
    [JsonProperty("suicaCardIdPrefix")] public string SuicaCardIdPrefix { get; set; } = "JE";
    /// <summary>The largest first charge a new card may carry.</summary>
    [JsonProperty("maxFirstCharge")] public int MaxFirstCharge { get; set; } = 20000;
    /// <summary>Plastic cards a member may move into the phone (NAVAME01), by number and expiry.</summary>
    [JsonProperty("physicalCards")] public List<PhysicalCard> PhysicalCards { get; set; } = new();
    /// <summary>Accounts of the common ID, by the state the external login page hands back (NAKAEN02).</summary>
    [JsonProperty("evdenexAccounts")] public List<EvdenexAccount> EvdenexAccounts { get; set; } = new();
    /// <summary>The app's launch URL, where the common-ID site sends the browser back.</summary>
    [JsonProperty("appLaunchUrl")] public string AppLaunchUrl { get; set; } = "";
    /// <summary>Seconds sign-ups stay paused (the member-limit check answers 503); 0 lets them through.</summary>
    [JsonProperty("signUpPausedSeconds")] public int SignUpPausedSeconds { get; set; }
    /// <summary>Credit cards members registered, by the card they pay for.</summary>
    [JsonProperty("creditCards")] public List<RegisteredCreditCard> CreditCards { get; set; } = new();
    /// <summary>Profile parts the seed's members do not hold, by group user number.</summary>
    [JsonProperty("profiles")] public List<MemberProfile> Profiles { get; set; } = new();
}

public class PhysicalCard
{
    [JsonProperty("suicaID")] public string SuicaID { get; set; } = "";
    [JsonProperty("endDate")] public string EndDate { get; set; } = "";
    [JsonProperty("balance")] public int Balance { get; set; }
    /// <summary>The commuter pass the card carries, which moves with its value; its holder becomes the importing member.</summary>
    [JsonProperty("pass")] public CommuterPass? Pass { get; set; }
    /// <summary>Set once the card's value has been bound to a registration: it moves only once.</summary>
    [JsonProperty("movedToUserNumberTemp")] public int? MovedToUserNumberTemp { get; set; }
}

public class EvdenexAccount
{
    [JsonProperty("state")] public string State { get; set; } = "";
    [JsonProperty("lastNameKana")] public string? LastNameKana { get; set; }
    [JsonProperty("firstNameKana")] public string? FirstNameKana { get; set; }
    [JsonProperty("birthday")] public DateTime? Birthday { get; set; }
    [JsonProperty("phoneNumber")] public string? PhoneNumber { get; set; }
    [JsonProperty("mailAddress")] public string? MailAddress { get; set; }
    /// <summary>The member linked to the account; without one, the member who signed up with its mail address.</summary>
    [JsonProperty("groupUserNumber")] public int? GroupUserNumber { get; set; }
}

public class RegisteredCreditCard
{
    [JsonProperty("idm")] public string IDm { get; set; } = "";
    [JsonProperty("brandType")] public string? BrandType { get; set; }
    [JsonProperty("tokenVersion")] public string? TokenVersion { get; set; }
    [JsonProperty("cardNumber")] public string? CardNumber { get; set; }
    [JsonProperty("cardPeriod")] public string? CardPeriod { get; set; }
    /// <summary>VISA, MASTER, ..., VIEW: the brand NAKAMD03 read from the number.</summary>
    [JsonProperty("cardType")] public string? CardType { get; set; }
}

public class MemberProfile
{
    [JsonProperty("groupUserNumber")] public int GroupUserNumber { get; set; }
    [JsonProperty("mailAddress2")] public string? MailAddress2 { get; set; }
    [JsonProperty("creditCardExpiredMail")] public string? CreditCardExpiredMail { get; set; }
    [JsonProperty("passExpiredMail")] public string? PassExpiredMail { get; set; }
}

/// <summary>A mail the server sent (confirm codes); the stand-in keeps it instead of delivering it.</summary>
public record SentMail(string To, string Subject, string Body);

/// <summary>A confirm code sent by mail, known to the client by its one-time code.</summary>
public class ConfirmCodeEntry
{
    public string MailAddress { get; init; } = "";
    public string ConfirmCode { get; init; } = "";
    /// <summary>The member the code was sent for; null for a sign-up.</summary>
    public Member? Member { get; init; }
    /// <summary>NAKAMD04's business type: what the code is for (07 links the common ID).</summary>
    public string? BusinessType { get; init; }
    /// <summary>True once the member typed the code right (NAKAMD05).</summary>
    public bool Confirmed { get; set; }
}

/// <summary>What a temporary registration (NAKAEN01) will become when its card is fetched (NAVASP03).</summary>
public class TempRegistration
{
    public int UserNumberTemp { get; init; }
    /// <summary>The member who adds a card; null for a sign-up, whose member NewMember becomes.</summary>
    public Member? Member { get; set; }
    public Member? NewMember { get; init; }
    public string? SuicaCardName { get; init; }
    public int FirstCharge { get; init; }
    public RegisteredCreditCard? CreditCard { get; init; }
    /// <summary>The plastic card whose value the new card takes over (NAVAME01).</summary>
    public PhysicalCard? ImportedCard { get; set; }
    /// <summary>The commuter pass the card is issued with (NAKAEN01 12), paid for with the registration.</summary>
    public CommuterPass? Pass { get; set; }
    /// <summary>True for an import (NAKAEN01 13), which needs its plastic card before the card is fetched.</summary>
    public bool IsImport { get; init; }
    /// <summary>The member's card that moves to a new phone (NAVAMC02): it is issued again, not made anew.</summary>
    public MemberCard? MovedCard { get; init; }
    /// <summary>A sign-up's code for the steps after it (NAVAME01 business type 01).</summary>
    public string? OneTimeCode { get; init; }
    public bool Issued { get; set; }
}

public partial class ServerState
{
    private AccountData? _account;
    private readonly Dictionary<string, ConfirmCodeEntry> _confirmCodes = new();
    private readonly Dictionary<string, Member> _oneTimeKeys = new();
    private readonly Dictionary<int, TempRegistration> _tempRegistrations = new();
    /// <summary>Cards the server issued whose chip card (the IDm and CID it was issued under) has not shown itself yet.</summary>
    private readonly List<(Member member, MemberCard card, CardKey chip, RegisteredCreditCard? creditCard)> _issuedCards = new();
    /// <summary>Members who checked the code for the common-ID link page (NAKAMD05 type 07) and have not started the app since.</summary>
    public HashSet<Member> CommonIdLinkStarted { get; } = new();

    /// <summary>The account group's data, read from data/account.json beside the program on first use.</summary>
    public AccountData Account => _account ??= LoadAccount(Path.Combine(AppContext.BaseDirectory, "data", "account.json"));

    /// <summary>Every mail the server sent, oldest first.</summary>
    public List<SentMail> SentMails { get; } = new();

    private static AccountData LoadAccount(string path)
    {
        var data = File.Exists(path) ? JsonConvert.DeserializeObject<AccountData>(File.ReadAllText(path)) ?? new AccountData() : new AccountData();
        DateSeedPasses(data.PhysicalCards.Select(c => c.Pass));
        return data;
    }

    /// <summary>Sends a fresh confirm code to the address; the client gets back the one-time code that names it.</summary>
    public string SendConfirmCode(string mailAddress, Member? member, string? businessType = null)
    {
        var confirmCode = System.Security.Cryptography.RandomNumberGenerator.GetInt32(0, 1_000_000).ToString("D6");
        var oneTimeCode = NewToken();
        _confirmCodes[oneTimeCode] = new ConfirmCodeEntry { MailAddress = mailAddress, ConfirmCode = confirmCode, Member = member, BusinessType = businessType };
        SentMails.Add(new SentMail(mailAddress, "確認コードのお知らせ", $"確認コード: {confirmCode}"));
        Console.WriteLine($"[ApiServer] mail to {mailAddress}: confirm code {confirmCode}");
        return oneTimeCode;
    }

    public ConfirmCodeEntry? FindConfirmCode(string? oneTimeCode) =>
        !string.IsNullOrEmpty(oneTimeCode) && _confirmCodes.TryGetValue(oneTimeCode, out var entry) ? entry : null;

    /// <summary>
    /// A confirmed code moves on under a new one-time code (the next step sends it), and a
    /// one-time key for logging in is issued with it. The old one-time code stops working.
    /// </summary>
    public (string oneTimeCode, string oneTimeKey) ConfirmCode(string oneTimeCode, ConfirmCodeEntry entry)
    {
        _confirmCodes.Remove(oneTimeCode);
        entry.Confirmed = true;
        var next = NewToken();
        _confirmCodes[next] = entry;
        var key = NewToken();
        if (entry.Member != null)
        {
            _oneTimeKeys[key] = entry.Member;
        }
        return (next, key);
    }

    /// <summary>Spends a confirmed one-time code; null when it is unknown or was never confirmed.</summary>
    public ConfirmCodeEntry? UseConfirmedCode(string? oneTimeCode)
    {
        var entry = FindConfirmCode(oneTimeCode);
        if (entry is not { Confirmed: true }) return null;
        _confirmCodes.Remove(oneTimeCode!);
        return entry;
    }

    /// <summary>A one-time key that logs the member in once.</summary>
    public string NewOneTimeKey(Member member)
    {
        var key = NewToken();
        _oneTimeKeys[key] = member;
        return key;
    }

    public Member? UseOneTimeKey(string? oneTimeKey) =>
        !string.IsNullOrEmpty(oneTimeKey) && _oneTimeKeys.Remove(oneTimeKey, out var member) ? member : null;

    public TempRegistration AddTempRegistration(Func<int, TempRegistration> create)
    {
        var registration = create(Account.NextUserNumberTemp++);
        _tempRegistrations[registration.UserNumberTemp] = registration;
        return registration;
    }

    public TempRegistration? FindTempRegistration(int? userNumberTemp) =>
        userNumberTemp is { } number && _tempRegistrations.TryGetValue(number, out var registration) ? registration : null;

    /// <summary>
    /// Issues the registration's card: a sign-up's member joins the members, the card joins the
    /// member's cards with its first balance (a moved card keeps its number and balance), and
    /// waits for the chip to show the new IDm and CID it is issued under (NAVASP03's linkage data).
    /// </summary>
    public (Member member, MemberCard card, CardKey chip) IssueCard(TempRegistration registration)
    {
        var member = registration.Member ?? registration.NewMember!;
        if (registration.Member == null)
        {
            member.GroupUserNumber = Account.NextGroupUserNumber++;
            Data.Members.Add(member);
            registration.Member = member;
        }
        if (registration.MovedCard is { } moved)
        {
            // The old phone's copy stops counting: the card waits for the new chip's IDm and CID,
            // under which what is kept by its IDm (pass, tickets, credit card) goes with it.
            var movedChip = NewChipCard(moved.UserNumber);
            MoveCardRecords(moved.IDm, movedChip.IDm);
            moved.IDm = "";
            moved.Cid = "";
            moved.Optimist++;
            registration.Issued = true;
            _issuedCards.Add((member, moved, movedChip, null));
            return (member, moved, movedChip);
        }
        var userNumber = Account.NextUserNumber++;
        var card = new MemberCard
        {
            UserNumber = userNumber,
            SuicaCardID = Account.SuicaCardIdPrefix + userNumber.ToString("D13"),
            SuicaCardName = registration.SuicaCardName,
            Balance = registration.FirstCharge + (registration.ImportedCard?.Balance ?? 0),
            CreditCardRegistered = registration.CreditCard != null,
        };
        member.Cards.Add(card);
        registration.Issued = true;
        var chip = NewChipCard(userNumber);
        _issuedCards.Add((member, card, chip, registration.CreditCard));
        if (registration.Pass != null) AwaitIssuedCardPass(card, registration.Pass);
        return (member, card, chip);
    }

    /// <summary>A moved card's pass, green and event tickets and registered credit card, kept by its IDm, go to its new IDm.</summary>
    private void MoveCardRecords(string from, string to)
    {
        foreach (var passes in Passes.Cards.Where(c => SameIDm(c.IDm, from))) passes.IDm = to;
        foreach (var tickets in Tickets.Cards.Where(c => SameIDm(c.IDm, from))) tickets.IDm = to;
        foreach (var creditCard in Account.CreditCards.Where(c => SameIDm(c.IDm, from))) creditCard.IDm = to;
    }

    /// <summary>The IDm and CID a card is issued under on the chip: a fresh IDm, and a CID of 16 characters before it.</summary>
    private CardKey NewChipCard(int userNumber)
    {
        var idm = Convert.ToHexString(System.Security.Cryptography.RandomNumberGenerator.GetBytes(8));
        return new CardKey { IDm = idm, Cid = Account.SuicaCardIdPrefix + userNumber.ToString("D14") + idm };
    }

    /// <summary>
    /// The chip reports the cards it holds: a card the server issued to this member takes the
    /// IDm and CID it was issued under once the chip shows that card.
    /// </summary>
    public void BindIssuedCards(Member member, IEnumerable<CardKey> chipCards)
    {
        foreach (var chip in chipCards)
        {
            var index = _issuedCards.FindIndex(issued => issued.member == member && SameIDm(issued.chip.IDm, chip.IDm) && issued.chip.Cid == chip.Cid);
            if (index < 0) continue;
            var (_, card, _, creditCard) = _issuedCards[index];
            _issuedCards.RemoveAt(index);
            card.IDm = chip.IDm;
            card.Cid = chip.Cid;
            DeliverIssuedCardPass(card);
            if (creditCard != null)
            {
                creditCard.IDm = chip.IDm;
                Account.CreditCards.Add(creditCard);
            }
        }
    }

    public MemberProfile Profile(Member member)
    {
        var profile = Account.Profiles.FirstOrDefault(p => p.GroupUserNumber == member.GroupUserNumber);
        if (profile == null)
        {
            profile = new MemberProfile { GroupUserNumber = member.GroupUserNumber };
            Account.Profiles.Add(profile);
        }
        return profile;
    }

    public RegisteredCreditCard? CreditCardOf(MemberCard card) =>
        Account.CreditCards.FirstOrDefault(c => string.Equals(c.IDm, card.IDm, StringComparison.OrdinalIgnoreCase));
}
