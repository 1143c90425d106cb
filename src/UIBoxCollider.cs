/*
 * Sizes a BoxCollider, adding one if it is missing, to its RectTransform's width and height with a
 * depth of 1, on Awake and every frame.
 */
using UnityEngine;

public class UIBoxCollider : MonoBehaviour
{
    BoxCollider box;
    RectTransform t;
    void Awake()
    {
        box = GetComponent<BoxCollider>();
        if (null == box)
        {
            box = gameObject.AddComponent<BoxCollider>();
        }
        t = GetComponent<RectTransform>();
        Update();
    }

    public void Update()
    {
        Vector3 s = new Vector3(t.sizeDelta.x, t.sizeDelta.y, 1);
        // The size is assigned only when it differs.
        if (box.size != s)
        {
            box.size = s;
        }
    }
}
