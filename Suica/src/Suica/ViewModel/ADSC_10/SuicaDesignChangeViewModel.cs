/*
 * Builds the design-change screen for the selected card and sends the user's chosen card face
 * design. The constructor waits for the selected card ID and finds that card in the app state's
 * card list. For each candidate design it loads the stored image and formats the display period,
 * and it records which candidate is the current face. The bound list and CanChange are then
 * rebuilt from those candidates. The change command posts the chosen campaign code in a background
 * task, registers the confirmation notice and returns to the main view's top screen.
 */
using DynamicData;
using DynamicData.Binding;
using ReactiveUI;
using Suica.Droid.RecyclerViewItems;
using Suica.Model.ApplicationStates;
using Suica.Model.Interfaces;
using Suica.Model.MembershipMenuSelectedSuicaCard;
using Suica.Model.Services;
using Suica.Model.SuicaCardFace;
using Suica.Model.Utils;
using Suica.ViewModel.ADSC_Main;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Reactive;

namespace Suica.ViewModel.ADSC_10
{
    public class SuicaDesignChangeViewModel : SuicaBaseViewModel
    {
        readonly IMembershipMenuSelectedSuicaCardService _membershipMenuSelectedSuicaCardService;
        private readonly IRealmAccessService _realmAccessService;
        /// <summary>
        /// Filled by the constructor loop. The bound list is built from copies of these items.
        /// </summary>
        public List<SuicaCardFaceDesignItem> CardDesignList = new List<SuicaCardFaceDesignItem>();
        /// <summary>
        /// Replaced in the constructor by the card whose Cid matches the selected one, or null if
        /// none matches.
        /// </summary>
        public MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.Card CardData = new MobileSuicaNGAPI.API.NAIQCI.GetSuicaCardInfoResponse.Card();
        private readonly Suica.ViewModel.ADSC_Main.IMainViewModelParam _mainViewModelParam;

        /// <summary>
        /// Set only when the card has candidates. Otherwise it stays null and CanChange reads
        /// false.
        /// </summary>
        private ObservableAsPropertyHelper<bool> _canChange;
        public Interaction<bool, Unit> NoticeChangeConfirm { get; } = new Interaction<bool, Unit>();

        public readonly IObservableList<SuicaCardFaceDesignItem> SuicaCardFaceDesignList;
        public SuicaDesignChangeViewModel(
        IBackgroundTaskService backgroundTaskService,
        IAppStateService appStateService,
        IMembershipMenuSelectedSuicaCardService membershipMenuSelectedSuicaCardService
        , IRealmAccessService realmAccessService
        , Suica.ViewModel.ADSC_Main.IMainViewModelParam mainViewModelParam) : base(backgroundTaskService, appStateService)
        {
            _membershipMenuSelectedSuicaCardService = membershipMenuSelectedSuicaCardService;
            _realmAccessService = realmAccessService;
            _mainViewModelParam = mainViewModelParam;

            this.btChange_Click = CreateMSAsyncCommand(BtChange_ClickImpl);
            // Blocks on Result until the selected Cid, or its default, comes back. The 1500 is
            // passed through unchanged.
            string cid = Suica.Model.Utils.ObservableExtensions.GetValueOrDefault(_membershipMenuSelectedSuicaCardService.SelectedSuicaCid, 1500).Result;
            CardData = _appStateService.CardList.FirstOrDefault(x => x.Cid == cid);

            // CardDesignList is still empty here, so this list starts empty. It is replaced below
            // when candidates exist.
            this.SuicaCardFaceDesignList = new ObservableCollection<SuicaCardFaceDesignItem>(CardDesignList.Select(suica => new SuicaCardFaceDesignItem())).ToObservableChangeSet().AsObservableList();
            if (CardData?.CardFaceInfoCandidate != null)
            {
                int i = 0;
                foreach (var item in CardData.CardFaceInfoCandidate)
                {
                    // Null when no record with this campaign code is stored.
                    byte[] campainCardImg = OutputImageToDataBaseAsync(item.CampaignCode);

                    string displayPeriod;
                    // A null or empty period gives an empty string. BtChange_ClickImpl later reads
                    // that as "no period".
                    if (!string.IsNullOrEmpty(item.DisplayPeriod))
                    {
                        displayPeriod = (DateTime.Parse(item.DisplayPeriod)
                            .ToString("yyyy/MM/ddまで有効"));
                    }
                    else
                    {
                        displayPeriod = "";
                    }

                    SuicaCardFaceDesignItem suica = new SuicaCardFaceDesignItem
                    {
                        CampaignCode = item.CampaignCode,
                        CampaignName = item.CampaignName,
                        DisplayPeriod = displayPeriod,
                        ImgBody = campainCardImg
                    };
                    CardDesignList.Add(suica);
                    // If no candidate matches the displayed code, FisrtSelectedSuicaIndex stays 0.
                    // If several match, the last one wins.
                    if (CardData?.CardFaceInfo?.DisplayCampaignCode == item.CampaignCode)
                    {
                        this.FisrtSelectedSuicaIndex = i;
                    }
                    i++;
                }

                // Copies keep the candidate order, so list indices line up with
                // FisrtSelectedSuicaIndex and LastSelectedSuicaIndex.
                this.SuicaCardFaceDesignList = new ObservableCollection<SuicaCardFaceDesignItem>(CardDesignList.Select(suica => new SuicaCardFaceDesignItem
                {
                    CampaignCode = suica.CampaignCode,
                    CampaignName = suica.CampaignName,
                    DisplayPeriod = suica.DisplayPeriod,
                    ImgBody = suica.ImgBody,
                })).ToObservableChangeSet().AsObservableList();

                // Re-evaluated only when LastSelectedSuicaIndex changes. For example, if the
                // current face is index 1, selecting 1 gives false and selecting 2 gives true.
                this._canChange = this.WhenAnyValue(vm => vm.LastSelectedSuicaIndex, (a) => a != FisrtSelectedSuicaIndex)
                    .ToProperty(this, vm => vm.CanChange)
                    .DisposeWith(_disposeBag);
            }
        }

        public bool CanChange => _canChange?.Value ?? false;

        public ReactiveCommand<Unit, Unit> btChange_Click
        {
            get; private set;
        }

        int _lastSelectedSuicaIndex; //リサイクラービューで選択したデザインの要素を保持
        public int LastSelectedSuicaIndex
        {
            get
            {
                return _lastSelectedSuicaIndex;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _lastSelectedSuicaIndex, value);
            }
        }

        int _fisrtSelectedSuicaIndex; //遷移前に選択していたデザインの要素を保持
        public int FisrtSelectedSuicaIndex
        {
            get
            {
                return _fisrtSelectedSuicaIndex;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _fisrtSelectedSuicaIndex, value);
            }
        }
        private async Task BtChange_ClickImpl()
        {
            // Takes a snapshot and indexes it directly. LastSelectedSuicaIndex must be within the
            // list, or this throws.
            var selectedSuica = SuicaCardFaceDesignList.Items.ToArray()[LastSelectedSuicaIndex];
            var selectedCampaignCode = selectedSuica.CampaignCode;
            // True only when the chosen design had a formatted period. It is passed to the
            // confirmation handler.
            var displayPeriodFlag = selectedSuica.DisplayPeriod != "";

            /* 通信処理 */
            await ExecuteBackGroundTask(async (cancellationToken) =>
            {
                // Identifies the card by the IDm and Cid of CardData found in the constructor.
                await _membershipMenuSelectedSuicaCardService.UpdateCradFaceSelectInfo(CardData.IDm, CardData.Cid, selectedCampaignCode);
            }, "");

            // The callback shows the confirmation interaction with the period flag. It is
            // registered under this method's name.
            await RegisterCallBack(async () =>
            {
                // COM_INF_001
                await NoticeChangeConfirm.Handle(displayPeriodFlag);
            }, "BtChange_ClickImpl");
            // Set before navigating, so the main view opens on its top screen.
            _mainViewModelParam.MainViewDisplayType = MainViewDisplayType.Top;
            await GoMainImpl();

        }

        /// <summary>
        /// Opens a Realm instance for each call and disposes it afterwards. Find looks up the
        /// record by primary key, and the result is null when no record exists.
        /// </summary>
        private byte[] OutputImageToDataBaseAsync(string campainCode)
        {
            byte[] ImageBody = null;
            using (var realm = _realmAccessService.GetInstance())
            {
                var campainCardRealm = realm.Find<SuicaCardFaceRealm>(campainCode);
                if (campainCardRealm != null)
                {
                    ImageBody = campainCardRealm.ImageBody;
                }
            }
            return ImageBody;
        }

    }
}
