/*
 * Maps a company or line name string, as returned by a station lookup, to an ILineData that pairs
 * a LineType with a name. LineUtil's static constructor fills one shared list of LineData before
 * first use, and GetLineFromCompanyName resolves every lookup against it. A lookup first does a
 * substring test for the Yamanote name, then an exact match over the list, and otherwise falls
 * back to a shared default entry. Add keeps each LineType to at most one list entry and keeps the
 * default and Yamanote types out of the list. Company names are not checked for repeats, so on
 * equal names the first one registered wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Suica.ViewModel.Entities
{
    /// <summary>
    /// Immutable pairing of a line kind and its name; LineUtil hands out the same instances to
    /// every caller, so these objects must carry no per-station state.
    /// </summary>
    public class LineData : ILineData
    {
        /// <summary>
        /// 路線
        /// </summary>
        private readonly LineType _line;

        /// <summary>
        /// 会社名
        /// </summary>
        private readonly string _companyName;

        /// <summary>
        /// 路線
        /// </summary>
        public LineType LineType => _line;

        /// <summary>
        /// 会社名
        /// </summary>
        public string CompanyName => _companyName;

        /// <summary>
        /// 路線インスタンス初期化
        /// </summary>
        /// <param name="line"></param>
        /// <param name="companyName">
        /// 会社名(駅電話番号照会で取得した値そのまま)
        /// </param>
        public LineData(LineType line, string companyName)
        {
            _line = line;

            // A null name is rejected here because LineUtil compares names with == and Contains;
            // the thrown exception carries no parameter name.
            _companyName =  companyName ?? throw new ArgumentNullException();
        }
    }

    /// <summary>
    /// Static lookup table from company name to line; all entries are built once in the static
    /// constructor and never change afterwards, so lookups need no locking.
    /// </summary>
    public static class LineUtil
    {
        /// <summary>
        /// 会社名から、路線を特定する
        /// </summary>
        /// <param name="companyName"></param>
        /// <returns></returns>
        public static ILineData GetLineFromCompanyName(string companyName)
        {
            // NOTE:AddにyamanoteLineを追加した場合、ここの条件をなくす
            if (companyName.Contains("山手線"))
            {
                // This is a substring test, not equality: any name that merely contains 山手線
                // resolves to the shared Yamanote entry before the list is searched. A null
                // companyName would throw NullReferenceException here; Station.GetStations passes
                // "" instead of null when a name is missing.
                return _yamanoteLine;
            }

            // Exact, case-sensitive ordinal comparison in a linear scan of the list on every call.
            // A name with extra text around it, such as a trailing space, does not match. The
            // empty string matches no entry either.
            var r = _items.FirstOrDefault(a => a.CompanyName == companyName);

            // On a miss the shared default entry is returned, whose CompanyName is 該当なし rather
            // than the input. The caller's original text survives only where the caller keeps it,
            // as Station does in CompanyLineName.
            return (r is null) ? _defaultLine : r;
        }

        /// <summary>
        /// 会社名と路線の辞書
        /// </summary>
        private static readonly List<ILineData> _items;

        /// <summary>
        /// 該当なし
        /// </summary>
        private static readonly ILineData _defaultLine;

        /// <summary>
        /// 山手線
        /// </summary>
        private static readonly ILineData _yamanoteLine;

        //コンストラクタ
        static LineUtil()
        {
            // The list must exist before any Add call, because Add reads _items. Moving this below
            // the Add calls would throw NullReferenceException during type initialization.
            _items = [];

            // The default and Yamanote entries are built directly instead of through Add, which
            // rejects these two LineTypes. As a result they never appear in _items and are reached
            // only by the special cases in GetLineFromCompanyName.
            _defaultLine = new LineData(LineType.Default, "該当なし");

            _yamanoteLine = new LineData(LineType.YamanoteLine, "山手線");

            // Registration order decides which entry FirstOrDefault returns if two names are
            // equal. Any Add that throws here fails the static constructor, after which every
            // later use of LineUtil throws TypeInitializationException.
            Add(LineType.TohokuLine, "東北線");
            Add(LineType.SengokuTohokuLine, "仙石東北ライン");
            Add(LineType.JobanLine, "常磐線");
            Add(LineType.SuigunLine, "水郡線");
            Add(LineType.KawagoeLine, "川越線");
            Add(LineType.TakasakiLine, "高崎線");
            Add(LineType.JoetsuLine, "上越線");
            Add(LineType.AzumaLine, "吾妻線");
            Add(LineType.RyomoLine, "両毛線");
            Add(LineType.MitoLine, "水戸線");
            Add(LineType.NikkoLine, "日光線");
            Add(LineType.KarasuyamaLine, "烏山線");
            Add(LineType.SenzanLine, "仙山線");
            Add(LineType.SengokuLine, "仙石線");
            Add(LineType.IshinomakiLine, "石巻線");
            Add(LineType.KesennumaLine, "気仙沼線");
            Add(LineType.OfunatoLine, "大船渡線");
            Add(LineType.KitaKamiLine, "北上線");
            Add(LineType.KamaishiLine, "釜石線");
            Add(LineType.TazawakoLine, "田沢湖線");
            Add(LineType.YamadaLine, "山田線");
            Add(LineType.HanawaLine, "花輪線");
            Add(LineType.HachinoheLine, "八戸線");
            Add(LineType.OminatoLine, "大湊線");
            Add(LineType.BanetsutoLine, "磐越東線");
            Add(LineType.BanetsuNishiLine, "磐越西線");
            Add(LineType.TadamiLine, "只見線");
            Add(LineType.OuLine, "奥羽線");
            Add(LineType.YonesakaLine, "米坂線");
            Add(LineType.SazawaLine, "左沢線");
            Add(LineType.OgaLine, "男鹿線");
            Add(LineType.GonoLine, "五能線");
            Add(LineType.TsugaruLine, "津軽線");
            Add(LineType.UetsuLine, "羽越線");
            Add(LineType.HakushinLine, "白新線");
            Add(LineType.RikutoLine, "陸羽東線");
            Add(LineType.RikuNishiLine, "陸羽西線");
            Add(LineType.ShinetsuLine, "信越線");
            Add(LineType.IiyamaLine, "飯山線");
            Add(LineType.EchigoLine, "越後線");
            Add(LineType.YahikoLine, "弥彦線");
            Add(LineType.TokaidoLine, "東海道線");
            Add(LineType.KeihinTohokuLine, "京浜東北線");
            Add(LineType.UenoTokyoLine, "上野東京ライン");
            Add(LineType.ShonanShinjukuLine, "湘南新宿ライン");
            Add(LineType.SaikyoLine, "埼京線");
            Add(LineType.NambuLine, "南武線");
            Add(LineType.TsurumiLine, "鶴見線");
            Add(LineType.MusashinoLine, "武蔵野線");
            Add(LineType.YokohamaLine, "横浜線");
            Add(LineType.NegishiLine, "根岸線");
            Add(LineType.YokosukaLine, "横須賀線");
            Add(LineType.SagamiLine, "相模線");
            Add(LineType.ItoLine, "伊東線");
            Add(LineType.ChuoLine, "中央線");
            Add(LineType.ChuoLineTatsunoLine, "中央線（辰野線）");
            Add(LineType.OmeLine, "青梅線");
            Add(LineType.ItsukaichiLine, "五日市線");
            Add(LineType.HachikoLine, "八高線");
            Add(LineType.KomiLine, "小海線");
            Add(LineType.ShinonoiLine, "篠ノ井線");
            Add(LineType.OitoLine, "大糸線");
            Add(LineType.SobuLine, "総武線");
            Add(LineType.KeiyoLine, "京葉線");
            Add(LineType.SotoboLine, "外房線");
            Add(LineType.UchiboLine, "内房線");
            Add(LineType.NaritaLine, "成田線");
            Add(LineType.KashimaLine, "鹿島線");
            Add(LineType.ToganeLine, "東金線");
            Add(LineType.KururiLine, "久留里線");
            Add(LineType.UtsunomiyaLine, "宇都宮線");
            Add(LineType.GotembaLine, "御殿場線");
            Add(LineType.IzukyuLine, "伊豆急線");
            Add(LineType.IzuHakoneLine, "伊豆箱根線");
            Add(LineType.EnodenLine, "江ノ電線");
            Add(LineType.OdakyuLine, "小田急線");
            Add(LineType.KantoTetsudoLine, "関東鉄道線");
            Add(LineType.KeioLine, "京王線");
            Add(LineType.KeiseiOshiageLine, "京成押上線");
            Add(LineType.KeiseiKanamachiLine, "京成金町線");
            Add(LineType.KeiseichibaLine, "京成千葉線");
            Add(LineType.KeiseiChiharaLine, "京成千原線");
            Add(LineType.KeiseiHigashiNaritaLine, "京成東成田線");
            Add(LineType.KeiseihonLine, "京成本線");
            Add(LineType.KeiseinaritaSukaiAkusesuLine, "京成成田スカイアクセス線");
            Add(LineType.KeiseiMatsudoLine, "京成松戸線");
            Add(LineType.KeikyuLine, "京急線");
            Add(LineType.SaitamaKosokuLine, "埼玉高速線");
            Add(LineType.SotetsuLine, "相鉄線");
            Add(LineType.ShonanMonoreruLine, "湘南モノレール線");
            Add(LineType.ShinKeiseiLine, "新京成線");
            Add(LineType.SeibuIkebukuroLine, "西武池袋線");
            Add(LineType.SeibuKokubunjiLine, "西武国分寺線");
            Add(LineType.SeibuSayamaLine, "西武狭山線");
            Add(LineType.SeibuShinjukuLine, "西武新宿線");
            Add(LineType.SeibuSeibuenLine, "西武西武園線");
            Add(LineType.SeibuTamagawaLine, "西武多摩川線");
            Add(LineType.SeibuTamakoLine, "西武多摩湖線");
            Add(LineType.SeibuChichibuLine, "西武秩父線");
            Add(LineType.SeibuToshimaLine, "西武豊島線");
            Add(LineType.SeibuHaijimaLine, "西武拝島線");
            Add(LineType.SeibuYamaguchiLine, "西武山口線");
            Add(LineType.SeibuYurakuchoLine, "西武有楽町線");
            Add(LineType.TokyoMetroGinzaLine, "東京メトロ銀座線");
            Add(LineType.TokyoMetroChiyodaLine, "東京メトロ千代田線");
            Add(LineType.TokyoMetroTozaiLine, "東京メトロ東西線");
            Add(LineType.TokyoMetroNambokuLine, "東京メトロ南北線");
            Add(LineType.TokyoMetroHanzomonLine, "東京メトロ半蔵門線");
            Add(LineType.TokyoMetroHibiyaLine, "東京メトロ日比谷線");
            Add(LineType.TokyoMetroMarunouchiLine, "東京メトロ丸の内線");
            Add(LineType.TokyoMetroYurakuchoLine, "東京メトロ有楽町線");
            Add(LineType.TokyoMetroFukuToshinLine, "東京メトロ副都心線");
            Add(LineType.TokyuIkegamiLine, "東急池上線");
            Add(LineType.TokyuOimachiLine, "東急大井町線");
            Add(LineType.TokyuKodomonokuniLine, "東急こどもの国線");
            Add(LineType.TokyuShinyokohamaLine, "東急新横浜線");
            Add(LineType.TokyuTamagawaLine, "東急多摩川線");
            Add(LineType.TokyuDenentoshiLine, "東急田園都市線");
            Add(LineType.TokyuToyokoLine, "東急東横線");
            Add(LineType.TokyuMeguroLine, "東急目黒線");
            Add(LineType.ToeiAsakusaLine, "都営浅草線");
            Add(LineType.ToeiOedoLine, "都営大江戸線");
            Add(LineType.ToeiShinjukuLine, "都営新宿線");
            Add(LineType.ToeiMitaLine, "都営三田線");
            Add(LineType.ToeiToneriLiner, "都営舎人ライナー");
            Add(LineType.TokyoMonoreruLine, "東京モノレール線");
            Add(LineType.TokyoRinkaiLine, "東京臨海線");
            Add(LineType.TobuIsezakiLine, "東武伊勢崎線");
            Add(LineType.TobuUtsunomiyaLine, "東武宇都宮線");
            Add(LineType.TobuOgoseLine, "東武越生線");
            Add(LineType.TobuKameidoLine, "東武亀戸線");
            Add(LineType.TobuKinugawaLine, "東武鬼怒川線");
            Add(LineType.TobuKiryuLine, "東武桐生線");
            Add(LineType.TobuKoizumiLine, "東武小泉線");
            Add(LineType.TobuSanoLine, "東武佐野線");
            Add(LineType.TobuDaishiLine, "東武大師線");
            Add(LineType.TobuTojoLine, "東武東上線");
            Add(LineType.TobuNikkoLine, "東武日光線");
            Add(LineType.TobuNodaLine, "東武野田線");
            Add(LineType.ToyoKosokuLine, "東葉高速線");
            Add(LineType.HakoneTozanLine, "箱根登山線");
            Add(LineType.FujikyuLine, "富士急線");
            Add(LineType.HokusoLine, "北総線");
            Add(LineType.YokohamaShieiLine, "横浜市営線");
            Add(LineType.YokohamaKosokuMinatomiraiLine, "横浜高速みなとみらい線");
            Add(LineType.TsukubaExpLine, "つくばＥＸＰ線");
            Add(LineType.TamaMonoreruLine, "多摩モノレール線");
            Add(LineType.YurikamomeLine, "ゆりかもめ線");
            Add(LineType.YokohamaShisaidoLine, "横浜シーサイド線");
            Add(LineType.SendaikukoTetsudoLine, "仙台空港鉄道線");
            Add(LineType.SaitamaShintoshiLine, "埼玉新都市線");
            Add(LineType.ChibaMonoreruLine, "千葉モノレール線");
            Add(LineType.SendaiShieiLine, "仙台市営線");
            Add(LineType.TitibuTetsudoLine, "秩父鉄道線");
        }

        /// <summary>
        /// この辞書に追加する(同じ値を登録しないよう注意です)
        /// </summary>
        /// <param name="line"></param>
        /// <param name="companyName"></param>
        private static void Add(LineType line, string companyName)
        {
            // Reserved kinds: registering them in the list would bypass the dedicated fields that
            // GetLineFromCompanyName returns.
            if (line == LineType.Default || line == LineType.YamanoteLine)
            {
                throw new Exception("登録できないキー");
            }

            // The duplicate check compares only LineType, scanning the list each time. Building
            // the whole table is therefore quadratic, but it runs once, and repeated company names
            // still pass this check.
            if (_items.FirstOrDefault(a => a.LineType == line) is not null)
            {
                throw new Exception("既に同じキーが登録されています。");
            }

            // Entries are appended in call order, which is also the order in which lookups scan
            // them.
            _items.Add(new LineData(line, companyName));
        }
    }
}
