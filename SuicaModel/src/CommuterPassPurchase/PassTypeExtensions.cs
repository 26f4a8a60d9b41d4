/*
 * Translates between numeric commuter pass type codes and the PassType enum, and derives labels
 * and yes/no properties from a PassType. Incoming codes become a PassType through
 * ConvertCommuterPassType and go back to codes through TryParse. Both are keyed on the same
 * private constants, so for the nineteen known codes each is the inverse of the other. From a
 * PassType, the display methods pick fixed Japanese labels for on-screen use, for the printed
 * ticket face, or as short forms, and GetPassTitle and GetPassTitleForTicket append the validity
 * term in months. The predicate methods group types into special-section, transfer-station and
 * student sets, and GetSpecialSectionDisplay accepts exactly the types that IsSpecialSection
 * accepts.
 */
using Suica.Model.TextResourceProvider;
using System;

namespace Suica.Model.CommuterPassPurchase
{
    /// <summary>
    /// Holds only compile-time constants and static methods with no shared mutable state, so the
    /// methods can be called in any order.
    /// </summary>
    public static class PassTypeExtensions
    {
        // 定期券種別番号の定義
        const int CommuterPass = 10; // 通勤定期券
        /// <summary>
        /// The constants are private and are used only by ConvertCommuterPassType and TryParse;
        /// changing a value here changes both directions of the mapping at once.
        /// </summary>
        const int GreenPass = 11; // グリーン定期券
        const int BulletPass = 12; // 新幹線定期券
        const int StudentPass = 13; // 通学定期券（大学生）
        const int StudentBulletPass = 14; // 新幹線通学定期券
        const int OffpeakCommuterPass = 15; // オフピーク通勤（時差通勤）
        const int JuniorHighSchoolStudentPass = 16; // 通学定期券（中学生）
        const int HighSchoolStudentPass = 17; // 通学定期券（高校生）
        /// <summary>
        /// Codes 18 and 19 are not defined, so ConvertCommuterPassType returns null for them and
        /// GetPassTitle(int, ...) throws for them.
        /// </summary>
        const int CommuterPassDoubleSection = 20; // 二区間通勤定期券
        const int GreenPassDoubleSection = 21; // 二区間グリーン定期券
        const int BulletPassDoubleSection = 22; // 二区間新幹線定期券
        const int StudentPassDoubleSection = 23; // 二区間通学定期券（大学生）
        const int StudentCommuterPass = 24; // 通学通勤定期券
        const int StudentBulletPassDoubleSection = 25; // 二区間新幹線通学定期券
        const int OffpeakCommuterPassDoubleSection = 26; // 二区間オフピーク通勤（時差通勤）
        const int JuniorHighSchoolStudentPassDoubleSection = 27; // 二区間通学定期券（中学生）
        const int HighSchoolStudentPassDoubleSection = 28; // 二区間通学定期券（高校生）
        const int JuniorHighSchoolStudentCommuterPass = 29; // 通学通勤定期券（中学生）
        const int HighSchoolStudentCommuterPass = 30; // 通学通勤定期券（高校生）

        /// <summary>
        /// 定期券種表示名
        /// </summary>
        /// <param name="commuterPassType">定期券種別情報</param>
        public static string GetDisplayName(this PassType commuterPassType, ITextResourceProvider textResourceProvider)
        {
            // The textResourceProvider argument is not read; every label is a fixed literal chosen
            // by the switch.
            switch (commuterPassType)
            {
                // CommuterPass and OffpeakCommuterPass share one label, so this text cannot be
                // mapped back to a single type; GetDisplayNameForTicket gives them separate
                // labels.
                case PassType.CommuterPass:
                case PassType.OffpeakCommuterPass:
                    return "通勤/オフピーク（時差通勤）定期券";

                case PassType.GreenPass:
                    return "グリーン定期券";

                case PassType.BulletPass:
                    return "新幹線定期券";

                case PassType.StudentPass:
                    return "通学定期券（大学生）";

                case PassType.StudentBulletPass:
                    return "新幹線通学定期券";

                case PassType.JuniorHighSchoolStudentPass:
                    return "通学定期券（中学生）";

                case PassType.HighSchoolStudentPass:
                    return "通学定期券（高校生）";


                // The double-section commuter and off-peak types also share one label, in the same
                // way as their single-section forms.
                case PassType.CommuterPassDoubleSection:
                case PassType.OffpeakCommuterPassDoubleSection:
                    return "二区間通勤/オフピーク（時差通勤）定期券";

                case PassType.GreenPassDoubleSection:
                    return "二区間グリーン定期券";

                case PassType.BulletPassDoubleSection:
                    return "二区間新幹線定期券";

                case PassType.StudentPassDoubleSection:
                    return "二区間通学定期券（大学生）";

                case PassType.StudentCommuterPass:
                    return "通学通勤定期券（大学生）";

                case PassType.StudentBulletPassDoubleSection:
                    return "二区間新幹線通学定期券";

                case PassType.JuniorHighSchoolStudentPassDoubleSection:
                    return "二区間通学定期券（中学生）";

                case PassType.HighSchoolStudentPassDoubleSection:
                    return "二区間通学定期券（高校生）";

                case PassType.JuniorHighSchoolStudentCommuterPass:
                    return "通学通勤定期券（中学生）";

                case PassType.HighSchoolStudentCommuterPass:
                    return "通学通勤定期券（高校生）";

                // Any value not listed above, such as an integer cast to PassType that matches no
                // member, yields an empty string rather than an exception.
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 券売機で発行される定期券券面に印字される定期券種表示名
        /// </summary>
        /// <param name="commuterPassType">定期券種別情報</param>
        public static string GetDisplayNameForTicket(this PassType commuterPassType, ITextResourceProvider textResourceProvider)
        {
            // Unlike GetDisplayName, each of the nineteen types gets its own label here, and the
            // textResourceProvider argument is again unused.
            switch (commuterPassType)
            {
                case PassType.CommuterPass:
                    return "通勤定期券";

                case PassType.GreenPass:
                    return "グリーン定期券";

                case PassType.BulletPass:
                    return "新幹線定期券";

                case PassType.StudentPass:
                    return "通学定期券（大学生）";

                case PassType.StudentBulletPass:
                    return "新幹線通学定期券";

                case PassType.CommuterPassDoubleSection:
                    return "二区間通勤定期券";

                case PassType.GreenPassDoubleSection:
                    return "二区間グリーン定期券";

                case PassType.BulletPassDoubleSection:
                    return "二区間新幹線定期券";

                case PassType.StudentPassDoubleSection:
                    return "二区間通学定期券（大学生）";

                case PassType.StudentCommuterPass:
                    return "通学通勤定期券（大学生）";

                case PassType.StudentBulletPassDoubleSection:
                    return "二区間新幹線通学定期券";

                // The off-peak labels are shorter than the others and do not end in 定期券, so
                // GetPassTitleForTicket yields, for example, "時差通勤 6 箇月".
                case PassType.OffpeakCommuterPass:
                    return "時差通勤";

                case PassType.OffpeakCommuterPassDoubleSection:
                    return "二区間時差通勤";

                case PassType.JuniorHighSchoolStudentPass:
                    return "通学定期券（中学生）";

                case PassType.HighSchoolStudentPass:
                    return "通学定期券（高校生）";


                case PassType.JuniorHighSchoolStudentPassDoubleSection:
                    return "二区間通学定期券（中学生）";

                case PassType.HighSchoolStudentPassDoubleSection:
                    return "二区間通学定期券（高校生）";

                case PassType.JuniorHighSchoolStudentCommuterPass:
                    return "通学通勤定期券（中学生）";

                case PassType.HighSchoolStudentCommuterPass:
                    return "通学通勤定期券（高校生）";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 定期券種略称表示名
        /// </summary>
        /// <param name="commuterPassType">定期券種別情報</param>
        public static string GetDisplayAbbreviation(this PassType commuterPassType)
        {
            // Only eleven types have an abbreviation. The off-peak types and the junior high and
            // high school types, whether single, double-section or student-commuter, fall to the
            // default case and return an empty string.
            switch (commuterPassType)
            {
                case PassType.CommuterPass:
                    return "通勤定期";

                case PassType.GreenPass:
                    return "グリーン定期";

                case PassType.BulletPass:
                    return "新幹線定期";

                // The abbreviation drops the university-student qualifier that the full display
                // names carry.
                case PassType.StudentPass:
                    return "通学定期";

                case PassType.StudentBulletPass:
                    return "新幹線通学定期";

                case PassType.CommuterPassDoubleSection:
                    return "二区間通勤定期";

                case PassType.GreenPassDoubleSection:
                    return "二区間グリーン定期";

                case PassType.BulletPassDoubleSection:
                    return "二区間新幹線定期";

                case PassType.StudentPassDoubleSection:
                    return "二区間通学定期";

                case PassType.StudentCommuterPass:
                    return "通学通勤定期";

                case PassType.StudentBulletPassDoubleSection:
                    return "二区間新幹線通学定期";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Nullable定期券種別情報をPassTypeにつめかえ
        /// 予定外の値が入っている場合はnull
        /// </summary>
        public static PassType? ConvertCommuterPassType(this int? commuterPassTypeValue)
        {
            // A null input returns null before the switch, so a null result can mean either no
            // value or an unknown code.
            if (commuterPassTypeValue == null)
            {
                return null;
            }
            // The int? is compared against the int constants after they are converted to int?. For
            // example, 15 matches OffpeakCommuterPass, and 20 matches CommuterPassDoubleSection.
            switch (commuterPassTypeValue)
            {
                case CommuterPass:
                    return PassType.CommuterPass;
                case GreenPass:
                    return PassType.GreenPass;
                case BulletPass:
                    return PassType.BulletPass;
                case StudentPass:
                    return PassType.StudentPass;
                case StudentBulletPass:
                    return PassType.StudentBulletPass;
                case OffpeakCommuterPass:
                    return PassType.OffpeakCommuterPass;
                case JuniorHighSchoolStudentPass:
                    return PassType.JuniorHighSchoolStudentPass;
                case HighSchoolStudentPass:
                    return PassType.HighSchoolStudentPass;
                case CommuterPassDoubleSection:
                    return PassType.CommuterPassDoubleSection;
                case GreenPassDoubleSection:
                    return PassType.GreenPassDoubleSection;
                case BulletPassDoubleSection:
                    return PassType.BulletPassDoubleSection;
                case StudentPassDoubleSection:
                    return PassType.StudentPassDoubleSection;
                case StudentCommuterPass:
                    return PassType.StudentCommuterPass;
                case StudentBulletPassDoubleSection:
                    return PassType.StudentBulletPassDoubleSection;
                case OffpeakCommuterPassDoubleSection:
                    return PassType.OffpeakCommuterPassDoubleSection;
                case JuniorHighSchoolStudentPassDoubleSection:
                    return PassType.JuniorHighSchoolStudentPassDoubleSection;
                case HighSchoolStudentPassDoubleSection:
                    return PassType.HighSchoolStudentPassDoubleSection;
                case JuniorHighSchoolStudentCommuterPass:
                    return PassType.JuniorHighSchoolStudentCommuterPass;
                case HighSchoolStudentCommuterPass:
                    return PassType.HighSchoolStudentCommuterPass;
                // Any other number, such as 0, 18 or 31, returns null instead of throwing.
                default:
                    return null;
            }
        }

        /// <summary>
        /// 定期券種別情報を、定期券種別番号に変換します。
        /// </summary>
        /// <param name="type">定期券種別情報</param>
        /// <param name="typeNumber">定期券種別番号</param>
        /// <return>型が解決できたかどうか</return>
        public static bool TryParse(PassType? type, out int typeNumber)
        {
            // Skipping the switch for null makes a null type fall through to the failure path
            // below.
            if (type != null)
            {
                // Each case writes the same constant that ConvertCommuterPassType reads. For
                // example, PassType.GreenPass becomes 11, and 11 converts back to GreenPass.
                switch (type)
                {
                    case PassType.CommuterPass:
                        typeNumber = CommuterPass;
                        return true;
                    case PassType.GreenPass:
                        typeNumber = GreenPass;
                        return true;
                    case PassType.BulletPass:
                        typeNumber = BulletPass;
                        return true;
                    case PassType.StudentPass:
                        typeNumber = StudentPass;
                        return true;
                    case PassType.StudentBulletPass:
                        typeNumber = StudentBulletPass;
                        return true;
                    case PassType.OffpeakCommuterPass:
                        typeNumber = OffpeakCommuterPass;
                        return true;
                    case PassType.JuniorHighSchoolStudentPass:
                        typeNumber = JuniorHighSchoolStudentPass;
                        return true;
                    case PassType.HighSchoolStudentPass:
                        typeNumber = HighSchoolStudentPass;
                        return true;
                    case PassType.CommuterPassDoubleSection:
                        typeNumber = CommuterPassDoubleSection;
                        return true;
                    case PassType.GreenPassDoubleSection:
                        typeNumber = GreenPassDoubleSection;
                        return true;
                    case PassType.BulletPassDoubleSection:
                        typeNumber = BulletPassDoubleSection;
                        return true;
                    case PassType.StudentPassDoubleSection:
                        typeNumber = StudentPassDoubleSection;
                        return true;
                    case PassType.StudentCommuterPass:
                        typeNumber = StudentCommuterPass;
                        return true;
                    case PassType.StudentBulletPassDoubleSection:
                        typeNumber = StudentBulletPassDoubleSection;
                        return true;
                    case PassType.OffpeakCommuterPassDoubleSection:
                        typeNumber = OffpeakCommuterPassDoubleSection;
                        return true;
                    case PassType.JuniorHighSchoolStudentPassDoubleSection:
                        typeNumber = JuniorHighSchoolStudentPassDoubleSection;
                        return true;
                    case PassType.HighSchoolStudentPassDoubleSection:
                        typeNumber = HighSchoolStudentPassDoubleSection;
                        return true;
                    case PassType.JuniorHighSchoolStudentCommuterPass:
                        typeNumber = JuniorHighSchoolStudentCommuterPass;
                        return true;
                    case PassType.HighSchoolStudentCommuterPass:
                        typeNumber = HighSchoolStudentCommuterPass;
                        return true;
                }
            }
            // The out parameter has to be assigned on every path. Zero is not any known code, so
            // callers must rely on the returned bool and not on typeNumber.
            typeNumber = 0;
            return false;
        }

        /// <summary>
        /// 券売機用定期券の特例の対象か判定
        /// </summary>
        public static bool IsSpecialSection(this PassType? passType)
        {
            // A null passType makes each lifted comparison false, so null returns false. The six
            // accepted types are the bullet-train and green-car types, in both single-section and
            // double-section form.
            if (passType == PassType.BulletPass ||
                passType == PassType.StudentBulletPass ||
                passType == PassType.BulletPassDoubleSection ||
                passType == PassType.StudentBulletPassDoubleSection ||
                passType == PassType.GreenPass ||
                passType == PassType.GreenPassDoubleSection)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 乗継駅指定可能な券売機用定期券の種別か判定
        /// </summary>
        public static bool CanChooseTransitionStations(this PassType? passType)
        {
            // Types not listed, including null, the off-peak, bullet-train and green-car types,
            // and the double-section and student-commuter forms for junior high and high school,
            // return false.
            if (passType == PassType.CommuterPass ||
                passType == PassType.CommuterPassDoubleSection ||
                passType == PassType.StudentPassDoubleSection ||
                passType == PassType.StudentPass ||
                passType == PassType.StudentPassDoubleSection ||
                passType == PassType.JuniorHighSchoolStudentPass ||
                passType == PassType.HighSchoolStudentPass)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 通学定期券かどうか
        /// </summary>
        public static bool IsStudentPass(this PassType? passType)
        {
            // All eleven types carrying a student grade are accepted, including the combined
            // student-commuter types; the commuter, off-peak, green-car and plain bullet-train
            // types return false.
            if (passType == PassType.StudentPass ||
                passType == PassType.StudentBulletPass ||
                passType == PassType.JuniorHighSchoolStudentPass ||
                passType == PassType.HighSchoolStudentPass ||
                passType == PassType.StudentPassDoubleSection ||
                passType == PassType.StudentCommuterPass ||
                passType == PassType.StudentBulletPassDoubleSection ||
                passType == PassType.JuniorHighSchoolStudentPassDoubleSection ||
                passType == PassType.HighSchoolStudentPassDoubleSection ||
                passType == PassType.JuniorHighSchoolStudentCommuterPass ||
                passType == PassType.HighSchoolStudentCommuterPass)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 新幹線・グリーン車利用区間の表示文言
        /// </summary>
        /// <param name="passType">乗車券種別</param>
        public static string GetSpecialSectionDisplay(this PassType passType, string specialSectionDepartureNoLine, string specialSectionArrivalNoLine)
        {
            // The argument strings are joined exactly as given. For example, GreenPass with "A"
            // and "B" gives "グリーン車利用区間：A⇔B", and a null argument is concatenated as empty text.
            switch (passType)
            {
                case PassType.BulletPass:
                case PassType.StudentBulletPass:
                case PassType.BulletPassDoubleSection:
                case PassType.StudentBulletPassDoubleSection:
                    return "新幹線利用区間：" + specialSectionDepartureNoLine + "⇔" + specialSectionArrivalNoLine;
                case PassType.GreenPass:
                case PassType.GreenPassDoubleSection:
                    return "グリーン車利用区間：" + specialSectionDepartureNoLine + "⇔" + specialSectionArrivalNoLine;
            }

            // Reached for every type outside the six that IsSpecialSection accepts, so callers are
            // expected to check IsSpecialSection before calling.
            throw new ArgumentException($"passType has no SpecialSection. passtype:{passType}");
        }

        /// <summary>
        /// This overload is not an extension method. It takes the raw numeric code, which is
        /// implicitly converted to int? for ConvertCommuterPassType.
        /// </summary>
        public static string GetPassTitle(int passType, int termOfValidity, ITextResourceProvider textResourceProvider)
        {
            var type = ConvertCommuterPassType(passType);
            if (type == null)
            {
                // Unknown codes such as 18 end here with an ArgumentException, unlike the display
                // methods, which return an empty string.
                throw new ArgumentException($"InvalidPassType. passType:{passType}");
            }
            // The method delegates to the PassType overload, so both overloads produce the same
            // text for the same type and term.
            return GetPassTitle(type.Value, termOfValidity, textResourceProvider);
        }

        /// <summary>
        /// 定期タイトル
        /// 定期券種表示名 + スペース + 有効期間[1,2,3,6の数値のいずれか] + スペース + "箇月"
        /// </summary>
        public static string GetPassTitle(this PassType type, int termOfValidity, ITextResourceProvider textResourceProvider)
        {
            // termOfValidity is inserted without range checking. For example, CommuterPass with 3
            // gives "通勤/オフピーク（時差通勤）定期券 3 箇月", and an unmapped type gives an empty name followed by
            // " 3 箇月".
            return $"{type.GetDisplayName(textResourceProvider)} {termOfValidity} 箇月";
        }

        /// <summary>
        /// 券売機で発行される定期券券面に印字される定期タイトル
        /// 定期券種表示名 + スペース + 有効期間[1,2,3,6の数値のいずれか] + スペース + "箇月"
        /// </summary>
        public static string GetPassTitleForTicket(this PassType type, int termOfValidity, ITextResourceProvider textResourceProvider)
        {
            // This builds the same layout as GetPassTitle but uses the ticket-face label. For
            // example, CommuterPass with 1 gives "通勤定期券 1 箇月".
            return $"{type.GetDisplayNameForTicket(textResourceProvider)} {termOfValidity} 箇月";
        }

        /// <summary>
        /// 最終利用日の日付表記
        /// yyyy年M月d日
        /// </summary>
        /// <param name="lastUsageDate">最終利用日</param>
        public static string GetLastUsageDateDisplay(DateTime lastUsageDate, ITextResourceProvider textResourceProvider)
        {
            // The year, month and day are passed as separate integers in that order, and the
            // resource text looked up by the two keys determines the layout. Reordering the array
            // would change the output.
            return textResourceProvider.GetTextResourceById("ADSC-0605-02", "lastDate", new object[] { lastUsageDate.Year, lastUsageDate.Month, lastUsageDate.Day });
        }
    }
}
