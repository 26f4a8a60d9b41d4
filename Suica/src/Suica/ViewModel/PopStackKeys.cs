/*
 * Holds string keys that mark navigation points, for use when popping the view stack. Each
 * property returns its own name through nameof, so a key's value always equals its identifier.
 * Renaming a property therefore changes the key string at every place it is used. No two
 * properties can return the same value.
 */
using System;
namespace Suica.ViewModel
{
    public static class PopStackKeys
    {
        /// <summary>
        /// nameof is resolved at compile time, so this returns the constant string
        /// "LoginSucceededKey".
        /// </summary>
        public static string LoginSucceededKey
        {
            get
            {
                return nameof(LoginSucceededKey);
            }
        }
        /// <summary>
        /// Obsolete makes the compiler warn wherever this key is still referenced. The key still
        /// returns its name.
        /// </summary>
        [Obsolete] // No Use
        public static string MSMobileMainViewKey
        {
            get
            {
                return nameof(MSMobileMainViewKey);
            }
        }
        /// <summary>
        /// The value keeps the identifier's spelling as written, "CancelComutterPassPurchaseKey".
        /// </summary>
        public static string CancelComutterPassPurchaseKey
        {
            get
            {
                return nameof(CancelComutterPassPurchaseKey);
            }
        }
        public static string ReturnGreenTicketParentKey
        {
            get
            {
                return nameof(ReturnGreenTicketParentKey);
            }
        }
        public static string CancelRefundCommuterPassKey
        {
            get
            {
                return nameof(CancelRefundCommuterPassKey);
            }
        }
        public static string CancelRefundEventTicketKey
        {
            get
            {
                return nameof(CancelRefundEventTicketKey);
            }
        }

        /// <summary>
        /// This key has no "Key" suffix. Its value is exactly "CancelNewIssueSuica", so lookups
        /// must use that text.
        /// </summary>
        public static string CancelNewIssueSuica
        {
            get
            {
                return nameof(CancelNewIssueSuica);
            }
        }

        public static string CancelChangePassSectionKey
        {
            get
            {
                return nameof(CancelChangePassSectionKey);
            }
        }
        public static string StartRegisterCreditCardKey
        {
            get 
            { 
                return nameof(StartRegisterCreditCardKey); 
            }
        }

        /// <summary>
        /// This is a distinct key from StartRegisterCreditCardKey, so the two flows return to
        /// separate stack points.
        /// </summary>
        public static string StartRegisterCreditCardKeyWhenRegisterMembership
        {
            get
            {
                return nameof(StartRegisterCreditCardKeyWhenRegisterMembership);
            }
        }

        // クレジットカード登録画面キャンセルボタン
        public static string CancelRegisterCreditCardKey
        {
            get
            {
                return nameof(CancelRegisterCreditCardKey);
            }
        }

        // Suicaチャージ画面
        public static string StartSFCharge
        {
            get
            {
                    return nameof(StartSFCharge);
            }
        }

        // Suicaチャージ画面キャンセルボタン
        public static string CancelSFCharge
        {
            get
            {
                return nameof(CancelSFCharge);
            }
        }
        // 決済
        public static string StartNetPayment
        {
            get
            {
                return nameof(StartNetPayment);
            }
        }
        public static string StartReceiveSuicaPocket
        {
            get
            {
                return nameof(StartReceiveSuicaPocket);
            }
        }
        public static string StartChangeMembershipInfo
        {
            get
            {
                return nameof(StartChangeMembershipInfo);
            }
        }

        /// <summary>
        /// Obsolete here too, so any remaining use triggers a compiler warning.
        /// </summary>
        [Obsolete] // No Use
        public static string ReturnSuicaManagementTop
        {
            get
            {
                return nameof(ReturnSuicaManagementTop);
            }
        }
        public static string StartSuicaCardDelete
        {
            get
            {
                return nameof(StartSuicaCardDelete);
            }
        }
        public static string ReturnNetPaymentTop
        {
            get
            {
                return nameof(ReturnNetPaymentTop);
            }
        }

        public static string ReturnFirstLogin
        {
            get
            {
                return nameof(ReturnFirstLogin);
            }
        }

        public static string ReturnNormalLogin
        {
            get
            {
                return nameof(ReturnNormalLogin);
            }
        }

        public static string FirstMembershipLogin
        {
            get
            {
                return nameof(FirstMembershipLogin);
            }
        }

        // Suica取り组み中断处理
        public static string CancelImportSuicaKey
        {
            get
            {
                return nameof(CancelImportSuicaKey);
            }
        }

        // オートチャージ申し込み情報入力
        public static string CancelAutoChargeSetting
        {
            get
            {
                return nameof(CancelAutoChargeSetting);
            }
        }
        
        // メールアドレス編集へ
        public static string UpdateMailAddress
        {
            get
            {
                return nameof(UpdateMailAddress);
            }
        }

        // [画面名](/AppSuica)の遷移前画面へ戻る
        public static string GoBackKey
        {
            get
            {
                return nameof(GoBackKey);
            }
        }
        // チュートリアル再表示へ
        public static string RedisplayTutoril
        {
            // The value keeps the spelling "RedisplayTutoril" as written.
            get
            {
                return nameof(RedisplayTutoril);
            }
        }

		public static string StudentPassGuide
		{
			get
			{
				return nameof(StudentPassGuide);
			}
		}

        /// <summary>
        /// The value is "ReturnOneShotSettlement", which is a separate return point from
        /// ReturnNetPaymentTop.
        /// </summary>
        public static string ReturnOneShotSettlement
        {
            get
            {
                    return nameof(ReturnOneShotSettlement);
            }
        }
    }
}
