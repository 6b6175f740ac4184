/*
 * One link of a chain lightning. StartLightning finds a nearby bird of the given colour, stretches
 * and rotates the sprite to span the two cells, and kills the target as "shocked". When its timer
 * reaches 1, Update spawns the next link from the target with the next index and the forbidden
 * cells, then fades out. The chain stops when no target is found or the index reaches
 * s_Const.bonus_4_paintdrops_count.
 */
using UnityEngine;
using System.Collections.Generic;

public class s_Bonus3_lightning : MonoBehaviour {
	
	public float startSpeed = 1f;
	public float speedUp = 1f;
	
	private float speed;

	private TPoint A;
	private TPoint B;
	private int color;
	private int index;
	private int soundIndex;
	private int count;
	
	private float timeCounter;
	
	private List<TPoint> prohibitionList;
	
	private bool isKilled;

	private Transform tr;
	private s_Level slevel;
	private Animator anim;

	public void StartLightning(TPoint iPos, int iColor, int iIndex, int iSoundIndex, List<TPoint> iProhibitionList)
	{
		slevel = s_Level.instance;
		anim = GetComponent<Animator>();
		// Copied so that each link extends its own list and the caller's list stays unchanged.
		prohibitionList = new List<TPoint>();
		for (int i=0; i<(iProhibitionList.Count); i++)
		{
			prohibitionList.Add(iProhibitionList[i]);
		}
		
		color = iColor;
		
		A = iPos;
		B = GetNearestBird(A, color);
		
		// (-1,-1) from GetNearestBird means no target, so the link destroys itself and the chain
		// ends.
		if (B.X!=-1)
		{
			GameObject go = slevel.Map[B.X,B.Y].objObj;
			tr = transform;
			count = s_Const.bonus_4_paintdrops_count;
			index = iIndex;
			// Later links run faster. With the default values, index 3 gives speed 4, so that link
			// lasts about a quarter second.
			speed = startSpeed+index*speedUp;
			
			timeCounter = 0;
			
			tr.position = slevel.Map[A.X,A.Y].tr.position;
			float length = Vector2.Distance(tr.position,go.transform.position);
			// The Y scale is half the distance between the cells. dir points from the target back
			// to the start, and subtracting 90 aligns the sprite's local Y axis with it.
			tr.localScale = new Vector2(Random.Range(1.2f,2f),length*0.5f);
			
			Vector2 dir = tr.position-go.transform.position;
			dir.Normalize();
			float angle = Mathf.Atan2(dir.y,dir.x)*Mathf.Rad2Deg;
			tr.rotation = Quaternion.Euler(tr.rotation.eulerAngles.x,tr.rotation.eulerAngles.y,angle-90);

			slevel.Map[B.X, B.Y].sObj.Kill("shocked",iColor);
			gameObject.SetActive(true);

			// Random.Range on ints adds 1 or 2, so sndIndex always differs from the previous
			// link's value mod 3.
			soundIndex = iSoundIndex+Random.Range(1,3);
			int sndIndex = soundIndex%3;
			s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_lightning_target, s_Audio.instance.clips.clip_lightning_target[sndIndex]);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	private bool inProhibitionList(TPoint p)
	{
		bool ret = false;
		int count = prohibitionList.Count;
		
		for (int i=0; i<count; i++)
		{
			if (p==prohibitionList[i])
			{
				ret = true;
				break;
			}
		}
		
		return ret;	
	}
	
	private bool checkCoord(int iX, int iY)
	{
		bool ret = false;
		if (iX>=1 && iX<slevel.width && iY>=1 && iY<slevel.height && slevel.ObjectCreatedAndActive(iX, iY))
		{
			s_Object sObj = slevel.Map[iX, iY].sObj;
			if (sObj.objType == 1 && !sObj.small && !sObj.growing && sObj.kind == color && !inProhibitionList(F.Point(iX,iY)))
			{
				ret = true;
			}			
		}
		return ret;
	}
	
	/// <summary>
	/// Searches square rings of growing radius up to 24 cells. Each j covers the top row, right
	/// column, bottom row and left column, so corner cells are checked twice and can enter the list
	/// twice. The first ring with any match wins, and one entry is picked at random.
	/// </summary>
	private TPoint GetNearestBird(TPoint iPos, int iColor)
	{
		TPoint ret = new TPoint();
		List<TPoint> list = new List<TPoint>();
		
		ret = F.Point(-1,-1);
		
		for (int step=1; step<25; step++)
		{
			bool isFound = false;
			
			for (int j=-step; j<=step; j++)
			{
				if (checkCoord(iPos.X+j,iPos.Y-step))
				{
					isFound = true;
					list.Add(F.Point(iPos.X+j,iPos.Y-step));
				}
				if (checkCoord(iPos.X+step,iPos.Y+j))
				{
					isFound = true;
					list.Add(F.Point(iPos.X+step,iPos.Y+j));
				}
				if (checkCoord(iPos.X+j,iPos.Y+step))
				{
					isFound = true;
					list.Add(F.Point(iPos.X+j,iPos.Y+step));
				}
				if (checkCoord(iPos.X-step,iPos.Y+j))
				{
					isFound = true;
					list.Add(F.Point(iPos.X-step,iPos.Y+j));
				}
			}
			
			if (isFound)
			{
				int index = Random.Range(0, list.Count);
				// A bounded target is added to the forbidden cells so that later links skip it.
				if (slevel.Map[list[index].X, list[index].Y].sObj.bounded) {
					prohibitionList.Add(list[index]);
				}
				ret = list[index];
				break;
			}
			
		}
		
		return ret;
	}
	
	void Update () {
		
		if (!isKilled)
		{
			if (timeCounter>=1)
			{
				timeCounter = 0f;
				index++;

				if (index<count) {
					s_Prefabs spref = s_Prefabs.instance;
					// The new link spawns at this link's position; StartLightning then moves it to
					// B's cell.
					GameObject go = Instantiate(spref.pBonuses_Animators[2].explosion[1],tr.position, Quaternion.identity);
					go.transform.parent = tr.parent;
					
					s_Bonus3_lightning attr = go.GetComponent<s_Bonus3_lightning>();
				
					attr.StartLightning(B,color,index,soundIndex,prohibitionList);
				}
				
				anim.Play("bonus_3_ligthning_fadeout");
				
				isKilled = true;
			}
			else
			{
				timeCounter+=Time.deltaTime*speed;
			}
		}
	
	}

	public void Kill() 
	{
		Destroy(gameObject);
	}

}
