/*
 * Builds a grid of platforms from the level object's children and answers grid queries for the
 * rest of the game. InitializeLevel builds Map first and then counts quest objects from it, so
 * every other method expects Map to exist. The first and last row and column form an empty border,
 * and scans run over the inner cells only, where a null cell means no platform. The free-cell
 * searches combine platform flags, the objects on cells, and the destinations of objects and cats
 * in s_Game.instance that are still moving, so a chosen cell is never one that something is
 * already heading to.
 */
using UnityEngine;
using System.Collections.Generic;

public class s_Level : MonoBehaviour
{
    public string lastLoadedFileName = "";
    [HideInInspector]
    public Color platformsColor0 = new Color(1, 1, 1, 1);
    [HideInInspector]
    public Color platformsColor1 = new Color(1, 1, 1, 1);
    public GameObject levObj;
    public s_LevelOptions sLevOpt;
    /// <summary>
    /// Indexed as [x, y]: x is the position within a line and y is the line. The size includes the
    /// border, and a cell is null wherever there is no platform.
    /// </summary>
    public s_Platform[,] Map;
    [HideInInspector]
    public int width;
    [HideInInspector]
    public int height;
    public Sprite[] pGroundSprites;
    public Sprite pGroundForBox;
    /// <summary>
    /// Points to the most recently awakened level, so only one s_Level is expected per scene.
    /// </summary>
    public static s_Level instance = null;

    void Awake()
    {
        instance = this;
    }

    [HideInInspector]
    public s_Game_GUI sGameGui;

    public void InitializeLevel()
    {
        // The fade only runs when location start animations are on and the level editor is not
        // active.
        if (s_Common.locationsStartAnimation && !s_Common.editLevelMode)
        {
            s_Common scIns = s_Common.instance;
            if (scIns != null)
                scIns.sFade.FadeIn("startlevel");
        }

        // The map has to exist before counting, because GetQuestObjectsCount reads Map, width and
        // height.
        GenerateLevelMap();

        s_Player.quest_objects_max = GetQuestObjectsCount();
        // Each level starts with every quest object still left to collect.
        s_Player.quest_objects_left = s_Player.quest_objects_max;
    }

    void GenerateLevelMap()
    {
        Transform LevelObjectTransform = levObj.transform;
        width = 0;
        height = 0;

        // First pass: height becomes the number of children tagged "Line", and width becomes the
        // largest child count of any such line.
        int childCount = LevelObjectTransform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform childTransform = LevelObjectTransform.GetChild(i).transform;
            if (childTransform.tag == "Line")
            {
                height++;
                if (childTransform.childCount > width)
                    width = childTransform.childCount;
            }
        }

        for (int i = 0; i < height; i++)
        {
            Transform childTransform = LevelObjectTransform.GetChild(i).transform;
            if (childTransform.tag == "Line")
                if (childTransform.childCount > width)
                    width = childTransform.childCount;
        }

        // One empty cell is added on each side, so neighbour lookups from any playable cell stay
        // inside the array. A level of 5 lines with at most 7 tiles each gives a 9 by 7 map.
        height += 2;
        width += 2;

        // Border cells are never assigned and stay null, which makes PlatformCreatedAndEnabled and
        // ObjectCreatedAndActive return false for them.
        Map = new s_Platform[width, height];

        int x = 0;
        int y = 0;
        // The fill loop reads the first childCY children, so the Line children are expected to
        // come before any other children of the level object.
        int childCX = width - 2;
        int childCY = height - 2;

        for (int i = 0; i < childCY; i++)
        {
            Transform childTransform = LevelObjectTransform.GetChild(i).transform;
            if (childTransform.tag == "Line")
            {
                // y advances once per Line and starts from 1, so row 0 stays part of the border.
                y++;
                x = 0;
                for (int j = 0; j < childCX; j++)
                {
                    GameObject childGO = childTransform.GetChild(j).gameObject;

                    s_Platform c = childGO.GetComponent<s_Platform>() ;

                    // A child without s_Platform is skipped and does not advance x, so a line's
                    // platforms pack from column 1. For example, children platform, decoration,
                    // platform fill x = 1 and x = 2, and the columns after them stay null.
                    if (c != null)
                    {
                        x++;
                        Map[x, y] = c;
                        // Gives the platform its own grid coordinates.
                        Map[x, y].SetPlatform(x, y);
                    }
                }
            }
        }

        // Birds are set up only after every platform has its coordinates.
        InitializeRandomBirds();
    }

    /// <summary>
    /// Asks each active object on an enabled inner platform to set itself up as a random bird.
    /// </summary>
    void InitializeRandomBirds()
    {

        for (int i = 1; i < width - 1; i++)
        {
            for (int j = 1; j < height - 1; j++)
            {
                if (PlatformCreatedAndEnabled(i, j))
                {
                    if (ObjectCreatedAndActive(i, j))
                        Map[i, j].sObj.InitializeRandomBird();
                }
            }
        }
    }

    /// <summary>
    /// Returns the objType of the active object on the cell. It returns -1 for the (-1, -1) "no
    /// cell" point that the GetAvailableMapCoord methods return, for a cell with no platform, and
    /// for a cell whose object is inactive.
    /// </summary>
    public int GetObjectType(int x, int y)
    {
        int objType = -1;
        if (x != -1 && y != -1 && Map[x, y] != null)
        {
            s_Object so = Map[x, y].sObj;
            if (Map[x, y].objObj.activeSelf)
                objType = so.objType;
        }
        return objType;
    }

    /// <summary>
    /// Same lookup as GetObjectType, but it returns the object's kind.
    /// </summary>
    public int GetObjectKind(int x, int y)
    {
        int objKind = -1;
        if (x != -1 && y != -1 && Map[x, y] != null)
        {
            s_Object so = Map[x, y].sObj;
            if (Map[x, y].objObj.activeSelf)
                objKind = so.kind;
        }
        return objKind;
    }

    public int GetRandomBirdKind()
    {
        // самый вероятный вариант
        int objKind = Random.Range(1, 7);

        // посчитаем лимиты по вероятности
        TLine[] rs = new TLine[6];
        // Gives kind i + 1 the half-open interval [A, B), whose width is its weight in
        // birdsGenerationColor. With weights {2,0,1,1,0,0}, the intervals are [0,2), [2,2), [2,3),
        // [3,4) and then empty ones, and max is 4.
        int max = 0;
        for (int i = 0; i < 6; i++)
        {
            rs[i] = new TLine();
            rs[i].A = max;
            max += sLevOpt.birdsGenerationColor[i];
            rs[i].B = max;
        }

        // получим цвет с учетом вероятности
        int r = Random.Range(0, max);
        // Continuing the example, r = 2 falls in [2,3) and gives kind 3, and a weight of 0 can
        // never be hit. When every weight is 0, max is 0 and no interval matches, so the uniform
        // pick from 1 to 6 is returned instead.
        for (int i = 0; i < 6; i++)
        {
            if (r >= rs[i].A && r < rs[i].B)
                return i + 1;
        }

        return objKind;
    }

    /// <summary>
    /// Counts how many of the four neighbours in F.dir are plain, enabled platforms with no active
    /// object and nothing moving or jumping onto them. The result runs from 0 to 4.
    /// </summary>
    public int AvailableFieldsAroundThisCoord(int iX, int iY)
    {
        int result = 0;

        for (int i = 0; i < 4; i++)
        {
            int x = iX + F.dir[i].X;
            int y = iY + F.dir[i].Y;

            // поле само
            s_Platform ps = Map[x, y];

            s_Game scIns = s_Game.instance;

            if (x > 0 && x < width && y > 0 && y < height &&
                PlatformCreatedAndEnabled(x, y) && !ps.arrow && ps.sGate == null && ps.newcat == null&& !ps.lift && ps.kind != 21 && ps.kind != 31 &&
                !ObjectCreatedAndActive(x, y) && !scIns.ObjectMovingToThisPlace(F.Point(x, y)) && !scIns.CatMovingToThisPlace(F.Point(x, y)) && !scIns.CatJumpingToThisPlace(F.Point(x, y))  && !ps.boss)
                result += 1;
        }

        return result;
    }

    /// <summary>
    /// In boolMap, 1 means blocked and 0 means free. Every inner cell starts blocked and is freed
    /// only when it is an enabled, ordinary platform with no active or growing object. With
    /// forJumpingCat set, all four neighbours must be free as well.
    /// </summary>
    public List<TPoint> GetAvailableMapCoords(bool forJumpingCat)
    {
        s_Game scIns = s_Game.instance;
        List<TPoint> result = new List<TPoint>();
        int[, ] boolMap = new int[width, height];

        for (int i = 1; i < width - 1; i++)
        {
            for (int j = 1; j < height - 1; j++)
            {
                boolMap[i, j] = 1;
                if (PlatformCreatedAndEnabled(i, j) && !ObjectCreatedAndActive(i, j) && !Map[i, j].sObj.growing)
                {
                    s_Platform platform = Map[i, j];
                    if (!platform.arrow && platform.sGate == null && platform.newcat == null && !platform.lift && !platform.boss && !platform.snowPlace && platform.kind != 21 && platform.kind != 31)
                    {
                        if (!forJumpingCat)
                        {
                            boolMap[i, j] = 0;
                        }
                        else
                        {
                            int fieldsAround = AvailableFieldsAroundThisCoord(i, j);
                            if (fieldsAround >= 4)
                                boolMap[i, j] = 0;
                        }
                    }
                }
            }
        }

        // Destinations of active moved objects, moving cats and jumping cats are blocked even if
        // the cell looks empty right now, so two things never head to the same cell.
        int count = scIns.movedObjects.Length;
        for (int i = 0; i < count; i++)
        {
            if (scIns.movedObjects[i].activeSelf)
            {
                TPoint p = scIns.movedObjects[i].GetComponent<s_MovingObject>().b;
                boolMap[p.X, p.Y] = 1;
            }
        }

        count = scIns.movingCats.Count;
        for (int i = 0; i < count; i++)
        {
            if (scIns.movingCats[i] != null && scIns.movingCats[i].activeSelf)
            {
                TPoint p = scIns.movingCats[i].GetComponent<s_MovingCat>().b;
                boolMap[p.X, p.Y] = 1;
            }
        }

        count = scIns.jumpingCats.Count;
        for (int i = 0; i < count; i++)
        {
            if (scIns.jumpingCats[i] != null  && scIns.jumpingCats[i].activeSelf)
            {
                TPoint p = scIns.jumpingCats[i].GetComponent<s_JumpingCat>().target;
                boolMap[p.X, p.Y] = 1;
            }
        }

        // Only inner cells are collected. The border entries keep their default of 0 but are never
        // read.
        for (int i = 1; i < width - 1; i++)
        {
            for (int j = 1; j < height - 1; j++)
            {
                if (boolMap[i, j] == 0)
                    result.Add(F.Point(i, j));
            }
        }

        return result;
    }

    /// <summary>
    /// Uses the same cell filters and the same blocking of pending destinations as
    /// GetAvailableMapCoords with forJumpingCat set to true.
    /// </summary>
    public List<TPoint> GetAvailableMapCoordsForCats()
    {
        s_Game scIns = s_Game.instance;
        List<TPoint> result = new List<TPoint>();
        int[, ] boolMap=new int[width, height];

        for (int i = 1; i < width - 1; i++)
        {
            for (int j = 1; j < height - 1; j++)
            {
                boolMap[i, j] = 1;
                if (PlatformCreatedAndEnabled(i, j) && !ObjectCreatedAndActive(i, j) && !Map[i, j].sObj.growing && !Map[i, j].boss && Map[i, j].sGate == null && !Map[i, j].snowPlace && !Map[i, j].arrow && !Map[i, j].lift && Map[i, j].kind != 21 && Map[i, j].kind != 31)
                {
                    s_Platform platform = Map[i, j];
                    if (!platform.arrow && platform.sGate == null && platform.newcat == null && !platform.lift && platform.kind != 21 && platform.kind != 31)
                    {
                        // кошки ходят по местам, где не менее 4-х свободных клеток вокруг
                        int fieldsAround = AvailableFieldsAroundThisCoord(i, j);
                        if (fieldsAround >= 4)
                            boolMap[i, j] = 0;
                    }
                }
            }
        }

        int count = scIns.movedObjects.Length;
        for (int i = 0; i < count; i++)
        {
            if (scIns.movedObjects[i].activeSelf)
            {
                TPoint p = scIns.movedObjects[i].GetComponent<s_MovingObject>().b;
                boolMap[p.X, p.Y] = 1;
            }
        }

        count = scIns.movingCats.Count;
        for (int i = 0; i < count; i++)
        {
            if (scIns.movingCats[i] != null && scIns.movingCats[i].activeSelf)
            {
                TPoint p = scIns.movingCats[i].GetComponent<s_MovingCat>().b;
                boolMap[p.X, p.Y] = 1;
            }
        }

        count = scIns.jumpingCats.Count;
        for (int i = 0; i < count; i++)
        {
            if (scIns.jumpingCats[i] != null && scIns.jumpingCats[i].activeSelf)
            {
                TPoint p = scIns.jumpingCats[i].GetComponent<s_JumpingCat>().target;
                boolMap[p.X, p.Y] = 1;
            }
        }

        for (int i = 1; i < width - 1; i++)
        {
            for (int j = 1; j < height - 1; j++)
            {
                if (boolMap[i, j] == 0)
                    result.Add(F.Point(i, j));
            }
        }

        return result;
    }

    /// <summary>
    /// Picks one cell at random from the cat list. Callers get (-1, -1) when no cell qualifies and
    /// must check for it before indexing Map.
    /// </summary>
    public TPoint GetAvailableMapCoordForCat()
    {
        TPoint result = new TPoint();
        result.X = -1;
        result.Y = -1;

        List<TPoint> tmpPts = GetAvailableMapCoordsForCats();

        if (tmpPts.Count > 0)
            result = tmpPts[Random.Range(0, tmpPts.Count)];

        return result;
    }

    /// <summary>
    /// Picks one cell at random from GetAvailableMapCoords, returning (-1, -1) when the list is
    /// empty.
    /// </summary>
    public TPoint GetAvailableMapCoord(bool forJumpingCat)
    {
        TPoint result = new TPoint();
        result.X = -1;
        result.Y = -1;

        List<TPoint> tmpPts = GetAvailableMapCoords(forJumpingCat);

        if (tmpPts.Count > 0)
            result = tmpPts[Random.Range(0, tmpPts.Count)];

        return result;
    }

    /// <summary>
    /// Returns a random index from 0 to 3 into F.dir, pointing at a neighbour that is an enabled,
    /// ordinary platform with no object, no growing object, no boss and nothing moving to it. It
    /// returns -1 when there is no such neighbour.
    /// </summary>
    public int GetRandomEmptyDirectionAround(int iX, int iY)
    {
        int result = -1;
        List<int> emptyCordsByDir = new List<int>();

        for (int i = 0; i < 4; i++)
        {
            if (PlatformCreatedAndEnabled(iX + F.dir[i].X, iY + F.dir[i].Y) && !Map[iX + F.dir[i].X, iY + F.dir[i].Y].boss)
            {
                s_Platform platform = Map[iX + F.dir[i].X, iY + F.dir[i].Y];
                if(!ObjectCreatedAndActive(iX + F.dir[i].X, iY + F.dir[i].Y) && !Map[iX + F.dir[i].X, iY + F.dir[i].Y].sObj.growing &&
                    platform.sGate == null && platform.newcat == null && !platform.lift && platform.kind != 21 && platform.kind != 31)
                {
                    // An arrow platform is accepted only when its kind equals the direction index
                    // plus one. For example, direction index 2 accepts only an arrow of kind 3.
                    if(!platform.arrow || (platform.arrow && platform.kind == (i + 1)))
                    {
                        GameObject goPlatfom = platform.objObj;
                        if (!goPlatfom.activeSelf && s_Game.instance.NoOneMoveToThisPlace(iX + F.dir[i].X, iY + F.dir[i].Y))
                            emptyCordsByDir.Add(i);
                    }
                }
            }
        }

        if (emptyCordsByDir.Count > 0)
            result = emptyCordsByDir[Random.Range(0, emptyCordsByDir.Count)];

        return result;
    }

    /// <summary>
    /// Collects active objects of type 1 whose kind differs from iExcludedColor. Small and growing
    /// ones are left out.
    /// </summary>
    public List<TPoint> GetAllBirdsExcludedOneColor(int iExcludedColor)
    {
        List<TPoint> result = new List<TPoint>();


        for (int x = 1; x < width - 1; x++)
        {
            for (int y = 1; y < height - 1; y++)
            {
                if (ObjectCreatedAndActive(x, y))
                {
                    s_Object sObj = Map[x, y].sObj;
                    if (sObj.objType == 1 && sObj.kind != iExcludedColor && !sObj.small && !sObj.growing)
                        result.Add(F.Point(x, y));
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Counts bounded objects of type 1 or 6. Small ones are counted only when iSmall is true.
    /// </summary>
    public int GetBoundedBirdsCount(bool iSmall)
    {
        int result = 0;


        for (int x = 1; x < width - 1; x++)
        {
            for (int y = 1; y < height - 1; y++)
            {
                if (ObjectCreatedAndActive(x, y))
                {
                    s_Object sObj = Map[x, y].sObj;
                    if (sObj.objType == 1 || sObj.objType == 6)
                    {
                        if (sObj.bounded)
                        {
                            if (!sObj.small || iSmall)
                                result += 1;
                        }
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Counts active objects of type 6. Small ones are counted only when iSmall is true.
    /// </summary>
    public int GetCrowsCount(bool iSmall)
    {
        int result = 0;


        for (int x = 1; x < width - 1; x++)
        {
            for (int y = 1; y < height - 1; y++)
            {
                if (ObjectCreatedAndActive(x, y))
                {
                    if (Map[x, y].sObj.objType == 6)
                    {
                        if (!Map[x, y].sObj.small || iSmall)
                            result += 1;
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Counts type 5 objects on the grid plus every non-null entry in s_Game's dropedCats, so
    /// dropped cats are counted even though they are not on the grid.
    /// </summary>
    public int GetCatsCountAll()
    {
        s_Game scIns = s_Game.instance;
        int result = 0;


        for (int x = 1; x < width - 1; x++)
        {
            for (int y = 1; y < height - 1; y++)
            {
                if (ObjectCreatedAndActive(x, y))
                {
                    s_Object sObj = Map[x, y].sObj;
                    if (sObj.objType == 5)
                        result += 1;
                }
            }
        }

        int count = scIns.dropedCats.Count;
        for (int i = 0; i < count; i++)
            if (scIns.dropedCats[i] != null)
                result += 1;

        return result;
    }

    /// <summary>
    /// An iColor of 0 matches every colour. Keys are counted as type 2 objects by their kind, and
    /// type 5 objects carry a key through a Drop_key event, matched by event_value.
    /// </summary>
    public int GetKeysCount(int iColor)
    {
        s_Game scIns = s_Game.instance;
        int result = 0;


        for (int x = 1; x < width - 1; x++)
        {
            for (int y = 1; y < height - 1; y++)
            {
                if (ObjectCreatedAndActive(x, y))
                {
                    s_Object sObj = Map[x, y].sObj;
                    if (sObj.objType == 2)
                    {
                        if (sObj.kind == iColor || iColor == 0)
                            result += 1;
                    }
                    else if (sObj.objType == 5 && sObj.info.event_name == TCatEvent.Drop_key)
                    {
                        if (sObj.info.event_value == iColor || iColor == 0)
                            result += 1;
                    }
                }
            }
        }

        int count = scIns.dropedCats.Count;
        for (int i = 0; i < count; i++)
        {
            if (scIns.dropedCats[i] != null)
            {
                s_DropedCat dCat = scIns.dropedCats[i].GetComponent<s_DropedCat>();
                if (dCat.info.event_name == TCatEvent.Drop_key)
                    result += 1;
            }
        }

        return result;
    }

    /// <summary>
    /// The reactor tiles 21 (EnergyBlocks) and the sea nestling tiles 31 (SeaNestlings) are counted
    /// on their own, without looking at any object on them. Other missions count the objects of
    /// the matching type instead.
    /// </summary>
    public int GetQuestObjectsCount()
    {
        int result = 0;


        for (int x = 1; x < width - 1; x++)
        {
            for (int y = 1; y < height - 1; y++)
            {
                if (PlatformCreatedAndEnabled(x, y))
                {
                    s_Platform platform = Map[x, y];
                    if ((sLevOpt.mission == TMission.EnergyBlocks && platform.kind == 21) || (sLevOpt.mission == TMission.SeaNestlings && platform.kind == 31))
                    {
                        result += 1;
                    }
                    else if (ObjectCreatedAndActive(x, y))
                    {
                        s_Object sObj = Map[x, y].sObj;
                        if ((sLevOpt.mission == TMission.Nestlings && sObj.objType == 3) || 
                            (sLevOpt.mission == TMission.Fire && sObj.objType == 12) ||
                            (sLevOpt.mission == TMission.Boxes && sObj.objType == 14))
                            result += 1;
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Counts type 4 objects whose kind equals iKind, and type 5 objects whose Drop_bonus event
    /// matches iKind, where an iKind of 0 matches any event value.
    /// </summary>
    public int GetBonusesCount(int iKind, bool iBonusesInCats)
    {
        int result = 0;


        for (int x = 1; x < width - 1; x++)
        {
            for (int y = 1; y < height - 1; y++)
            {
                if (ObjectCreatedAndActive(x, y))
                {
                    s_Object sObj = Map[x, y].sObj;
                    if (sObj.objType == 4)
                    {
                        if (sObj.kind == iKind)
                            result += 1;
                    }
                    else if (sObj.objType == 5 && sObj.info.event_name == TCatEvent.Drop_bonus)
                    {
                        if (sObj.info.event_value == iKind || iKind == 0)
                            result += 1;
                    }
                }
                else if (PlatformCreatedAndEnabled(x, y))
                {
                    // A cell without an active object can still hold a dropped cat waiting on the
                    // platform, and its Drop_bonus event is counted the same way.
                    s_Platform platform = Map[x, y];
                    if (platform.newcat != null)
                    {
                        s_DropedCat dCat = platform.newcat.GetComponent<s_DropedCat>();
                        if (dCat != null &&  dCat.info.event_name == TCatEvent.Drop_bonus)
                        {
                            if (dCat.info.event_value == iKind || iKind == 0)
                                result += 1;
                        }
                    }
                }
            }
        }

        return result;
    }

    public int GetWallsCount(int val, bool iSmall)
    {
        // val = 1 - not bounded, 2 - bounded, 3 - all
        int result = 0;


        for (int x = 1; x < width - 1; x++)
        {
            for (int y = 1; y < height - 1; y++)
            {
                if (ObjectCreatedAndActive(x, y))
                {
                    s_Object sObj = Map[x, y].sObj;
                    if (sObj.objType == 7)
                    {
                        if (!sObj.small || iSmall)
                        {
                            // A val outside 1 to 3 matches nothing, so the method returns 0.
                            if ((val == 1 && !sObj.bounded) || (val == 2 && sObj.bounded) || val == 3)
                                result += 1;
                        }
                    }
                }
            }
        }

        return result;
    }

    public int GetWallIndex(int loc, int iX, int iY, bool iBounded)
    {
        return 23;
    }

    /// <summary>
    /// A platform counts as present when its SpriteRenderer is enabled, or when it carries a sea
    /// nestling even with the renderer hidden. A platform with no SpriteRenderer never counts. The
    /// indices must lie inside Map.
    /// </summary>
    public bool PlatformCreatedAndEnabled(int iX, int iY)
    {
        bool result = false;
        s_Platform platform = Map[iX, iY];
        if (platform != null)
        {
            SpriteRenderer sr = platform.GetComponent<SpriteRenderer>();
            if (sr != null)
            {
                if (sr.enabled || platform.pSeaNestling != null)
                    result = true;
            }
        }

        return result;
    }

    /// <summary>
    /// Returns false for null cells, such as border cells and gaps, and for platforms with no
    /// object attached.
    /// </summary>
    public bool ObjectCreatedAndActive(int iX, int iY)
    {
        bool result = false;
        if (Map[iX, iY] != null && Map[iX, iY].objObj != null && Map[iX, iY].objObj.activeSelf)
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Returns false only when the cell holds an active object that is not small. Empty, missing
    /// and small cases all count as true.
    /// </summary>
    public bool ObjectDisabledOrSmall(int iX, int iY)
    {
        bool result = true;
        if (Map[iX, iY] != null && Map[iX, iY].objObj != null && Map[iX, iY].objObj.activeSelf)
        {
            if (Map[iX, iY].sObj.small)
                result = true;
            else
                result = false;
        }
        return result;
    }

    /// <summary>
    /// Returns true only when the cell holds an active object of exactly this type and kind.
    /// </summary>
    private bool CheckFigure(int iX, int iY, int iObjType, int iObjKind)
    {
        bool result = false;
        if (ObjectCreatedAndActive(iX, iY) && Map[iX, iY].sObj.objType == iObjType && Map[iX, iY].sObj.kind == iObjKind)
            result = true;
        return result;
    }

    /// <summary>
    /// Uses missionKind to pick a pattern, and the object type is 20 plus the pattern. Each part
    /// must have its own kind, starting from 0 at the anchor cell, which is the one with the
    /// smallest x and y. Any missionKind outside 1 to 5 does nothing.
    /// </summary>
    public void CheckFigures()
    {
        if (sLevOpt.mission != TMission.Figure)
            return;

        int pattern = sLevOpt.missionKind;

        switch (pattern)
        {
            case 1:
                {
                    int objGroupKind = 21;

                    for (int x = 1; x < width - 1; x++)
                    {
                        for (int y = 1; y < height - 1; y++)
                        {
                            // Three in a row horizontally, with kinds 0, 1 and 2. At x = width -
                            // 2, the x + 1 test reaches the null border and returns false, and &&
                            // stops there, so x + 2 never leaves the array.
                            if (CheckFigure(x, y, objGroupKind, 0) && CheckFigure(x + 1, y, objGroupKind, 1) && CheckFigure(x + 2, y, objGroupKind, 2))
                            {
                                CompleteFigure(x, y);
                            }
                        }
                    }
                }
                break;
            case 2:
                {
                    int objGroupKind = 22;

                    for (int x = 1; x < width - 1; x++)
                    {
                        for (int y = 1; y < height - 1; y++)
                        {
                            // A 2 by 2 square whose kinds run 0, 1 along the first line and 2, 3
                            // along the next.
                            if (CheckFigure(x, y, objGroupKind, 0) && CheckFigure(x + 1, y, objGroupKind, 1) && CheckFigure(x, y + 1, objGroupKind, 2) && CheckFigure(x + 1, y + 1, objGroupKind, 3))
                            {
                                CompleteFigure(x, y);
                            }
                        }
                    }
                }
                break;
            case 3:
                {
                    int objGroupKind = 23;

                    for (int x = 1; x < width - 1; x++)
                    {
                        for (int y = 1; y < height - 1; y++)
                        {
                            // Three in a column, with kinds 0, 1 and 2 going down by y. The border
                            // row stops the check the same way as the horizontal case.
                            if (CheckFigure(x, y, objGroupKind, 0) && CheckFigure(x, y + 1, objGroupKind, 1) && CheckFigure(x, y + 2, objGroupKind, 2))
                            {
                                CompleteFigure(x, y);
                            }
                        }
                    }
                }
                break;
            case 4:
                {
                    int objGroupKind = 24;

                    for (int x = 1; x < width - 1; x++)
                    {
                        for (int y = 1; y < height - 1; y++)
                        {
                            if (CheckFigure(x, y, objGroupKind, 0) && CheckFigure(x + 1, y, objGroupKind, 1) && CheckFigure(x + 2, y, objGroupKind, 2))
                            {
                                CompleteFigure(x, y);
                            }
                        }
                    }
                }
                break;

            case 5:
                {
                    int objGroupKind = 25;

                    for (int x = 1; x < width - 1; x++)
                    {
                        for (int y = 1; y < height - 1; y++)
                        {
                            if (CheckFigure(x, y, objGroupKind, 0) && CheckFigure(x, y + 1, objGroupKind, 1) && CheckFigure(x, y + 2, objGroupKind, 2))
                            {
                                CompleteFigure(x, y);
                            }
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Spawns the match effect at the anchor object's position. s_Prefabs.instance.pFigure_Animator
    /// is indexed by missionKind, so it needs an entry at every kind a level uses. Without an
    /// s_Figure component, the effect stays at the anchor and no animation is started.
    /// </summary>
    public void CompleteFigure(int iX, int iY)
    {
        s_Platform platform = Map[iX, iY];
        Transform tr = platform.sObj.tr;

        int pattern = sLevOpt.missionKind;
        GameObject go = Instantiate(s_Prefabs.instance.pFigure_Animator[pattern].parts[0].match, tr.position, Quaternion.identity);
        s_Figure sFigure = go.GetComponent<s_Figure>();
        if (sFigure != null)
        {
            go.transform.position = tr.position + sFigure.offSet;
            sFigure.StartMatchAnimation(platform.sObj);
        }
    }

    /// <summary>
    /// Returns false only when the level turns off MultiplyMovesAbility and s_Game still reports
    /// moved objects. Otherwise a new move is allowed.
    /// </summary>
    public bool CheckForMultiplyMovesAbility()
    {
        bool result = true;

        if (!sLevOpt.MultiplyMovesAbility)
        {
            int cnt = s_Game.instance.GetMovedObjectsCount();
            if (cnt > 0)
                result = false;
        }

        return result;
    }

    /// <summary>
    /// Returns the percentage of ordinary playable cells that are clean, as 100 minus the
    /// percentage that are occupied. With 40 cells and 10 occupied it returns 100 - 25 = 75. When
    /// there is no such cell it returns 0.
    /// </summary>
    public int GetLevelCleanness()
    {
        int count = 0;
        int notClean = 0;

        for (int x = 1; x < width - 1; x++)
        {
            for (int y = 1; y < height - 1; y++)
            {
                if (PlatformCreatedAndEnabled(x, y))
                {
                    // Uses the same special-tile exclusions as the free-cell searches, so bosses,
                    // gates, snow, arrows, lifts and tiles 21 and 31 don't affect the score.
                    if (!Map[x, y].boss && Map[x, y].sGate == null && !Map[x, y].snowPlace && !Map[x, y].arrow && !Map[x, y].lift && Map[x, y].kind != 21 && Map[x, y].kind != 31)
                    {
                        count += 1;
                        if (!thisCellIsEmpty(x, y))
                            notClean += 1;
                    }
                }
            }
        }

        if (count != 0)
        {
            // Integer division truncates. With 3 occupied cells out of 40, 300 / 40 gives 7, so
            // the result is 93.
            return (100 - (100 * notClean) / count);
        }

        return 0;
    }

    /// <summary>
    /// Small objects count as empty, matching how the count methods leave small objects out unless
    /// asked.
    /// </summary>
    bool thisCellIsEmpty(int iX, int iY)
    {
        bool result = true;
        if (ObjectCreatedAndActive(iX, iY))
        {
            if (!Map[iX,iY].sObj.small)
                result = false;
        }

        return result;
    }
}
