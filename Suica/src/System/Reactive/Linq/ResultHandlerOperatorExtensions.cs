/*
 * Adds WithHandleResult, which pipes each BusinessResultCode emitted by a ReactiveCommand through
 * HandleResult and re-emits it. HandleResult switches over many codes, and each listed case only
 * breaks. Every code, whether listed or not, therefore reaches the final return and comes back
 * unchanged in an already-completed task. Callers get the same sequence of codes as the command
 * produced, one output for each input.
 */
using System.Reactive.Linq;
using Suica.Model.Enum;

namespace System.Reactive.Linq;

public static class ResultHandlerOperatorExtensions
{
    /// <summary>
    /// SelectMany with the task overload maps each result to one output. Since HandleResult's task
    /// is already complete, each code is emitted as soon as the command produces it. Exceptions
    /// thrown by the command surface through ReactiveUI's ThrownExceptions rather than through this
    /// stream.
    /// </summary>
    public static IObservable<BusinessResultCode> WithHandleResult<T1>(this ReactiveUI.ReactiveCommand<T1, BusinessResultCode> command) =>
        command.SelectMany(async (result) => await HandleResult(result));

    /// <summary>
    /// Returns a Task without awaiting anything so that it fits the async lambda that SelectMany
    /// expects.
    /// </summary>
    private static Task<BusinessResultCode> HandleResult(BusinessResultCode result)
    {
        switch (result)
        {
            // Succeeded (zero) is the success value.
            case BusinessResultCode.Succeeded:
                //成功
                break;
            // Unknown follows the same path as success and falls through to return the code
            // unchanged.
            case BusinessResultCode.Unknown:
                break;
            case BusinessResultCode.InfrastructureNotice:
                //WEB会員登録受付中
                break;
            case BusinessResultCode.InfrastructureWarning:
                //サーバが最新状態の場合
                break;
            case BusinessResultCode.InfrastructureError:
                //券種切替未決済エラー
                break;
            case BusinessResultCode.NativeCommonError:
                //クレジットオーソリ引当てエラー
                break;
            case BusinessResultCode.ServiceError:
                //券種切替日額超過エラー
                break;
            case BusinessResultCode.InfrastructureCriticalError:
                //定期券有効エラー
                break;
            case BusinessResultCode.NativeCommonCustomUnfinishedProcessError:
                //クレジットデータ再作成あり
                break;
            case BusinessResultCode.NegaError:
                //バージョンが最新でない場合
                break;
            case BusinessResultCode.CheckSSSError:
                //セキュリティキー再発行完了
                break;
            case BusinessResultCode.NativeCommonNotice:
                //WEB会員登録待ち
                break;
            case BusinessResultCode.NativeCommonWarning:
                //サーバの方がバージョンが新しい場合
                break;
            case BusinessResultCode.InfrastructureParameterError:
                //ユーザID引当てエラー
                break;
            case BusinessResultCode.NativeCommonParameterError:
                //同機能二重実行エラー
                break;
            case BusinessResultCode.NativeCommonCriticalError:
                //支払回数エラー
                break;
            case BusinessResultCode.NativeCommonCustomNegaError:
                //IDm不一致
                break;
            // This code has no named member in the enum, so it is matched by casting the numeric
            // literal.
            case (BusinessResultCode)9304:
                //Windows Phone検証済みメールアドレスではない場合
                break;
            case BusinessResultCode.ServiceNotice:
                //WEB会員登録済み
                break;
            case BusinessResultCode.ServiceWarning:
                //サーバの方がバージョンが古い場合
                break;
            case BusinessResultCode.ServiceParameterError:
                //クレジットセッションIDエラー
                break;
            case BusinessResultCode.ServiceCriticalError:
                //クレジットカード未登録エラー
                break;
            case BusinessResultCode.NativeCommonCustomOutOfServiceError:
                //クレジットカード会社処理エラー
                break;
            case BusinessResultCode.UnfinishedProcessError:
                //10ヶ月シーケンス番号異常
                break;
        }
        // Every path reaches this line, including codes without a case, so the input is always
        // returned as is.
        return Task.FromResult(result);
    }
}
