/*
 * A result pair made of a found flag and a TPoint list, which stays null unless it is assigned.
 */
using System.Collections.Generic;

public struct TAlgResult {

	public bool PathWasFound;

	public List<TPoint> Path;
	
}
