/// <summary>
/// The board coordinates and a kind code for one object to destroy.
/// </summary>
public struct TObjectForDestroy {

	public int pX, pY, Kind;

}
