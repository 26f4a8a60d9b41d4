/*
 * Stores a Suica card face as a Realm table row, holding campaign details, an image URL, a display
 * period and image bytes, with change notification off for every property.
 */
namespace Suica.Model.SuicaCardFace;

using PropertyChanged;
using Realms;

/// <summary>
/// SuicaのCard Faceモデルオブジェクトクラス
/// Realmのテーブル定義
/// PropertyChangeの通知をしないクラスオブジェクトは、このクラスにてPropertyChanged.DoNotNotifyをアサインすること
/// </summary>
[Preserve(AllMembers = true)]
public class SuicaCardFaceRealm : RealmObject
{
    /// <summary>
    /// Realm primary key, so no two stored card faces share a campaign code.
    /// </summary>
    [PrimaryKey]
    [DoNotNotify]
    [Preserve]
    public string campaignCode { get; set; }

    [DoNotNotify]
    [Preserve]
    public string campaignName { get; set; }

    [DoNotNotify]
    [Preserve]
    public string cardFaceImageURL { get; set; }

    [DoNotNotify]
    [Preserve]
    public string displayPeriod { get; set; }

    [DoNotNotify]
    [Preserve]
    public byte[] ImageBody { get; set; }
}
