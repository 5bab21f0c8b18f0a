/*
 * Shows a three-step countdown, then runs a callback. The coroutine shows numImage[2], [1] and [0]
 * for one second each, then calls OnEnd and hides itself. While it runs, HidePanel sits on the
 * back stack, so going back stops the count early but still calls OnEnd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class CountBackwards : MonoBehaviour
{
    public Sprite[] numImage;
    private Image image;
    public VoidDelegate OnEnd;
    void Awake()
    {
        image = GetComponent<Image>();
    }

    public void StartCountBackwards(VoidDelegate onend)
    {
        OnEnd = onend;
        gameObject.SetActive(true);
        UIManage.Single.floor3.SetActive(true);
        UIManage.Single.mask3.SetActive(true);
        StartCoroutine(Count());
        StaticData.PushBackStack(HidePanel);
    }

    IEnumerator Count()
    {
        // numImage needs at least three sprites.
        int num = 2;
        image.sprite = numImage[num];
        while (true)
        {
            image.sprite = numImage[num];
            yield return new WaitForSeconds(1);
            num--;
            if (num < 0)
            {
                break;
            }
        }
        OnEnd();
        gameObject.SetActive(false);
        StaticData.PopBackStack();
        UIManage.Single.mask3.SetActive(false);
    }

    public void HidePanel()
    {
        StopAllCoroutines();
        OnEnd();
        UIManage.Single.mask3.SetActive(false);
        gameObject.SetActive(false);
    }
}
