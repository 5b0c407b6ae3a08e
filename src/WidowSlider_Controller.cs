/*
 * Each enable shifts winTr down by 700 units, and repeated enables add up.
 */
using UnityEngine;
using UnityEngine.UI;

public class WidowSlider_Controller : MonoBehaviour
{
    public Transform winTr;

    private void OnEnable()
    {
        winTr.position -= Vector3.up * 700;
    }
}
