/*
 * Collects a four-digit PIN for a ViewExpress application through four boxes shown in shuffled
 * order. Each digit property reads and writes a subject on IViewExpressService, and each box label
 * comes from a text resource indexed by a random permutation of 1–4 built once per instance. The
 * button command puts the digits back into their original order, stores the PIN in the service and
 * asks the view for confirmation. It then registers the card through a background task and, on
 * success, shows completion before going to the management top screen. Input validity is taken
 * from the service's IsValidInputPin stream.
 */
using System.Reactive;
using ReactiveUI;
using Suica.Model.ApplicationStates;
using Suica.Model.TextResourceProvider;
using Suica.Model.Utils;
using Suica.Model.ViewExpress;
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Suica.Model.Services;

namespace Suica.ViewModel.ADSC_10;

public class ViewExpressApplicationInputPinViewModel : SuicaBaseViewModel
{
    /// <summary>
    /// A true result from the view means proceed with the application. False skips registration and
    /// goes straight to the management top.
    /// </summary>
    public Interaction<Unit, bool> ViewApplyConfirmInteraction = new Interaction<Unit, bool>();

    public Interaction<Unit, Unit> ViewApplyCompleteInteraction = new Interaction<Unit, Unit>();

    /// <summary>
    /// PIN
    /// </summary>
    public string Pin
    {
        get
        {
            // Returns "" when the service's ViewCardPin subject has no value yet; otherwise
            // returns what it holds.
            var result = _viewExpressService.ViewCardPin.TryGetValue(out var pin);
            return result ? pin : "";
        }
    }

    // 値がOKかどうか
    private readonly ObservableAsPropertyHelper<bool> _isValidInputPin;
    /// <summary>
    /// Mirrors the service's IsValidInputPin stream through the helper created in the constructor.
    /// </summary>
    public bool IsValidInputPin => _isValidInputPin.Value;

    /// <summary>
    /// テキストボックスへの入力（左１）
    /// </summary>
    public InputViewCardPinData ViewCardFirstDigit
    {
        get
        {
            // The TryGetValue result is ignored. With no value, firstNumber is null, giving
            // DisplayName "" and IntValue null. A new object is built on every read.
            _viewExpressService.ViewCardFirstDigit.TryGetValue(out var firstNumber);
            return new InputViewCardPinData(firstNumber?.ToString() ?? "", firstNumber);
        }
        // Only IntValue is pushed to the service and DisplayName is dropped. A null value would
        // throw when IntValue is read.
        set
        {
            // サブへのエントリー
            _viewExpressService.ViewCardFirstDigit.OnNext(value.IntValue);
        }
    }

    private List<int> _randomCodeList;
    /// <summary>
    /// Builds a random permutation of 1–4 by inserting each number at a random index of the growing
    /// list, using the cryptographic RandomNumberGenerator. GetInt32(Count + 1) returns a value
    /// from 0 to Count, so the end of the list is a possible position. For example, inserts at 0,
    /// 0, 1 and 3 give [2,3,1,4].
    /// </summary>
    private List<int> initCodeList()
    {
        var rendomList = new List<int> { 1, 2, 3, 4 };
        var cards = new List<int>();
        rendomList.ForEach((card) =>
        {
            cards.Insert(RandomNumberGenerator.GetInt32(cards.Count + 1), card);
        });
        return cards;
    }

    /// <summary>
    /// テキストボックス１の表示名
    /// </summary>
    public string FirstTextName
    {
        get
        {
            // Box 1 is labelled with the resource for _randomCodeList[0]; boxes 2–4 use positions
            // 1–3 the same way, so the labels follow the shuffle.
            return _textResourceProvider.GetTextResourceById("ADSC-1007-02", "descriptionText", _randomCodeList[0]);
        }
    }

    /// <summary>
    /// テキストボックス2の表示名
    /// </summary>
    public string SecondTextName
    {
        get
        {
            return _textResourceProvider.GetTextResourceById("ADSC-1007-02", "descriptionText", _randomCodeList[1]);
        }
    }
    /// <summary>
    /// テキストボックス3の表示名
    /// </summary>
    public string ThirdTextName
    {
        get
        {
            return _textResourceProvider.GetTextResourceById("ADSC-1007-02", "descriptionText", _randomCodeList[2]);
        }
    }

    /// <summary>
    /// テキストボックス4の表示名
    /// </summary>
    public string FourthTextName
    {
        get
        {
            return _textResourceProvider.GetTextResourceById("ADSC-1007-02", "descriptionText", _randomCodeList[3]);
        }
    }

    /// <summary>
    /// テキストボックスへの入力（左２）
    /// </summary>
    public InputViewCardPinData ViewCardSecondDigit
    {
        get
        {
            _viewExpressService.ViewCardSecondDigit.TryGetValue(out var firstNumber);
            return new InputViewCardPinData(firstNumber?.ToString() ?? "", firstNumber);
        }
        set
        {
            // サブへのエントリー
            _viewExpressService.ViewCardSecondDigit.OnNext(value.IntValue);
        }
    }

    /// <summary>
    /// テキストボックスへの入力（左３）
    /// </summary>
    public InputViewCardPinData ViewCardThirdDigit
    {
        get
        {
            _viewExpressService.ViewCardThirdDigit.TryGetValue(out var firstNumber);
            return new InputViewCardPinData(firstNumber?.ToString() ?? "", firstNumber);
        }
        set
        {
            // サブへのエントリー
            _viewExpressService.ViewCardThirdDigit.OnNext(value.IntValue);
        }
    }

    /// <summary>
    /// テキストボックスへの入力（左４）
    /// </summary>
    public InputViewCardPinData ViewCardFourthDigit
    {
        get
        {
            _viewExpressService.ViewCardFourthDigit.TryGetValue(out var firstNumber);
            return new InputViewCardPinData(firstNumber?.ToString() ?? "", firstNumber);
        }
        set
        {
            // サブへのエントリー
            _viewExpressService.ViewCardFourthDigit.OnNext(value.IntValue);
        }
    }

    /// <summary>
    /// 入力されたPIN
    /// </summary>
    public string ViewCardPin
    {
        get
        {
            // Returns null when the subject has no value, unlike Pin, which falls back to "".
            _viewExpressService.ViewCardPin.TryGetValue(out var pin);
            return pin;
        }
        set
        {
            // サブへのエントリー
            _viewExpressService.ViewCardPin.OnNext(value);
            // The value lives in the service rather than in a backing field, so the change
            // notification is raised here by hand.
            this.RaisePropertyChanged();
        }
    }

    /// <summary>
    /// ViewExで入場のFABボタンを押下
    /// </summary>
    public ReactiveCommand<Unit, Unit> Button_Click { get; private set; }

    private async Task<Unit> Button_ClickImpl()
    {
        // 入力値を表示順から元の順に並べ替えてViewCardPinプロパティに設定
        // 1～4の結果をリストに格納
        List<int> cards = new List<int>();
        // A missing digit becomes -1, so the built string can contain "-1" instead of the command
        // failing.
        cards.Add(ViewCardFirstDigit.IntValue ?? -1);
        cards.Add(ViewCardSecondDigit.IntValue ?? -1);
        cards.Add(ViewCardThirdDigit.IntValue ?? -1);
        cards.Add(ViewCardFourthDigit.IntValue ?? -1);

        // Box i shows the label for _randomCodeList[i], so the digit for original position k sits
        // in box IndexOf(k). For example, with the list [2,3,1,4] and boxes holding 7, 8, 9 and 0,
        // the indexes are 2, 0, 1 and 3, giving "9780".
        var cardResult = $"{cards[_randomCodeList.IndexOf(1)]}{cards[_randomCodeList.IndexOf(2)]}{cards[_randomCodeList.IndexOf(3)]}{cards[_randomCodeList.IndexOf(4)]}";

        // Set through the property setter, so the service receives the PIN before confirmation.
        // RegisterCommandImpl later reads it back through Pin.
        ViewCardPin = cardResult;

        if (await ViewApplyConfirmInteraction.Handle(Unit.Default))
        {
            // 申し込み
            var isSuccess = await RegisterCommandImpl();
            if (isSuccess)
            {
                await ViewApplyCompleteInteraction.Handle(Unit.Default);
            }
            else
            {
                // On failed registration the command ends here without going to the management
                // top.
                return Unit.Default;
            }
        }
        // Reached both after a successful registration and when the confirmation returns false.
        await GoSuicaManagementTop();
        return Unit.Default;
    }

    private async Task<bool> RegisterCommandImpl()
    {
        // IsViewCardがfalseなら失敗
        if (!await _viewExpressService.IsViewCard())
        {
            return false;
        }

        // Stays false unless the background lambda below completes its assignment.
        var isSuccess = false;

        List<ViewExpressPinCard> viewExpressPinCards = new List<ViewExpressPinCard>
        {
            new()
            {
                // Cid and IDm are awaited from the service's current-card values through
                // GetValueOrDefault with the argument 1500. Pin is the stored PIN, or "" when none
                // is stored.
                Cid = await _viewExpressService.CurrentViewExpressCid.GetValueOrDefault(1500),
                IDm = await _viewExpressService.CurrentViewExpressIDm.GetValueOrDefault(1500),
                Pin = Pin,
            },
        };

        // The lambda captures isSuccess, so the result of RegistViewExEntryObservable is still
        // available after ExecuteBackGroundTask returns. A one-item list is sent.
        await ExecuteBackGroundTask(async (cancellationToken) => isSuccess = await _viewExpressService.RegistViewExEntryObservable(viewExpressPinCards), "");
        return isSuccess;
    }

    public ViewExpressApplicationInputPinViewModel(IBackgroundTaskService backgroundTaskService, IAppStateService appStateService, IViewExpressService viewExpressService, ITextResourceProvider textResourceProvider) : base(backgroundTaskService, appStateService)
    {

        _viewExpressService = viewExpressService;
        _textResourceProvider = textResourceProvider;

        // DisposeWith ties the subscription to the base class's _disposeBag.
        _isValidInputPin = _viewExpressService.IsValidInputPin.ToProperty(this, vm => vm.IsValidInputPin).DisposeWith(_disposeBag);

        Button_Click = CreateMSAsyncCommand(Button_ClickImpl);

        // The label properties and Button_ClickImpl index into this list, so it must exist before
        // the view reads them.
        this._randomCodeList = this.initCodeList();
    }

    private readonly IViewExpressService _viewExpressService;
    private readonly ITextResourceProvider _textResourceProvider;
}

/// <summary>
/// Pairs a digit's display text with its nullable value. The digit getters build a new instance on
/// each read, and the setters use only IntValue.
/// </summary>
public class InputViewCardPinData
{
    public InputViewCardPinData(string displayName, int? value)
    {
        DisplayName = displayName;
        IntValue = value;
    }

    public string DisplayName { get; set; }

    public int? IntValue { get; set; }
}
