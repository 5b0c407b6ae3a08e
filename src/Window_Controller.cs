/*
 * Fills a reusable dialog with a header, body text and one button per label. Each shown button
 * runs its action and then closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Window_Controller : MonoBehaviour
{
    [SerializeField] private Text headerTxt;
    [SerializeField] private Text windowTxt;
    [SerializeField] private Text[] btnTxt;
	[SerializeField] private Button[] btns;


    public void LoadInfo(string _header, string _text, string[] _labels, UnityAction[] _actions)
	{
		// Listeners are cleared first so actions from earlier calls don't fire too; buttons beyond
		// _labels stay hidden.
		foreach (Button b in btns) {
			b.onClick.RemoveAllListeners();
			b.gameObject.SetActive(false);
		}
        headerTxt.text = _header;
        windowTxt.text = _text;
        for(int i=0;i< _labels.Length; i++)
        {
			btns [i].gameObject.SetActive (true);
            btnTxt[i].text = _labels[i];
            btns[i].onClick.AddListener(_actions[i]);
            btns[i].onClick.AddListener(HideWindow);
        }

    }
    private void HideWindow()
    {
        gameObject.SetActive(false);
    }
}
