/*
 * Turns an MSValidationCheckResult into the Japanese message shown under one input field, with one
 * method per field rule. An empty string means nothing is shown. Every method returns "" for
 * Success. Fields differ in two ways: how NoRequiredError (an empty field) is treated, and whether
 * LengthError and CharTypeError get separate messages. Any enum value not listed falls into the
 * default branch, together with the general error message. Callers pass in a result they have
 * already computed; these methods do no checking of their own.
 */
using MFCCommonLibrary;

namespace Suica.ViewModel
{
    public static class MSValidationUtil
    {
        // メールアドレス
        public static string JudgeEmail(MSValidationCheckResult result, bool isRfc)
        {
            // NoRequiredError always gets the "input error" message. For LengthError,
            // CharTypeError or any other failure, isRfc picks the message. When true, the same
            // input-error text is used. When false, the "this address cannot be registered" text
            // is used, so a LengthError with isRfc false returns 入力したメールアドレスは登録できません。
            switch (result)
            {
                case MSValidationCheckResult.Success:
                    return "";
                case MSValidationCheckResult.NoRequiredError:
                    return "メールアドレスの入力に誤りがあります。";
                case MSValidationCheckResult.LengthError:
                case MSValidationCheckResult.CharTypeError:
                default:
                    if (isRfc)
                    {
                        return "メールアドレスの入力に誤りがあります。";
                    }
                    else
                    {
                        return "入力したメールアドレスは登録できません。";
                    }
            }
        }

        // My RALRAVIO ID
        public static string JudgeRule2(MSValidationCheckResult result)
        {
            // An empty field gets a "please enter" prompt. Every other failure gets one shared
            // "incorrect, please re-enter" message.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                    return "";
                case MSValidationCheckResult.NoRequiredError:
                    return "My RALRAVIO IDを入力してください。";
                case MSValidationCheckResult.LengthError:
                case MSValidationCheckResult.CharTypeError:
                default:
                    return "My RALRAVIO IDに誤りがあります。入力をしなおしてください。";
            }
        }
        // SuicaID番号
        public static string JudgeRule3(MSValidationCheckResult result)
        {
            // NoRequiredError returns "", so an empty SuicaID number passes as valid here. Only
            // length or character-type failures produce a message.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                case MSValidationCheckResult.NoRequiredError:
                    return "";
                case MSValidationCheckResult.LengthError:
                case MSValidationCheckResult.CharTypeError:
                default:
                    return "SuicaID番号の入力に誤りがあります。";
            }
        }

        // パスワード
        public static string JudgeRule4(MSValidationCheckResult result)
        {
            // An empty password is accepted (""). Length and character failures share a single
            // message.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                case MSValidationCheckResult.NoRequiredError:
                    return "";
                case MSValidationCheckResult.LengthError:
                case MSValidationCheckResult.CharTypeError:
                default:
                    return "パスワードの入力に誤りがあります。";
            }
        }

        // パスワード
        public static string JudgeRule4_2(MSValidationCheckResult result)
        {
            // Same rules as JudgeRule4, but the message refers to the current password. This suits
            // the current-password field of a change form.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                case MSValidationCheckResult.NoRequiredError:
                    return "";
                case MSValidationCheckResult.LengthError:
                case MSValidationCheckResult.CharTypeError:
                default:
                    return "現在のパスワードの入力に誤りがあります。";
            }
        }

        // My RALRAVIO パスワード
        public static string JudgeRule5(MSValidationCheckResult result)
        {
            // An empty field asks for the password. Other failures report a failed login, asking
            // the user to check both ID and password, even though only a format result is passed
            // in.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                    return "";
                case MSValidationCheckResult.NoRequiredError:
                    return "My RALRAVIOのパスワードを入力してください";
                case MSValidationCheckResult.LengthError:
                case MSValidationCheckResult.CharTypeError:
                default:
                    return "My RALRAVIOでのログインができませんでした。My RALRAVIOのID、パスワードをご確認の上、入力しなおしてください。";
            }
        }

        // 確認コード
        public static string JudgeRule6(MSValidationCheckResult result)
        {
            // An empty confirmation code gets the generic "required" text. Length and character
            // failures get the code-specific message.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                    return "";
                case MSValidationCheckResult.NoRequiredError:
                    return "入力必須です";
                case MSValidationCheckResult.LengthError:
                case MSValidationCheckResult.CharTypeError:
                default:
                    return "確認コードの入力に誤りがあります。";
            }
        }

        // お名前（セイ のみ文字種制約がある）
        public static string JudgeRule7(MSValidationCheckResult result, bool isLastName)
        {
            // isLastName only picks which name part the error message names. It does not change
            // which results count as errors. NoRequiredError gives the generic required text.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                    return "";
                case MSValidationCheckResult.NoRequiredError:
                    return "入力必須です";
                case MSValidationCheckResult.LengthError:
                case MSValidationCheckResult.CharTypeError:
                default:
                    if (isLastName)
                    {
                        return "お名前（セイ）の入力に誤りがあります。";
                    }
                    else
                    {
                        return "お名前（メイ）の入力に誤りがあります。";
                    }
            }
        }

        // 郵便番号
        public static string JudgeRule8(MSValidationCheckResult result)
        {
            // Each failure kind gets its own message. LengthError reports a bad postal code.
            // CharTypeError and any unlisted value ask for half-width digits.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                    return "";
                case MSValidationCheckResult.NoRequiredError:
                    return "入力必須です。";
                case MSValidationCheckResult.LengthError:
                    return "郵便番号の入力に誤りがあります。";
                case MSValidationCheckResult.CharTypeError:
                default:
                    return "半角数字で入力してください。";
            }
        }

        // 携帯電話番号
        public static string JudgeRule9(MSValidationCheckResult result)
        {
            // Same three-way split as JudgeRule8. The required text here is 必須入力です。, with the word
            // order reversed from other rules.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                    return "";
                case MSValidationCheckResult.NoRequiredError:
                    return "必須入力です。";
                case MSValidationCheckResult.LengthError:
                    return "携帯電話番号の入力に誤りがあります。";
                case MSValidationCheckResult.CharTypeError:
                default:
                    return "半角数字で入力してください。";
            }
        }

        // クレジットカード番号
        public static string JudgeRule10(MSValidationCheckResult result)
        {
            // Both Success and NoRequiredError return "", so an empty card number shows nothing.
            // Only LengthError has a field message. CharTypeError and unlisted values return the
            // literal "Error".
            switch (result)
            {
                case MSValidationCheckResult.Success:
                    return "";
                case MSValidationCheckResult.NoRequiredError:
                    return "";
                case MSValidationCheckResult.LengthError:
                    return "クレジットカード番号の入力に誤りがあります。";
                case MSValidationCheckResult.CharTypeError:
                default:
                    // This literal is the only non-Japanese message returned in this group.
                    return "Error";
            }
        }
        // セキュリティコード
        public static string JudgeRule11(MSValidationCheckResult result)
        {
            // Same shape as JudgeRule10, applied to the security code. An empty field passes,
            // LengthError is described, and anything else yields "Error".
            switch (result)
            {
                case MSValidationCheckResult.Success:
                    return "";
                case MSValidationCheckResult.NoRequiredError:
                    return "";
                case MSValidationCheckResult.LengthError:
                    return "セキュリティコードの入力に誤りがあります。";
                case MSValidationCheckResult.CharTypeError:
                default:
                    return "Error";
            }
        }

        // 会員ログインID
        public static string JudgeRule12(MSValidationCheckResult result)
        {
            // An empty login ID passes. Any length or character failure says the entered name
            // cannot be registered.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                case MSValidationCheckResult.NoRequiredError:
                    return "";
                case MSValidationCheckResult.LengthError:
                case MSValidationCheckResult.CharTypeError:
                default:
                    return "入力した名称は登録できません。";
            }
        }

        // パスワード
        public static string JudgeRule13(MSValidationCheckResult result)
        {
            // An empty password passes. Any failure says the password cannot be set.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                case MSValidationCheckResult.NoRequiredError:
                    return "";
                case MSValidationCheckResult.LengthError:
                case MSValidationCheckResult.CharTypeError:
                default:
                    return "入力したパスワードは設定できません。";
            }
        }

        // パスワード（Popupテキストボックス）
        public static string JudgeRule13_Popup(MSValidationCheckResult result, bool isReEnter)
        {
            // An empty field passes. On failure, isReEnter picks between the "new password
            // (re-entry)" message and the "new password" message.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                case MSValidationCheckResult.NoRequiredError:
                    return "";
                case MSValidationCheckResult.LengthError:
                case MSValidationCheckResult.CharTypeError:
                default:
                    if (isReEnter)
                    {
                        return "新しいパスワード（再入力）の入力に誤りがあります。";
                    }
                    else
                    {
                        return "新しいパスワードの入力に誤りがあります。";
                    }
            }
        }

        // クレジットカード有効期限
        public static string JudgeRule14(MSValidationCheckResult result)
        {
            // An empty expiry date passes. Length and character failures share one message.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                case MSValidationCheckResult.NoRequiredError:
                    return "";
                case MSValidationCheckResult.LengthError:
                case MSValidationCheckResult.CharTypeError:
                default:  
                    return "クレジットカード有効期限の入力に誤りがあります。"; 
            }
        }

        // 口座番号
        public static string JudgeRule17(MSValidationCheckResult result)
        {
            // An empty account number passes. Any failure asks the user to re-enter the account
            // number.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                case MSValidationCheckResult.NoRequiredError:
                    return "";
                case MSValidationCheckResult.LengthError:
                case MSValidationCheckResult.CharTypeError:
                default:
                    return "口座番号に誤りがあります。入力をしなおしてください。";
            }
        }

        // 名義人(姓)
        public static string JudgeRule18(MSValidationCheckResult result)
        {
            // An empty holder surname passes. Any failure asks for re-entry. This message ends
            // without a trailing full stop.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                case MSValidationCheckResult.NoRequiredError:
                    return "";
                case MSValidationCheckResult.LengthError:
                case MSValidationCheckResult.CharTypeError:
                default:
                    return "名義人(姓)に誤りがあります。入力をしなおしてください";
            }
        }

        // 生年月日
        public static string JudgeRule19(MSValidationCheckResult result)
        {
            // An empty birth date gets 入力必須です。. Format failures report an incorrect birth date.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                    return "";
                case MSValidationCheckResult.NoRequiredError:
                    return "入力必須です。";
                case MSValidationCheckResult.LengthError:
                case MSValidationCheckResult.CharTypeError:
                default:
                    return "生年月日の入力に誤りがあります。";
            }
        }

        // 選択日
        public static string JudgeRule21(MSValidationCheckResult result)
        {
            // Length and character failures, and any unlisted value, ask the user to pick a valid
            // date.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                    return "";
                case MSValidationCheckResult.NoRequiredError:
                    // 必須エラーになるのは日付が未入力の場合でこちらは「入力必須です」で良い
                    return "入力必須です";
                case MSValidationCheckResult.LengthError:
                case MSValidationCheckResult.CharTypeError:
                default:
                    return "有効な日付を選択してください";
            }
        }

        /// <summary>
        /// Every non-Success result, including an empty field, returns the same "cannot register
        /// this name" message.
        /// </summary>
        public static string JudgeRule27(MSValidationCheckResult result)
        {
            switch (result)
            {
                case MSValidationCheckResult.Success:
                    return "";
                case MSValidationCheckResult.NoRequiredError:
                case MSValidationCheckResult.LengthError:
                case MSValidationCheckResult.CharTypeError:
                default:
                    return "入力した名称は登録できません。";
            }
        }

        // お名前（セイ、メイ）
        public static string JudgeRule28(MSValidationCheckResult result, bool isLastName)
        {
            // Same mapping as JudgeRule7: the flag only picks the セイ or メイ wording of the error.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                    return "";
                case MSValidationCheckResult.NoRequiredError:
                    return "入力必須です";
                case MSValidationCheckResult.LengthError:
                case MSValidationCheckResult.CharTypeError:
                default:
                    if (isLastName)
                    {
                        return "お名前（セイ）の入力に誤りがあります。";
                    }
                    else
                    {
                        return "お名前（メイ）の入力に誤りがあります。";
                    }              
            }
        }

        // お名前（セイ、メイ）
        public static string JudgeRule28_2(MSValidationCheckResult result, bool lastOrFirst)
        {
            // Same mapping as JudgeRule28. Here lastOrFirst being true selects the セイ message.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                    return "";
                case MSValidationCheckResult.NoRequiredError:
                    return "入力必須です";
                case MSValidationCheckResult.LengthError:
                case MSValidationCheckResult.CharTypeError:
                default:
                    if (lastOrFirst)
                    {
                        return "お名前（セイ）の入力に誤りがあります。";
                    }
                    else
                    {
                        return "お名前（メイ）の入力に誤りがあります。";
                    }

            }
        }

        // 学校名
        public static string JudgeRule29(MSValidationCheckResult result)
        {
            // Each failure has its own text. Empty asks for the school name. LengthError states
            // the 30-character limit. CharTypeError reports characters that cannot be used.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                    return "";
                case MSValidationCheckResult.NoRequiredError:
                    return "学校名を入力してください。";
                case MSValidationCheckResult.LengthError:
                    return "学校名を30文字以内で入力してください。";
                case MSValidationCheckResult.CharTypeError:
                default:
                    return "学校名に使用できない文字が入力されています。";
            }
        }

        // 学校所在地
        public static string JudgeRule30(MSValidationCheckResult result)
        {
            // Same pattern as JudgeRule29 for the school address, with a 60-character limit in the
            // length message.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                    return "";
                case MSValidationCheckResult.NoRequiredError:
                    return "学校所在地を入力してください。";
                case MSValidationCheckResult.LengthError:
                    return "学校所在地を60文字以内で入力してください。";
                case MSValidationCheckResult.CharTypeError:
                default:
                    return "学校所在地に使用できない文字が入力されています。";
            }
        }

        // 学校最寄駅
        public static string JudgeRule31(MSValidationCheckResult result)
        {
            // Same pattern for the school's nearest station, with a 30-character limit.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                    return "";
                case MSValidationCheckResult.NoRequiredError:
                    return "学校最寄駅を入力してください。";
                case MSValidationCheckResult.LengthError:
                    return "学校最寄駅を30文字以内で入力してください。";
                case MSValidationCheckResult.CharTypeError:
                default:
                    return "学校最寄駅に使用できない文字が入力されています。";
            }
        }

        // 学生の居住地
        public static string JudgeRule32(MSValidationCheckResult result)
        {
            // Same pattern for the customer's address, with a 60-character limit.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                    return "";
                case MSValidationCheckResult.NoRequiredError:
                    return "お客さまの住所を入力してください。";
                case MSValidationCheckResult.LengthError:
                    return "お客さまの住所を60文字以内で入力してください。";
                case MSValidationCheckResult.CharTypeError:
                default:
                    return "お客さまの住所に使用できない文字が入力されています。";
            }
        }

        // 学生の最寄駅
        public static string JudgeRule33(MSValidationCheckResult result)
        {
            // Same pattern for the customer's nearest station, with a 30-character limit.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                    return "";
                case MSValidationCheckResult.NoRequiredError:
                    return "お客さまの最寄駅を入力してください。";
                case MSValidationCheckResult.LengthError:
                    return "お客さまの最寄駅を30文字以内で入力してください。";
                case MSValidationCheckResult.CharTypeError:
                default:
                    return "お客さまの最寄駅に使用できない文字が入力されています。";
            }
        }

        // カード名義
        public static string JudgeRule34(MSValidationCheckResult result)
        {
            // Unlike most rules, an empty card holder name is an error here. It gets the same
            // message as length and character failures.
            switch (result)
            {
                case MSValidationCheckResult.Success:
                    return "";
                case MSValidationCheckResult.NoRequiredError:
                case MSValidationCheckResult.LengthError:
                case MSValidationCheckResult.CharTypeError:
                default:
                    return "カード名義の入力に誤りがあります。";
            }
        }

    }
}
