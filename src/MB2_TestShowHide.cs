/*
 * Test driver that hides the listed objects through the mesh baker at frame 100 and shows them
 * again at frame 200, applying each change at once.
 */
using UnityEngine;

/** @cond MB_DEV_SPECIFIC */
public class MB2_TestShowHide : MonoBehaviour
{
    public MB3_MeshBaker mb;
    public GameObject[] objs;

    void Update()
    {
        if (Time.frameCount == 100)
        {
            mb.ShowHide(null, objs);
            mb.ApplyShowHide();
            Debug.Log("should have disappeared");
        }

        if (Time.frameCount == 200)
        {
            mb.ShowHide(objs, null);
            mb.ApplyShowHide();
            Debug.Log("should show");
        }
    }
}
/** @endcond */
