/*
 * Plays an intro for Figure missions in which figure pieces fly onto the board objects they stand
 * for. Start destroys the figure outside a Figure mission, in edit mode or when the debug flag is
 * set. Otherwise it hides every board object of types 20 to 25 and gives it to the part indexed by
 * its kind. Each part calls FlyingPartPlaced once it lands. When the count reaches zero, the
 * figure is destroyed and object generation, cat generation and the tutorial check run.
 */
using UnityEngine;

public class s_FigureStart : MonoBehaviour {

	public s_FigureStart_part[] parts;
	public ParticleSystem fx0;
	public Animation anim;
	[HideInInspector]public int flyingParts = 777;
	
	void Start () {
		if (s_Common.editLevelMode || s_Level.instance.sLevOpt.mission != TMission.Figure || s_Common.debugFigureAnimationDisabled) {
			Destroy (this.gameObject);
			return;
		}
		// Set here and cleared in FlyingPartPlaced, so it stays 1 for the whole intro.
		s_Common.isStartFigureAnimation = 1;
		s_Game.instance.figureInstance = this;
		InitializeFlyingParts ();
	}
	
	public void InitializeFlyingParts () {
		int flyingParts = 0;
		s_Level sLevel = s_Level.instance;
		int mapWidth = sLevel.width;
		int mapHeight = sLevel.height;
		int pX, pY, kind;
		// Border cells are skipped: x runs from 1 to width-2 and y from 1 to height-2.
		for(pX = 1; pX < mapWidth-1; pX++) {
			for(pY = 1; pY < mapHeight-1; pY++) {
				if (sLevel.ObjectCreatedAndActive(pX, pY)) {					
					s_Platform sPl = sLevel.Map[pX, pY];
					if (sPl.sObj.objType >= 20 && sPl.sObj.objType <= 25) {
						kind = sPl.sObj.kind;
						// kind is used directly as an index, so every kind found must be a valid
						// index into parts.
						parts[kind].InitializePart (sPl);
						flyingParts++;
					}
				}
			}
		}
		// The scanned count replaces the field's initial value, and each counted part is expected
		// to report back once.
		this.flyingParts = flyingParts;
	}
	
	public void StartAnimation () {
		anim.Play ("figure_start");
		s_Audio.instance.PlaySfx (s_Audio.instance.sfx.sfx_figure, s_Audio.instance.clips.clip_figure[0]);
	}
	
	public void StartFlyingParts() {
		fx0.Stop ();
		int partsCt = parts.Length;
		for(int i=0; i<partsCt; i++) {
			parts[i].StartFlyingToPlatform();
		}
	}
	
	public void FlyingPartPlaced () {
		this.flyingParts--;
		// Checking with <= 0 makes the teardown run on the call that brings the count to zero.
		if (this.flyingParts <= 0) {
			Destroy (this.gameObject);
			s_Common.isStartFigureAnimation = 0;
			s_Game.instance.GenerateNewObjects ();
			s_Game.instance.GenerateNewCats ();
			s_Tutorial.CheckForTutorial ();
		}
	}
	
}
