/*
 * Once at Start, stretches this object's local position and scale by the actual screen size
 * divided by the WIDTH and HIGHT reference size, setting z position to 0 and z scale to 1.
 */
using UnityEngine;

public class AdjustScreenSize : MonoBehaviour
{
    public float WIDTH = 360f;
    public float HIGHT = 640f;

    // Use this for initialization
    void Start()
    {
        float width = Screen.width;
        float height = Screen.height;

        float[] ratio = new float[]{
            width / WIDTH,
            height / HIGHT
        };

        // Each axis uses its own ratio, so with 360 by 640 references a 720 by 1280 screen doubles
        // both, while a wider aspect stretches x more than y.
        float x = transform.localPosition.x * ratio[0];
        float y = transform.localPosition.y * ratio[1];
        transform.localPosition = new Vector3(x, y, 0f);

        float w = transform.localScale.x * ratio[0];
        float h = transform.localScale.y * ratio[1];
        transform.localScale = new Vector3(w, h, 1f);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
