/*
 * One matched group: a checked flag, a colour code and its list of objects to destroy.
 */
using System.Collections.Generic;

public struct TObjectsMatchedGroups {

	public bool WasChecked;
	public int groupColor;
	public List<TObjectForDestroy> Group;

}
