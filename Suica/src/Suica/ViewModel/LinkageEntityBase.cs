/*
 * Models the rows of the linkage settings list. Every row carries an entity type and the card
 * identifiers Cid and Idm. A card row also carries display data and its own store rows. Store rows
 * are built from coordination info and take their card's Cid and Idm.
 */
namespace Suica.ViewModel;

using System.Collections.Generic;
using MobileSuicaNGAPI.API.NACMSB;
using ReactiveUI;

/// <summary>
/// The protected constructor means only subclasses create instances, each one fixing EntityType to
/// its own view kind.
/// </summary>
public class LinkageEntityBase
{
    public eEntityType EntityType;
    public string Cid;
    public string Idm;

    protected LinkageEntityBase(eEntityType entityType, string cid, string idm)
    {
        EntityType = entityType;
        Cid = cid;
        Idm = idm;
    }
}

public class LinkageStoreEntity : LinkageEntityBase
{
    public string storeName;
    public string transactionID;

    public LinkageStoreEntity(string storeName, string transactionID, string cid, string idm, bool isDisable) : base(eEntityType.storeView, cid, idm)
    {
        this.storeName = storeName;
        this.transactionID = transactionID;
    }
}

public class LinkageCardEntity : LinkageEntityBase
{
    public string Idi;
    public string SuicaName;
    public string Balance;
    public string SuicaType;
    public bool IsDisable;
    public string DisableReason;
    public string DisplayCampaignCode { get; }
    public List<LinkageStoreEntity> LinkageStoreList;

    public LinkageCardEntity(string cid, string idm, string idi, string suicaName, string balance, string suicaType, List<GetTransactionIDResponse.CoordinationInfo> linkageStoreList, bool isDisable, string disableReason, string displayCampaignCode = "NORMAL") : base(eEntityType.cardView, cid, idm)
    {
        Idi = idi;
        SuicaName = suicaName;
        Balance = balance;
        SuicaType = suicaType;
        // ConvertAll needs a non-null list. Each store entity reuses this card's cid and idm, so
        // any store row can be traced back to its card.
        LinkageStoreList = linkageStoreList.ConvertAll(x => new LinkageStoreEntity(x.LinkageName, x.TransactionID, cid, idm, isDisable));
        IsDisable = isDisable;
        DisableReason = disableReason;
        DisplayCampaignCode = displayCampaignCode;
    }
}
