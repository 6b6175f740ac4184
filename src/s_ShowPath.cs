/*
 * Draws a path as a stream of particles. GenerateEmitters samples positions along the path's cells
 * and picks a colour from the object type. Update emits bursts at random sampled positions every
 * interval, and ClearPath stops emission by zeroing the count.
 */
using UnityEngine;

public class s_ShowPath : MonoBehaviour {
	
	private Vector2[] emitters;
	public ParticleSystem fx;
	public Transform fxTr;
	private int count;
	private float timeCounter;
	
	public	float interval;
		
	public int steps = 10;
	public Color[] colors;
	
	private int pCount = 1;

	public static s_ShowPath instance;
	
	void Start () 
	{
		instance = this;
		fx.playbackSpeed = 12;

	}
	
	void Update () 
	{
		if (count>0)
		{
			timeCounter+=Time.deltaTime;
			if (timeCounter>=interval)
			{
				timeCounter = 0;
				
				// Longer paths emit more, with five particles per path point in each burst.
				int max = pCount*5;
				
				for(int i=0; i<max; i++)
				{
					fxTr.position = emitters[Random.Range(0,count)];
					fx.Emit(1);
				}
			}
		}
	}

	public void GenerateEmitters(TAlgResult iPath, int iObjType, int iKind)
	{
		count = 0;
		emitters = new Vector2[0];
		pCount = iPath.Path.Count;
		
		int s = steps;
		
		float divideF = (float)1/s;
		
		// Each segment gets steps samples at f = 0, 0.1 … 0.9 when steps is 10. A 3-point path
		// therefore yields 20 emitters and never samples its last cell. A single-point path gives
		// 0 emitters, so nothing is emitted.
		count = s*(pCount-1);
		
		emitters = new Vector2[count];
		
		for(int i=0; i<pCount-1; i++)
		{
			float f = 0;
			for (int j=0; j<s; j++)
			{
				Vector2 v1 = s_Level.instance.Map[iPath.Path[i].X, iPath.Path[i].Y].tr.position;
				Vector2 v2 = s_Level.instance.Map[iPath.Path[i+1].X, iPath.Path[i+1].Y].tr.position;
				emitters[j+i*s] = Vector2.Lerp(v1,v2,f);
				f+=divideF;
			}
		}
		
		// Type 1 uses iKind-1. Types not listed here, and type 2 with other kinds, keep colour
		// index 1.
		int index = 1;
		
		if (iObjType==1) {
			index = iKind-1;
		} else if (iObjType==6) {
			index = 6;
		} else if (iObjType==4) {
			index = 7+iKind-1;
		} else if (iObjType==10) {
			index = 2;
		} else if (iObjType==11) {
			index = 0;
		} else if (iObjType==13) {
			index = 0;
		} else if (iObjType==15) {
			index = 2;
		} else if (iObjType==16) {
			index = 0;
		} else if (iObjType==18) {
			index = 7;
		} else if (iObjType==2) {
			if (iKind==1) {
				index = 3;
			} else if (iKind==2) {
				index = 2;
			} else if (iKind==3) {
				index = 5;
			}
		} else if (iObjType==21) {
			index = 2;
		} else if (iObjType==22) {
			index = 0;
		} else if (iObjType==23) {
			index = 0;
		} else if (iObjType==24) {
			index = 2;
		} else if (iObjType==25) {
			index = 5;
		}

		fx.startColor = colors[index];

	}
	
	public void ClearPath() 
	{
		count = 0;
		emitters = new Vector2[0];
		// Also resets the hovered platform to (-1,-1).
		s_Game.instance.overPlatform_x = -1;
		s_Game.instance.overPlatform_y = -1;
	}
}
