using UnityEngine;
using static Build;

static partial class Scenes
{
	static void Battle()
	{
		Data();
		Cameras();
	}
}
