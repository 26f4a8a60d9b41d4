/*
 * Lists the line kinds a leg can take, including Walk.
 */
namespace Suica.Model.Entities
{
    public enum LineKind
    {
        Yamanote,
        Chuo,
        Soubu,
        Musashino,
        Saikyo,
        Nanbu,
        Walk,
    }
}
