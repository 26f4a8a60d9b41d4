namespace Suica.Model.Extensions
{
    /// <summary>
    /// One replacement: Old is replaced by New.
    /// </summary>
    public class ReplacePair<TFrom, TTo>
    {
        public ReplacePair(TFrom old, TTo @new)
        {
            Old = old;
            New = @new;
        }

        public TFrom Old { get; }

        public TTo New { get; }
    }
}
