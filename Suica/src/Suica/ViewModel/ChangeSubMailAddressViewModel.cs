/*
 * Shows the member's mobile mail address as a read-only property fed by the membership service's
 * SubMailAddress stream. It has no commands and no input of its own.
 */
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.Services;
using Suica.Model;
using Suica.Model.ChangeMembership;

namespace Suica.ViewModel
{
    /// <summary>
    /// 携帯メールアドレス表示ViewModel
    /// </summary>
    public class ChangeSubMailAddressViewModel : SuicaDialogBaseViewModel
    {
        /// <summary>
        /// 本登録情報取得サービス
        /// </summary>
        private IChangeMembershipService _changeMembershipService;

        /// <summary>
        /// 携帯メールアドレス_取得
        /// </summary>
        private ObservableAsPropertyHelper<string> _subMailAddress;

        /// <summary>
        /// 携帯メールアドレス_取得
        /// </summary>
        public string SubMailAddress => _subMailAddress.Value;

        /// <summary>
        /// 携帯メールアドレス表示ViewModelコンストラクタ
        /// </summary>
        /// <param name="backgroundTaskService"></param>
        /// <param name="appStateService"></param>
        /// <param name="changeMembershipService"></param>
        public ChangeSubMailAddressViewModel(
            IBackgroundTaskService backgroundTaskService,
            IAppStateService appStateService,
            IChangeMembershipService changeMembershipService) : base(backgroundTaskService,
            appStateService, null)
        {
            _changeMembershipService = changeMembershipService;
            // The out parameter assigns the helper, so SubMailAddress returns the latest value the
            // service emitted. The subscription is tied to _disposeBag and ends when that bag is
            // disposed.
            _changeMembershipService.SubMailAddress.ToProperty(this, vm => vm.SubMailAddress, out _subMailAddress)
                .DisposeWith(_disposeBag);
        }
    }
}
