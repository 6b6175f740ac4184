/*
 * A match outcome: whether a match was done, and the list of matched groups.
 */
using System.Collections.Generic;

public struct TMatchResult {

	public bool MatchWasDone;

	public List<TObjectsMatchedGroups> ObjectsGroups;

}
