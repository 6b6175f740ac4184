/*
 * Scrolls the renderer's main texture every frame. The offset on each axis is the elapsed time,
 * times Speed, times SpeedX or SpeedY.
 */
using UnityEngine;

public class s_ScrolledTexture : MonoBehaviour
{
    public float Speed = 0.02f;
    private float timeCounter = 0.0f;
    public float SpeedX;
    public float SpeedY;
    private Material mat;

	void Start ()
    {
        mat = GetComponent<Renderer>().material;
	}
	void LateUpdate ()
    {
        timeCounter += Time.deltaTime * Speed;
        mat.mainTextureOffset = new Vector2(timeCounter * SpeedX, timeCounter * SpeedY);
	}
}
