/*
 * Runs the turn cycle of a grid matching game. DoMatchObjects asks s_Algorithms for matches, kills
 * the matched groups and calls itself again until no match is left. When no match is found and
 * generation was requested, it grows small objects, updates dropping cats, queues new cats, spawns
 * eggs, bounded birds, crows and walls on empty platforms, then moves cats and ticks gates. State
 * is shared through the static instance and through s_Level.instance.Map, whose cells hold the
 * sObj and objObj this class reads and writes. Start must run first, because it builds the
 * moved-object pool and the lifts array that later queries iterate.
 */
using UnityEngine;
using System.Collections.Generic;

public class s_Game : MonoBehaviour {
	public static s_Game instance = null;
	/// <summary>
	/// A value of -1 in checked_x/checked_y means nothing is selected; CheckShowPath does nothing
	/// unless both are set.
	/// </summary>
	public int checked_x = -1;
	public int checked_y = -1;
	/// <summary>
	/// Remembers the cell the path preview was last computed for, so CheckShowPath skips the search
	/// while the pointer stays on that cell.
	/// </summary>
	public int overPlatform_x = -1;
	public int overPlatform_y = -1;
	public int growEggsCount = 0;
	public int dropsCount = 0;
	public s_FigureStart figureInstance = null;
	public s_Snowman snowmanInstance = null;
	public s_Boss bossInstance = null;
	[HideInInspector] public bool isShakingNow = false;
	public List<GameObject> movingCats = new List<GameObject>();//Either cats which are moving to generated holes or jumping over generated reactors
	public List<GameObject> jumpingCats = new List<GameObject>();//Either cats which are jumping cause its destination was destroyed while they were moving
	/// <summary>
	/// Entries can become null; CreateCat fills the first null entry before growing the list.
	/// </summary>
	public List<GameObject> dropedCats = new List<GameObject>();
	/// <summary>
	/// Fixed pool: an inactive slot is free, and counting and destination checks look only at slots
	/// whose activeSelf is true.
	/// </summary>
	public GameObject[] movedObjects;
	/// <summary>
	/// Read only when the pool is built in Start; changing it later does not resize movedObjects.
	/// </summary>
	public int movedObjectsSlotSize = 16;
	public s_Lift[] lifts;
	[HideInInspector] public s_Game_GUI sGameGui = null;

	/// <summary>
	/// Clears the selection, the path preview and the looping object sound. s_ShowPath is
	/// null-checked here, s_Audio is not.
	/// </summary>
	public void UnCheckObject(){
		checked_x = -1;
		checked_y = -1;
		if (s_ShowPath.instance!=null){
			s_ShowPath.instance.ClearPath();
		}
		
		s_Audio.instance.StopSfx(s_Audio.instance.sfx.sfx_object_loop);
	}
	
	// Use this for initialization
	void Start () {
		// In edit mode only the pooled leftovers are removed; instance, sGameGui, the pool and
		// lifts stay unset.
		if (s_Common.editLevelMode){
			ClearMovedObjectsSlots();
			return;
		}

		instance = this;
		
		// Falls back to the "LevelObject" scene object when s_Level has not set its own instance
		// yet.
		if (s_Level.instance == null){
			s_Level.instance = GameObject.Find("LevelObject").GetComponent<s_Level>();
		}
		s_Level sLevel = s_Level.instance;
		
		sLevel.InitializeLevel();//set static properties
		
		
		GameObject Game_GUI = GameObject.Find("Game_GUI");
		// Without a "Game_GUI" object sGameGui stays null, yet StartLevel and CheckForFinishLevel
		// read it directly.
		if (Game_GUI!=null){
			sGameGui = Game_GUI.GetComponent<s_Game_GUI>();
		}
		
		
		s_Player.ClearPlayerLevel();
		
		UnCheckObject();
		overPlatform_x = -1;
		overPlatform_y = -1;
		growEggsCount = 0;
		dropsCount = 0;
		
		
		// The pool and the lifts list are built before StartLevel, so anything started there can
		// already use them.
		CreateMovedObjectsSlots();
		CreateLiftsObjectsList();
		
		
		
		// With the start animation on, StartLevel is not called here.
		if (!s_Common.locationsStartAnimation || s_Common.editLevelMode){
			StartLevel();
		}
		
		
		
		// Only the track of the first levelMusic entry is used; an empty array leaves the music
		// unchanged.
		if (sLevel.sLevOpt.levelMusic.Length>0){
			s_Audio.instance.ChangeMusic(s_Audio.instance.music_tracks.music_game[sLevel.sLevOpt.levelMusic[0].track]);
		}
		
		s_Audio.instance.ChangeAmbience(s_Audio.instance.ambiences_clips.ambience_game[sLevel.sLevOpt.location]);
		
	}
	
	/// <summary>
	/// The debug flags are checked in order: both off shows the panel, dialogs off alone opens the
	/// popup, otherwise the start animation begins the dialog. If no branch matches, nothing is
	/// opened.
	/// </summary>
	public void StartLevel(){
		if (s_Common.debugPopupDisabled && s_Common.debugDialogsDisabled){
			sGameGui.ShowPanel();
		}else if (s_Common.debugDialogsDisabled){
			sGameGui.sPopup.Open(true);
		}else if (s_Common.locationsStartAnimation && !s_Common.editLevelMode){
			sGameGui.sDialog.NextDialogString();
		}
	}
	
	//Create slots for moving objects
	//During game engine use prefabs from bank of moved objects, remove and return them back
	//When level ends, remove them all
	private void CreateMovedObjectsSlots(){
		// Old tagged slots are removed first, so calling this again does not stack extra pool
		// objects.
		ClearMovedObjectsSlots();
		
		movedObjects = new GameObject[movedObjectsSlotSize];
		for (int i = 0; i < movedObjects.Length; i++) {
			// Every slot is a copy of the first bird animator's move prefab. The tag and
			// deactivation let ClearMovedObjectsSlots and the counters recognise it as a free
			// slot.
			movedObjects[i] = Instantiate(s_Prefabs.instance.pBirds_Animators[0].move[0].gameObject);
			
			
			if (s_Level.instance == null){
				s_Level.instance = GameObject.Find("LevelObject").GetComponent<s_Level>();
			}
			Transform levelTrans = s_Level.instance.transform.Find("Level");
			
			// Without a "Level" child the slot stays at the scene root, where
			// ClearMovedObjectsSlots will not find it.
			if (levelTrans!=null){
				movedObjects[i].transform.parent = levelTrans;
			}
			movedObjects[i].tag = "MovingObject";
			movedObjects[i].SetActive(false);
		}
	}
    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so childCount and the child indexes
    /// stay valid during this loop.
    /// </summary>
    private void ClearMovedObjectsSlots() {
        Transform levelTrans = s_Level.instance.transform.Find("Level");
        
        int lCount = levelTrans.childCount;
        for (int i = 0; i < lCount; i++) {
            Transform trans = levelTrans.GetChild(i).transform;
            if (trans.tag == "MovingObject") {
                Destroy(trans.gameObject);
            }
        }
	}
	
	/// <summary>
	/// Calls GrowUp on every active object except those that a pooled moving object is heading to.
	/// The sound plays if any active object exists, even when all of them were skipped.
	/// </summary>
	public void GrowUpObjects(){
		s_Level level = s_Level.instance;
		bool wasGrow = false;
		
		int levW = level.width;
		int levH = level.height;
		for (int i = 0; i < levW; i++) {
			for (int j = 0; j < levH; j++) {
				if (level.ObjectCreatedAndActive(i,j)){
					if (!this.ObjectMovingToThisPlace(F.Point(i,j))){
						level.Map[i,j].sObj.GrowUp();
					}
					wasGrow = true;
				}
			}
		}
		if (wasGrow){
			s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_growup);
		}
	}
	
	public void CreateCat(TLevelCat lc, float delay){
		// Cat kinds are 1-based: kind 1 uses pCats_Animators[0]. The cat spawns at this object's
		// position.
		var newCat = Instantiate(s_Prefabs.instance.pCats_Animators[lc.kind-1].drop, transform.position, Quaternion.identity);
		newCat.GetComponent<s_DropedCat>().CreateCat(lc, delay);
		
		int dropedCatsCount = dropedCats.Count;
		bool foundFreeSlot = false;
		for (int i = 0; i < dropedCatsCount; i++) {
			// Unity's == reports destroyed objects as null, so slots of destroyed cats are reused
			// too.
			if (dropedCats[i]==null){
				dropedCats[i] = newCat;
				foundFreeSlot = true;
				break;
			}
		}
		if (!foundFreeSlot){
			dropedCats.Add(newCat);
		}
	}
	
	/// <summary>
	/// Calls UpdateCat on every dropped cat that still exists.
	/// </summary>
	public void DropAllCats(){
		int dropedCatsCount = dropedCats.Count;
		for (int i = 0; i < dropedCatsCount; i++) {
			if (dropedCats[i]!=null){
				dropedCats[i].GetComponent<s_DropedCat>().UpdateCat();
			}
		}
	}
	
	/// <summary>
	/// Spawns objects on empty platforms in several passes over one shuffled list and returns how
	/// many listed cells are still unused. Each pass marks a used cell with X = -1, and the loop
	/// after it removes the marked cells, so the next pass sees only free ones.
	/// </summary>
	public int GenerateNewObjects(){
		s_Level level = s_Level.instance;
		s_Prefabs PrInst = s_Prefabs.instance;
		
		int probability, max_at_one_time, max_at_all;
		
		List<TPoint> availableMapCoords = new List<TPoint>();
		 
		availableMapCoords = level.GetAvailableMapCoords(false);//get only empty platforms
		 
        F.Shuffle(ref availableMapCoords);
		
		
		// Eggs come first, up to birdsGenerationCount. For example, 5 free cells and a count of 3
		// fill the first three shuffled cells.
		int spawnCount = level.sLevOpt.birdsGenerationCount;
		int freeCells = availableMapCoords.Count;
        if (freeCells > 0)
        {
            if (freeCells > spawnCount)
            {
                freeCells = spawnCount;
            }

            for (int i = 0; i < freeCells; i++)
            {
                int randBirdKind = level.GetRandomBirdKind();

                s_Object sObj = level.Map[availableMapCoords[i].X, availableMapCoords[i].Y].sObj;
                sObj.AssignObject(PrInst.pBirds_Animators[randBirdKind - 1].egg);
                sObj.animStage = 10;
                sObj.timeCounter = 0f;

                level.Map[availableMapCoords[i].X, availableMapCoords[i].Y].objObj.SetActive(true);

                // Assigning X through the list indexer compiles only because TPoint is a class, so
                // the mark lands on the stored element.
                availableMapCoords[i].X = -1;
            }
        }

		// The i-- re-checks the element that shifted into the removed slot.
		for (int i = 0; i < availableMapCoords.Count; i++) {
			if (availableMapCoords[i].X==-1){
				availableMapCoords.RemoveAt(i);
				i--;
			}
		}
        
		// Each of maxAtOneTime tries succeeds with a chance of probability percent. The total is
		// then capped by what the level still allows and by the free cells. Example: 3 tries at 50
		// give 2; maxAtLevel 4 with 3 existing caps this to 1; 5 free cells keep it at 1.
		probability = level.sLevOpt.boundedBird.probability;
		max_at_one_time = level.sLevOpt.boundedBird.maxAtOneTime;
		max_at_all = level.sLevOpt.boundedBird.maxAtLevel;
		freeCells = availableMapCoords.Count;
		
		if (freeCells>=1 && max_at_one_time>0){
			int boundedBirdsExisting = level.GetBoundedBirdsCount(true);
			
			if (boundedBirdsExisting < max_at_all){
				spawnCount = 0;
				for (int i = 0; i < max_at_one_time; i++) {
					if(F.GetRandomProbability(probability, 100)){
						spawnCount++;
					}
				}
				if (spawnCount>(max_at_all - boundedBirdsExisting)){ 
					spawnCount = (max_at_all - boundedBirdsExisting);
				}
				
				if (freeCells < spawnCount){
					spawnCount = freeCells;
				}
				for (int i = 0; i < spawnCount; i++) {
					int randBirdKind = level.GetRandomBirdKind();
					
					s_Object sObj = level.Map[availableMapCoords[i].X, availableMapCoords[i].Y].sObj;
					sObj.AssignObject(PrInst.pObjectsIdleAnimators[randBirdKind-1 + 6].gameObject);//activate idle prefab
					sObj.small = true;
					
					Transform objTrans = sObj.transform;
					// These objects start small at zero scale. GetClickableObjects counts them as
					// small rather than clickable.
					objTrans.localScale = new Vector2(0f, 0f);
					sObj.animStage = 10;
					
					level.Map[availableMapCoords[i].X, availableMapCoords[i].Y].objObj.SetActive(true);
					
					
					availableMapCoords[i].X = -1;
				}
			}
		}
		for (int i = 0; i < availableMapCoords.Count; i++) {
			if (availableMapCoords[i].X==-1){
				availableMapCoords.RemoveAt(i);
				i--;
			}
		}
		
		// Crows follow the same chance and cap rule as bounded birds, always using the same egg
		// prefab.
		probability = level.sLevOpt.crows.probability;
		max_at_one_time = level.sLevOpt.crows.maxAtOneTime;
		max_at_all = level.sLevOpt.crows.maxAtLevel;
		freeCells = availableMapCoords.Count;
		
		if (freeCells>=1 && max_at_one_time>0){
			int crowsExisting = level.GetCrowsCount(true);
			
			if (crowsExisting < max_at_all){
				spawnCount = 0;
				for (int i = 0; i < max_at_one_time; i++) {
					if(F.GetRandomProbability(probability, 100)){
						spawnCount++;
					}
				}
				if (spawnCount>(max_at_all - crowsExisting)){ 
					spawnCount = (max_at_all - crowsExisting);
				}
				
				if (freeCells < spawnCount){
					spawnCount = freeCells;
				}
				for (int i = 0; i < spawnCount; i++) {
					
					s_Object sObj = level.Map[availableMapCoords[i].X, availableMapCoords[i].Y].sObj;
					sObj.AssignObject(PrInst.pBirds_Animators[6].egg);
					sObj.animStage = 10;
					sObj.timeCounter = 0f;
					
					level.Map[availableMapCoords[i].X, availableMapCoords[i].Y].objObj.SetActive(true);
					
					
					availableMapCoords[i].X = -1;
				}
			}
		}
		for (int i = 0; i < availableMapCoords.Count; i++) {
			if (availableMapCoords[i].X==-1){
				availableMapCoords.RemoveAt(i);
				i--;
			}
		}
		
		//WALLS
		probability = level.sLevOpt.walls_1.probability;
		max_at_one_time = level.sLevOpt.walls_1.maxAtOneTime;
		max_at_all = level.sLevOpt.walls_1.maxAtLevel;
		freeCells = availableMapCoords.Count;
		
		if (freeCells>=1 && max_at_one_time>0){
			int wallsExisting = level.GetWallsCount(1, true);
			
			if (wallsExisting < max_at_all){
				spawnCount = 0;
				for (int i = 0; i < max_at_one_time; i++) {
					if(F.GetRandomProbability(probability, 100)){
						spawnCount++;
					}
				}
				if (spawnCount>(max_at_all-wallsExisting)){ 
					spawnCount = (max_at_all-wallsExisting);
				}
				
				if (freeCells < spawnCount){
					spawnCount = freeCells;
				}
				// A cell with wallProhibition is skipped but still uses up one of the spawnCount
				// turns, so fewer walls can appear. Skipped cells stay in the list for the next
				// pass.
				for (int i = 0; i < spawnCount; i++) {
					if (!level.Map[availableMapCoords[i].X, availableMapCoords[i].Y].wallProhibition){
						
						s_Object sObj = level.Map[availableMapCoords[i].X, availableMapCoords[i].Y].sObj;
						sObj.AssignObject(level.sLevOpt.pWallPrefabs[0]);//wall 1
						sObj.small = true;
						
						Transform objTrans = sObj.transform;
						objTrans.localScale = new Vector2(0f, 0f);
						sObj.animStage = 10;
						
						level.Map[availableMapCoords[i].X, availableMapCoords[i].Y].objObj.SetActive(true);
						
						
						availableMapCoords[i].X = -1;
					}
				}
			}
		}
		for (int i = 0; i < availableMapCoords.Count; i++) {
			if (availableMapCoords[i].X==-1){
				availableMapCoords.RemoveAt(i);
				i--;
			}
		}
		
		// Second wall type, same rule as walls_1 but with the second wall prefab.
		probability = level.sLevOpt.walls_2.probability;
		max_at_one_time = level.sLevOpt.walls_2.maxAtOneTime;
		max_at_all = level.sLevOpt.walls_2.maxAtLevel;
		freeCells = availableMapCoords.Count;
		
		if (freeCells>=1 && max_at_one_time>0){
			int wallsExisting = level.GetWallsCount(2, true);
			
			if (wallsExisting < max_at_all){
				spawnCount = 0;
				for (int i = 0; i < max_at_one_time; i++) {
					if(F.GetRandomProbability(probability, 100)){
						spawnCount++;
					}
				}
				if (spawnCount>(max_at_all-wallsExisting)){ 
					spawnCount = (max_at_all-wallsExisting);
				}
				
				if (freeCells < spawnCount){
					spawnCount = freeCells;
				}
				for (int i = 0; i < spawnCount; i++) {
					if (!level.Map[availableMapCoords[i].X, availableMapCoords[i].Y].wallProhibition){
						s_Object sObj = level.Map[availableMapCoords[i].X, availableMapCoords[i].Y].sObj;
						sObj.AssignObject(level.sLevOpt.pWallPrefabs[1]);//wall 2
						sObj.small = true;
						
						Transform objTrans = sObj.transform;
						objTrans.localScale = new Vector2(0f, 0f);
						sObj.animStage = 10;
						
						level.Map[availableMapCoords[i].X, availableMapCoords[i].Y].objObj.SetActive(true);
						
						
						availableMapCoords[i].X = -1;
					}
				}
			}
		}
		for (int i = 0; i < availableMapCoords.Count; i++) {
			if (availableMapCoords[i].X==-1){
				availableMapCoords.RemoveAt(i);
				i--;
			}
		}
		
		// Resolves matches that the new objects form, without starting another generation. The
		// return value counts the list, not the level after this match.
		DoMatchObjects(false);
		//NOTE: to find a path we need to know what objects are on platforms. dropCats() function is called before this function to drop cats, so in 
		//case table is full of objects we need to know how many objects are actually on a table to see how many free places would be left. 
		//So we calculate how many cats would be dropped and use this number here.
		return availableMapCoords.Count;
	}
	
	
	/// <summary>
	/// Two passes over levelCats. Each entry is read into catProps, changed and written back to the
	/// same index, so the changes are kept whether TLevelCat is a struct or a class.
	/// </summary>
	public void GenerateNewCats(){
		s_Level level = s_Level.instance;
		if (s_LevelOptions.instance == null){
			s_LevelOptions.instance = GameObject.Find("LevelObject").GetComponent<s_LevelOptions>();
		}
		s_LevelOptions levOpt = s_LevelOptions.instance;
		
		float delay = 0f;
		
		int currentCatsCount;
		int currentKeysCount;
		
		
		
		//Cat drop cats firstly
		int eleCats_c = levOpt.levelCats.Count;
		// First pass: not-yet-dropped Start_level cats with a fixed drop position drop once, with
		// the shadow off. delay grows by drop_cats_delay for each cat across both passes, so two
		// start cats and one later cat get delays of 0, d and 2d.
		for (int i = 0; i < eleCats_c; i++) {
			TLevelCat catProps = new TLevelCat();
			catProps = levOpt.levelCats[i];
			
			if(!catProps.droped){
				if (catProps.cond_name==TCatCondition.Start_level){
					if (catProps.dropPosition.dropAtPos && catProps.dropPosition.x!=-1){
						catProps.droped = true;
						catProps.shadow = false;
						CreateCat(catProps, delay);
						delay += s_Const.drop_cats_delay;
					}
				}
			}
			levOpt.levelCats[i] = catProps;
		}
		
		int queuedCats = 0;
		
		//Other cats (from generating chance) except placeable
		currentCatsCount = level.GetCatsCountAll();
		currentKeysCount = level.GetKeysCount(0);
		int questObjectsCount = level.GetQuestObjectsCount();
		
		// Counts positioned cats dropped in this pass, so later Less_then entries treat them as
		// already present.
		int freeNotPlaceableOnMap = 0;
		
		List<int> drop_cats = new List<int>();
		int cats_c = levOpt.levelCats.Count;
		for (int i = 0; i < cats_c; i++) {
			TLevelCat catProps = new TLevelCat();
			catProps = levOpt.levelCats[i];
			
			
			
			if(!catProps.droped){
				int catCondAddVal = catProps.cond_additional_value;
				if (catCondAddVal==-1){
					catCondAddVal = 0;
				}
				
				if (catProps.dropPosition.dropAtPos && catProps.dropPosition.x!=-1){		
					// Wall_and_bombs_less_then ignores cond_value: it fires when at least one
					// kind-3 wall exists and no kind-1 bonus does.
					if (
						(catProps.cond_name==TCatCondition.Less_then && currentCatsCount+freeNotPlaceableOnMap<catProps.cond_value) 
						||
						(catProps.cond_name == TCatCondition.Wall_and_bombs_less_then && (level.GetWallsCount(3, true) >= 1 && level.GetBonusesCount(1, true) <= 0))
						||
						(catProps.cond_name == TCatCondition.Bombs_less_then && (level.GetBonusesCount(1, true) <= catProps.cond_value))
						||
						(catProps.cond_name == TCatCondition.Chainlightnings_less_then && (level.GetBonusesCount(3, true) <= catProps.cond_value))
						||
						(catProps.cond_name == TCatCondition.Paints_less_then && (level.GetBonusesCount(4, true) <= catProps.cond_value))
						||
						(catProps.cond_name == TCatCondition.Hamburgers_less_then && (level.GetBonusesCount(5, true) <= catProps.cond_value))
						||
						(catProps.cond_name == TCatCondition.Fireworks_less_then && (level.GetBonusesCount(2, true) <= catProps.cond_value))
					){
						// Skipped when the drop cell already holds type 5, the type MoveAllObjects
						// treats as cats. Infinite cats are never marked dropped, so they can drop
						// again on later turns.
						if (level.GetObjectType(levOpt.levelCats[i].dropPosition.x, levOpt.levelCats[i].dropPosition.y)!=5){
							if (!catProps.infinite){
								catProps.droped = true;
							}
							freeNotPlaceableOnMap++;
							
							catProps.shadow = false;
							CreateCat(catProps, delay);
							delay += s_Const.drop_cats_delay;
						}
					}
				}else{
					// queuedCats counts queued drops so that later rules see the cats already
					// queued this turn; Less_then and the quest rule queue count copies.
					if (catProps.cond_name==TCatCondition.Less_then && currentCatsCount+queuedCats<catProps.cond_value){
						// Example: cond_value 5, 3 cats present, count 2 queues two copies and
						// sets queuedCats to 2. A later Less_then entry with cond_value 5 sees 3+2
						// and queues nothing.
						for (int t_j = 0; t_j < catProps.count; t_j++) {
							queuedCats++;
							drop_cats.Add(i);
						}
					}
					
					if (catProps.cond_name==TCatCondition.DEPRECATED_Quest_objects_less_then && currentKeysCount+queuedCats<questObjectsCount && currentKeysCount+queuedCats<catProps.cond_value){
						for (int t_j = 0; t_j < catProps.count; t_j++) {
							queuedCats++;
							drop_cats.Add(i);
						}
					}
					
					// Bonus-based rules queue a single copy each, whatever the entry's count.
					if (catProps.cond_name == TCatCondition.Wall_and_bombs_less_then && (level.GetWallsCount(3, true) >= 1 && level.GetBonusesCount(1, true) <= 0)){
						queuedCats++;
						drop_cats.Add(i);
					}
					
					if (catProps.cond_name == TCatCondition.Bombs_less_then && (level.GetBonusesCount(1, true) <= catProps.cond_value)){
						queuedCats++;
						drop_cats.Add(i);
					}
					
					if (catProps.cond_name == TCatCondition.Fireworks_less_then && (level.GetBonusesCount(2, true) <= catProps.cond_value)){
						queuedCats++;
						drop_cats.Add(i);
					}
					
					if (catProps.cond_name == TCatCondition.Chainlightnings_less_then && (level.GetBonusesCount(3, true) <= catProps.cond_value)){
						queuedCats++;
						drop_cats.Add(i);
					}
					
					if (catProps.cond_name == TCatCondition.Paints_less_then && (level.GetBonusesCount(4, true) <= catProps.cond_value)){
						queuedCats++;
						drop_cats.Add(i);
					}
					
					if (catProps.cond_name == TCatCondition.Hamburgers_less_then && (level.GetBonusesCount(5, true) <= catProps.cond_value)){
						queuedCats++;
						drop_cats.Add(i);
					}
				}
			}
			levOpt.levelCats[i] = catProps;
		}
		
		
		// Queued cats drop only if there are at least as many free cat cells as queued cats;
		// otherwise none of them drop this turn.
		if (queuedCats>=1){
			currentCatsCount = level.GetCatsCountAll();
			List<TPoint> availableMapCoords = new List<TPoint>();
			availableMapCoords = level.GetAvailableMapCoordsForCats();
            F.Shuffle(ref availableMapCoords);
			
			if (queuedCats<=availableMapCoords.Count){
				
				for (int i = 0; i < queuedCats; i++) {
					TLevelCat catProps = new TLevelCat();
					catProps = levOpt.levelCats[drop_cats[i]];
					
					// Each queued copy rolls its own random-percent chance. droped is not
					// re-checked, so every copy of the same entry can still drop.
					if(F.GetRandomProbability(catProps.random, 100)){
						if (!catProps.infinite){
							catProps.droped = true;
						}
						CreateCat(catProps, delay);
						delay += s_Const.drop_cats_delay;
					}
					
					levOpt.levelCats[drop_cats[i]] = catProps;
				}
				
			}
		}
	}
	
	/// <summary>
	/// Requires the pool built in Start. Counts active slots, which are objects still in motion.
	/// </summary>
	public int GetMovedObjectsCount(){
		int mObjCount = 0;
		for (int i = 0; i < movedObjects.Length; i++) {
			if (movedObjects[i].activeSelf){
				mObjCount++;
			}
		}
		return mObjCount;
	}
	
	//checks if object is now moving to this place
	public bool ObjectMovingToThisPlace(TPoint val){
		bool isMovingToThisPlace = false;
		
		
		for (int i = 0; i < movedObjects.Length; i++) {
			if (movedObjects[i].activeSelf){
				s_MovingObject sMObj = movedObjects[i].GetComponent<s_MovingObject>();
				TPoint destPoint = sMObj.b;
				
				if (val==destPoint){
					isMovingToThisPlace = true;
				}
			}
		}
		
		return isMovingToThisPlace;
	}
	
	//used to drop cats into holes not to reactors. To not let two cats drop into one hole
	public bool CatMovingToThisPlace(TPoint val){
		bool catIsMovingToThisPlace = false;
		
		
		int cObjMov_count =  movingCats.Count;
		for (int i = 0; i < cObjMov_count; i++) {
			if (movingCats[i]!=null){
				if (movingCats[i].activeSelf){
					s_MovingCat sCObj = movingCats[i].GetComponent<s_MovingCat>();
					TPoint destPoint = sCObj.b;
					
					if (val==destPoint){
						catIsMovingToThisPlace = true;
					}
				}
			}
		}
		
		return catIsMovingToThisPlace;
	}
	
	//used to drop cats into holes not to reactors. To not let two cats drop into one hole
	public bool CatJumpingToThisPlace(TPoint val){
		bool catIsJumpingToThisPlace = false;
		
		
		int cObjMov_count =  jumpingCats.Count;
		for (int i = 0; i < cObjMov_count; i++) {
			if (jumpingCats[i]!=null){
				if (jumpingCats[i].activeSelf){
					s_JumpingCat sCObj = jumpingCats[i].GetComponent<s_JumpingCat>();
					TPoint destPoint = sCObj.target;
					
					if (val==destPoint){
						catIsJumpingToThisPlace = true;
					}
				}
			}
		}
		
		return catIsJumpingToThisPlace;
	}
	
	
	/// <summary>
	/// Compares the X and Y fields against all three sources. A break only leaves its own loop, but
	/// noOne stays false once it is cleared.
	/// </summary>
	public bool NoOneMoveToThisPlace(int iX, int iY){
		bool noOne = true;
		
		int arr_mObjMov = movedObjects.Length;
		for (int i = 0; i < arr_mObjMov; i++) {
			if (movedObjects[i].activeSelf){
				s_MovingObject sMObj = movedObjects[i].GetComponent<s_MovingObject>();
				if (sMObj.b.X==iX && sMObj.b.Y==iY){
					noOne = false;
					break;
				}
			}
			
		}
		
		arr_mObjMov = movingCats.Count;
		for (int i = 0; i < arr_mObjMov; i++) {
			if (movingCats[i]!=null){
				if (movingCats[i].activeSelf){
					s_MovingCat sMBObj = movingCats[i].GetComponent<s_MovingCat>();
					if (sMBObj.b.X==iX && sMBObj.b.Y==iY){
						noOne = false;
						break;
					}
				}
			}
			
		}
		
		arr_mObjMov = jumpingCats.Count;
		for (int i = 0; i < arr_mObjMov; i++) {
			if (jumpingCats[i]!=null){
				if (jumpingCats[i].activeSelf){
					s_JumpingCat sMBObj = jumpingCats[i].GetComponent<s_JumpingCat>();
					if (sMBObj.target.X==iX && sMBObj.target.Y==iY){
						noOne = false;
						break;
					}
				}
			}
			
		}
		
		
		
		return noOne;
	}
	
	/// <summary>
	/// Shorthand that calls DoMatchObjects with checkCombo off.
	/// </summary>
	public void DoMatchObjects(bool doGenerateNew){
		DoMatchObjects(doGenerateNew, false);
	}
	/// <summary>
	/// A found match increments maxCombo, kills the groups and calls itself with doGenerateNew
	/// false, so chains build the combo but never generate. Generation runs only when this call
	/// finds no match and doGenerateNew is true; that also resets maxCombo to 0. checkCombo reaches
	/// only the first KillObjects call.
	/// </summary>
	public void DoMatchObjects(bool doGenerateNew, bool checkCombo){
		TMatchResult matchRes = new TMatchResult();
		matchRes = s_Algorithms.instance.MatchObjects();
		
		if (matchRes.MatchWasDone){
			s_Player.maxCombo++;
			if (s_Player.award_MaxCombo<s_Player.maxCombo){
				s_Player.award_MaxCombo = s_Player.maxCombo;
				s_Awards.CheckForNewAwards(null);
			}
			KillObjects(matchRes.ObjectsGroups, checkCombo);
			DoMatchObjects(false);
		}else{
			if (doGenerateNew){
				s_Player.maxCombo = 0;
				this.GrowUpObjects();
				this.DropAllCats();
				this.GenerateNewCats();
				
				// A return of 0 means no empty platform is left, so the result message opens with
				// false. Otherwise cats move and gates tick. aiMoves counts the turn in both
				// cases.
				if (this.GenerateNewObjects() > 0){
					MoveAllObjects();
					UpdateAllGates();
				}else{
					s_Game_GUI.instance.sResultMsg.Open(false);
				}
				
				s_Player.aiMoves++;
			}
		}
		// Runs at every recursion depth, not only once per turn.
		s_Game_GUI.instance.UpdatePanelTask1(false);
	}
	
	/// <summary>
	/// Kills a single round of cat matches with no recursion, combo or generation.
	/// </summary>
	public void DoMatchCatsOnly(){
		TMatchResult matchRes = new TMatchResult();
		matchRes = s_Algorithms.instance.MatchCatsOnly();
		
		if (matchRes.MatchWasDone){
			KillObjects(matchRes.ObjectsGroups, false);
		}
	}
	
	/// <summary>
	/// Kills every matched cell using its group's color. With checkTask1Match set, tallies are made
	/// by group size. A group of 3 adds only to noMatch4Moves. A group of 4 adds to noMatch3Moves
	/// and award_Match4moves. A group of 5 adds to both noMatch counters and award_Match5moves.
	/// </summary>
	public void KillObjects(List<TObjectsMatchedGroups> iGroups, bool checkTask1Match){
		for (int i = 0; i < iGroups.Count; i++) {
			for (int j = 0; j < iGroups[i].Group.Count; j++) {
				int pX = iGroups[i].Group[j].pX;
				int pY = iGroups[i].Group[j].pY;
				s_Level.instance.Map[pX, pY].sObj.Kill("simple", iGroups[i].groupColor);
			}
		}
		
		if (checkTask1Match){
			for (int i = 0; i < iGroups.Count; i++) {
				if (iGroups[i].Group.Count!=3){
					s_Player.noMatch3Moves++;
				}
				if (iGroups[i].Group.Count!=4){
					s_Player.noMatch4Moves++;
				}
				
				if (iGroups[i].Group.Count==4){
					s_Player.award_Match4moves++;
				}
				if (iGroups[i].Group.Count==5){
					s_Player.award_Match5moves++;
				}
			}
			
			s_Game_GUI.instance.UpdatePanelTask1(false);
			s_Awards.CheckForNewAwards(null);
		}
	}
	
	public void UpdateTas1MatchInfo(){
		
	}
	
	
	
	/// <summary>
	/// Runs only with a selection and when the pointer has moved to a new cell. The target must be
	/// disabled or small, or pass one of the nestling, fire or box checks, and it must also pass
	/// every further check. overPlatform is set only after both checks pass, so a rejected cell is
	/// tested again on the next call.
	/// </summary>
	public void CheckShowPath(int iX, int iY){
		
		if (this.checked_x != -1 && this.checked_y != -1){
			s_Level level = s_Level.instance;
			if (this.overPlatform_x != iX || this.overPlatform_y != iY){
				if (level.ObjectDisabledOrSmall(iX, iY) || level.Map[iX,iY].CheckNestling() || level.Map[iX,iY].CheckFire() || level.Map[iX,iY].CheckBox()){
					if (level.Map[iX,iY].CheckGate(true) && level.Map[iX,iY].CheckReactor() && level.Map[iX,iY].CheckSeaNestling() && level.Map[iX,iY].CheckBoss() && level.Map[iX,iY].CheckSnow() && level.Map[iX,iY].CheckFigure() && level.Map[iX,iY].CheckCatShadow()){
						
						this.overPlatform_x = iX;
						this.overPlatform_y = iY;
						TAlgResult algRes = new TAlgResult();
						algRes = s_Algorithms.instance.FindPath(F.Point(this.checked_x,this.checked_y), F.Point(iX, iY));

						if (algRes.PathWasFound){
							int item_kind = s_Level.instance.Map[this.checked_x,this.checked_y].sObj.kind;
							int item_type = s_Level.instance.Map[this.checked_x,this.checked_y].sObj.objType;
							
							// The path effect is drawn with the type and kind of the selected
							// object.
							s_ShowPath.instance.GenerateEmitters(algRes, item_type, item_kind);
						}else{
							s_ShowPath.instance.ClearPath();
						}
						
					}else{
						s_ShowPath.instance.ClearPath();
					}
				}else{
					s_ShowPath.instance.ClearPath();
				}
			}
		}
	}
	
	/// <summary>
	/// Visits interior cells only, skipping the border row and column. Type-5 objects of kind 4
	/// move and those of kind 5 jump.
	/// </summary>
	public void MoveAllObjects(){
		s_Level level = s_Level.instance;
		for (int i = 1; i < level.width - 1; i++) {
			for (int j = 1; j < level.height - 1; j++) {
				if (level.PlatformCreatedAndEnabled(i,j) && level.ObjectCreatedAndActive(i,j)){
					s_Object sObj = level.Map[i,j].sObj;
					if (sObj.objType == 5){
						//Cats
						if (sObj.kind==4){
							sObj.MoveCat();
						}else if (sObj.kind==5){
							sObj.JumpCat();
						}
					}
				}
			}
		}
	}
	
	
	
	/// <summary>
	/// Ticks the gate countdown on every enabled interior platform.
	/// </summary>
	public void UpdateAllGates(){
		s_Level level = s_Level.instance;
		
		for (int i = 1; i < level.width - 1; i++) {
			for (int j = 1; j < level.height - 1; j++) {
				if (level.PlatformCreatedAndEnabled(i,j)){
					level.Map[i,j].UpdateGate();
				}
			}
		}
	}
	
	/// <summary>
	/// The array has one slot per "Lift"-tagged object; slots whose object has no s_Lift stay null
	/// and are skipped by both updaters.
	/// </summary>
	private void CreateLiftsObjectsList(){
		GameObject[] gmLifts = GameObject.FindGameObjectsWithTag("Lift");
		int gmLifts_count = gmLifts.Length;
		lifts = new s_Lift[gmLifts_count];
		for (int i = 0; i < gmLifts_count; i++) {
			s_Lift gmLift = gmLifts[i].GetComponent<s_Lift>();
			if (gmLift!=null){
				lifts[i] = gmLift;
			}
		}
	}
	
	public void UpdateAllLifts(){
		int lift_c = lifts.Length;
		for (int i = 0; i < lift_c; i++) {
			if (lifts[i]!=null){
				lifts[i].DoMove();
			}
		}
	}
	
	/// <summary>
	/// Moves each lift whose active top or bottom platform link is at (iX, iY).
	/// </summary>
	public void UpdateLift(int iX, int iY){
		int lift_c = lifts.Length;
		for (int i = 0; i < lift_c; i++) {
			if (lifts[i]!=null){
				if (
					(lifts[i].bottomPlatformLink.pX==iX && lifts[i].bottomPlatformLink.pY==iY && lifts[i].bottomPlatformLink.gameObject.activeSelf)
					||
					(lifts[i].topPlatformLink.pX==iX && lifts[i].topPlatformLink.pY==iY && lifts[i].topPlatformLink.gameObject.activeSelf)
				){
					lifts[i].DoMove();
				}
			}
		}
	}
	
	
	
	public void UpdateLevelMusic(){

	}
	
	/// <summary>
	/// Only the five quest-object missions can finish here, with a success result once
	/// quest_objects_left reaches 0 or less.
	/// </summary>
	public void CheckForFinishLevel(){
		s_LevelOptions levOpt = s_LevelOptions.instance;
		if (levOpt!=null){
			if (levOpt.mission == TMission.EnergyBlocks || levOpt.mission == TMission.Nestlings || levOpt.mission == TMission.SeaNestlings || levOpt.mission == TMission.Fire || levOpt.mission == TMission.Boxes){
				if (s_Player.quest_objects_left <= 0){
					sGameGui.sResultMsg.Open(true);
				}
			}	
		}
	}
	
	/// <summary>
	/// Starts from the number of active moved objects, then adds full-size, unbounded interior
	/// objects of the listed types. Small objects of any type go to smallObjects instead. Bounded
	/// full-size objects are counted nowhere.
	/// </summary>
	public int GetClickableObjects(ref int smallObjects){
		int clickableObjects = GetMovedObjectsCount();
		int smallObj = 0;
		
		
		s_Level sLevel = s_Level.instance;
		
		int w = sLevel.width;
		int h = sLevel.height;
		
		for (int i = 1; i < w-1; i++) {
			for (int j = 1; j < h-1; j++) {
				if (sLevel.ObjectCreatedAndActive(i,j)){
					s_Object sObj = sLevel.Map[i,j].sObj;
					
					if (!sObj.small){
						if (!sObj.bounded){
							if(
								(sObj.objType == 1) //a_platform_bird
								||
								(sObj.objType == 2) //b_flower
								||
								(sObj.objType == 4) //b_rooster
								||
								(sObj.objType == 6) //b_plant
								||
								(sObj.objType == 10) //c_oxygen_1
								||
								(sObj.objType == 11) //c_oxygen_2
								||
								(sObj.objType == 13) //c_nestlings
								||
								(sObj.objType == 15) //c_fire
								||
								(sObj.objType == 16) //c_box
								||
								(sObj.objType == 18) //e_snow
								||
								(sObj.objType >= 20 && sObj.objType <= 25) //bonuses
							){
								clickableObjects++;
							}
						}
					}else{
						smallObj++;
					}
				}
			}
		}
		
		smallObjects = smallObj;
		return clickableObjects;
	}
	
	/// <summary>
	/// When nothing is clickable: existing small objects are grown. Otherwise it generates, grows
	/// and generates again, and only the second GenerateNewObjects result decides the failure
	/// message.
	/// </summary>
	public void CheckClickableObjects(){
		
		int smallObjects = 0;
		int clickableObjects = GetClickableObjects(ref smallObjects);
		
		if (clickableObjects<=0){
			if (smallObjects>0){
				GrowUpObjects();
			}else{
				GenerateNewObjects();
				GrowUpObjects();
				
				if (GenerateNewObjects() <= 0){
					s_Game_GUI.instance.sResultMsg.Open(false);
				}
				
			}
		}
	}
}
