using UnityEngine;

public class WintBackMove : MonoBehaviour
{
    private float mover = 0;
    private MeshRenderer myMesh;

    // Use this for initialization
    void Start()
    {
        myMesh = gameObject.GetComponent<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // mover falls by 1 per second, so the x offset grows by 1 per second. After 2.5 seconds it
        // is 2.5, scrolling one tile each second.
        mover -= Time.deltaTime;
        myMesh.material.SetTextureOffset("_MainTex", Vector2.left * mover);
    }
}
