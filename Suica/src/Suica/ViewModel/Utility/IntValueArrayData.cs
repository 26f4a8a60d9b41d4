/*
 * Mutable pair of a display label and an optional integer; a null IntValue means no number is
 * attached.
 */
namespace Suica.ViewModel.Utility
{
    public class IntValueArrayData
    {
        public IntValueArrayData(string displayName, int? value)
        {
            DisplayName = displayName;
            IntValue = value;
        }

        public string DisplayName { get; set; }

        public int? IntValue { get; set; }
    }
}
