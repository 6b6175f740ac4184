/*
 * Holds Inspector-assigned prefabs and animator sets and exposes them through the static instance
 * set in Awake. Code that reads them, such as the editor input indexing pObjectsIdleAnimators by
 * prefab index, must run after Awake.
 */
using UnityEngine;

public class s_Prefabs : MonoBehaviour
{
	public static s_Prefabs instance = null;

	public s_Object[] pObjectsIdleAnimators;
	public TBirdAnimators[] pBirds_Animators;
	public TBonusAnimators[] pBonuses_Animators;

	public GameObject pBirds_Burn;
	public GameObject pBirds_Unbound;
	public TCatAnimators[] pCats_Animators;
	public Sprite[] pDropBubbles;
	public TEnergyBlockAnimator pEnergyBlock_Animator;
	public TKeyAnimator[] pKey_Animators;
	public TNestlingAnimator[] pNestling_Animators;
	public TSeaNestlingAnimator pSeaNestling_Animator;
	public TExtinguisherAnimator pExtinguisher_Animator;
    
    public TFigureAnimator[] pFigure_Animator;

	public TShovelAnimator pShovel_Animator;
    public TFoodAnimator pFood_Animator;
    public TSnowBallAnimator pSnowBall_Animator;

	void Awake()
	{
		instance = this;
	}
}
