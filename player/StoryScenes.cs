// The story scenes 0, 1, 2, the item reveal scene -100 and the backdrop they add: the
// characters (the knight first), their animators and the chat balloon.
using UnityEngine;
using static Build;

static partial class Scenes
{
	static void Story()
	{
		Data();
		GameObject ui = Cameras();
		GameObject go = Go("StoryManager");
		csStoryManager story = go.AddComponent<csStoryManager>();
		story.labelHolder = Go("LabelHolder", ui, false);
		story.chatBaloon = Go("ChatBalloon", null, false).transform;
		story.chatLbl = Label("Chat", story.labelHolder);
		story.charas = new Transform[6];
		story.anis = new Animator[6];
		for(int i = 0; i < 6; i++)
		{
			GameObject chara = Knight(i == 0 ? "Knight" : "Chara" + i, null);
			At(chara, i == 0 ? 0f : 2f + i, -0.64f);
			if(i > 0) chara.AddComponent<csAnimReceiver>();
			Animator ani = chara.AddComponent<Animator>();
			ani.AddEvent("RUN", 0.2f, "FootStep");
			ani.AddEvent("ATTACK", 0.3f, "Swing");
			ani.AddEvent("ATTACK1", 0.3f, "Slash");
			ani.AddEvent("ATTACK1", 0.5f, "OnEndAttackAnimation");
			ani.AddEvent("DEATH", 1f, "OnEndDyingAnimation");
			story.charas[i] = chara.transform;
			story.anis[i] = ani;
		}
		if(Application.loadedLevelName == "2") story.charas[2].gameObject.SetActive(false);
		if(Application.loadedLevelName == "-100") go.AddComponent<csItemEvent>().tkspr = Sprite("Item", null);
	}

	static void Back()
	{
		Go("Backdrop");
	}
}
