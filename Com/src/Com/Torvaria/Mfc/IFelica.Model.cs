/*
 * Declares FeliCa chip operations: activation with a listener, open and close, intent push,
 * interface selection, block reads, and IDm and IC code retrieval.
 */
namespace Com.Torvaria.Mfc
{
    public interface IFelica
    {
        void ActivateFelica(string[] permissions, _FelicaEventListener eventListener);

        void InactivateFelica();

        void Open();

        void Close();

        void Push(IPushIntentSegment segment);

        void Select(string felicaInterface, int code);

        Data[] Read(BlockList blockList);

        byte[] GetIDm();

        byte[] GetICCode();
    }
}
