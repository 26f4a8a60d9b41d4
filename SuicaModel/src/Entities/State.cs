/*
 * Lists four states: idle, remove, download and save.
 */
namespace Suica.Model.Entities
{
    public enum State
    {
        Idle,
        Remove,
        Download,
        Save,
    }
}
