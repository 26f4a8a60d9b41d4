/*
 * Holds the charge limits and selectable amount lists, plus checks that an amount meets the
 * minimum and that the resulting balance stays within the maximum.
 */
namespace Suica.Model.Charge;

public static class ChargeServiceConstants
{
    /// <summary>
    /// For example, a balance of 19,600 plus 500 gives 20,100, which is above 20,000, so this
    /// returns false even though 500 meets the minimum.
    /// </summary>
    public static bool IsChargeableAmount(int currentBalance, int chargeAmount)
        => MinChargeableAmount <= chargeAmount
        && !(currentBalance + chargeAmount > MaxChargeableAmount);

    /// <summary>
    /// Only the difference chargeAmount minus currentBalance is checked: 1,000 with a balance of
    /// 600 gives 400, which is below 500, so false.
    /// </summary>
    public static bool IsChargeableJustChargeAmount(int currentBalance, int chargeAmount)
        => MinChargeableAmount <= chargeAmount - currentBalance;

    public static int MaxChargeableAmount { get; } = 20_000;
    public static int MinChargeableAmount { get; } = 500;
    public static int RequiredMinChargeAmountWhenIssueNewCard { get; } = 1_000;

    public static int[] AllSelectableOtherChargeAmounts { get; } = [500, 4000, 6000, 7000, 8000, 9000, 10_000];

    /// <summary>
    /// 全てのチャージ可能なジャストチャージ適用時金額
    /// </summary>
    public static int[] AllSelectableJustChargeAmounts { get; } =
    [
        1000, 2000, 3000, 4000, 5000, 6000, 7000, 8000, 9000, 10000, 11000, 12000, 13000, 14000, 15000, 16000, 17000, 18000, 19000, 20000
    ];
}
