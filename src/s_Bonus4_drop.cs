/*
 * A paint drop that flies along a raised arc to one bird and then repaints it through
 * Kill("color", ...). s_Game.dropsCount counts live drops. Each drop adds one on start and removes
 * one once its four particle systems are empty, and the drop that brings the count to zero calls
 * DoMatchObjects(false).
 */
using UnityEngine;

public class s_Bonus4_drop : MonoBehaviour {
	
	public float speed = 1f;
	
	private TPoint vA;
	private TPoint vB;
	
	private Vector2 A;
	private Vector2 B;
	private Vector2 C;

	private float timeCounter;
	private bool isFinished;
	private int color;
	private Vector3 newPos;
	private Vector3 diff;

	private Transform tr;
	private s_Level slevel;
	private s_Game sGame;

	public GameObject fx_obj;
	
	public GameObject fx_1;
	private ParticleSystem ps_1;
	
	public GameObject fx_2;
	private ParticleSystem ps_2;
	
	public GameObject fx_3;
	private ParticleSystem ps_3;
	
	public GameObject fx_4;
	private ParticleSystem ps_4;
	
	
	public void StartDrop (TPoint iA, TPoint iB, int iColor)
	{
		slevel = s_Level.instance;
		sGame = s_Game.instance;
		tr = transform;
		ps_1 = fx_1.GetComponent<ParticleSystem>();
		ps_2 = fx_2.GetComponent<ParticleSystem>();
		ps_3 = fx_3.GetComponent<ParticleSystem>();
		ps_4 = fx_4.GetComponent<ParticleSystem>();

		vA = iA;
		vB = iB;
		color = iColor;
		
		A = slevel.Map[vA.X,vA.Y].tr.position;
		// The arc starts from the drop's own spawn position.
		A = tr.position;
		
		C = slevel.Map[vB.X,vB.Y].tr.position;
		
		// The control point is the midpoint raised 5 units, so the curve bulges upward in Y.
		B = Vector3.Lerp(A,C,0.5f)+new Vector3(0,5,0);
		
		timeCounter = 0;
		sGame.dropsCount++;
		
		gameObject.SetActive(true);
	}

	void Update ()
	{
		
		if (!isFinished)
		{
			if (timeCounter>=1)
			{
				s_Player.award_BirdsPainted++;
				slevel.Map[vB.X,vB.Y].sObj.Kill("color",color);
				isFinished = true;
				ps_1.Stop();
				fx_obj.SetActive(true);
				s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_paint_drop);
			}
			else
			{
				timeCounter+=Time.deltaTime*speed;
				newPos = F.AS_BezierCurve(A,B,C,timeCounter);
				
				// The heading comes from the step between the old and new positions, so the sprite
				// faces along its motion.
				diff = newPos-tr.position;
				diff.Normalize();
				float angle = Mathf.Atan2(diff.y,diff.x)*Mathf.Rad2Deg;
				
				tr.rotation = Quaternion.Euler(tr.rotation.eulerAngles.x,tr.rotation.eulerAngles.y,angle-90);
				tr.position = newPos;
			}
		}
		else if (ps_1.particleCount+ps_2.particleCount+ps_3.particleCount+ps_4.particleCount<=0)
		{
			// Destroy takes effect at the end of the frame, so the counter update below still
			// runs.
			Destroy(gameObject);
			sGame.dropsCount--;
			if (sGame.dropsCount<=0) {
				sGame.DoMatchObjects(false);
			}
		}
	
	}
}
