/*
 * Triggers a bonus by kind. Kind 1 kills the eight neighbours as "burned", 2 fires four rockets, 3
 * starts a lightning chain, and 4 sends paint drops to birds of other colours. Kinds 1–3 also play
 * a shake on the "Location" animator. A groupColor of 0 is replaced by a random bird kind.
 */
using UnityEngine;
using System.Collections.Generic;

public class s_Bonus_explosion : MonoBehaviour {

	public int kind;
	public int pX;
	public int pY;

	[HideInInspector]
	public int groupColor;

	private s_Level sLevel;

	public void Activate ()
	{
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_bomba_exp);

		s_Player.bonusesUsed++;
		s_Player.award_BonusesActivated++;
		s_Game_GUI.instance.UpdatePanelTask1(false);
		sLevel = s_Level.instance;

		if (kind==1)
		{
			Animator animLoc = GameObject.Find("Location").GetComponent<Animator>();
			animLoc.Play("shake_1");

			// Neighbours without a created, active object are skipped.
			for(int j=0; j<8; j++) {
				if (sLevel.ObjectCreatedAndActive(pX+F.dir8[j].X, pY+F.dir8[j].Y)) {
					sLevel.Map[pX+F.dir8[j].X, pY+F.dir8[j].Y].sObj.Kill("burned",groupColor);
				}
			}
		} else if (kind==2)
		{
			Animator animLoc = GameObject.Find("Location").GetComponent<Animator>();
			animLoc.Play("shake_2");

			for(int j=0; j<4; j++) {
				s_Prefabs spref = s_Prefabs.instance;
				// The random kind is chosen inside the loop, so each rocket may get a different
				// colour.
				int tgroupColor = groupColor;
				if (groupColor==0) {
					tgroupColor = sLevel.GetRandomBirdKind();
				}
				GameObject go = Instantiate(spref.pBonuses_Animators[kind-1].explosion[tgroupColor],sLevel.Map[pX,pY].transform.position, Quaternion.identity);
				go.transform.parent = transform.parent;

				s_Bonus2_rocket attrRocket = go.GetComponent<s_Bonus2_rocket>();
				// j+1 gives the four rockets the values 1 to 4.
				attrRocket.StartFlying(F.Point(pX,pY),j+1);
			}
		} else if (kind==3)
		{
			Animator animLoc = GameObject.Find("Location").GetComponent<Animator>();
			animLoc.Play("shake_3");

			s_Prefabs spref = s_Prefabs.instance;
			GameObject go = Instantiate(spref.pBonuses_Animators[kind-1].explosion[1],sLevel.Map[pX,pY].tr.position, Quaternion.identity);
			go.transform.parent = transform.parent;
			s_Bonus3_lightning attr = go.GetComponent<s_Bonus3_lightning>();

			int tgroupColor = groupColor;
			if (groupColor==0) {
				tgroupColor = sLevel.GetRandomBirdKind();
			}

			// A fresh empty list starts the chain with no forbidden cells, at index 0 and sound
			// index 0.
			attr.StartLightning(F.Point(pX,pY),tgroupColor,0,0,new System.Collections.Generic.List<TPoint>());

		} else if (kind==4) 
		{
			int newColor = groupColor;
			if (groupColor==0) {
				newColor = sLevel.GetRandomBirdKind();
			}

			List<TPoint> list = new List<TPoint>();
			list = sLevel.GetAllBirdsExcludedOneColor(newColor);

			F.Shuffle(ref list);

			int count = list.Count;
			// At most bonus_4_paintdrops_count birds are painted, and the shuffle makes the chosen
			// ones random.
			if (count>s_Const.bonus_4_paintdrops_count) {
				count = s_Const.bonus_4_paintdrops_count;
			}

			for(int i=0; i<count; i++)
			{
				s_Prefabs spref = s_Prefabs.instance;
				// Uses prefab slot 6+newColor-1; for example, colour 2 uses explosion[7].
				GameObject go = Instantiate(spref.pBonuses_Animators[kind-1].explosion[6+newColor-1],sLevel.Map[pX,pY].transform.position, Quaternion.identity);
				go.transform.parent = transform.parent;
				s_Bonus4_drop attr = go.GetComponent<s_Bonus4_drop>();
				attr.StartDrop(F.Point(pX,pY),list[i],newColor);
			}
		}


	}

	public void Kill()
	{
		Destroy(gameObject);
	}
}
