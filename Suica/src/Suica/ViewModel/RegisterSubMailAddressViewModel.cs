/*
 * Backs a dialog for registering or updating a sub mail address. The constructor binds the
 * service's SubMailAddress stream and the app state's current card IDm and Cid streams to
 * read-only properties. These bindings are disposed with _disposeBag. The top button goes to
 * confirmation-code publishing. The middle button sends an update using the bound IDm and Cid,
 * then shows a success or error dialog. Member info is reloaded after success.
 */
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.ChangeMembership;
using Suica.Model.Services;
using System;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace Suica.ViewModel
{
	/// <summary>
	/// Derives from SuicaDialogBaseViewModel, which supplies _disposeBag, ExecuteBackGroundTask,
	/// Transition and the command factories used below.
	/// </summary>
	public class RegisterSubMailAddressViewModel : SuicaDialogBaseViewModel
	{
		/// <summary>
		/// 会員変更サービス DI
		/// </summary>
		private IChangeMembershipService _changeMembershipService;

		/// <summary>
		/// サブメール登録解析用プロパティ
		/// </summary>
		private ObservableAsPropertyHelper<string> _subMailAddress;

		/// <summary>
		/// サブメール
		/// </summary>
		public string SubMailAddress => _subMailAddress.Value;

		/// <summary>
		/// Suica-IDm
		/// </summary>
		private readonly ObservableAsPropertyHelper<string> _currentCardIDm;

		/// <summary>
		/// Suica-Cid
		/// </summary>
		private readonly ObservableAsPropertyHelper<string> _currentCardCid;

		/// <summary>
		/// 更新成功ダイアログ イベントハンドラ
		/// </summary>
		public Interaction<Unit, Unit> ShowUpdateSuccessDialog { get; } = new Interaction<Unit, Unit>();

		/// <summary>
		/// 更新失敗ダイアログ イベントハンドラ
		/// </summary>
		public Interaction<Unit, Unit> ShowUpdateErrorDialog { get; } = new Interaction<Unit, Unit>();

		public RegisterSubMailAddressViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, IChangeMembershipService changeMembershipService)
			: base(backgroundTaskService, appStateService)
		{
			_changeMembershipService = changeMembershipService;

			// The out overload assigns _subMailAddress, and DisposeWith ties the subscription's
			// lifetime to _disposeBag.
			_changeMembershipService.SubMailAddress
				.ToProperty(this, vm => vm.SubMailAddress, out _subMailAddress)
				.DisposeWith(_disposeBag);
			// CurrentCardIDm and CurrentCardCid read these helpers, and the middle button sends
			// both values with the update. They therefore reflect the latest values pushed to the
			// app-state subjects.
			_currentCardIDm = appStateService.CurrentSuicaCardIdmSubject.ToProperty(this, vm => vm.CurrentCardIDm).DisposeWith(_disposeBag);
			_currentCardCid = appStateService.CurrentSuicaCardCidSubject.ToProperty(this, vm => vm.CurrentCardCid).DisposeWith(_disposeBag);

			// This is a synchronous command: pressing the top button only moves to the
			// confirmation-code publish screen.
			TopButton_Click = CreateMSCommand(() =>
			 {
				 Transition<ChangeMembershipConfirmCodePublishViewModel>();
			 });

			// The middle button runs MiddleButton_ClickImpl asynchronously through the base
			// command factory.
			MiddleButton_Click = CreateMSAsyncCommand(MiddleButton_ClickImpl);
		}

		/// <summary>
		/// 上ボタン 押下時
		/// </summary>
		public ReactiveCommand<Unit, Unit> TopButton_Click { get; private set; }

		/// <summary>
		/// 中ボタン 押下時
		/// </summary>
		public ReactiveCommand<Unit, Unit> MiddleButton_Click { get; private set; }

		/// <summary>
		/// Suica-IDm
		/// </summary>
		public string CurrentCardIDm => _currentCardIDm.Value;

		/// <summary>
		/// Suica-Cid
		/// </summary>
		public string CurrentCardCid => _currentCardCid.Value;

		/// <summary>
		/// 中ボタンクリック時の実処理
		/// </summary>
		/// <returns></returns>
		private async Task MiddleButton_ClickImpl()
		{
			// サブメール登録 → 更新成功／失敗ダイアログ表示(成功時は再度会員情報を取得する）
			if (MobileSuicaNGAPI.Util.WebApiUtil.Succeeded((await this.ExecuteBackGroundTask(async (cancellationToken) =>
			{
				// サブメール登録／更新のみ 
				return await _changeMembershipService.UpdateUserInfoNotRegisterSubMailAddressAsync(CurrentCardIDm, CurrentCardCid);
			})).Header))
			{
				// 「メールアドレスを変更しました」ダイアログ表示
				await ShowUpdateSuccessDialog.Handle(Unit.Default);
				// 成功時OK押下時のみ存在する最新の会員情報を再度取得する
				await LoadMemberInfoImpl();
			}
			else
			{
				// This branch is taken whenever Succeeded rejects the response header. No reload
				// of member info follows.
				await ShowUpdateErrorDialog.Handle(Unit.Default);
			}
		}

		/// <summary>
		/// 会員情報を読み込む
		/// </summary>
		/// <returns>true: 成功 false: 失敗</returns>
		private async Task<bool> LoadMemberInfoImpl()
		{
			// Runs GetMembershipInfoAsync in the background and returns its bool. The caller in
			// MiddleButton_ClickImpl awaits it but ignores the result.
			return await this.ExecuteBackGroundTask(async (cancellationToken) =>
			{
				return await _changeMembershipService.GetMembershipInfoAsync();
			});
		}
	}
}
