// Stand-in for the mesh baker: keeps which objects the combined mesh leaves out, so the start can show them.
using System.Collections.Generic;
using UnityEngine;

public class MB3_MeshBaker : MonoBehaviour
{
    GameObject[] toShow, toHide;
    public HashSet<GameObject> hidden = new();

    public void ShowHide(GameObject[] show, GameObject[] hide)
    {
        toShow = show;
        toHide = hide;
    }
    public void ApplyShowHide()
    {
        hidden.ExceptWith(toShow ?? new GameObject[0]);
        hidden.UnionWith(toHide ?? new GameObject[0]);
    }
}
