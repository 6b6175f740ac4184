/*
 * Copies the sprite and rotation of the parent platform's pSeaNestling onto this renderer every
 * frame, drawn one sorting order above it. Awake requires a parent with s_Platform and
 * pSeaNestling; setting initialized to false, as s_SeaNestling does before destroying that object,
 * stops the copying.
 */
using UnityEngine;

public class s_SeaNestling_light : MonoBehaviour
{
	private Transform tr;
	private Transform snTr;
	private SpriteRenderer sprRend;
	private SpriteRenderer pSprRend;
    [HideInInspector] public bool initialized = false;

	void Awake()
	{
	    tr = transform;
	    sprRend = GetComponent<SpriteRenderer>();

	    Transform parentTr = transform.parent;
        s_Platform sPlatform = parentTr.GetComponent<s_Platform>();

	    pSprRend = sPlatform.pSeaNestling.GetComponent<SpriteRenderer>();
	    snTr = sPlatform.pSeaNestling.transform;

	    if (sprRend != null && pSprRend != null && snTr != null)
	    {
	        initialized = true;
	        sprRend.sortingOrder = pSprRend.sortingOrder + 1;
	    }
	}

    void Update()
    {
        if (initialized)
        {
            sprRend.sprite = pSprRend.sprite;
            tr.rotation = snTr.rotation;
        }
    }
}
