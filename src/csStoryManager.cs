/*
 * Plays one of several scripted cutscenes, chosen by parsing the loaded scene's name as an integer
 * (0, 1, 2 or -100 here). Start dresses charas[0] with sprites for the saved part levels, loads
 * that story's lines from XML and begins the first step; Start1 to Start6 then chain through tween
 * completions, Invoke delays and the StartConversation coroutine. convNum is one running index
 * into conversationList shared by every conversation, so each limit is a cumulative count, and its
 * value when a conversation ends picks the next step. Stories 0 to 2 finish in EndStory, which
 * saves progress and loads the battle scene; -100 returns to the lobby.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System.Collections.Generic;
using UnityEngine.UI;

public class csStoryManager : MonoBehaviour {

	public GameObject labelHolder;
	public Transform chatBaloon;
	public Transform[] charas;
	public Animator[] anis;
	public UILabel chatLbl;
	private int storyID;
	private int convNum;
	private readonly List<Conversation> conversationList = new List<Conversation>(); 

	private void Awake()
	{
		// The scene name must be a plain integer or int.Parse throws; every story except 0 also
		// loads the "back" scene additively.
		storyID = int.Parse(Application.loadedLevelName);
		if(storyID != 0) Application.LoadLevelAdditive("back");
	}

	private void Start()
	{
		SetHead();
		SetTorso();
		SetArm();
		SetLeg();
		// Lines must be read before any step runs, since StartConversation indexes
		// conversationList at once.
		ReadConversation();
		switch(storyID)
		{
			case 0:
				anis[1].SetTrigger("RUN");
				LeanTween.moveLocalX(charas[1].gameObject, 5.46f, 1f).setOnComplete(Start1);
				break;
			case 1:
				anis[5].SetTrigger("IDLE");
				// Coroutines and Invoke take method names as strings here and throughout, so
				// renaming StartConversation or any StartN breaks the chain at run time.
				StartCoroutine("StartConversation", 7);
				break;
			case 2:
				charas[2].gameObject.SetActive(true);
				anis[1].SetTrigger("STAND");
				Invoke("Start1", 1.5f);
				break;
			case -100:
				var item = GetComponent<csItemEvent>();
				item.tkspr.SetSprite(csData.Inst.itemString);
				StartCoroutine("StartConversation", 1);
				break;
		}
	}

	private void Start1()
	{
		switch(storyID)
		{
			case 0:
				anis[1].SetTrigger("IDLE");
				charas[1].eulerAngles = Vector3.up * 180;
				StartCoroutine("StartConversation", 8);
				break;
			case 1:
				Transform rightHand = charas[2].Find("Body/torso5/rightArm8/rightHand");
				// Zeroed local rotation and position seat the sword exactly at the hand; Start6
				// finds it again by the "(Clone)" suffix Unity adds to instantiated objects.
				GameObject clone = Instantiate(Resources.Load("Sword/swd18")) as GameObject;
				Transform cloneTf = clone.transform;
				cloneTf.parent = rightHand;
				cloneTf.localEulerAngles = Vector3.zero;
				cloneTf.localPosition = Vector3.zero;
				anis[1].SetTrigger("RUN");
				anis[3].SetTrigger("RUN");
				anis[4].SetTrigger("RUN");
				LeanTween.moveLocalX(charas[1].gameObject, charas[1].position.x + 5, 2);
				LeanTween.moveLocalX(charas[3].gameObject, charas[3].position.x + 5, 2);
				LeanTween.moveLocalX(charas[4].gameObject, charas[4].position.x + 5, 2);
				Invoke("Start2", 1f);
				break;
			case 2:
				StartCoroutine("StartConversation", 6);
				break;
			case -100:
				anis[0].SetTrigger("RUN");
				LeanTween.moveX(charas[0].gameObject, 3.46f, 1f);
				Invoke("Start2", 1f);
				break;
		}
	}
	
	private void Start2()
	{
		switch(storyID)
		{
			case 0:
				for(int i = 1; i < 5; ++i) anis[i].SetTrigger("RUN");
				for(int i = 1; i < 5; ++i) LeanTween.moveLocal(charas[i].gameObject, new Vector3(4.68f, -0.11f, 0), 1f);
				Invoke("Start3", 0.7f);
				break;
			case 1:
				StartCoroutine("StartConversation", 8);
				break;
			case 2:
				anis[1].SetTrigger("FALL");
				Invoke("Start3", 1f);
				break;
			case -100:
				anis[0].SetTrigger("IDLE");
				var item = GetComponent<csItemEvent>();
				LeanTween.moveY(item.tkspr.gameObject, 0.5f, 1.5f);
				// The delay equals the 1.5 s rise, so the next line opens once the item is in
				// place.
				Invoke("Start3", 1.5f);
				break;
		}
	}
	
	private void Start3()
	{
		switch(storyID)
		{
			case 0:
				for(int i = 1; i < 5; ++i) charas[i].gameObject.SetActive(false);
				anis[0].SetTrigger("RUN");
				LeanTween.moveLocalX(charas[0].gameObject, 4f, 2f).setOnComplete(Start4);
				break;
			case 1:
				anis[2].SetTrigger("RUN");
				LeanTween.moveLocalX(charas[2].gameObject, 4.55f, 1f).setOnComplete(Start4);
				break;
			case 2:
				StartCoroutine("StartConversation", 8);
				break;
			case -100:
				StartCoroutine("StartConversation", 2);
				break;
		}
	}

	private void Start4()
	{
		switch(storyID)
		{
			case 0:
				anis[0].SetTrigger("IDLE");
				StartCoroutine("StartConversation", 9);
				break;
			case 1:
				anis[2].SetTrigger("ATTACK1");
				anis[5].SetTrigger("ATTACK");
				Invoke("Start5", 0.5f);
				break;
			case 2:
				anis[1].SetTrigger("DEATH");
				anis[0].SetTrigger("RUN");
				LeanTween.moveLocalX(charas[0].gameObject, 3.54f, 0.7f).setOnComplete(Start5);
				break;
		}
	}

	private void Start5()
	{
		switch(storyID)
		{
			case 1:
				anis[2].SetTrigger("DEATH");
				Invoke("Start6", 1);
				break;
			case 2:
				anis[0].SetTrigger("IDLE");
				StartCoroutine("StartConversation", 10);
				break;
		}
	}

	private void Start6()
	{
		switch(storyID)
		{
			case 1:
				Transform body = charas[2].FindChild("Body");
				// Relies on the sword attached in Start1 for story 1; with no parent it stays put
				// while the body plays REVIVE.
				Transform sword = charas[2].Find("Body/torso5/rightArm8/rightHand/swd18(Clone)");
				sword.parent = null;

				GameObject evilClone = Instantiate(Resources.Load("evil_revive")) as GameObject;
				Transform evilTf = evilClone.transform;
				evilTf.parent = body;
				evilTf.localPosition = Vector3.up * 0.3f;
				anis[2].SetTrigger("REVIVE");
				StartCoroutine("StartConversation", 9);
				break;
		}
	}

	private void EndStory()
	{	
		Save();
		Invoke("Load", 0.5f);
	}

	private void Save()
	{
		// Stores the next story number, so finishing scene "1" saves 2.
		csData.Inst.Set(csWords.STORY, int.Parse(Application.loadedLevelName) + 1);
	}

	private void Load()
	{
		csData.Inst.sceneName = "battle";
		Application.LoadLevel("load");
	}

	/// <summary>
	/// Shows the line at convNum at once and advances on each left click; a click with convNum at
	/// or past limit runs the step for that count, then hides the balloon and stops. The hide comes
	/// after the step, which works because every step reached here defers its next conversation
	/// through Invoke or a tween.
	/// </summary>
	private IEnumerator StartConversation(int limit)
	{
		labelHolder.SetActive(true);
		// The line's id from the XML indexes charas, placing the balloon 0.8 units above that
		// speaker.
		chatBaloon.position = charas[conversationList[convNum].id].position + Vector3.up * 0.8f;
		chatBaloon.gameObject.SetActive(true);
		chatLbl.text = conversationList[convNum].text;
		++convNum;

		while(true)
		{
			if(Input.GetMouseButtonDown(0))
			{
				if(convNum >= limit)
				{
					switch(storyID)
					{
						case 0:
							if(convNum == 8) Start2();
							else if(convNum == 9) EndStory();
							break;
						case 1:
							if(convNum == 7) Start1();
							else if(convNum == 8) Start3();
							else if(convNum == 9) EndStory();
							break;
						case 2:
							if(convNum == 6) Start2();
							else if(convNum == 8) Start4();
							else if(convNum == 10) EndStory();
							break;
						case -100:
							if(convNum == 1) Start1();
							else Application.LoadLevel("lobby");
							break;
					}
					chatBaloon.gameObject.SetActive(false);
					labelHolder.SetActive(false);
					break;
				}
				else
				{
					chatBaloon.position = charas[conversationList[convNum].id].position + Vector3.up * 0.8f;
					chatLbl.text = conversationList[convNum].text;
					++convNum;
				}
			}
			yield return null;
		}
	}

	private void ReadConversation()
	{
		// For the item event this loads "Text/conversation-100"; child elements become lines in
		// document order.
		TextAsset text = Resources.Load<TextAsset>("Text/conversation"+storyID);
		XmlDocument parser = new XmlDocument();
		// A null resolver stops the parser from fetching external resources such as DTDs.
		parser.XmlResolver = null;
		parser.LoadXml(text.text);
		XmlElement root = parser.DocumentElement;
		foreach(XmlNode node in root.ChildNodes)
		{
			Conversation newcon = new Conversation();
			newcon.id = int.Parse(GetStr(node, "ST_0"));
			// English reads ST_1; every other language reads ST_2.
			newcon.text = (Linguist.Inst.currentLanguage == LanguageUID.ENGLISH) ? GetStr(node, "ST_1") : GetStr(node, "ST_2");
			conversationList.Add(newcon);
		}
	}

	private string GetStr(XmlNode node, string name)
	{
		// If no child element has this name the indexer yields null and InnerText throws.
		return node[name].InnerText;
	}

	public class Conversation
	{
		public int id;
		public string text;
	}

	//Setting part images. -Params related to part upgrade
	void SetHead()
	{
		int lv = csData.Inst.GetInt(csWords.LEVEL_HEAD);
		// Float division then floor gives the evolution stage; each stage owns four consecutive
		// sprite numbers, head +0, torso +1, arms +2, legs +3. Example: level 7 with LvlPerEvo 5
		// gives stage 1, row 4, so head "4", torso "5", arms "6", legs "7".
		int row = Mathf.FloorToInt( (float)lv/csData.Inst.LvlPerEvo );
		row *= 4;

		Transform partTf = charas[0].Find("Body/torso5/head6");
		tk2dSprite partSpr = partTf.GetComponent<tk2dSprite>();
		partSpr.SetSprite(row.ToString());
	}

	void SetTorso()
	{
		int lv = csData.Inst.GetInt(csWords.LEVEL_TORSO);
		int row = Mathf.FloorToInt( (float)lv/csData.Inst.LvlPerEvo );
		row *= 4;

		Transform partTf = charas[0].Find("Body/torso5");
		tk2dSprite partSpr = partTf.GetComponent<tk2dSprite>();
		partSpr.SetSprite((row + 1).ToString());
	}

	void SetArm()
	{
		int lv = csData.Inst.GetInt(csWords.LEVEL_ARM);
		int row = Mathf.FloorToInt( (float)lv/csData.Inst.LvlPerEvo );
		row *= 4;

		Transform partTf = charas[0].Find("Body/torso5/leftArm2");
		tk2dSprite partSpr = partTf.GetComponent<tk2dSprite>();
		partSpr.SetSprite((row + 2).ToString());

		partTf = charas[0].Find("Body/torso5/rightArm8");
		partSpr = partTf.GetComponent<tk2dSprite>();
		partSpr.SetSprite((row + 2).ToString());
	}

	void SetLeg()
	{
		int lv = csData.Inst.GetInt(csWords.LEVEL_LEG);
		int row = Mathf.FloorToInt( (float)lv/csData.Inst.LvlPerEvo );
		row *= 4;

		Transform partTf = charas[0].Find("Body/leftReg3");
		tk2dSprite partSpr = partTf.GetComponent<tk2dSprite>();
		partSpr.SetSprite((row + 3).ToString());
		
		partTf = charas[0].Find("Body/rightReg4");
		partSpr = partTf.GetComponent<tk2dSprite>();
		partSpr.SetSprite((row + 3).ToString());
	}
}
