/*
 * Rotates announcement text across a panel. Init starts a coroutine that wakes every ShowSysMsgCD
 * seconds and shows the next unshown message from the player's sysMsgAttrib list; once every
 * message has been shown, it picks random ones. Each display scrolls the label across the panel
 * and hides the panel ten seconds later.
 */
using UnityEngine;
using System.Collections;

public class UI_SystemMessage : MonoBehaviour {

    public GameObject panSystemMsg;
    public GameObject labelMsg;

    private int ShowSysMsgCD= 0;
    private static UI_SystemMessage uiSystemMessage;
    public static UI_SystemMessage Instance
    {
        get
        {
            if (uiSystemMessage == null)
            {
                uiSystemMessage = FindObjectOfType<UI_SystemMessage>();
            }
            return uiSystemMessage;
        }
    }
    public void Init()
    {
        // The configured interval has 10 added, so the check below fires only when the stored
        // value is negative.
        ShowSysMsgCD = DataManager.Instance.GetGlobalVarInt("ShowSysMsgCD") + 10;
        if(ShowSysMsgCD < 10)
        {
            Debug.LogError("The ShowSysMsgCD was too shot !");
        }
        StartCoroutine(SetupSystemMessage());
    }

    private void ShowSystemMessage(string msg)
    {
        panSystemMsg.SetActive(true);
        labelMsg.GetComponent<UILabel>().text = msg;

        // Half of the panel width plus the label width places the label just beyond each edge: a
        // 1280 view and a 400 label give 840, so the label tweens from 840 to -840.
        int initX = ((int)panSystemMsg.GetComponent<UIPanel>().GetViewSize().x + labelMsg.GetComponent<UILabel>().width) / 2;
        labelMsg.GetComponent<TweenPosition>().from = new Vector3(initX, 0, 0);
        labelMsg.GetComponent<TweenPosition>().to = new Vector3(-initX, 0, 0);

        labelMsg.GetComponent<UIPlayTween>().Play(true);
        StartCoroutine(HideSystemMessage());
    }

    IEnumerator HideSystemMessage()
    {
        yield return new WaitForSeconds(10);
        labelMsg.GetComponent<UIPlayTween>().resetOnPlay = true;
        panSystemMsg.SetActive(false);
    }

    IEnumerator SetupSystemMessage()
    {
        while (true)
        {
            yield return new WaitForSeconds(ShowSysMsgCD);
            SysMsgAttrib sysMsgAttrib = Global.Instance.newPlayer.sysMsgAttrib;

            if(sysMsgAttrib.sysMsgShowList.Count > 0)
            {
                if (sysMsgAttrib.cusSysMsgShowId < sysMsgAttrib.sysMsgShowList.Count)
                {
                    ShowSystemMessage(sysMsgAttrib.sysMsgShowList[sysMsgAttrib.cusSysMsgShowId]);
                    Global.Instance.newPlayer.sysMsgAttrib.cusSysMsgShowId++;
                }
                else
                {
                    // Random.Range with ints excludes the upper bound, so every index in the list
                    // can be picked and none runs past the end.
                    int index = Random.Range(0, sysMsgAttrib.sysMsgShowList.Count);
                    ShowSystemMessage(sysMsgAttrib.sysMsgShowList[index]);
                }
            }
            else
            {
                Debug.Log("===没有公告可供显示===");          
            }
        }
    }
}
