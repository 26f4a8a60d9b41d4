using System.Reactive.Linq;
using Suica.Model.Enum;

namespace System.Reactive.Linq;

/// <summary>
/// Extension operators that route business result codes from a command through a common handling
/// step before subscribers see them.
/// </summary>
public static class ResultHandlerOperatorExtensions
{
    /// <summary>
    /// Emits one code for each command result, unchanged; SelectMany keeps the stream running
    /// across executions and does not wait for an earlier handler to finish.
    /// </summary>
    public static IObservable<BusinessResultCode> WithHandleResult<T1>(this ReactiveUI.ReactiveCommand<T1, BusinessResultCode> command) =>
        command.SelectMany(async (result) => await HandleResult(result));

    /// <summary>
    /// Every branch is empty, so the returned code always equals the input; new cases can be added
    /// here without changing callers.
    /// </summary>
    private static Task<BusinessResultCode> HandleResult(BusinessResultCode result)
    {
        switch (result)
        {
            // Zero is the success value; it is compared as a literal, not as a named member.
            case 0:
                //成功
                break;
            case BusinessResultCode.BUSINESS_0002:
                break;
            case BusinessResultCode.BUSINESS_1100:
                //WEB会員登録受付中
                break;
            case BusinessResultCode.BUSINESS_2100:
                //サーバが最新状態の場合
                break;
            case BusinessResultCode.BUSINESS_3100:
                //券種切替未決済エラー
                break;
            case BusinessResultCode.BUSINESS_3200:
                //クレジットオーソリ引当てエラー
                break;
            case BusinessResultCode.BUSINESS_3300:
                //券種切替日額超過エラー
                break;
            case BusinessResultCode.BUSINESS_4101:
                //定期券有効エラー
                break;
            case BusinessResultCode.BUSINESS_9202:
                //クレジットデータ再作成あり
                break;
            case BusinessResultCode.BUSINESS_9303:
                //バージョンが最新でない場合
                break;
            case BusinessResultCode.BUSINESS_9305:
                //セキュリティキー再発行完了
                break;
            case BusinessResultCode.BUSINESS_1200:
                //WEB会員登録待ち
                break;
            case BusinessResultCode.BUSINESS_2200:
                //サーバの方がバージョンが新しい場合
                break;
            case BusinessResultCode.BUSINESS_3101:
                //ユーザID引当てエラー
                break;
            case BusinessResultCode.BUSINESS_3201:
                //同機能二重実行エラー
                break;
            case BusinessResultCode.BUSINESS_4200:
                //支払回数エラー
                break;
            case BusinessResultCode.BUSINESS_9203:
                //IDm不一致
                break;
            case BusinessResultCode.BUSINESS_9304:
                //Windows Phone検証済みメールアドレスではない場合
                break;
            case BusinessResultCode.BUSINESS_1300:
                //WEB会員登録済み
                break;
            case BusinessResultCode.BUSINESS_2300:
                //サーバの方がバージョンが古い場合
                break;
            case BusinessResultCode.BUSINESS_3301:
                //クレジットセッションIDエラー
                break;
            case BusinessResultCode.BUSINESS_4300:
                //クレジットカード未登録エラー
                break;
            case BusinessResultCode.BUSINESS_9204:
                //クレジットカード会社処理エラー
                break;
            case BusinessResultCode.BUSINESS_9302:
                //10ヶ月シーケンス番号異常
                break;
        }
        // Completed task, so no await in the pipeline ever suspends.
        return Task.FromResult(result);
    }
}
