/*
 * Shows a tip text at full opacity and hides it by setting its alpha to zero two seconds later,
 * using a coroutine run on this manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class YZTipManager : MonoBehaviour
{
    public static YZTipManager Instance { get; private set; }
    void Awake()
    {
        // Each new manager replaces the static reference and also survives scene loads.
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowTip(Text text, string tipStr)
    {
        text.text = tipStr;
        SetAlpha(text, 1f);
        // A second tip within two seconds is hidden by the first timer: tips shown at 0 s and 1.5
        // s both vanish at 2 s.
        Schedule(2f, () =>
        {
            SetAlpha(text, 0);
        }, this);
    }

    void SetAlpha(Text text, float alpha)
    {
        if (null != text)
        {
            Color textColor = text.color;
            textColor.a = alpha;
            text.color = textColor;
        }
    }

    public Coroutine Schedule(float delay, System.Action task, MonoBehaviour behaviour)
    {
        return behaviour.StartCoroutine(DoTask(task, delay));
    }

    IEnumerator DoTask(System.Action task, float delay)
    {
        yield return new WaitForSeconds(delay);
        task();
    }
}
