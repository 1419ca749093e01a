/*
 * Queues short on-screen notices and shows them one at a time on one board. Both public
 * ShowMessageBoard overloads wrap their arguments in a MessageContent and append it to mList. They
 * show the entry at the head of mList if nothing is showing. HideMessageBoard drops the head and
 * shows the next entry. While isShowing is true, the head of mList is the entry on screen. The
 * private overload chooses a text-only or icon layout. That layout then sets the background,
 * anchor side and fade duration, fills the content, widens the background and plays the board
 * tween.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_MessageBoard : MonoBehaviour 
{
	public GameObject MsgBoard;
	public UIPlayTween MsgTween;

	public GameObject WordMessage;
	public GameObject ImageMessage;
	public GameObject BackGround;

	private List<MessageContent> mList = new List<MessageContent>();
	private bool isShowing;

	/// <summary>
	/// Cached on first access from a scene search and returned as-is afterwards.
	/// </summary>
	private static UI_MessageBoard _instance;
	
	public static UI_MessageBoard Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GameObject.FindObjectOfType<UI_MessageBoard>();
			}
			
			return _instance;
		}
	}	

	/// <summary>
	/// With useQueue false, an entry already on screen is dropped and the new head is shown at
	/// once. For example, with [A shown, B queued], adding C drops A and shows B, leaving [B, C].
	/// With nothing showing, the head is drawn only if the board is idle; otherwise it waits for
	/// HideMessageBoard.
	/// </summary>
	public void ShowMessageBoard(string str, IconType icon = IconType.IT_None, MsgBoardPos pos = MsgBoardPos.MBP_Top,MsgBoardBg bg = MsgBoardBg.MBT_Trans,float showtime = 1, int num = 0, bool useQueue = true)
	{

		MessageContent mc = new MessageContent(str, icon, pos, bg, num, showtime, useQueue);

		mList.Add(mc);

		if (!useQueue)
		{
			if (isShowing)
			{
				mList.RemoveAt(0);
			}

			ShowMessageBoard(mList[0]);
			return;
		}

		if (!isShowing)
		{
			ShowMessageBoard(mList[0]);
		}
	}

	/// <summary>
	/// Same queueing as the first overload, but always anchored at the top with the solid
	/// background.
	/// </summary>
	public void ShowMessageBoard(string str, IconType icon, float showtime ,int num = 0, bool useQueue = true)
	{
		
		MessageContent mc = new MessageContent(str, icon, MsgBoardPos.MBP_Top, MsgBoardBg.MBT_Solid, num, showtime, useQueue);
		
		mList.Add(mc);

		if (!useQueue)
		{
			if (isShowing)
			{
				mList.RemoveAt(0);
			}
			
			ShowMessageBoard(mList[0]);
			return;
		}
		
		if (!isShowing)
		{
			ShowMessageBoard(mList[0]);
		}
	}

	/// <summary>
	/// Marks the board busy before laying out. An icon value with no case draws nothing but still
	/// leaves isShowing true.
	/// </summary>
	private void ShowMessageBoard(MessageContent mc)
	{
		isShowing = true;

		
		switch (mc.icon)
		{
		case IconType.IT_None:
			ShowTextMessage(mc.str,mc.pos,mc.bg,mc.showtime);
			break;
		case IconType.IT_Diamond:
			ShowImageMessage(mc.str,"fish_shop_zuanshi",mc.pos,mc.bg,mc.num,mc.showtime);
			break;
		case IconType.IT_Gold:
			ShowImageMessage(mc.str,"fish_Set_yub",mc.pos,mc.bg,mc.num,mc.showtime);
			break;
		case IconType.IT_Star:
			ShowImageMessage(mc.str,"fish_xingxing_1",mc.pos,mc.bg,mc.num,mc.showtime);
			break;
		case IconType.IT_Up:
			ShowImageMessage(mc.str,"fish_Set_shangjt",mc.pos,mc.bg,mc.num,mc.showtime);
			break;
		case IconType.IT_Down:
			ShowImageMessage(mc.str,"fish_Set_xiajt",mc.pos,mc.bg,mc.num,mc.showtime);
			break;
		}
	}

	/// <summary>
	/// Requires mList to hold at least one entry, since RemoveAt(0) throws on an empty list. The
	/// removed head is the entry that was on screen, and the next one is shown straight away.
	/// </summary>
	public void HideMessageBoard()
	{
		MsgBoard.SetActive(false);
		MsgTween.loop = true;
		isShowing = false;
	

		mList.RemoveAt(0);
		if (mList.Count > 0)
			ShowMessageBoard(mList[0]);
	}


	private void ShowTextMessage(string str, MsgBoardPos pos, MsgBoardBg bg, float stime)
	{
		SetBackGround(bg);
		SetWindowPos(pos);

		MsgBoard.SetActive(true);
		WordMessage.SetActive(true);
		ImageMessage.SetActive(false);

		SetShowTime(stime);

		// The label sits 2 units above centre.
		WordMessage.transform.localPosition = Vector3.zero + Vector3.up * 2;
		WordMessage.GetComponent<UILabel>().text = str;

		int width = WordMessage.GetComponent<UIWidget>().width;
		// The background is 160 wider than the label, so a 300-wide label gets a 460-wide
		// background.
		BackGround.GetComponent<UIWidget>().width = width + 160;

		MsgBoard.GetComponent<UIPlayTween>().Play(true);
	}


	/// <summary>
	/// Expects ImageMessage children in this order: 0 the text label, 1 the icon sprite, 2 the
	/// count label.
	/// </summary>
	private void ShowImageMessage(string str,string spName,MsgBoardPos pos,MsgBoardBg bg, int num, float stime)
	{
		SetBackGround(bg);
		SetWindowPos(pos);

		MsgBoard.SetActive(true);
		WordMessage.SetActive(false);
		ImageMessage.SetActive(true);

		SetShowTime(stime);

		ImageMessage.transform.localPosition = Vector3.zero;
		ImageMessage.transform.GetChild(0).GetComponent<UILabel>().text = str;
		ImageMessage.transform.GetChild(1).GetComponent<UISprite>().spriteName = spName;
		// A negative count leaves the count label blank, while zero shows "0".
		ImageMessage.transform.GetChild(2).GetComponent<UILabel>().text = num < 0 ?  string.Empty : num.ToString();
		int width1 = ImageMessage.transform.GetChild(0).GetComponent<UIWidget>().width;
		int width2 = ImageMessage.transform.GetChild(2).GetComponent<UIWidget>().width;

		// Shifts the group by half the difference of the two label widths to keep it visually
		// centred. For example, widths 200 and 40 give an x of 80.
		ImageMessage.transform.localPosition = new Vector3((width1 - width2) / 2f, 0, 0);
		// The background covers both labels plus 200 of padding.
		BackGround.GetComponent<UIWidget>().width = width1 + width2 + 200;

		MsgBoard.GetComponent<UIPlayTween>().Play(true);

	}

	/// <summary>
	/// Moves the anchor on the board's first child. Top sits 120 pixels below the top edge, bottom
	/// 120 above the bottom edge, and middle has no offset.
	/// </summary>
	void SetWindowPos(MsgBoardPos pos)
	{
		switch (pos)
		{
		case MsgBoardPos.MBP_Top:
			MsgBoard.transform.GetChild(0).GetComponent<UIAnchor>().side = UIAnchor.Side.Top;
			MsgBoard.transform.GetChild(0).GetComponent<UIAnchor>().pixelOffset = new Vector2(0,-120f);
			break;
		case MsgBoardPos.MBP_Middle:
			MsgBoard.transform.GetChild(0).GetComponent<UIAnchor>().side = UIAnchor.Side.Center;
			MsgBoard.transform.GetChild(0).GetComponent<UIAnchor>().pixelOffset = new Vector2(0,0);
			break;
		case MsgBoardPos.MBP_Botom:
			MsgBoard.transform.GetChild(0).GetComponent<UIAnchor>().side = UIAnchor.Side.Bottom;
			MsgBoard.transform.GetChild(0).GetComponent<UIAnchor>().pixelOffset = new Vector2(0,120f);
			break;
		}
	}

	void SetBackGround(MsgBoardBg bg)
	{
		switch (bg)
		{
		case MsgBoardBg.MBT_Trans:
			BackGround.GetComponent<UISprite>().spriteName = "fish_phb_zzd";
			break;
		case MsgBoardBg.MBT_Solid:
			BackGround.GetComponent<UISprite>().spriteName = "fish_ jt_fgd";
			break;
		}
	}

	/// <summary>
	/// Any duration of zero or less falls back to 1, so 0 or -2 both fade over 1.
	/// </summary>
	void SetShowTime(float showtime)
	{
		if (showtime > 0)
		{
			MsgBoard.GetComponent<TweenAlpha>().duration = showtime;
		}
		else
		{
			MsgBoard.GetComponent<TweenAlpha>().duration = 1;
		}
	}

	/// <summary>
	/// Plain holder for one queued notice's arguments, read back when that notice reaches the head
	/// of mList.
	/// </summary>
	class MessageContent
	{
		public string str;
		public IconType icon;
		public int num;
		public float showtime;
		public MsgBoardPos pos;
		public MsgBoardBg bg;
		public bool useQueue;

		public MessageContent(string mstr, IconType micon, MsgBoardPos mpos, MsgBoardBg mbg, int mnum, float mshowtime, bool museQueue)
		{
			str = mstr;
			icon = micon;
			num = mnum;
			showtime = mshowtime;
			pos = mpos;
			bg = mbg;
			useQueue = museQueue;
		}
	}
}
