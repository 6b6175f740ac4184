/*
 * Finds paths on the level grid with a breadth-first wave, and finds matches among board objects.
 * Both jobs share the tmpMap work grid, which each public method rebuilds before use. FindPath
 * calls PrepareMapForAlg to code cells as blocked, free, arrow or finish. It then numbers the
 * cells outward from the start and traces back from the finish through CheckBackStep. MatchObjects
 * and MatchCatsOnly call PrepareMapForMatch to code cells by colour, cat or bonus. Cats then take
 * neighbours through GetSameColors, and the recursive checkMatch flood fill collects groups of
 * three or more.
 */
using System.Collections.Generic;
using UnityEngine;

public class s_Algorithms : MonoBehaviour {

	public static s_Algorithms instance;
	[HideInInspector] public s_Level sLevel;
	[HideInInspector] public s_Game sGame;

	/// <summary>
	/// Work grid shared by the path and match code; its contents only mean something for the method
	/// that last rebuilt it.
	/// </summary>
	private int[,] tmpMap;
	// The map as PrepareMapForAlg leaves it, before the wave writes its steps over the arrow cells.
	private int[,] arrowMap;


	/// <summary>
	/// Each reference falls back to GameObject.Find when the other component's static instance is
	/// not yet set, because Start order between components is not fixed.
	/// </summary>
	void Start () {

		instance = this;

		sLevel = s_Level.instance;
		if (sLevel == null) {
			sLevel = GameObject.Find("LevelObject").GetComponent<s_Level>();
		}

		sGame = s_Game.instance;
		if (sGame == null) {
			sGame = GameObject.Find("Game").GetComponent<s_Game>();
		}
	}

	
	// ********************
	// * algorithm stuffs *
	// ********************
	
	private void PrepareMapForAlg(TPoint iFinish) {
				
		// Cell codes: 777 blocked, -1 free, -1000..-1003 arrow cells, -999 or -1100..-1103 the
		// finish. Later checks overwrite earlier ones, so their order decides the result.
		int w = sLevel.width;
		int h = sLevel.height;
		
		tmpMap = new int[w, h];
		
		for (int i = 0; i < w; i++) {
			
			for (int j = 0; j < h; j++) {
								
				// A solid border means the wave never adds an edge cell to its frontier, so
				// FindPath's neighbour lookups at ±1 stay inside the array.
				if (i == 0 || i == w - 1 || j == 0 || j == h - 1) {
					tmpMap[i, j] = 777;
					continue;	
				}
				
				tmpMap[i, j] = -1;
				
				// platform in cell
				if (!s_Platform.PlatformCreatedAndEnabled(sLevel.Map[i, j])) {
					tmpMap[i, j] = 777;
				}
				else {
										
					s_Object objInPlatform = sLevel.Map[i, j].sObj;
					if (sLevel.Map[i, j].objObj.activeSelf) {
						// An active object blocks the cell unless it is small or of type 2; a type
						// 12 object whose sprite is hidden frees the cell again.
						if (!objInPlatform.small && objInPlatform.objType != 2) {
							tmpMap[i, j] = 777;
						}
						if (objInPlatform.objType == 12 && !objInPlatform.sprRend.enabled) {
							tmpMap[i, j] = -1;
						}

					}
				}

				// special platform and objects
				s_Platform sPl = sLevel.Map[i, j];
				if (sPl != null) {
					if (sPl.kind == 21) {
						tmpMap[i, j] = 777;
					}
					if (sPl.kind == 31) {
						tmpMap[i, j] = 777;
					}
					// special platforms
					if (!sPl.CheckGate(false)) {
						tmpMap[i, j] = 777;
					}
					if (!sPl.objObj.activeSelf && sPl.arrow && sPl.sprRend.enabled &&
					    sLevel.Map[i, j].sObj.objType != 12) {
						// Encodes the arrow as -1000 - (kind - 1): kind 1 gives -1000 and kind 3
						// gives -1002. The wave enters the cell only when its direction index j
						// satisfies -1000 - j, that is j = kind - 1.
						tmpMap[i, j] = -1000 - sPl.kind + 1;
					}
					if (sPl.boss) {
						tmpMap[i, j] = 777;
					}
					if (sPl.snowPlace) {
						tmpMap[i, j] = 777;
					}

					// Comes last in the loop, so a closing reactor is free even if a gate, boss or
					// snow check blocked it above.
					if (s_Platform.ClosingReactor(sPl)) {
						tmpMap[i, j] = -1;
					}
				}
			}
			
		}

		
		// Cells held by active moving objects are blocked after every platform check, so they
		// cannot be reopened.
		int mL = sGame.movedObjectsSlotSize;

		for (int i = 0; i < mL; i++) {

			if (sGame.movedObjects[i].activeSelf) {
			
				s_MovingObject sMovObj = sGame.movedObjects[i].GetComponent<s_MovingObject>();
				tmpMap[sMovObj.b.X, sMovObj.b.Y] = 777;		
			
			}

		}
		
		//finish position
		if (tmpMap[iFinish.X, iFinish.Y] <= -1000 && tmpMap[iFinish.X, iFinish.Y] >= -1003) {
			tmpMap[iFinish.X, iFinish.Y]-= 100;
		}
		else {
			tmpMap[iFinish.X, iFinish.Y] = -999;
		}
		// Snapshot taken before the wave writes step numbers over arrow cells, so CheckBackStep
		// can still read each arrow's direction.
		arrowMap = (int[,])tmpMap.Clone();
	}
	
	/// <summary>
	/// Steps one cell back along the wave if the neighbour holds exactly StepIndex - 1; on success
	/// it moves tX/tY, lowers StepIndex and appends the cell to the path. An arrow cell is left only
	/// against its arrow.
	/// </summary>
	private bool CheckBackStep(ref int tX, ref int tY,
	                           int iDir, ref int StepIndex, ref TAlgResult result) {
		
        int w = sLevel.width;
        int h = sLevel.height;

		// An arrow cell (-1000 - j, or -1100 - j as the finish) was entered moving in direction j,
		// so the trace leaves it only the opposite way.
		if (arrowMap[tX, tY] <= -1000 && iDir != (-arrowMap[tX, tY] % 100 + 2) % 4) {
			// Example: a finish stored as -1102 gives 1102 % 100 = 2, so only iDir (2 + 2) % 4 = 0
			// gets past this check.
			return false;
		}
        if (tX + F.dir[iDir].X >= 1 && tX + F.dir[iDir].X < w && tY + F.dir[iDir].Y >= 1 && tY + F.dir[iDir].Y < h &&
		    tmpMap[tX + F.dir[iDir].X, tY + F.dir[iDir].Y] == StepIndex - 1 && StepIndex != 0) {
			
			StepIndex--;
			tX += F.dir[iDir].X;
			tY += F.dir[iDir].Y;
			result.Path.Add(F.Point(tX, tY));
			return true;
		}
		return false;
	}
	
	
	// TAlgResult
	public TAlgResult FindPath(TPoint iStart, TPoint iFinish) {
		
		int w = sLevel.width;
		int h = sLevel.height;
		
		// Coords is the current wave front and Buffer collects the next one; Buffer replaces
		// Coords each time the front runs out.
		List<TPoint> Coords = new List<TPoint>();
		Coords.Add(iStart);
		
		List<TPoint> Buffer = new List<TPoint>();
		
		PrepareMapForAlg(iFinish);





		// The start is forced to 0 even if preparation blocked it; the trace-back stops when it
		// reaches this 0.
		tmpMap[iStart.X, iStart.Y] = 0;

		TAlgResult r = new TAlgResult();
		r.PathWasFound = false;
		r.Path = new List<TPoint>();
		
		// Guards against an unreachable finish. If a front adds nothing to Buffer, Coords stays
		// empty, later rounds do nothing, and the count passes w * h, so the method returns not
		// found.
		int defense = 0;
		int limit = w * h;
		
		bool exitCondition = false;
		int step = 1;
		
		while (!exitCondition) {
			
			if (defense > limit) {
				
				r.PathWasFound = false;
				return r;
			}
			defense++;
			
			int j;
			int maxCoords = Coords.Count;
			
			// Walks the front from its end, and each pass removes the last element, so the removed
			// element is always Coords[i].
			for (int i = maxCoords - 1; i >= 0; i--) {
				
				for (j = 0; j <= 3; j++) {
					
					// Numbers a neighbour with the current step when it is free, or when it is an
					// arrow cell entered in its arrow's direction. A numbered cell is never -1
					// again, so each cell keeps its shortest distance.
					if (tmpMap[Coords[i].X + F.dir[j].X, Coords[i].Y + F.dir[j].Y] == -1 ||
					    tmpMap[Coords[i].X + F.dir[j].X, Coords[i].Y + F.dir[j].Y] == -1000 - j) {

						tmpMap[Coords[i].X + F.dir[j].X, Coords[i].Y + F.dir[j].Y] = step;					
						Buffer.Add(Coords[i] + F.dir[j]);

					}
					else if (tmpMap[Coords[i].X + F.dir[j].X, Coords[i].Y + F.dir[j].Y] == -999 ||
					         tmpMap[Coords[i].X + F.dir[j].X, Coords[i].Y + F.dir[j].Y] == -1100 - j) {
						
						exitCondition = true;
						
						int tx = iFinish.X;
						int ty = iFinish.Y;
						
						r.Path.Clear();
						r.Path.Add(F.Point(tx, ty));
						
						// The trace keeps its last direction and tries the others only when that
						// fails, so among equal-length routes it prefers fewer turns.
						int dir = 1; // down
						while (tmpMap[tx, ty] != 0) {


							if (!CheckBackStep(ref tx, ref ty, dir, ref step, ref r)) {
								
								for (int p = 0; p <= 3; p++) {
									
									if (p != dir && CheckBackStep(ref tx, ref ty, p, ref step, ref r)) {
										
										dir = p;
										break;
									}
								}
							}
						}
						
						// The path was built from the finish to the start and holds both ends. For
						// example, start (2,2), middle (3,2) and finish (4,2) give
						// [(4,2),(3,2),(2,2)], which is then reversed.
						r.Path.Reverse();
						r.PathWasFound = true;
						return r;
					}
					
				}
				
				Coords.RemoveAt(Coords.Count - 1);
				
				// When the front is used up, the step rises and Buffer becomes the new front; the
				// break ends this wave round.
				if (Coords.Count <= 0) {
					
					step++;
					
					for (int p = 0; p < Buffer.Count; p++) {
						Coords.Add(Buffer[p]);
					}
					
					Buffer.Clear();
					
					break;
				}		
			}	
		}
		
		r.Path.Add(F.Point(0, 0));
		
		return r;
	}
	
	// ***************************************************************
	
	private static TObjectsMatchedGroups emptyTObjectsMatchedGroups(int igroupColor) {

		TObjectsMatchedGroups r;
		r = new TObjectsMatchedGroups();
		r.WasChecked = false;
        r.groupColor = igroupColor;
        r.Group = new List<TObjectForDestroy>();
		r.Group.Clear();
				
		return r;
	}

	private static TObjectForDestroy ObjectForDestroy(int pX, int pY, int Kind) {
		
		TObjectForDestroy r;
		r = new TObjectForDestroy();
		r.pX = pX;
		r.pY = pY;
		r.Kind = Kind;
		return r;
	}
	
	/// <summary>
	/// Codes each cell: 0 ignored, 1..6 for an ordinary object's kind, 20 + kind for cats and 40 +
	/// kind for bonuses. Cells with no platform or no active object stay 0.
	/// </summary>
	private void PrepareMapForMatch() {
		
		int w = sLevel.width;
		int h = sLevel.height;
		
		tmpMap = new int[w, h];
        for (int i = 0; i < w; i++) {
			
			for (int j = 0; j < h; j++) {
				
				tmpMap[i, j] = 0;
				
				if (sLevel.Map[i, j] != null) {
					
					if (sLevel.ObjectCreatedAndActive(i, j)) {
						
						s_Object tmpObj = sLevel.Map[i, j].sObj;
						
						// real objects
						if (tmpObj.objType == 1) {
							// Growing or small objects stay 0, so they neither match nor join a
							// group.
							if (!tmpObj.growing && !tmpObj.small) {
								tmpMap[i, j] = tmpObj.kind;
							}
						}
						// cats
						else if (tmpObj.objType == 5) {
							tmpMap[i, j] = 20 + tmpObj.kind;
						}

						// bonuses
						if (tmpObj.objType == 4) {
							tmpMap[i, j] = 40 + tmpObj.kind;
						}

					}
					
				}
				
			}
			
		}
		
	}
	
	/// <summary>
	/// For each colour 1..6, counts unbounded neighbours of that colour, then returns the points of
	/// the colour with the highest count. A tie keeps the lower colour because the comparison is
	/// strict. Example: neighbours 3, 3, 5 and 0 give colour 3 and two points.
	/// </summary>
	private List<TPoint> GetSameColors(int iX, int iY) {

		List<TPoint> r;
		r = new List<TPoint>();
		
		int colorsCount = 6;
		int[] countOfColor = new int[colorsCount];
		
		// count
		for (int k = 1; k <= colorsCount; k++) {
			
			for (int i = 0; i < 4; i++) {
				
				if (tmpMap[iX + F.dir[i].X, iY + F.dir[i].Y] == k &&
				    !sLevel.Map[iX + F.dir[i].X, iY + F.dir[i].Y].sObj.bounded) {
					
					countOfColor[k - 1]++;
				}
				
			}
			
		}
		
		int maxCount = 0;
		int maxCountIndex = -1;
		
		for (int i = 0; i < colorsCount; i++) {
			
			if (maxCount < countOfColor[i]) {
				
				maxCount = countOfColor[i];
				maxCountIndex = i;
			}
			
		}
		
		if (maxCount > 0) {
			
			for (int i = 0; i < 4; i++) {
				
				if (tmpMap[iX + F.dir[i].X, iY + F.dir[i].Y] == maxCountIndex + 1 &&
				    !sLevel.Map[iX + F.dir[i].X, iY + F.dir[i].Y].sObj.bounded) {
					
					r.Add(F.Point(iX + F.dir[i].X, iY + F.dir[i].Y));
				}
				
			}	
		}
		
		return r;
	}
	
	/// <summary>
	/// The three passes run in order. Cats act at once and zero the cells they took, so those cells
	/// cannot join a later group. Ordinary groups and then bonus groups are only returned, for the
	/// caller to destroy.
	/// </summary>
	public TMatchResult MatchObjects() {
		
		int w = sLevel.width;
		int h = sLevel.height;
		
		TMatchResult r;
		r = new TMatchResult();
		r.MatchWasDone = false;
		r.ObjectsGroups = new List<TObjectsMatchedGroups>();

		PrepareMapForMatch();
						
		// cats
		for (int i = 1; i < w - 1; i++) {
			
			for (int j = 1; j < h - 1; j++) {
				
				// Cat codes 21..25; kinds 2, 4 and 5 need two same-coloured neighbours, kind 1
				// needs four and kind 3 needs three.
				if (tmpMap[i, j] >= 21 && tmpMap[i, j] <= 25) {
					
					int catTypeObj = tmpMap[i, j];
					
					List<TPoint> catsSameColorObjs = new List<TPoint>();
					catsSameColorObjs.Clear();
					catsSameColorObjs = GetSameColors(i, j);
					
					if (
						( (catTypeObj == 22 || catTypeObj == 24 || catTypeObj == 25) &&
						catsSameColorObjs.Count >= 2) ||
						(catTypeObj == 21 && catsSameColorObjs.Count >= 4) ||
						(catTypeObj == 23 && catsSameColorObjs.Count >= 3) ) {

						r.MatchWasDone = true;

						sLevel.Map[i, j].sObj.KillCat(catsSameColorObjs);
						tmpMap[i, j] = 0;

						for (int g = 0; g < catsSameColorObjs.Count; g++) {
							tmpMap[catsSameColorObjs[g].X, catsSameColorObjs[g].Y] = 0;
						}
						
					}

				}
								
			}
			
		}
		
		// simple objects
		for (int i = 1; i < w - 1; i++) {
			
			for (int j = 1; j < h - 1; j++) {
				
				if (tmpMap[i, j] >= 1 && tmpMap[i, j] <= 6) {
					
					List<TPoint> tmpPoints = new List<TPoint>();
					List<TPoint3> tmpBonus = new List<TPoint3>();
					int kind = tmpMap[i, j];

					// The flood fill zeroes every cell it visits and lets bonus cells bridge
					// same-kind objects, so the count includes bonuses. Two kind-2 objects joined
					// by a bonus make a group of 3, and every entry takes Kind 2.
					tmpPoints = checkMatch(kind, F.Point(i, j), tmpPoints, ref tmpBonus);
					
					int count = tmpPoints.Count;
					
					if (count >= 3) {
						
						r.ObjectsGroups.Add(emptyTObjectsMatchedGroups(kind));
						r.ObjectsGroups[r.ObjectsGroups.Count - 1].Group.Clear();
						
						for (int k = 0; k < count; k++) {
							r.ObjectsGroups[r.ObjectsGroups.Count - 1].Group
								.Add(ObjectForDestroy(tmpPoints[k].X, tmpPoints[k].Y, kind));
						}
						
						r.MatchWasDone = true;
					}
					else {
						// A group too small to match gives its bonus cells back their codes, so
						// the bonus pass can still see them; the object cells stay zeroed and are
						// not checked again.
						for (int k = 0; k < tmpBonus.Count; k++) {
							tmpMap[tmpBonus[k].X, tmpBonus[k].Y] = tmpBonus[k].Z;
						}
					}
					
				}
				
			}
			
		}
		
		// bonuses
		for (int i = 1; i < w - 1; i++) {
			
			for (int j = 1; j < h - 1; j++) {
				
				if (tmpMap[i, j] >= 41 && tmpMap[i, j] <= 44) {
					
					List<TPoint> bonusPoints = new List<TPoint>();
					
					int kind = tmpMap[i, j];
					
					// This overload joins any bonus code 41..44 as well as k, so bonuses of
					// different kinds form one group, which gets group colour 0.
					bonusPoints = checkMatch(kind, F.Point(i, j), bonusPoints);
					
					int count = bonusPoints.Count;
					
					// bonus should be only with 3 or more matching bonuses
					if (count >= 3) {
						
						r.ObjectsGroups.Add(emptyTObjectsMatchedGroups(0));
						r.ObjectsGroups[r.ObjectsGroups.Count - 1].Group.Clear();
						
						for (int k = 0; k < count; k++) {
							r.ObjectsGroups[r.ObjectsGroups.Count - 1].Group
								.Add(ObjectForDestroy(bonusPoints[k].X, bonusPoints[k].Y, kind));
						}
						
						r.MatchWasDone = true;

					}
				}
			}	
		}
		
		return r;
	}
	
	/// <summary>
	/// Runs only the cat pass of MatchObjects, with the same thresholds, and returns no groups.
	/// </summary>
	public TMatchResult MatchCatsOnly() {
		
		int w = sLevel.width;
		int h = sLevel.height;
		
		TMatchResult r;
		r = new TMatchResult();
		r.MatchWasDone = false;
		r.ObjectsGroups = new List<TObjectsMatchedGroups>();
		
		PrepareMapForMatch();
		
		// cats
		for (int i = 1; i < w - 1; i++) {
			
			for (int j = 1; j < h - 1; j++) {
				
				if (tmpMap[i, j] >= 21 && tmpMap[i, j] <= 25) {
					
					int catTypeObj = tmpMap[i, j];
					
					List<TPoint> catsSameColorObjs = new List<TPoint>();
					catsSameColorObjs.Clear();
					catsSameColorObjs = GetSameColors(i, j);
					
					if (
						( (catTypeObj == 22 || catTypeObj == 24 || catTypeObj == 25) &&
						 catsSameColorObjs.Count >= 2) ||
						(catTypeObj == 21 && catsSameColorObjs.Count >= 4) ||
						(catTypeObj == 23 && catsSameColorObjs.Count >= 3) ) {
						
						r.MatchWasDone = true;
						
						sLevel.Map[i, j].sObj.KillCat(catsSameColorObjs);
						tmpMap[i, j] = 0;
						
						for (int g = 0; g < catsSameColorObjs.Count; g++) {
							tmpMap[catsSameColorObjs[g].X, catsSameColorObjs[g].Y] = 0;
						}
						
					}
					
				}
				
			}
			
		}
		
		return r;
	}

	/// <summary>
	/// Recursive depth-first fill that returns the list it was given. The current cell is zeroed
	/// before its neighbours are visited, so no cell is added twice. A bonus code is saved with its
	/// point before zeroing, so the caller can restore it.
	/// </summary>
	private List<TPoint> checkMatch(int k, TPoint p, List<TPoint> coords, ref List<TPoint3> bonuses) {
										
		List<TPoint> r = coords;
		r.Add(p);
		
		// bonuses
		if (tmpMap[p.X, p.Y] >= 41 && tmpMap[p.X, p.Y] <= 44) {
			
			bonuses.Add(F.Point3(p.X, p.Y, tmpMap[p.X, p.Y]));
		}
		
		tmpMap[p.X, p.Y] = 0;
		
		for (int i = 0; i <= 3; i++) {
			
			int kk = tmpMap[p.X + F.dir[i].X, p.Y + F.dir[i].Y];
			
			if (kk == k || (kk >= 41 && kk <= 44)) {
				r = checkMatch(k, F.Point(p.X + F.dir[i].X, p.Y + F.dir[i].Y), r, ref bonuses);
			}
		}
				
		return r;
	}
	
	private List<TPoint> checkMatch(int k, TPoint p, List<TPoint> coords) {
		
		List<TPoint> r = coords;
		r.Add(p);
		
		tmpMap[p.X, p.Y] = 0;
		
		for (int i = 0; i <= 3; i++) {

			int kk = tmpMap[p.X + F.dir[i].X, p.Y + F.dir[i].Y];
			
			if (kk == k || (kk >= 41 && kk <= 44)) {
				
				r = checkMatch(k, F.Point(p.X + F.dir[i].X, p.Y + F.dir[i].Y), r);
			}
		}
		
		return r;
	}
	
}
