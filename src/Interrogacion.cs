/*
 * Makes a two-material question mark bob upward and fade out, then destroys it.
 */
using UnityEngine;

[System.Serializable]
public class Interrogacion : MonoBehaviour
{
    /// <summary>
    /// Awake takes the first two renderer materials, so the renderer needs at least two.
    /// </summary>
    private Material rojo;
    private Material negro;
    private float startTime;
    private float alpha;
    private float offsetY;
    private float startPos;
    public Material[] mats;

    public virtual void Awake()
    {
        mats = renderer.materials;
        rojo = mats[0];
        negro = mats[1];

        alpha = 255;
        offsetY = 0;
    }

    public virtual void Start()
    {
        startTime = Time.time;
        startPos = transform.position.y;
    }

    public virtual void Update()
    {
        // With t in seconds, y rises by sin t and alpha falls as cos t. At t = π/2, about 1.57 s,
        // alpha reaches 0 at the top of the rise, and the object is destroyed.
        float time = Time.time - startTime;
        alpha = Mathf.Cos(time);
        offsetY = Mathf.Sin(time);
        float y = startPos + offsetY;
        Vector3 pos = transform.position;
        pos.y = y;
        transform.position = pos;

        Color col = rojo.color;
        col.a = alpha;
        rojo.color = col;
        Color col2 = negro.color;
        col2.a = alpha;
        negro.color = col2;
        // The edited materials are written back through the renderer.
        mats[0] = rojo;
        mats[1] = negro;
        transform.renderer.materials = mats;

        if (alpha <= 0)
        {
            Destroy(gameObject);
        }

    }
}
