/*
 * Delegate type taking an int, a string and a byte array, and returning a byte array.
 */
namespace Com.Torvaria.Mfc {
	public delegate byte[] FSCEventOperationRequestedHandler (int p0, string p1, byte[] p2);
}
