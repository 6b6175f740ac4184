/*
 * Represents one grid cell of the level: it stores its grid coordinates, kind and flags, owns the
 * child object and its s_Object, and manages a fading highlight sprite. SetPlatform fills any
 * missing references itself, so it can run before Start, and creates the light and moveFx children
 * outside edit mode. OnClick turns a click into a game action based on the checked cell in s_Game
 * (checked_x and checked_y, with -1 marking none): selecting a movable object, unchecking it or
 * moving a lift, or finding a path and moving the checked object here. The Check methods use that
 * same checked cell to decide whether this platform may be lit or entered.
 */
using UnityEngine;

public class s_Platform : MonoBehaviour
{
	public int pX;
	public int pY;
	public int kind;
	[HideInInspector] public Vector3 lineOffSet = new Vector3( 0f, 0f, 0f );

	/// <summary>
	/// Current alpha of the highlight; DoLight raises it to maxLight, and UpdateLight lowers it to
	/// zero and then hides objLight.
	/// </summary>
	private float lightLevel;

	public bool wallProhibition;
	public bool arrow;
	public bool lift;
	public bool seaNestling;
	public bool boss;
    public bool snowPlace;

    public int matchAnimation; // 0 - none, 1 - open, 2 - close
	public float maxLight = 1f;
	public Sprite pReactorClosedSprite;
	public GameObject pReactorClosedLightedObj;
	public GameObject pSeaNestling;

	[HideInInspector] public s_Level sLevel;
	[HideInInspector] public SpriteRenderer sprRend;
	[HideInInspector] public Transform tr;
	[HideInInspector] public GameObject objObj;
	[HideInInspector] public s_Object sObj;
	[HideInInspector] public GameObject objLight;
	[HideInInspector] public SpriteRenderer sprLight;
	[HideInInspector] public GameObject objMoveFx;
	[HideInInspector] public Renderer rendMoveFx;
	/// <summary>
	/// When set, CheckCatShadow restricts which checked objects may move here.
	/// </summary>
	[HideInInspector] public GameObject newcat; // 03.12.16 - заменена переменная на новый объект catShadow

	public s_Gate sGate;
	public GameObject pLight;
	public GameObject pMoveFx;

	/// <summary>
	/// True only for an existing platform whose sprite renderer is enabled; a null platform and a
	/// hidden sprite both count as absent.
	/// </summary>
	public static bool PlatformCreatedAndEnabled( s_Platform sPl )
	{
		bool result = false;
		if (sPl != null)
		{
			if (sPl.sprRend.enabled == true)
			{
				result = true;
			}
		}

		return result;
	}


	public static bool ClosingReactor( s_Platform sPl )
	{
		bool result = false;
		if (sPl != null)
		{
			if (sPl.matchAnimation == 2)
			{
				result = true;
			}
		}

		return result;
	}

	/// <summary>
	/// Start overwrites the references unconditionally and finds the object child by the name
	/// object, while SetPlatform looks for the Object tag.
	/// </summary>
	void Start()
	{
		tr = transform;

		sprRend = GetComponent<SpriteRenderer>();
		Transform trT = transform.Find( "object" );
		if (trT != null)
		{
			objObj = trT.gameObject;
            if (objObj != null)
            {
				sObj = objObj.GetComponent<s_Object>();
            }
		}

		sLevel = s_Level.instance;

		lightLevel = 0f;
		// matchAnimation starts at 0 regardless of the Inspector value.
		matchAnimation = 0;
	}

	void Update()
	{
		UpdateLight();
	}

	public void OnClick()
	{
		sLevel = s_Level.instance;
		if (!s_Tutorial.CheckForTutorialAction( TTutorialAction.LevelClick, this )) { return; }

		// An object counts as present only when it is active, not small and not growing; otherwise
		// the platform is treated as empty.
		if (objObj.activeSelf == true    &&    sObj.small == false    &&    sObj.growing == false)		// Если на платформе есть подвижный оюъект ( и он в активном состоянии )
		{

			// Clicking the already checked object unchecks it; on a lift this also updates the
			// lift, rematches objects, counts a player move and refreshes the task panel.
			if (sObj.pX == s_Game.instance.checked_x    &&    sObj.pY == s_Game.instance.checked_y)
			{
				s_Game.instance.UnCheckObject();
				if (lift == true)
				{
					s_Game.instance.UpdateLift( pX, pY );
					s_Game.instance.DoMatchObjects( true, true );
					s_Player.moves++;
					s_Game_GUI.instance.UpdatePanelTask1( false );
				}
				return;
			}

			// Bounded or growing objects skip every rule below, so the click does nothing.
			if (sObj.bounded == false    &&    sObj.growing == false)
			{
				// Objects of these types are selectable: when idle (animStage 0) this cell becomes
				// the checked one, and a click during animation is ignored; either way the move
				// rules below are not reached.
				if (sObj.objType == 1 || sObj.objType == 2 || sObj.objType == 4 || sObj.objType == 6 || sObj.objType == 10 || sObj.objType == 11 || sObj.objType == 13
					|| sObj.objType == 15 || sObj.objType == 16 || sObj.objType == 18 || sObj.objType == 20 || sObj.objType == 21 || sObj.objType == 22 || sObj.objType == 23 || sObj.objType == 24  || sObj.objType == 25)
				{
					if (sObj.animStage == 0)
					{
						s_Game.instance.checked_x = pX;
						s_Game.instance.checked_y = pY;
						sObj.OnClick();
					}
					return;
				}

				// Each remaining rule pairs this platform's kind, object type or flag with the
				// checked object's type. If no one else is heading here and a path exists, it
				// sends the checked object along that path and unchecks it; a failed path leaves
				// it checked.
				if (kind == 21 && sLevel.GetObjectType( s_Game.instance.checked_x, s_Game.instance.checked_y ) == 10) // Моем реактор бомбочкой
				{
                    if (s_Game.instance.NoOneMoveToThisPlace(pX, pY))
                    {
                        TAlgResult sResult = new TAlgResult();
                        sResult = s_Algorithms.instance.FindPath(F.Point(s_Game.instance.checked_x, s_Game.instance.checked_y), F.Point(pX, pY));
                        if (sResult.PathWasFound)
                        {
                            s_Object sObjBomb = sLevel.Map[s_Game.instance.checked_x, s_Game.instance.checked_y].sObj;
                            sObjBomb.StartMovingObject(sResult.Path);
                            s_Game.instance.UnCheckObject();
                        }
                    }
                    return;
				}

				// Here the object kinds must also match, not just the types.
				if (sObj.objType == 3 && sLevel.GetObjectType( s_Game.instance.checked_x, s_Game.instance.checked_y ) == 2 // Моем элемент гнезда змей или пауков - тянем аватара
					&& sLevel.GetObjectKind( s_Game.instance.checked_x, s_Game.instance.checked_y ) == sObj.kind)
				{
					if (s_Game.instance.NoOneMoveToThisPlace( pX, pY ))
					{
						TAlgResult sResult = new TAlgResult();
						sResult = s_Algorithms.instance.FindPath( F.Point( s_Game.instance.checked_x, s_Game.instance.checked_y ), F.Point( pX, pY ) );
						if (sResult.PathWasFound)
						{
							s_Object sObjNestling = sLevel.Map[s_Game.instance.checked_x, s_Game.instance.checked_y].sObj;
							sObjNestling.StartMovingObject( sResult.Path );
							s_Game.instance.UnCheckObject();
						}
					}
					return;
				}

				if (sObj.objType == 12 && sLevel.GetObjectType( s_Game.instance.checked_x, s_Game.instance.checked_y ) == 13)	// Когда моем огнетушитель - тянем аватара
				{
					if (s_Game.instance.NoOneMoveToThisPlace( pX, pY ))
					{
						TAlgResult sResult = new TAlgResult();
						sResult = s_Algorithms.instance.FindPath( F.Point( s_Game.instance.checked_x, s_Game.instance.checked_y ), F.Point( pX, pY ) );
						if (sResult.PathWasFound)
						{
							s_Object sObjFlamed = sLevel.Map[s_Game.instance.checked_x, s_Game.instance.checked_y].sObj;
							sObjFlamed.StartMovingObject( sResult.Path );
							s_Game.instance.UnCheckObject();
						}
					}
					return;
				}

				if (sObj.objType == 14 && sLevel.GetObjectType( s_Game.instance.checked_x, s_Game.instance.checked_y ) == 15 // Когда моем ящик - тянем аватара
					)
				{
					if (s_Game.instance.NoOneMoveToThisPlace( pX, pY ))
					{
						TAlgResult sResult = new TAlgResult();
						sResult = s_Algorithms.instance.FindPath( F.Point( s_Game.instance.checked_x, s_Game.instance.checked_y ), F.Point( pX, pY ) );
						if (sResult.PathWasFound)
						{
							s_Object sObjBox = sLevel.Map[s_Game.instance.checked_x, s_Game.instance.checked_y].sObj;
							sObjBox.StartMovingObject( sResult.Path );
							s_Game.instance.UnCheckObject();
						}
					}
					return;
				}

				if (boss == true && sLevel.GetObjectType( s_Game.instance.checked_x, s_Game.instance.checked_y ) == 16 // снегомен - для уровней в которых нужно его строить правее - на холме
					)
				{
					if (s_Game.instance.NoOneMoveToThisPlace( pX, pY ))
					{
						TAlgResult sResult = new TAlgResult();
						sResult = s_Algorithms.instance.FindPath( F.Point( s_Game.instance.checked_x, s_Game.instance.checked_y ), F.Point( pX, pY ) );
						if (sResult.PathWasFound)
						{
							s_Object sObjBox = sLevel.Map[s_Game.instance.checked_x, s_Game.instance.checked_y].sObj;
							sObjBox.StartMovingObject( sResult.Path );
							s_Game.instance.UnCheckObject();
						}
					}
					return;
				}

			    if (snowPlace == true && sLevel.GetObjectType( s_Game.instance.checked_x, s_Game.instance.checked_y ) == 18) // снегомен - для уровней в которых нужно его строить левее - в сугроб
			    {
			        if (s_Game.instance.NoOneMoveToThisPlace( pX, pY ))
			        {
			            TAlgResult sResult = new TAlgResult();
			            sResult = s_Algorithms.instance.FindPath( F.Point( s_Game.instance.checked_x, s_Game.instance.checked_y ), F.Point( pX, pY ) );
			            if (sResult.PathWasFound)
			            {
			                s_Object sObjBox = sLevel.Map[s_Game.instance.checked_x, s_Game.instance.checked_y].sObj;
			                sObjBox.StartMovingObject( sResult.Path );
			                s_Game.instance.UnCheckObject();
			            }
			        }
			        return;
			    }

			}
		}
		else // Если на платформе нет подвижного объекта
		{
			// An empty platform is entered only if the level allows another move and every Check
			// rule passes; CheckGate is called with the prohibition test on.
			if (gameObject.activeSelf == true    &&    sLevel.CheckForMultiplyMovesAbility() == true
				&& CheckGate( true ) == true && CheckReactor() == true && CheckSeaNestling() == true && CheckBoss() == true && CheckSnow() == true  && CheckCatShadow() == true
				)
			{
				// With nothing checked, only UnCheckObject runs.
				if (s_Game.instance.checked_x != -1     &&     s_Game.instance.checked_y != -1)
				{
					if (s_Game.instance.NoOneMoveToThisPlace( pX, pY ) && sObj.growing == false)
					{
						TAlgResult sResult = new TAlgResult();
						sResult = s_Algorithms.instance.FindPath( F.Point( s_Game.instance.checked_x, s_Game.instance.checked_y ), F.Point( pX, pY ) );
						if (sResult.PathWasFound)
						{
							// This local sObj is the checked object, not this platform's own.
							s_Object sObj = sLevel.Map[s_Game.instance.checked_x, s_Game.instance.checked_y].sObj;
							sObj.StartMovingObject( sResult.Path );
						}
					}
				}
				// The checked object is unchecked whether or not a path was found, unlike in the
				// occupied-platform branch.
				s_Game.instance.UnCheckObject();
			}
		}
	}

	/// <summary>
	/// Sets the highlight to full and shows it; UpdateLight then fades it, so calling DoLight on
	/// every hovered frame keeps it lit.
	/// </summary>
	public void DoLight()
	{
		if (CheckLight() == true)
		{
			lightLevel = maxLight;
			// objLight is created by SetPlatform outside edit mode.
			objLight.SetActive( true );

    		if (sGate != null)
    		{
    			sGate.LightUp();
    		}
		}
	}


	/// <summary>
	/// Type-7 objects never light. The other flag uses the same gate, reactor, sea-nestling, boss,
	/// snow and path rules as a click.
	/// </summary>
	bool CheckLight() // Этот метод проверяет - нужно ли подсвечивать данную платформу при наведении на нее курсором или куда угодно
	{
		bool flag = true;


		if (objObj.activeSelf == true    &&    sObj.small == false    &&    sObj.growing == false    &&    sObj.objType == 7)
		{
			flag = false;
		}


		// The else-if chain stops at the first failing rule; the type check above sets flag
		// independently of it.
		if (CheckGate( true ) == false)
		{
			flag = false;
		}
		else if (CheckReactor() == false)
		{
			flag = false;
		}
		else if (CheckSeaNestling() == false)
		{
			flag = false;
		}
		else if (CheckBoss() == false)
		{
			flag = false;
		}
		else if (CheckSnow() == false)
		{
			flag = false;
		}
		else if (CheckCatShadow() == false)
		{
			flag = false;
		}

        return flag;
	}

	public void ForceBubble()
	{
		if (sObj != null)
		{
			sObj.ForceBubble();
		}
	}

	void UpdateLight()
	{
		if (objLight != null)
		{
			if (objLight.activeSelf == true)
			{
				if (lightLevel > 0f)
				{
					// A full level of 1 lasts 1/platforms_fade_out_speed seconds, for example half
					// a second at speed 2; on reaching zero it is clamped and objLight is hidden.
					lightLevel -= Time.deltaTime*s_Const.platforms_fade_out_speed;
					if (lightLevel <= 0f)
					{
						lightLevel = 0f;
						objLight.SetActive( false );
					}
					sprLight.color = new Color( 1f, 1f, 1f, lightLevel );
				}
			}
		}
	}

    /// <summary>
    /// Prepares the platform for grid cell (iX, iY). It fills missing references, taking objObj
    /// from the last child tagged Object, records lineOffSet, and initialises the object with this
    /// platform.
    /// </summary>
    public void SetPlatform(int iX, int iY)
    {
        if (tr == null)
        {
            tr = transform;
        }
        if (sprRend == null)
        {
            sprRend = GetComponent<SpriteRenderer>();
        }
        if (objObj == null)
        {
            Transform[] trs = GetComponentsInChildren<Transform>();
            foreach (Transform ctr in trs)
            {
                if (ctr.tag == "Object")
                {
                    objObj = ctr.gameObject;
                }
            }
        }

        pX = iX;
        pY = iY;

        // Requires a parent transform, whose local position becomes lineOffSet.
        lineOffSet = tr.parent.localPosition;

        if (objObj != null)
        {
            sObj = objObj.GetComponent<s_Object>();
            sObj.Init(this);
        }

        // Outside edit mode the light and moveFx children are created once; if a child named light
        // already exists, only its sprite is refreshed from pLight, and only when sprLight is
        // already set.
        if (!s_Common.editLevelMode)
        {
            Transform trL = tr.Find("light");
            if (trL == null)
            {
                objLight = Instantiate(pLight, transform.position, transform.rotation);
                objLight.transform.parent = tr;
                objLight.name = "light";
                sprLight = objLight.GetComponent<SpriteRenderer>();
                sprLight.sortingOrder = sprRend.sortingOrder + 1;
            }
            else
            {
                if (sprLight != null && pLight != null)
                {
                    sprLight.sprite = pLight.GetComponent<SpriteRenderer>().sprite;
                }
            }

            Transform trM = tr.Find("moveFx");
            if (trM == null)
            {
                // moveFx sits one sorting order above the platform sprite and its fx2 child two
                // above; the light is also one above.
                objMoveFx = Instantiate(pMoveFx, transform.position, Quaternion.identity);
                objMoveFx.transform.parent = tr;
                objMoveFx.name = "moveFx";

                rendMoveFx = objMoveFx.GetComponent<Renderer>();
                rendMoveFx.sortingOrder = sprRend.sortingOrder + 1;

                Transform trM2 = objMoveFx.transform.Find("fx2");
                if (trM2 != null)
                {
                    Renderer rend = trM2.GetComponent<Renderer>();
                    if (rend != null)
                    {
                        rend.sortingOrder = sprRend.sortingOrder + 2;
                    }
                }
            }
        }
	}

	public void UpdateGate()
	{
		if (sGate != null)
		{
			sGate.UpdateGate();
		}	
	}

	/// <summary>
	/// With no gate the check passes, and a closed gate always blocks. An open gate blocks only
	/// when checkForProhibition is set and either the level forbids birds on gates or the checked
	/// object's type is in the listed set.
	/// </summary>
	public bool CheckGate( bool checkForProhibition )
	{
		bool flag = true;

		if (sGate != null)
		{
			if (sGate.opened == false)
			{
				flag = false;
			}
			else
			{
				if (checkForProhibition == true)
				{
					if (s_Level.instance.sLevOpt.BirdsCanMoveOnGates == false)
					{
						flag = false;
					}

					int objType = s_Level.instance.GetObjectType( s_Game.instance.checked_x, s_Game.instance.checked_y );
					// && binds tighter than ||, so objType >= 20 && objType <= 25 forms a single
					// term covering types 20 through 25.
					if (objType == 2 || objType == 10 || objType == 11 || objType == 13 || objType == 15 || objType == 16 || objType == 18 || objType >= 20 && objType <= 25)
					{
						flag = false;
					}
				}
			}
		}

		return flag;
	}

    /// <summary>
    /// When newcat is set and an object is checked, the same type set as in CheckGate blocks the
    /// move.
    /// </summary>
    public bool CheckCatShadow() // метод проверки двигаемся ли мы по тропу
    {
        bool flag = true;

        if (newcat != null  &&  s_Game.instance.checked_x != -1  &&  s_Game.instance.checked_y != -1)
        {
            int objType = s_Level.instance.GetObjectType(s_Game.instance.checked_x, s_Game.instance.checked_y);
			if (objType == 2 || objType == 10 || objType == 11 || objType == 13 || objType == 15 || objType == 16 || objType == 18 || objType >= 20 && objType <= 25)
			{
            	flag = false;
			}
        }

        return flag;
    }

	/// <summary>
	/// Only platforms of kind 21 are restricted: with an object checked, they accept it only if its
	/// objType is 10.
	/// </summary>
	public bool CheckReactor()
	{
		bool flag = true;

		if (s_Game.instance.checked_x != -1 && s_Game.instance.checked_y != -1) // проверка того - есть ли на платформе бомба, с которой можно моть реактор
		{
			if (kind == 21)
			{
				s_Object sObj = sLevel.Map[s_Game.instance.checked_x, s_Game.instance.checked_y].sObj;
                if (sObj.objType == 10)
				{
					flag = true;
				}
				else
				{
					flag = false;
				}
			}
		}

		return flag;
	}

	/// <summary>
	/// Same rule as CheckReactor, for kind 31 and checked type 11.
	/// </summary>
	public bool CheckSeaNestling()
	{
		bool flag = true;
		
		if (s_Game.instance.checked_x != -1 && s_Game.instance.checked_y != -1) // проверка того - есть ли на платформе мойка, с которой можно двигаться в месте расположения морского нестлинга
		{
			if (kind == 31)
			{
				s_Object sObj = sLevel.Map[s_Game.instance.checked_x, s_Game.instance.checked_y].sObj;
				if (sObj.objType == 11)
				{
					flag = true;
				}
				else
				{
					flag = false;
				}
			}
		}
		
		return flag;
	}

    /// <summary>
    /// True only when this platform holds objType 3 and the checked object is objType 2 of the same
    /// kind.
    /// </summary>
    public bool CheckNestling() // Этот метод проверяет - есть ли на платформе объект - нестлинг
    {
        bool flag = false;

            if (s_Game.instance.checked_x != -1 && s_Game.instance.checked_y != -1  &&  sObj.objType == 3)
            {
                s_Object checkedObj = sLevel.Map[s_Game.instance.checked_x, s_Game.instance.checked_y].sObj;
                if (checkedObj.objType == 2)
                {
                    if (sObj.kind == checkedObj.kind)
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else
                {
                    flag = false;
                }
        }

        return flag;
    }

    /// <summary>
    /// True only when this object is type 12 and the checked one is type 13.
    /// </summary>
    public bool CheckFire() // Этот метод проверяет - есть ли на платформе огнетушитель, который можно моть
    {
        bool flag = false;

            if (s_Game.instance.checked_x != -1 && s_Game.instance.checked_y != -1  &&  sObj.objType == 12)
            {
                s_Object sObj = sLevel.Map[s_Game.instance.checked_x, s_Game.instance.checked_y].sObj;
                if (sObj.objType == 13)
                {
                    flag = true;
                }
                else
                {
                    flag = false;
                }
        }

        return flag;
    }

    /// <summary>
    /// True only when this object is type 14 and the checked one is type 15.
    /// </summary>
    public bool CheckBox() // Этот метод проверяет - есть ли на платформе ящик, который можно моть
    {
        bool flag = false;

            if (s_Game.instance.checked_x != -1 && s_Game.instance.checked_y != -1  &&  sObj.objType == 14)
            {
                s_Object sObj = sLevel.Map[s_Game.instance.checked_x, s_Game.instance.checked_y].sObj;
                if (sObj.objType == 15)
                {
                    flag = true;
                }
                else
                {
                    flag = false;
                }
        }

        return flag;
    }

    /// <summary>
    /// Returns false while an object is checked and this platform shows an object of type 20 to 25;
    /// true otherwise.
    /// </summary>
    public bool CheckFigure() // Этот метод проверяет - можно ли использовать снежную фигуру
    {
        bool flag = true;

        if (s_Game.instance.checked_x != -1 && s_Game.instance.checked_y != -1 && objObj.activeSelf == true && sObj.objType >= 20 && sObj.objType <= 25)
        {
			flag = false;
        }

        return flag;
    }

	/// <summary>
	/// A boss platform accepts only a checked object of type 16; other platforms and the
	/// no-selection case pass.
	/// </summary>
	public bool CheckBoss()
	{
		bool flag = true;

		if (s_Game.instance.checked_x != -1 && s_Game.instance.checked_y != -1 && boss == true)
		{
			s_Object sObj = sLevel.Map[s_Game.instance.checked_x, s_Game.instance.checked_y].sObj;
            if (sObj.objType == 16)
			{
				flag = true;
			}
			else
			{
				flag = false;
			}
		}

		return flag;
	}
    
	/// <summary>
	/// Same pattern as CheckBoss, for snowPlace and type 18.
	/// </summary>
	public bool CheckSnow()
	{
	    bool flag = true;

	    if (s_Game.instance.checked_x != -1 && s_Game.instance.checked_y != -1 && snowPlace == true)
	    {
	        s_Object sObj = sLevel.Map[s_Game.instance.checked_x, s_Game.instance.checked_y].sObj;
	        if (sObj.objType == 18)
	        {
	            flag = true;
	        }
	        else
	        {
	            flag = false;
	        }
	    }

	    return flag;
	}

}
